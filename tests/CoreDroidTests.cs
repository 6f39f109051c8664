/*
 * Runs the Core.Droid library and its example activity inside the test process, on a device loop
 * that the static constructor starts on a background thread with a fresh temporary data folder.
 * Every test goes through Device.Invoke, which runs work on that loop's thread, and OnUi carries a
 * value back from there. The tests then check the printed screen, the stored preference file, the
 * network callbacks and the dialog tasks. All tests share one device, so the network state and
 * screen one test leaves are what the next one starts from.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Android.App;
using Android.Net;
using Android.StandIn;
using Evmetra.Xamarin.Core.Droid;
using Evmetra.Xamarin.Core.Droid.NetWork;
using Xunit;
using static Evmetra.Xamarin.Core.NetWork;

namespace melnetra.Tests
{
    /// <summary>
    /// The Core.Droid library on the device stand-in, run in this process with its example
    /// activity (examples/CoreDroid).
    /// </summary>
    public class CoreDroidTests
    {
        /// <summary>
        /// A new folder name for each run, so preference files and folders from earlier runs are
        /// never read back.
        /// </summary>
        static readonly string data = Path.Combine(Path.GetTempPath(), "example-" + Guid.NewGuid().ToString("N"));

        static CoreDroidTests()
        {
            // Start's outcome comes back through these locals: the test thread waits on started,
            // then rethrows any exception Start raised.
            var started = new ManualResetEventSlim();
            Exception failed = null;
            // Locals only: the UI thread would wait on this type's initializer otherwise.
            string dataDir = data;
            var app = typeof(Evmetra.Xamarin.Core.Droid.Example.MainActivity).Assembly;
            // The new thread runs Device.Start and then stays in Device.Loop for the life of the
            // process; IsBackground lets the test host exit without ending it.
            new Thread(() =>
            {
                try { Device.Start(app, dataDir); }
                catch (Exception ex) { failed = ex; }
                started.Set();
                Device.Loop();
            }) { IsBackground = true }.Start();
            started.Wait();
            if (failed != null) throw failed;
            // An empty call makes the constructor wait until the loop has run one piece of work
            // before any test begins.
            Device.Invoke(() => { });
        }

        /// <summary>
        /// The result is read as soon as Invoke returns, so this relies on Invoke running work
        /// before it returns.
        /// </summary>
        static T OnUi<T>(Func<T> work)
        {
            T result = default(T);
            Device.Invoke(() => result = work());
            return result;
        }

        [Fact]
        public void The_example_shows_the_network_with_each_change_and_the_folders_in_the_device()
        {
            Device.Invoke(() => Device.SetNetwork(ConnectivityType.Mobile));
            string screen = OnUi(Device.Screen);
            Assert.Contains("status TextView \"Network: Cellular\\n", screen);
            Assert.Contains("\\nExternalStorage: " + Path.Combine(data, "sdcard") + "\\nCache: " + Path.Combine(data, "cache") + "\\n", screen);
            Assert.Contains("\\nDownloads: Download\"", screen);
            Assert.True(Directory.Exists(AndroidFolder.Cache));
            // A null connectivity type is how the tests turn the network off; the example then
            // prints None.
            Device.Invoke(() => Device.SetNetwork(null));
            Assert.Contains("status TextView \"Network: None\\n", OnUi(Device.Screen));

            var network = new Network();
            var seen = new List<NetworkType>();
            network.NetworkChanged += (sender, type) => seen.Add(type);
            var context = Application.Context;
            // Registration runs on the loop thread, and the returned monitor is what
            // UnregisterNetworkDetect needs later.
            var monitor = OnUi(() => context.RegisterNetworkDetect(network));
            // Right after registration the network object has no state; the Wifi change that
            // follows sets both HasNetworkState and NetworkType.
            Assert.False(network.HasNetworkState());
            Device.Invoke(() => Device.SetNetwork(ConnectivityType.Wifi));
            Assert.True(network.HasNetworkState());
            Assert.Equal(NetworkType.Wifi, network.NetworkType);

            // Once unregistered, the Mobile change no longer reaches the network object, so seen
            // holds only Wifi, while the example's own status still updates; a second unregister
            // of the same monitor throws.
            Device.Invoke(() => context.UnregisterNetworkDetect(monitor));
            Device.Invoke(() => Device.SetNetwork(ConnectivityType.Mobile));
            Assert.Equal(new[] { NetworkType.Wifi }, seen.ToArray());
            Assert.Contains("status TextView \"Network: Cellular\\n", OnUi(Device.Screen));
            Assert.Throws<InvalidOperationException>(() => Device.Invoke(() => context.UnregisterNetworkDetect(monitor)));
        }

        [Fact]
        public void Preferences_live_in_the_device_data_folder_and_a_missing_key_reads_as_null()
        {
            // Values are written through one instance and read through a new one, so they must
            // come back from the XML file under the data folder.
            var preferences = new Preferences();
            preferences.Set("s", "text");
            preferences.Set("i", 42);
            preferences.Set("f", 1.5f);
            preferences.Set("b", true);
            preferences.Remove("s");

            var restarted = new Preferences();
            // A removed string reads as empty, while a missing int or bool reads as null.
            Assert.Equal(string.Empty, restarted.GetString("s"));
            Assert.Equal(42, restarted.GetInt32("i"));
            Assert.Equal(1.5f, restarted.GetFloat("f"));
            Assert.True(restarted.GetBoolean("b"));
            Assert.Null(restarted.GetInt32("missing"));
            Assert.Null(restarted.GetBoolean("missing"));
            Assert.True(File.Exists(Path.Combine(data, "shared_prefs", "evmetra.xamarin.core.droid.example_preferences.xml")));
        }

        [Fact]
        public void The_example_button_asks_and_toasts_each_answer_and_dialogs_opened_one_over_another_each_end()
        {
            Device.Invoke(() => Device.Tap("ask", 0));
            Assert.Contains("dialog: Core.Droid | Show a toast?", OnUi(Device.Screen));
            Device.Invoke(() => Device.Button("No"));
            Assert.Contains("toast: Answer: No", OnUi(Device.Screen));
            Device.Invoke(() => Device.Tap("ask", 0));
            Device.Invoke(() => Device.Button("Yes"));
            string screen = OnUi(Device.Screen);
            Assert.Contains("toast: Answer: Yes", screen);
            Assert.DoesNotContain("dialog:", screen);

            var context = Application.Context;
            // Two confirms are stacked: the first button press answers the top one (second, OK
            // gives true), the next answers the one beneath (first, Cancel gives false).
            var first = OnUi(() => context.ShowConfirm("A", "first?"));
            var second = OnUi(() => context.ShowConfirm("B", "second?"));
            Device.Invoke(() => Device.Button("OK"));
            Device.Invoke(() => Device.Button("Cancel"));
            Assert.True(second.Result);
            Assert.True(first.IsCompleted);
            Assert.False(first.Result);

            // Two ShowProgress calls closed by a single CloseProgress leave no progress on screen.
            Device.Invoke(() => { context.ShowProgress("one"); context.ShowProgress("two"); context.CloseProgress(); });
            Assert.DoesNotContain("progress:", OnUi(Device.Screen));
        }
    }
}
