/*
 * Posts a FlowContentModel to the content-parsing endpoint and returns the service's reply as a
 * Response of FlowContentInfo, with the call completing before the method returns.
 */
using System;
using Evmetra.Xamarin.Core;
using melnetra.xamarin.Domains;
using melnetra.xamarin.Domains.Models;
using melnetra.xamarin.Interfaces.Repositories;

namespace melnetra.xamarin.DataAccesses.Repository
{
    public class FlowContentRepository : RepositoryBase, IFlowContentRepository
    {
        public FlowContentRepository(string apiUrl, int timeOut) :
            base(apiUrl, timeOut)
        {
        }

        public Response<FlowContentInfo> GetFlowContent(FlowContentModel model)
        {
            string url = "Flow/ParsingContent";

            var httpClient = new TPHttpClient(
                string.Format("{0}/{1}", ApiUrl, url), TimeOut);

            try
            {

                return httpClient.PostJsonRequest<Response<FlowContentInfo>>(model);

            }
            catch (Exception ex)
            {
                // The original exception's type and message are replaced by the fixed message "4".
                throw new Exception("4");
            }


        }
    }
}
