/*
 * Android implementation of NetworkDetect. HasNetworkState and NetworkType query the active
 * network on every call, while SetChangeType lets ConnectionMonitor push broadcast-driven changes
 * into the base class.
 */
using Android.Net;
using static Evmetra.Xamarin.Core.NetWork;

namespace Evmetra.Xamarin.Core.Droid
{
    public class Network : NetworkDetect
    {
        /// <summary>
        /// Captured once from the application context, so no Activity reference is held.
        /// </summary>
        private Android.Content.Context _context = Android.App.Application.Context;

        public override bool HasNetworkState()
        {
            ConnectivityManager cmgr = (ConnectivityManager)_context.GetSystemService(Android.Content.Context.ConnectivityService);
            NetworkInfo ninfo = cmgr.ActiveNetworkInfo;
            return ninfo != null && ninfo.IsConnected;
        }

        public override NetworkType NetworkType
        {
            get
            {
                var state = NetworkType.None;

                ConnectivityManager cmgr = (ConnectivityManager)_context.GetSystemService(Android.Content.Context.ConnectivityService);

                NetworkInfo ninfo = cmgr.ActiveNetworkInfo;
                // A null active network means no connection. Wi-Fi and mobile map as in
                // ConnectionMonitor, and any other type becomes None.
                if (ninfo != null)
                {
                    state = (ninfo.Type == ConnectivityType.Wifi) ? NetworkType.Wifi :
                        (ninfo.Type == ConnectivityType.Mobile) ? NetworkType.Cellular : NetworkType.None;
                }
                return state;
            }
        }

        internal void SetChangeType(NetworkType type)
        {
            SetChange(type);
        }
    }
}
