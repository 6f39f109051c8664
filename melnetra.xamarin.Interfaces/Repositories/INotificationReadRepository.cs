/*
 * Contract whose four operations all take a NotificationReadModel; one returns a Response of
 * NotificationInfo items, and the other three return plain values with no Response wrapper.
 */
using System.Collections.Generic;

using melnetra.xamarin.Domains;

using melnetra.xamarin.Domains.Models;

namespace melnetra.xamarin.Interfaces.Repositories
{
    public interface INotificationReadRepository
    {
        Domains.Response<List<NotificationInfo>> GetNotificationRead(NotificationReadModel model);

        bool GetPower(NotificationReadModel model);

        string GetOTP(NotificationReadModel model);

        /// <summary>
        /// Returns a bare bool rather than a Response, so callers get no error detail from this
        /// call.
        /// </summary>
        bool SetNotificationRead(NotificationReadModel model);
    }
}
