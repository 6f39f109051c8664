using System;
using static Evmetra.Xamarin.Core.NetWork;

namespace Evmetra.Xamarin.Core
{
    /// <summary>
    /// 偵測網路狀態；平台實作回報目前狀態，並透過 SetChange 通知變更
    /// </summary>
    public abstract class NetworkDetect
    {
        /// <summary>
        /// Raised with the new type each time the platform reports a network change.
        /// </summary>
        public event EventHandler<NetworkType> NetworkChanged;

        public abstract bool HasNetworkState();

        public abstract NetworkType NetworkType { get; }

        protected void SetChange(NetworkType type)
        {
            NetworkChanged?.Invoke(this, type);
        }
    }
}
