/*
 * Contract that registers a DeviceInfo and returns a Response wrapping a string result.
 */
using System;

using melnetra.xamarin.Domains;

using melnetra.xamarin.Domains.Models;

namespace melnetra.xamarin.Interfaces.Repositories
{
    public interface IRegistryDeviceRepository
    {
        Domains.Response<String> RegistryDevice(DeviceInfo model);
    }
}
