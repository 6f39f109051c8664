/*
 * Holds the NetworkType values that NetworkDetect reports: no network, Wi-Fi or cellular.
 */
namespace Evmetra.Xamarin.Core
{
    public class NetWork
    {
        /// <summary>
        /// 網路類型
        /// </summary>
        public enum NetworkType
        {
            None,
            Wifi,
            Cellular
        }
    }
}
