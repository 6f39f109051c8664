/*
 * Extension methods that register a ConnectionMonitor for connectivity broadcasts on a Context and
 * later unregister it.
 */
using Android.Content;
using static Evmetra.Xamarin.Core.NetWork;

namespace Evmetra.Xamarin.Core.Droid.NetWork
{
    public static class NetWorkHelper
    {
        public static ConnectionMonitor RegisterNetworkDetect(this Context context, Network net)
        {
            var connectionUpdater = new ConnectionMonitor(net);
            var intentFilter = new IntentFilter(Android.Net.ConnectivityManager.ConnectivityAction);

            context.RegisterReceiver(connectionUpdater, intentFilter);
            // The monitor is returned because UnregisterNetworkDetect must be given this same
            // instance.
            return connectionUpdater;
        }

        public static void UnregisterNetworkDetect(this Context context, ConnectionMonitor connectionMonitor)
        {
            context.UnregisterReceiver(connectionMonitor);
        }
    }
}
