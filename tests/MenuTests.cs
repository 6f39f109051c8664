/*
 * Drives the app on a simulated device against a running back end and checks the menu, the
 * other-systems grid and push handling through the screen text each device command returns. Each
 * test starts a BackEnd, opens AppDevice sessions on it and inspects both that text and
 * server.Log, which records device registrations, sign-in logs and read marks. Calling Start with
 * a function that edits the seed text changes what the server serves from then on. A later plain
 * Start serves the unedited seed again, which the power test relies on.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace melnetra.Tests
{
    /// <summary>
    /// The menu, the other-systems grid and push messages.
    /// </summary>
    public class MenuTests
    {
        /// <summary>
        /// The account holding the power gets two tabs and a two-page pager, and the account
        /// without it gets one page.
        /// </summary>
        [Fact]
        public void The_menu_registers_the_device_logs_the_sign_in_and_shows_the_other_systems_tab_only_with_the_power()
        {
            using (var server = new BackEnd().Start())
            {
                using (var device = new AppDevice(server))
                {
                    string menu = device.SignIn("alice", "alice123");
                    Assert.Contains("tabs TabLayout [*待簽核 ic_setting] [其他系統 ic_ani]", menu);
                    Assert.Contains("viewpager ViewPager page 1/2", menu);
                }
                // These log checks run after the device is disposed and look for the registration
                // sent at sign-in, carrying the push token, OS, model and app version.
                Assert.Contains(server.Log, l => l.Contains("device alice token=device-token-0001 Android 9 StandIn Phone StandIn app=1.3.2"));
                Assert.Contains(server.Log, l => l.Contains("log alice Android 登入"));
                using (var device = new AppDevice(server))
                {
                    string menu = device.SignIn("bob", "bob123");
                    Assert.Contains("viewpager ViewPager page 1/1", menu);
                    // A TabLayout line with no '[' means no tab labels are drawn for a single-page
                    // menu.
                    Assert.DoesNotContain("[", menu.Split('\n').First(l => l.Contains("TabLayout")));
                }
                // The power, refused when the menu opened, is granted by the time it comes back.
                server.Start(seed => seed.Replace("\"Powers\": [\"TYGAPP-1000\"]", "\"Powers\": []"));
                // With the power removed, the account first sees one page. Opening an item,
                // restoring the default seed and going back makes the menu rebuild with both tabs,
                // and it must do so without printing a crash line.
                using (var device = new AppDevice(server))
                {
                    Assert.Contains("viewpager ViewPager page 1/1", device.SignIn("alice", "alice123"));
                    device.Do("item listView 0");
                    server.Start();
                    string menu = device.Do("back");
                    Assert.Contains("tabs TabLayout [*待簽核 ic_setting] [其他系統 ic_ani]", menu);
                    Assert.DoesNotContain("crash:", menu);
                }
            }
        }

        /// <summary>
        /// Opening a tile should log the visit, post a read mark for that system, lower the badges
        /// and open the portal with a new six-digit token each time.
        /// </summary>
        [Fact]
        public void A_system_tile_logs_marks_its_system_read_and_opens_the_portal_with_a_fresh_token()
        {
            using (var server = new BackEnd().Start())
            using (var device = new AppDevice(server))
            {
                device.SignIn("alice", "alice123");
                // Page 1 is the second pager page, the grid: seven tiles, two of them showing an
                // unread count of 1, and an app badge of 7.
                string grid = device.Do("page 1");
                Assert.Equal(7, Regex.Matches(grid, "lblMenuTitle").Count);
                Assert.Contains("[1] imgMenuIcon ImageView image=s02; lblMenuTitle TextView \"備品領用系統\"; msgBadgeOther TextView \"1\"", grid);
                Assert.Contains("[4] imgMenuIcon ImageView image=s06b; lblMenuTitle TextView \"固資建置系統\"; msgBadgeOther TextView \"1\"", grid);
                Assert.Contains("badge: 7", grid);

                // The portal address is taken from the "browser:" line the device prints when it
                // hands off to a browser.
                string first = Regex.Match(device.Do("item gridView 1"), "browser: (.*)").Groups[1].Value;
                Assert.Matches("^https://apps.example/APPMenu/P_APPMenu.aspx\\?SYSTEMID=TYGAPP-1200&platform=Android&lang=&Token=\\d{6}$", first);
                Assert.Contains(server.Log, l => l.Contains("log alice TYGAPP 備品領用系統"));
                // isRead=0 in the log shows the read mark was sent with both the system id and its
                // code.
                Assert.Contains(server.Log, l => l.Contains("alice TYGAPP-1200 (SYS002) isRead=0"));

                device.Do("back");
                grid = device.Do("page 1");
                Assert.DoesNotContain("備品領用系統\"; msgBadgeOther", grid);
                Assert.Contains("[4] imgMenuIcon ImageView image=s06b; lblMenuTitle TextView \"固資建置系統\"; msgBadgeOther", grid);
                // After the read mark the app badge is recomputed, falling from 7 to 5, and only
                // the read tile loses its count.
                Assert.Contains("badge: 5", grid);
                string second = Regex.Match(device.Do("item gridView 1"), "browser: (.*)").Groups[1].Value;
                // A second open must fetch a new token, so the two addresses differ.
                Assert.NotEqual(first, second);
            }
        }

        [Fact]
        public void A_new_token_is_registered_and_a_message_sets_the_badge_and_a_notification_that_opens_the_app()
        {
            using (var server = new BackEnd().Start())
            using (var device = new AppDevice(server))
            {
                // Setting a new push token before sign-in checks that registration sends that
                // token, not the default one.
                device.Do("token tok-NEW-2");
                device.SignIn("alice", "alice123");
                Assert.Contains(server.Log, l => l.Contains("device alice token=tok-NEW-2 "));

                // Going back from the menu leaves no activity in front, so the push arrives with
                // the app in the background.
                Assert.Contains("activity: (none", device.Do("back"));
                string screen = device.Do("push title=新表單 body=\"您有 1 張待簽核\" badge=5 service=TYGAPP-1100");
                Assert.Contains("notification 1: 新表單 | 您有 1 張待簽核", screen);
                Assert.Contains("badge: 5", screen);
                // Tapping the notification opens the menu and removes that notification from the
                // list.
                screen = device.Do("notification 1");
                Assert.Contains("activity: MenuActivity", screen);
                Assert.DoesNotContain("notification 1:", screen);
            }
        }
    }
}
