/*
 * Exercises sign-in end to end: input and account checks, loss of network, an outdated app, a
 * stopped server, remember-me storage with automatic sign-in, language download and caching, and
 * token expiry. Device data lives in DataDir. Passing that directory to a new AppDevice starts the
 * app again on the same phone, so the tests can check what survives between starts. The server is
 * restarted with edited seed text to change the version, languages or labels it serves between
 * starts.
 */
using System.IO;
using System.Net;
using System.Text;
using Xunit;

namespace melnetra.Tests
{
    /// <summary>
    /// Sign-in, remember me, languages and session expiry, driven through the device against the
    /// server.
    /// </summary>
    public class SignInTests
    {
        /// <summary>
        /// Every failure raises a dialog that has to be dismissed with OK before the next attempt.
        /// </summary>
        [Fact]
        public void Sign_in_reaches_the_menu_and_each_failure_has_its_own_message()
        {
            using (var server = new BackEnd().Start())
            using (var device = new AppDevice(server))
            {
                // The doubled backslash matches the two characters \n as they appear in the
                // rendered dialog text, with both missing-field messages shown together.
                Assert.Contains("dialog: 提示 | 請輸入帳號\\n請輸入pw", device.Do("tap btnLogin"));
                device.Do("button OK");
                Assert.Contains("dialog: 提示 | 帳號錯誤", device.SignIn("mallory", "alice123"));
                device.Do("button OK");
                Assert.Contains("dialog: 提示 | 密碼錯誤", device.SignIn("alice", "nope"));
                device.Do("button OK");
                // These commands switch the device's connectivity. The no-network case is checked
                // before the valid sign-in that follows.
                device.Do("network off");
                Assert.Contains("dialog: 提示 | 沒有網路", device.SignIn("alice", "alice123"));
                device.Do("button OK");
                device.Do("network wifi");
                Assert.Contains("activity: MenuActivity", device.SignIn("alice", "alice123"));
            }
        }

        [Fact]
        public void An_outdated_app_and_a_server_that_is_down_are_told_at_sign_in()
        {
            // The seed raises the served app version above the device's own, so sign-in has to
            // report that an update is needed.
            using (var server = new BackEnd().Start(seed => seed.Replace("\"AppVersion\": \"1.3.2\"", "\"AppVersion\": \"1.4.0\"")))
            using (var device = new AppDevice(server))
            {
                Assert.Contains("dialog: 提示 | TYGAPP已有新版本，請更新後再登入!", device.SignIn("alice", "alice123"));
                device.Do("button OK");
                // With the server stopped the error text is not fixed, so only the dialog prefix
                // is checked. The app must stay on the login screen with no progress indicator
                // left showing.
                server.Stop();
                string screen = device.Do("tap btnLogin");
                Assert.Contains("dialog: 提示 | ", screen);
                Assert.Contains("activity: LoginActivity", screen);
                Assert.DoesNotContain("progress:", screen);
            }
        }

        [Fact]
        public void Remember_me_keeps_the_pair_encrypted_and_the_next_start_signs_in_by_itself()
        {
            using (var server = new BackEnd().Start())
            {
                string data;
                using (var device = new AppDevice(server))
                {
                    // The data directory is kept past disposal so that the preferences file can be
                    // read and then reused by the next start.
                    data = device.DataDir;
                    // Typing into the account field shows the keyboard, and tapping the check box
                    // hides it again.
                    Assert.Contains("keyboard: shown", device.Do("type txtAcc alice"));
                    Assert.DoesNotContain("keyboard: shown", device.Do("tap chkRemember"));
                    Assert.Contains("activity: MenuActivity", device.SignIn("alice", "alice123"));
                }
                // The file name follows Android's default shared-preferences naming for the app
                // package.
                string prefs = File.ReadAllText(Path.Combine(data, "shared_prefs", "melnetra.xamarin.droid_preferences.xml"));
                Assert.Contains("<boolean name=\"Remember\" value=\"true\" />", prefs);
                // The pair is stored encrypted, so the plain password must not appear anywhere in
                // the file.
                Assert.DoesNotContain("alice123", prefs);
                // A new device on the same data directory signs in by itself from the stored pair
                // and shows the menu without any commands.
                using (var device = new AppDevice(server, data))
                {
                    Assert.Contains("activity: MenuActivity", device.Screen);
                }
            }
        }

        [Fact]
        public void A_chosen_language_relabels_the_screen_is_kept_and_is_refreshed_when_the_service_has_a_newer_one()
        {
            // The first start's language download fails; the next start downloads them all.
            using (var server = new BackEnd().Start(seed => seed.Replace("\"Languages\":", "\"NoLanguages\":")))
            {
                string data;
                using (var device = new AppDevice(server))
                {
                    data = device.DataDir;
                }
                // The unedited seed lets this start download every language table.
                server.Start();
                using (var device = new AppDevice(server, data))
                {
                    // The picker marks the current language with (*). Choosing index 1 and
                    // confirming relabels the login screen and the language button.
                    Assert.Contains("items: (*) 繁體中文 | ( ) English", device.Do("tap btnLang"));
                    device.Do("choose 1");
                    string screen = device.Do("button OK");
                    Assert.Contains("tvAccount TextView \"Account:\"", screen);
                    Assert.Contains("btnLogin Button \"Sign in\"", screen);
                    Assert.Contains("btnLang Button \"English\"", screen);
                }
                // This raises the number on the seed's Language entry from 1 to 2 and changes the
                // sign-in label. The next start must notice the newer version and refetch the
                // table, while keeping English as the chosen language.
                server.Start(seed => seed.Replace("[\"Language\", \"1\",", "[\"Language\", \"2\",").Replace("\"Sign in\"", "\"Log in\""));
                using (var device = new AppDevice(server, data))
                {
                    Assert.Contains("tvAccount TextView \"Account:\"", device.Screen);
                    Assert.Contains("btnLogin Button \"Log in\"", device.Screen);
                }
                // A newer version whose download fails keeps the tables as they were.
                server.Start(seed => seed.Replace("[\"Language\", \"1\",", "[\"Language\", \"3\",").Replace("\"Languages\":", "\"NoLanguages\":"));
                using (var device = new AppDevice(server, data))
                {
                    // The label from the version 2 table must still show.
                    Assert.Contains("btnLogin Button \"Log in\"", device.Screen);
                }
            }
        }

        [Fact]
        public void A_refused_token_ends_the_session_and_leads_back_to_sign_in()
        {
            using (var server = new BackEnd().Start())
            using (var device = new AppDevice(server))
            {
                Assert.Contains("activity: MenuActivity", device.SignIn("alice", "alice123"));
                // A sign-in elsewhere gives the account a new token.
                new WebClient { Encoding = Encoding.UTF8 }.UploadString(server.ApiUrl + "Auth/ValidateUser", "{\"Account\":\"alice\",\"Pwd\":\"alice123\",\"AppVersion\":\"1.3.2\"}");
                // A sign-in made elsewhere replaced the token, so the device's next request,
                // opening the first list item, is refused with the expiry message.
                Assert.Contains("dialog: 提示 | 時效過期，請重新登入", device.Do("item listView 0"));
                device.Do("button OK");
                // After the dialog, going back from the menu lands on the login screen because the
                // session has ended.
                Assert.Contains("activity: LoginActivity", device.Do("back"));
            }
        }
    }
}
