/*
 * Tests view-model rules directly, without a device or server: error-code texts, comment length on
 * a decision, the reply URL chosen per proxy, wrap-around paging over pending forms, priority
 * labels, and login checks with what they save. MemoryPreferences gives the view models an
 * in-memory preference store, and FixedNetwork gives a fixed connectivity answer. Results
 * therefore depend only on the inputs each test sets. Creating a new LoginViewModel on the same
 * store shows what a previous one saved.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using melnetra.xamarin.Domains;
using melnetra.xamarin.Domains.Models;
using melnetra.xamarin.ViewModels;
using Xunit;
using static melnetra.xamarin.ViewModels.FlowContentViewModel;

namespace melnetra.Tests
{
    public class ViewModelRulesTests
    {
        /// <summary>
        /// Subclasses ViewModelBase to reach ParsingErrorMsg. Parse returns the message raised
        /// through ErrorEvent, or null if none is raised.
        /// </summary>
        class CodeProbe : ViewModelBase
        {
            public string Parse(string code)
            {
                string shown = null;
                // The handler has to be attached before the call because the text only comes out
                // through ErrorEvent.
                ErrorEvent += (s, e) => shown = e.ErrorMessage;
                ParsingErrorMsg(code, new MemoryPreferences());
                return shown;
            }
        }

        /// <summary>
        /// Known numeric codes map to fixed texts. Any other text, such as a connection error, is
        /// passed on unchanged.
        /// </summary>
        [Theory]
        [InlineData("1", "帳號錯誤")]
        [InlineData("2", "密碼錯誤")]
        [InlineData("3", "時效過期，請重新登入")]
        [InlineData("4", "伺服器忙錄中")]
        [InlineData("6", "沒有網路")]
        [InlineData("7", "TYGAPP已有新版本，請更新後再登入!")]
        [InlineData("Unable to connect", "Unable to connect")]
        public void ParsingErrorMsg_turns_codes_into_texts_and_passes_other_text_on(string code, string text)
        {
            Assert.Equal(text, new CodeProbe().Parse(code));
        }

        /// <summary>
        /// A rejection needs a non-empty comment, while an approval accepts none. The limit is 100
        /// characters: 100 pass a rejection and 101 fail an approval. An empty string means the
        /// check passed.
        /// </summary>
        [Fact]
        public void CheckContentLength_needs_a_comment_to_reject_and_at_most_100_characters()
        {
            var vm = new FormSubmitViewModel();
            Assert.Equal("簽核意見不得為空", vm.CheckContentLength(new FormSubmitModel { Operation = "rejected", Command = "" }));
            Assert.Equal("", vm.CheckContentLength(new FormSubmitModel { Operation = "Confirmed", Command = null }));
            Assert.Equal("", vm.CheckContentLength(new FormSubmitModel { Operation = "rejected", Command = new string('x', 100) }));
            Assert.Equal("簽核意見不得超過 100 字元", vm.CheckContentLength(new FormSubmitModel { Operation = "Confirmed", Command = new string('x', 101) }));
        }

        /// <summary>
        /// Builds a form whose rows carry the receipt number and the agree and refuse URLs that
        /// agentflow reads.
        /// </summary>
        static FlowContentInfo Form(string proxy)
        {
            return new FlowContentInfo
            {
                Proxy = proxy, Uuid = "U1", DbNum = "D1",
                FlowRowItems = new List<FlowRowItem>
                {
                    new FlowRowItem { Name = "單據編號", Value = "PR-1" },
                    new FlowRowItem { Name = "appsignagree", Value = "http://agree" },
                    new FlowRowItem { Name = "appsignng", Value = "http://ng" }
                }
            };
        }

        /// <summary>
        /// For agentflow the decision picks the agree or ng row. notes, HR and FLOTA-1001 use fixed
        /// reply addresses. An unknown proxy falls back to the ng row even when approving.
        /// </summary>
        [Theory]
        [InlineData("agentflow", true, "http://agree")]
        [InlineData("agentflow", false, "http://ng")]
        [InlineData("notes", true, "http://mflow.example:8080/_NotesMobile/Replier.aspx")]
        [InlineData("HR", false, "http://hr.example/Portal/MIS/MisReply.aspx")]
        [InlineData("FLOTA-1001", true, "http://webap02.example:8080/Purchase/replier.jsp")]
        [InlineData("other", true, "http://ng")]
        public void GetFormSubmitModel_picks_the_reply_url_by_proxy(string proxy, bool approve, string url)
        {
            var model = new FormSubmitViewModel().GetFormSubmitModel("alice", "T", Form(proxy), approve, "ok");
            Assert.Equal(url, model.Url);
            // The two operation strings differ in case as well as in word, matching the values
            // CheckContentLength is tested with.
            Assert.Equal(approve ? "Confirmed" : "rejected", model.Operation);
            Assert.Equal("PR-1", model.ReceiptNo);
            Assert.Equal("alice", model.Sender);
            Assert.Equal("D1", model.DbNum);
        }

        /// <summary>
        /// Five approvable forms, U1 to U5, shared by the paging cases and only read by them.
        /// </summary>
        static readonly List<DataList> five = Enumerable.Range(1, 5).Select(i => new DataList { Uuid = "U" + i, IsApprove = "1" }).ToList();

        /// <summary>
        /// CurrentPage is the 1-based position, while Prev and Next are 0-based indexes that wrap.
        /// U1 sits at index 0, so its previous is index 4 and its next is index 1. U5's next wraps
        /// to index 0. An absent id gets the last form's values and IsSubmited set.
        /// </summary>
        [Theory]
        [InlineData("U1", 1, 4, 1, false)]
        [InlineData("U3", 3, 1, 3, false)]
        [InlineData("U5", 5, 3, 0, false)]
        [InlineData("gone", 5, 3, 0, true)]
        public void PrevOrNext_wraps_at_both_ends_and_marks_an_absent_form_submitted(string uuid, int page, int prev, int next, bool submitted)
        {
            var p = new PrevOrNext().GetPrevOrNextUuid(five, uuid);
            Assert.Equal("5", p.Total);
            Assert.Equal(page, p.CurrentPage);
            Assert.Equal(prev, p.PrevUuid);
            Assert.Equal(next, p.NextUuid);
            Assert.Equal(submitted, p.IsSubmited);
        }

        [Fact]
        public void Priority_labels_and_the_pending_list_for_paging()
        {
            var vm = new FlowDataListViewModel();
            // Codes 0, 1 and 2 have their own labels, and an unknown code gets the same label as
            // 0.
            Assert.Equal(new[] { "普通件", "速件", "最速件", "普通件" }, new[] { "0", "1", "2", "9" }.Select(vm.GetPriorityValue));
            // Only forms with IsApprove "1" go into the paging list, kept in their original order.
            var list = vm.GetNeedSubmitDataList(new List<FlowInfo>
            {
                new FlowInfo { Uuid = "A", IsApprove = "1" }, new FlowInfo { Uuid = "B", IsApprove = "0" }, new FlowInfo { Uuid = "C", IsApprove = "1" }
            });
            Assert.Equal(new[] { "A", "C" }, list.Select(d => d.Uuid));
        }

        [Fact]
        public async Task Login_requires_both_fields()
        {
            // The network is on, so this exercises the field check alone. An empty account and a
            // null password both count as missing, and the two messages are joined by a newline.
            var vm = new LoginViewModel(new MemoryPreferences()) { NetworkDetect = new FixedNetwork(true), Account = "", Pwd = null };
            string error = null;
            vm.ErrorEvent += (s, e) => error = e.ErrorMessage;
            await vm.Login();
            Assert.Equal("請輸入帳號\n請輸入pw", error);
        }

        [Fact]
        public async Task Login_keeps_the_remember_me_choice_and_the_encrypted_pair_even_offline()
        {
            var prefs = new MemoryPreferences();
            var vm = new LoginViewModel(prefs) { NetworkDetect = new FixedNetwork(false), Account = "a", Pwd = "p", EncAcc = "EA", EncPwd = "EP", Remember = true };
            string error = null;
            vm.ErrorEvent += (s, e) => error = e.ErrorMessage;
            // Offline, the login fails with the no-network message, yet the remember choice and
            // the encrypted pair are already saved, as the fresh view model reads back.
            await vm.Login();
            Assert.Equal("沒有網路", error);
            var next = new LoginViewModel(prefs);
            Assert.True(next.Remember);
            Assert.Equal("EA", next.EncAcc);
            Assert.Equal("EP", next.EncPwd);

            next.NetworkDetect = new FixedNetwork(false);
            // Clearing remember and logging in again, still offline, has to overwrite the stored
            // choice with false.
            next.Account = "a"; next.Pwd = "p"; next.Remember = false;
            await next.Login();
            Assert.False(new LoginViewModel(prefs).Remember);
        }
    }
}
