using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Net;
using Android.OS;
using Android.StandIn;
using Evmetra.Xamarin.Core.Droid;
using Evmetra.Xamarin.Core.Droid.NetWork;
using Xunit;
using static Evmetra.Xamarin.Core.NetWork;

[assembly: Android.Runtime.ResourceDesigner("melnetra.Tests.Resource")]

namespace melnetra.Tests
{
    public static class Resource
    {
        public static class Layout { public const int probe = 0x7f0c0000; }
        public static class Id { public const int field = 0x7f0a0000; public const int button = 0x7f0a0001; }
        public static class String { public const int app_name = 0x7f100000; }
    }

    [Activity(MainLauncher = true)]
    public class ProbeActivity : Activity
    {
        public static ProbeActivity Current;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.probe);
            UIHelper.SetAutoKeyboardDismiss(this);
            Current = this;
        }
    }

    /// <summary>
    /// Job 11: the Core.Droid library on the device stand-in, run in this process with a probe
    /// activity of the tests' own.
    /// </summary>
    public class CoreDroidTests
    {
        static readonly string data = Path.Combine(Path.GetTempPath(), "probe-" + Guid.NewGuid().ToString("N"));

        static CoreDroidTests()
        {
            var started = new ManualResetEventSlim();
            Exception failed = null;
            // Locals only: the UI thread would wait on this type's initializer otherwise.
            string dataDir = data;
            var app = typeof(CoreDroidTests).Assembly;
            new Thread(() =>
            {
                try { Device.Start(app, dataDir); }
                catch (Exception ex) { failed = ex; }
                started.Set();
                Device.Loop();
            }) { IsBackground = true }.Start();
            started.Wait();
            if (failed != null) throw failed;
            Device.Invoke(() => { });
        }

        static T OnUi<T>(Func<T> work)
        {
            T result = default(T);
            Device.Invoke(() => result = work());
            return result;
        }

        [Fact]
        public void Network_answers_from_the_device_and_a_registered_monitor_reports_each_change()
        {
            var network = new Network();
            var seen = new List<NetworkType>();
            network.NetworkChanged += (sender, type) => seen.Add(type);
            var monitor = OnUi(() => ProbeActivity.Current.RegisterNetworkDetect(network));

            Device.SetNetwork(ConnectivityType.Mobile);
            Assert.True(network.HasNetworkState());
            Assert.Equal(NetworkType.Cellular, network.NetworkType);
            Device.SetNetwork(null);
            Assert.False(network.HasNetworkState());
            Assert.Equal(NetworkType.None, network.NetworkType);
            Device.SetNetwork(ConnectivityType.Wifi);
            Assert.Equal(new[] { NetworkType.Cellular, NetworkType.None, NetworkType.Wifi }, seen.ToArray());

            Device.Invoke(() => ProbeActivity.Current.UnregisterNetworkDetect(monitor));
            Device.SetNetwork(ConnectivityType.Mobile);
            Device.SetNetwork(ConnectivityType.Wifi);
            Assert.Equal(3, seen.Count);
            Assert.Throws<InvalidOperationException>(() => Device.Invoke(() => ProbeActivity.Current.UnregisterNetworkDetect(monitor)));
        }

        [Fact]
        public void Preferences_live_in_the_device_data_folder_and_a_missing_key_reads_as_null()
        {
            var preferences = new Preferences();
            preferences.Set("s", "text");
            preferences.Set("i", 42);
            preferences.Set("f", 1.5f);
            preferences.Set("b", true);
            preferences.Remove("s");

            var restarted = new Preferences();
            Assert.Equal(string.Empty, restarted.GetString("s"));
            Assert.Equal(42, restarted.GetInt32("i"));
            Assert.Equal(1.5f, restarted.GetFloat("f"));
            Assert.True(restarted.GetBoolean("b"));
            Assert.Null(restarted.GetInt32("missing"));
            Assert.Null(restarted.GetBoolean("missing"));
            Assert.True(File.Exists(Path.Combine(data, "shared_prefs", "melnetra.tests_preferences.xml")));
        }

        [Fact]
        public void UIHelper_dialogs_show_on_the_device_and_answer_its_button_presses()
        {
            var activity = ProbeActivity.Current;
            Device.Invoke(() => activity.ShowAlert("T", "alert"));
            Assert.Contains("dialog: T | alert", OnUi(Device.Screen));
            Device.Invoke(() => Device.Button("OK"));
            Assert.DoesNotContain("dialog:", OnUi(Device.Screen));

            var wait = OnUi(() => activity.ShowAlertAndWait("T", "wait", "Close"));
            Assert.False(wait.IsCompleted);
            Device.Invoke(() => Device.Button("Close"));
            Assert.True(wait.IsCompleted);

            var no = OnUi(() => activity.ShowConfirm("T", "sure?", "Yes", "No"));
            Device.Invoke(() => Device.Button("No"));
            var yes = OnUi(() => activity.ShowConfirm("T", "sure?", "Yes", "No"));
            Device.Invoke(() => Device.Button("Yes"));
            Assert.False(no.Result);
            Assert.True(yes.Result);

            Device.Invoke(() => activity.ShowProgress("Loading..."));
            Assert.Contains("progress: Loading...", OnUi(Device.Screen));
            Device.Invoke(() => activity.CloseProgress());
            Device.Invoke(() => activity.ShowToast("saved"));
            string screen = OnUi(Device.Screen);
            Assert.DoesNotContain("progress:", screen);
            Assert.Contains("toast: saved", screen);
        }

        [Fact]
        public void A_touch_outside_the_field_dismisses_the_keyboard_and_folders_lie_in_the_device()
        {
            Device.Invoke(() => Device.Type("field", "x"));
            Assert.Contains("keyboard: shown", OnUi(Device.Screen));
            Device.Invoke(() => Device.Tap("button", 0));
            Assert.DoesNotContain("keyboard: shown", OnUi(Device.Screen));

            Assert.Equal(Path.Combine(data, "cache"), AndroidFolder.Cache);
            Assert.True(Directory.Exists(AndroidFolder.Cache));
            Assert.Equal(Path.Combine(data, "sdcard"), AndroidFolder.ExternalStorage);
            Assert.Equal("Download", AndroidFolder.Downloads);
        }
    }
}
