/*
 * Service that forwards the four NotificationReadModel operations to INotificationReadRepository
 * one to one, adding no logic of its own. Only GetNotificationRead returns a Response; the other
 * three return bare values, so failure detail is up to the repository.
 */
using System;
using System.Collections.Generic;
using melnetra.xamarin.Interfaces.Repositories;

using melnetra.xamarin.Domains;
using melnetra.xamarin.Domains.Models;

namespace melnetra.xamarin.Interfaces.Services
{
    public class NotificationReadService : ServiceBase
    {
        private INotificationReadRepository notificationReadRepository;
        public NotificationReadService(INotificationReadRepository notificationReadRepository, ServiceContent content)
            :
            base(content)
        {
            this.notificationReadRepository = notificationReadRepository;
        }

        public Domains.Response<List<NotificationInfo>> GetNotificationRead(NotificationReadModel model)
        {
            // The repository's Response is returned as is, including any error it carries.
            return notificationReadRepository.GetNotificationRead(model);
        }

        public bool GetPower(NotificationReadModel model)
        {
            // A false result here cannot be told apart from a failed call unless the repository
            // throws.
            return notificationReadRepository.GetPower(model);
        }


        public String GetOTP(NotificationReadModel model)
        {
            // Passes back whatever string the repository produces, null included; nothing is
            // checked or transformed here.
            return notificationReadRepository.GetOTP(model);
        }

        public bool SetNotificationRead(NotificationReadModel model)
        {
            // The bool comes straight from the repository; this layer neither retries nor reports
            // through OnError.
            return notificationReadRepository.SetNotificationRead(model);
        }
    }
}
