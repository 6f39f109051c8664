/*
 * Receives connectivity-change broadcasts and pushes the resulting connection kind into the
 * Network object given at construction. That object is the receiver's only state.
 */
using Android.Content;
using Android.Net;

namespace Evmetra.Xamarin.Core.Droid
{
    public class ConnectionMonitor : BroadcastReceiver
    {
        private Network _netWork;

        public ConnectionMonitor(Network netWork)
        {
            _netWork = netWork;
        }

        public override void OnReceive(Context context, Intent intent)
        {
            if (intent.Action != ConnectivityManager.ConnectivityAction)
                return;

            // The extra carries the NetworkInfo describing the network whose state changed.
            var activeCell = intent.GetParcelableExtra(ConnectivityManager.ExtraNetworkInfo) as Android.Net.NetworkInfo;

            if (activeCell.IsConnected)
            {
                if (activeCell.Type == ConnectivityType.Wifi)
                    _netWork.SetChangeType(Core.NetWork.NetworkType.Wifi);
                else if (activeCell.Type == ConnectivityType.Mobile)
                    _netWork.SetChangeType(Core.NetWork.NetworkType.Cellular);
                else
                {
                    _netWork.SetChangeType(Core.NetWork.NetworkType.None);
                }
            }
            else
            {
                _netWork.SetChangeType(Core.NetWork.NetworkType.None);
            }
        }
    }
}
