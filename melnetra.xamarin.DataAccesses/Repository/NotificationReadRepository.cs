/*
 * Groups four calls against the auth and token endpoints, each posting a NotificationReadModel:
 * reading an account's notifications, getting a bool from the power endpoint, fetching a token
 * from Token/GetOTP, and marking notifications read. Every method builds its own client from
 * ApiUrl and TimeOut. The calls therefore need no set order and share no state beyond those two
 * values. Each method turns any failure into an Exception with the fixed message "4".
 */
using System;
using melnetra.xamarin.Domains;
using melnetra.xamarin.Domains.Models;
using melnetra.xamarin.Interfaces.Repositories;
using Evmetra.Xamarin.Core;

namespace melnetra.xamarin.DataAccesses.Repository
{
    public class NotificationReadRepository : RepositoryBase, INotificationReadRepository
    {
        public NotificationReadRepository(string apiUrl, int timeOut) :
            base(apiUrl, timeOut)
        {
        }

        public Domains.Response<System.Collections.Generic.List<NotificationInfo>> GetNotificationRead(Domains.Models.NotificationReadModel model)
        {
            string url = "auth/getNotificationsReadByAccount";

            var httpClient = new TPHttpClient(
                string.Format("{0}/{1}", ApiUrl, url), TimeOut);

            try
            {
                return httpClient.PostJsonRequest<Response<System.Collections.Generic.List<NotificationInfo>>>(model);
            }
            catch (Exception)
            {
                throw new Exception("4");
            }
        }

        /// <summary>
        /// Returns the bool the service posts back for the account, with no Response wrapper around
        /// it.
        /// </summary>
        public bool GetPower(NotificationReadModel model)
        {
            string url = "auth/getPowerByAccount";

            var httpClient = new TPHttpClient(
                string.Format("{0}/{1}", ApiUrl, url), TimeOut);

            try
            {
                return httpClient.PostJsonRequest<bool>(model);
            }
            catch (Exception)
            {
                throw new Exception("4");
            }
        }


        public string GetOTP(Domains.Models.NotificationReadModel model)
        {
            string url = "Token/GetOTP";

            var httpClient = new TPHttpClient(
                string.Format("{0}/{1}", ApiUrl, url), TimeOut);

            try
            {
                // Only Auth_Token is passed back. If the request yields null, the resulting
                // NullReferenceException is also caught and rethrown as "4".
                return httpClient.PostJsonRequest<AuthModel>(model).Auth_Token;
            }
            catch (Exception)
            {
                throw new Exception("4");
            }
        }

        /// <summary>
        /// Returns the service's bool outcome, so a false reply comes back as a value, while any
        /// exception throws instead.
        /// </summary>
        public bool SetNotificationRead(NotificationReadModel model)
        {
            string url = "auth/setNotificationReadByAccount";

            var httpClient = new TPHttpClient(
                string.Format("{0}/{1}", ApiUrl, url), TimeOut);

            try
            {
                return httpClient.PostJsonRequest<bool>(model);
            }
            catch (Exception)
            {
                throw new Exception("4");
            }
        }



    }
}
