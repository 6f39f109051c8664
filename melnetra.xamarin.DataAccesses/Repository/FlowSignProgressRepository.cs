/*
 * Fetches the sign-off progress of one flow by sending the same FlowContentModel used for content
 * parsing, and returns a Response wrapping a List of SignoffItem.
 */
using System;
using Evmetra.Xamarin.Core;
using melnetra.xamarin.Domains;
using melnetra.xamarin.Domains.Models;
using melnetra.xamarin.Interfaces.Repositories;

namespace melnetra.xamarin.DataAccesses.Repository
{
    public class FlowSignProgressRepository : RepositoryBase, IFlowSignProgressRepository
    {
        public FlowSignProgressRepository(string apiUrl, int timeOut) :
            base(apiUrl, timeOut)
        {
        }

        public Response<System.Collections.Generic.List<SignoffItem>> GetFlowSignProgress(FlowContentModel model)
        {
            string url = "Flow/SignProgress";

            // A client is built per call, so no client state carries over between requests.
            var httpClient = new TPHttpClient(
                string.Format("{0}/{1}", ApiUrl, url), TimeOut);

            try
            {
                return httpClient.PostJsonRequest<Response<System.Collections.Generic.List<SignoffItem>>>(model);
            }
            catch (Exception ex)
            {
                // Callers see only the fixed message "4", not the cause.
                throw new Exception("4");
            }
        }
    }
}
