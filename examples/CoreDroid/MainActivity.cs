/*
 * Demo activity that shows the current network type next to the Android folder paths. It rewrites
 * that text whenever the Network detector raises NetworkChanged. A button awaits a confirm dialog
 * and shows the answer in a toast. RegisterNetworkDetect returns a ConnectionMonitor that is kept
 * in a field so OnDestroy can unregister that same monitor.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Evmetra.Xamarin.Core.Droid.NetWork;
using static Evmetra.Xamarin.Core.NetWork;

namespace Evmetra.Xamarin.Core.Droid.Example
{
    /// <summary>
    /// 範例：顯示網路狀態與 Android 目錄，網路變更時更新；按鈕詢問後以 Toast 顯示回答
    /// </summary>
    [Activity(Label = "@string/app_name", MainLauncher = true)]
    public class MainActivity : Activity
    {
        private Network network;
        private ConnectionMonitor monitor;
        private TextView status;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.main);
            status = FindViewById<TextView>(Resource.Id.status);

            network = new Network();
            // Shows the type once at start; the handler below only fires on later changes.
            ShowStatus(network.NetworkType);
            network.NetworkChanged += (sender, type) => ShowStatus(type);
            monitor = this.RegisterNetworkDetect(network);

            FindViewById<Button>(Resource.Id.ask).Click += async (sender, e) =>
            {
                bool answer = await this.ShowConfirm("Core.Droid", "Show a toast?", "Yes", "No");
                this.ShowToast("Answer: " + (answer ? "Yes" : "No"));
            };
        }

        protected override void OnDestroy()
        {
            // Undoes the registration made in OnCreate, using the monitor it returned, before the
            // activity is torn down.
            this.UnregisterNetworkDetect(monitor);
            base.OnDestroy();
        }

        private void ShowStatus(NetworkType type)
        {
            // Rebuilds the whole text on each call, so the folder paths are read again on every
            // network change.
            status.Text = "Network: " + type
                + "\nAppFile: " + AndroidFolder.AppFile
                + "\nExternalStorage: " + AndroidFolder.ExternalStorage
                + "\nCache: " + AndroidFolder.Cache
                + "\nMovies: " + AndroidFolder.Movies
                + "\nMusic: " + AndroidFolder.Music
                + "\nPictures: " + AndroidFolder.Pictures
                + "\nDownloads: " + AndroidFolder.Downloads;
        }
    }
}
