/*
 * Fetches the badge count for the account in a FlowModel and returns it as a bare int rather than
 * wrapped in a Response.
 */
using System;
using Evmetra.Xamarin.Core;
using melnetra.xamarin.Domains;
using melnetra.xamarin.Domains.Models;
using melnetra.xamarin.Interfaces.Repositories;

namespace melnetra.xamarin.DataAccesses.Repository
{
    public class BadgeCountRepository : RepositoryBase,IBadgeCountRepository
    {
        public BadgeCountRepository(string apiUrl, int timeOut) :
            base(apiUrl, timeOut)
        {
        }

        public int GetBadgeCount(Domains.FlowModel model)
        {
            string url = "Flow/GetBadgeCountByAccount";

            // Each call builds its own client from the ApiUrl and TimeOut kept by RepositoryBase.
            var httpClient = new TPHttpClient(
                string.Format("{0}/{1}", ApiUrl, url), TimeOut);

            try
            {
                return httpClient.PostJsonRequest<int>(model);
            }
            catch (Exception ex)
            {
                // Any failure reaches the caller as a new Exception with the fixed message "4",
                // without the original exception attached.
                throw new Exception("4");
            }


        }
    }
}
