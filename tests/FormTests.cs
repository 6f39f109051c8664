/*
 * Checks the pending-form screens end to end. Each test starts the server child process and an app
 * process signed in as alice. It then sends text commands and asserts on the screen text the
 * device prints after each one. Commands name views by id and index, such as item listView 1 or
 * tap btnNext. The expected texts come from the forms in the server's seed.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace melnetra.Tests
{
    /// <summary>
    /// The pending list, a form with its details and progress, approve or reject.
    /// </summary>
    public class FormTests
    {
        /// <summary>
        /// The screen after sign-in is the pending list, which the first test reads directly from
        /// Screen without another command.
        /// </summary>
        static AppDevice SignedIn(BackEnd server)
        {
            var device = new AppDevice(server);
            device.SignIn("alice", "alice123");
            return device;
        }

        [Fact]
        public void The_pending_list_shows_name_sender_date_and_priority()
        {
            // The using blocks dispose the device before the server, so the app quits while its
            // server is still running.
            using (var server = new BackEnd().Start())
            using (var device = SignedIn(server))
            {
                Assert.Contains("[1] txt_item_flowname TextView \"採購明細 PO-2002\"; txt_item_flowsender TextView \"申請人：林美玲\"; txt_item_flowdatetime TextView \"送出時間：2026/12/02 14:05\"; txt_item_priority TextView \"速件\"", device.Screen);
                Assert.Contains("[2] txt_item_flowname TextView \"出差申請 TR-3003\"", device.Screen);
                Assert.Contains("txt_item_priority TextView \"最速件\"", device.Screen);
                // Counting the name views gives the number of rows in the list.
                Assert.Equal(5, Regex.Matches(device.Screen, "txt_item_flowname").Count);
            }
        }

        [Fact]
        public void A_form_shows_its_rows_details_and_progress_and_pages_through_the_pending_forms()
        {
            using (var server = new BackEnd().Start())
            using (var device = SignedIn(server))
            {
                // Row 1 opens on page 2 of 4; btnNext and btnPrev then step through the pending
                // forms.
                string form = device.Do("item listView 1");
                Assert.Contains("txtPage TextView \"2 / 4\"", form);
                Assert.Contains("customFlowContentConponentValueText TextView \"PO-2002\"", form);
                Assert.Contains("customFlowContentConponentValueText TextView \"筆記型電腦\\n螢幕\"", form);
                Assert.Contains("manager TextView \"課長\"", form);
                Assert.Contains("sign_value TextView \"同意\"", form);
                Assert.DoesNotContain("appsign", form);

                // Index 2 picks the third content row, whose details open in their own activity;
                // back returns to the form.
                string details = device.Do("tap customFlowContentConponentLayout 2");
                Assert.Contains("activity: FlowContentDetailActivity", details);
                Assert.Contains("customFlowContentDetails_Name TextView \"品名\"\n  customFlowContentDetails_Value TextView \"螢幕\"", details.Replace("\r", ""));
                Assert.Contains("activity: FlowContentActivity", device.Do("back"));

                form = device.Do("tap btnNext");
                Assert.Contains("txtPage TextView \"3 / 4\"", form);
                Assert.Contains("customFlowContentConponentValueText TextView \"行程.pdf\" link=http://docs.example/TR-3003.pdf", form);
                // This step goes back to page 2, the next to page 1, and the one after wraps round
                // to page 4.
                device.Do("tap btnPrev");
                Assert.Contains("txtPage TextView \"1 / 4\"", device.Do("tap btnPrev"));
                Assert.Contains("txtPage TextView \"4 / 4\"", device.Do("tap btnPrev"));
            }
        }

        [Fact]
        public void A_rejection_needs_a_short_comment_then_leaves_the_pending_list_and_shows_read_only()
        {
            using (var server = new BackEnd().Start())
            using (var device = SignedIn(server))
            {
                device.Do("item listView 1");
                device.Do("tap btn_reject");
                // An empty comment and a 101-character comment, one over the 100 limit, each get a
                // dialog, and the log check proves neither reached the server.
                Assert.Contains("dialog: 提示 | 簽核意見不得為空", device.Do("tap btnSubmit"));
                device.Do("button OK");
                device.Do("type edit_content " + new string('長', 101));
                Assert.Contains("dialog: 提示 | 簽核意見不得超過 100 字元", device.Do("tap btnSubmit"));
                device.Do("button OK");
                Assert.DoesNotContain(server.Log, l => l.Contains("FormSubmittal"));

                device.Do("type edit_content 規格不符");
                Assert.Contains("dialog: 提示 | 簽核完成", device.Do("tap btnSubmit"));
                // The server logs the decision with the account, form id, comment, url and receipt
                // it received.
                Assert.Contains(server.Log, l => l.Contains("alice rejected F002 \"規格不符\" url=http://webap02.example:8080/Purchase/replier.jsp receipt=PO-2002"));
                Assert.Contains("activity: MenuActivity", device.Do("button OK"));
                // After the rejection the list holds one form fewer, so row 0 now opens page 1 of
                // 3.
                Assert.Contains("txtPage TextView \"1 / 3\"", device.Do("item listView 0"));
                device.Do("back");
                Assert.Contains("badge: 6", device.Do("page 1"));

                device.Do("page 0");
                // The decided form opens read-only: the reject icon is selected, the comment is
                // disabled and there is no submit button.
                string decided = device.Do("item listView 1");
                Assert.Contains("btn_reject ImageView bg=icon_selected", decided);
                Assert.Contains("edit_content EditText \"規格不符\" disabled", decided);
                Assert.Contains("sign_value TextView \"規格不符\"", decided);
                Assert.DoesNotContain("btnSubmit", decided);
            }
        }
    }
}
