/*
 * Registers a device by posting its DeviceInfo to the device-registry endpoint and returns the
 * reply as a Response of string.
 */
using System;
using Evmetra.Xamarin.Core;
using melnetra.xamarin.Domains;
using melnetra.xamarin.Domains.Models;
using melnetra.xamarin.Interfaces.Repositories;

namespace melnetra.xamarin.DataAccesses.Repository
{
    public class RegistryDeviceRepository : RepositoryBase, IRegistryDeviceRepository
    {
        public RegistryDeviceRepository(string apiUrl, int timeOut) :
            base(apiUrl, timeOut)
        {
        }

        public Response<string> RegistryDevice(Domains.Models.DeviceInfo model)
        {
            string url = "Auth/RegistryDevice";

            // Each call uses a new client configured with the repository's ApiUrl and TimeOut.
            var httpClient = new TPHttpClient(
                string.Format("{0}/{1}", ApiUrl, url), TimeOut);

            try
            {
                return httpClient.PostJsonRequest<Response<string>>(model);
            }
            catch (Exception ex)
            {
                // Failures surface only as the message "4".
                throw new Exception("4");
            }
        }
    }
}
