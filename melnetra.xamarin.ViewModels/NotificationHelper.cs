/*
 * Builds the device and action records sent to the server and posts them through ServiceContext.
 * RegistryDeviceInfo sends the device record on a pool thread and, on success, saves its device
 * token to preferences, which LoginViewModel reads to set HasDeviceToken. RecordActionInfo sends
 * an action record on the caller's thread and discards any exception.
 */
using System;
using System.Threading.Tasks;
using melnetra.xamarin.Domains;
using melnetra.xamarin.Domains.Models;
using Evmetra.Xamarin.Core;

namespace melnetra.xamarin.ViewModels
{
    public class NotificationHelper
    {
        IPreferences preferences;

        public NetworkDetect NetworkDetect { get; set; }

        /// <summary>
        /// Copies the arguments one-to-one into a new DeviceInfo with no checks, so null arguments
        /// pass straight through.
        /// </summary>
        public DeviceInfo GetDeviceInfo(string account, string authToken, string deviceToken, string platform, string CurrentDevice, string AppVersion, string DeviceModel, string Vender)
        {
            return (new DeviceInfo()
            {
                Account = account,
                AuthToken = authToken,
                DeviceToken = deviceToken,
                PlatForm = platform,
                CurrentDevice = CurrentDevice,
                AppVersion = AppVersion,
                DeviceModel = DeviceModel,
                Vender = Vender,
            }
            );
        }

        public ActionInfo GetActionInfo(string account, string platform, string action)
        {
            return (new ActionInfo()
            {
                Account = account,
                PlatForm = platform,
                Action = action,
            }
            );
        }

        /// <summary>
        /// async void, so the caller gets control back at the first await and cannot await
        /// completion; exceptions from the service call are caught below.
        /// </summary>
        public async void RegistryDeviceInfo(DeviceInfo deviceInfo, IPreferences preferences)
        {
            // The field is replaced on each call, so the instance keeps whichever preferences
            // object was passed last.
            this.preferences = preferences;
            Response<string> response;
            try
            {
                response = await Task.Run(() =>
                {
                    return ServiceContext.RegistryDeviceService.RegistryDevice(deviceInfo);
                });

                if (response != null && response.IsSuccess)
                {
                    // Stores the token from the record just sent, not a value taken from the
                    // response.
                    this.preferences.Set("DeviceToken", deviceInfo.DeviceToken);
                }
            }
            catch (Exception ex)
            {
                response = NewResponse();
                response.MessageCode = ex.Message;
            }
        }

        public void RecordActionInfo(ActionInfo actionInfo, IPreferences preferences)
        {
            this.preferences = preferences;
            try
            {
                // Blocking call on the current thread; any exception is swallowed, so a failed
                // record leaves no trace.
                ServiceContext.RecordActionService.RecordAction(actionInfo);
            }
            catch (Exception)
            {
            }
        }

        Response<string> NewResponse()
        {
            return new Response<string>();
        }
    }
}
