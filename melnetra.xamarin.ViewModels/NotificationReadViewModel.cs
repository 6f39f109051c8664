using System;
using System.Collections.Generic;
using melnetra.xamarin.Domains;
using melnetra.xamarin.Domains.Models;
using Evmetra.Xamarin.Core;

namespace melnetra.xamarin.ViewModels
{
    /// <summary>
    /// View model for notification read state, permission checks and one-time codes. Every call
    /// needs NetworkDetect set first; with no network it raises an error event and returns the
    /// default result instead of calling the service, and so it does when the service throws.
    /// </summary>
    public class NotificationReadViewModel : ViewModelBase
    {
        private IPreferences preferences;
        private enum Priority
        {
            IsFast = 1,
            IsHighFast = 2
        }

        public string Account { get; set; }
        public string Service { get; set; }
        public string isRead { get; set; }
        public NetworkDetect NetworkDetect { get; set; }

        /// <summary>
        /// Copies the isRead value of this instance, not a parameter, into the new view model.
        /// Service is left null.
        /// </summary>
        public NotificationReadViewModel GetNotificationReadViewModel(string account, NetworkDetect NetworkDetect)
        {
            return new NotificationReadViewModel
            {
                Account = account,
                isRead = isRead,
                NetworkDetect = NetworkDetect
            };
        }

        /// <summary>
        /// The result is an empty Response with no Data when there is no network or the service
        /// call throws.
        /// </summary>
        public Response<List<NotificationInfo>> GetNotificationRead(IPreferences preferences)
        {
            this.preferences = preferences;
            var response = new Response<List<NotificationInfo>>();

            if (NetworkDetect.HasNetworkState())
            {
                var model = new NotificationReadModel()
                {
                    Account = Account,
                    isRead = isRead
                };

                try
                {
                    response = ServiceContext.NotificationReadService.GetNotificationRead(model);
                }
                catch (Exception ex)
                {
                    ParsingErrorMsg(ex.Message, this.preferences);
                }

            }
            else
            {
                OnErrorEvent(new ErrorInfo
                {
                    ErrorMessage = "沒有網路"
                });
            }

            return response;
        }

        /// <summary>
        /// Uses its parameters rather than the instance properties. It returns false when there is
        /// no network or the call throws; only the error event tells a failure from a denial.
        /// </summary>
        public bool GetPower(string Account, string Service, NetworkDetect NetworkDetect)
        {
            bool response = false;
            if (NetworkDetect.HasNetworkState())
            {
                var model = new NotificationReadModel()
                {
                    Account = Account,
                    Service = Service
                };

                try
                {
                    response = ServiceContext.NotificationReadService.GetPower(model);
                }
                catch (Exception ex)
                {
                    ParsingErrorMsg(ex.Message, this.preferences);
                }

            }
            else
            {
                OnErrorEvent(new ErrorInfo
                {
                    ErrorMessage = "沒有網路"
                });
            }

            return response;
        }

        public NotificationReadViewModel SetNotificationReadViewModel(string account, string service, string isRead, NetworkDetect NetworkDetect)
        {
            return new NotificationReadViewModel
            {
                Account = account,
                Service = service,
                isRead = isRead,
                NetworkDetect = NetworkDetect
            };
        }

        /// <summary>
        /// Sends the Account, Service and isRead properties. It returns false, and raises the error
        /// event, with no network or on any exception.
        /// </summary>
        public bool SetNotificationRead(IPreferences preferences)
        {
            this.preferences = preferences;
            bool iSuccess = false;

            if (NetworkDetect.HasNetworkState())
            {
                var model = new NotificationReadModel()
                {
                    Account = Account,
                    Service = Service,
                    isRead = isRead
                };

                try
                {                   
                    iSuccess = ServiceContext.NotificationReadService.SetNotificationRead(model);
                }
                catch (Exception ex)
                {
                    ParsingErrorMsg(ex.Message, this.preferences);
                }

            }
            else
            {
                OnErrorEvent(new ErrorInfo
                {
                    ErrorMessage = "沒有網路"
                });
            }

            return iSuccess;
        }

        /// <summary>
        /// Returns an empty string, and raises the error event, when there is no network or the
        /// service throws. Callers should treat an empty value as "no code".
        /// </summary>
        public string GetOTP(string Account, NetworkDetect NetworkDetect)
        {
            string otpcode = "";
            if (NetworkDetect.HasNetworkState())
            {
                var model = new NotificationReadModel()
                {
                    Account = Account
                };

                try
                {
                    otpcode = ServiceContext.NotificationReadService.GetOTP(model);
                }
                catch (Exception ex)
                {
                    ParsingErrorMsg(ex.Message, this.preferences);
                }

            }
            else
            {
                OnErrorEvent(new ErrorInfo
                {
                    ErrorMessage = "沒有網路"
                });
            }

            return otpcode;
        }

    }
}
