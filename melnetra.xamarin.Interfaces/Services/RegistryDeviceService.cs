/*
 * Thin service that passes a DeviceInfo to IRegistryDeviceRepository and returns the string
 * Response unchanged. ServiceBase holds the ServiceContent for error reporting.
 */
using melnetra.xamarin.Interfaces.Repositories;

using melnetra.xamarin.Domains;
using melnetra.xamarin.Domains.Models;

namespace melnetra.xamarin.Interfaces.Services
{
    public class RegistryDeviceService : ServiceBase
    {
        private IRegistryDeviceRepository registryDeviceRepository;
        public RegistryDeviceService(IRegistryDeviceRepository registryDeviceRepository, ServiceContent content)
            :
            base(content)
        {
            this.registryDeviceRepository = registryDeviceRepository;
        }

        public Domains.Response<string> RegistryDevice(DeviceInfo model)
        {
            // The model is forwarded unchecked, so a null DeviceInfo reaches the repository as is.
            return registryDeviceRepository.RegistryDevice(model);
        }
    }
}
