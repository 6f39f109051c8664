/*
 * Fetches the pending-item count for one account through the badge count service, synchronously on
 * the caller's thread. A caller first builds a configured instance with GetBadgeCountViewModel,
 * then calls GetBadgeCount on that instance. GetBadgeCount reads Account, AuthToken and
 * NetworkDetect from the instance and passes any exception message to the base class's
 * ParsingErrorMsg.
 */
using melnetra.xamarin.Domains.Models;
using melnetra.xamarin.Domains;
using System;
using Evmetra.Xamarin.Core;

namespace melnetra.xamarin.ViewModels
{
    public class BadgeCountViewModel : ViewModelBase
    {
        private IPreferences preferences;
        private enum Priority
        {
            IsFast = 1,
            IsHighFast = 2
        }

        public string Account { get; set; }
        public string AuthToken { get; set; }
        public NetworkDetect NetworkDetect { get; set; }

        /// <summary>
        /// Ignores the state of the instance it is called on and returns a fresh one. NetworkDetect
        /// must be non-null on the returned instance, because GetBadgeCount dereferences it before
        /// anything else.
        /// </summary>
        public BadgeCountViewModel GetBadgeCountViewModel(string account, string authToken,NetworkDetect NetworkDetect)
        {
            return new BadgeCountViewModel
            {
                Account = account,
                AuthToken = authToken,
                NetworkDetect = NetworkDetect
            };
        }

        /// <summary>
        /// Returns 0 when there is no network or the service throws, so 0 does not always mean
        /// nothing is pending; both raise the error event.
        /// </summary>
        public int GetBadgeCount(IPreferences preferences)
        {
            // Kept in the field so the error path below reports with the preferences from this
            // call.
            this.preferences = preferences;
            int iBadgeCount = 0;

            if (NetworkDetect.HasNetworkState())
            {
                var user = new FlowModel()
                {
                    Account = Account,
                    AuthToken = AuthToken
                };

                try
                {
                    iBadgeCount = ServiceContext.BadgeCountService.GetBadgeCount(user);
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

            return iBadgeCount;
        }

    }
}
