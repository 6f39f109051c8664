/*
 * Drives the view models through their real network calls against one server child process that
 * every test in the class shares. Each test restarts that server with the seed it needs. The
 * static constructor points the API URL variable at the server before any view model is built.
 * SignIn reports whichever outcome the login view model raises. The later tests stop the server,
 * or put a bare HttpListener on its port, to reach the failure paths.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using melnetra.xamarin.ViewModels;
using Xunit;

namespace melnetra.Tests
{
    /// <summary>
    /// The view models' error paths that need a real reply, through ServiceContext against the
    /// replacement server.
    /// </summary>
    public class BackEndErrorTests : IDisposable
    {
        /// <summary>
        /// Static, so one process and one port serve all tests; Dispose stops it after each test
        /// and the next test's Start brings it back on the same port.
        /// </summary>
        static readonly BackEnd server = new BackEnd();

        static BackEndErrorTests()
        {
            // ServiceContext reads the URL once, so it is set before its first use.
            Environment.SetEnvironmentVariable("MELNETRA_API_URL", server.ApiUrl);
        }

        public void Dispose() { server.Stop(); }

        static async Task<string> SignIn(string account, string pwd)
        {
            // A fresh MemoryPreferences for each call keeps one sign-in's stored values away from
            // the next.
            var vm = new LoginViewModel(new MemoryPreferences()) { NetworkDetect = new FixedNetwork(true), Account = account, Pwd = pwd };
            string error = null;
            // Both handlers write the same local, so the result is the last event raised: an error
            // message, or "signed in as" plus the name on success; null means neither event fired.
            vm.ErrorEvent += (s, e) => error = e.ErrorMessage;
            vm.OnLoginSuccess += (s, e) => error = "signed in as " + e.Data.Name;
            await vm.Login();
            return error;
        }

        [Fact]
        public async Task Sign_in_tells_wrong_password_unknown_account_and_success_apart()
        {
            server.Start();
            Assert.Equal("密碼錯誤", await SignIn("alice", "nope"));
            Assert.Equal("帳號錯誤", await SignIn("mallory", "alice123"));
            Assert.Equal("signed in as 王小明", await SignIn("alice", "alice123"));
        }

        [Fact]
        public async Task Sign_in_with_an_outdated_app_version_is_refused()
        {
            // The edit swaps the AppVersion value in the seed text, so this server reports a
            // version other than the seeded one.
            server.Start(seed => seed.Replace("\"AppVersion\": \"1.3.2\"", "\"AppVersion\": \"1.4.0\""));
            Assert.Equal("TYGAPP已有新版本，請更新後再登入!", await SignIn("alice", "alice123"));
        }

        [Fact]
        public async Task A_token_that_is_not_the_current_one_expires_the_session()
        {
            server.Start();
            // "stale" is a token the server did not hand out at sign-in.
            var vm = new FlowDataListViewModel().GetFlowDataListViewModel("alice", "stale", new FixedNetwork(true));
            string error = null;
            vm.ErrorEvent += (s, e) => error = e.ErrorMessage;
            var reply = await vm.GetFlowDataList(new MemoryPreferences());
            Assert.False(reply.IsSuccess);
            Assert.Equal("時效過期，請重新登入", error);
        }

        [Fact]
        public async Task A_server_that_is_down_gives_the_connection_error_at_sign_in_and_busy_elsewhere()
        {
            // With no process on the port, sign-in only has to report some error that is not a
            // success, while the list and notification view models must both give the same fixed
            // message.
            server.Stop();
            string signIn = await SignIn("alice", "alice123");
            Assert.NotNull(signIn);
            Assert.DoesNotContain("signed in", signIn);
            var vm = new FlowDataListViewModel().GetFlowDataListViewModel("alice", "T", new FixedNetwork(true));
            string error = null;
            vm.ErrorEvent += (s, e) => error = e.ErrorMessage;
            await vm.GetFlowDataList(new MemoryPreferences());
            Assert.Equal("伺服器忙錄中", error);

            var reads = new NotificationReadViewModel().GetNotificationReadViewModel("alice", new FixedNetwork(true));
            error = null;
            reads.ErrorEvent += (s, e) => error = e.ErrorMessage;
            // GetNotificationRead is called without await, and its Data is null when the request
            // fails.
            Assert.Null(reads.GetNotificationRead(new MemoryPreferences()).Data);
            Assert.Equal("伺服器忙錄中", error);
        }

        [Fact]
        public async Task A_sign_in_reply_with_no_body_is_told_as_an_error()
        {
            server.Stop();
            // The listener takes the stopped server's port, accepts one request and closes the
            // response without writing anything, so the sign-in gets a reply with an empty body.
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{server.Port}/");
            listener.Start();
            _ = Task.Run(() => listener.GetContext().Response.Close());
            try
            {
                string signIn = await SignIn("alice", "alice123");
                Assert.NotNull(signIn);
                Assert.DoesNotContain("signed in", signIn);
            }
            finally { listener.Close(); }
        }
    }
}
