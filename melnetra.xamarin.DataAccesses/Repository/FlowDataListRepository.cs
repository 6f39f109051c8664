/*
 * Retrieves the flows for the account in a FlowModel, returning them as a Response wrapping a List
 * of FlowInfo. It takes the same FlowModel type as the badge-count repository.
 */
using System;
using Evmetra.Xamarin.Core;
using melnetra.xamarin.Domains;
using melnetra.xamarin.Domains.Models;
using melnetra.xamarin.Interfaces.Repositories;

namespace melnetra.xamarin.DataAccesses.Repository
{
    public class FlowDataListRepository : RepositoryBase, IFlowDataListRepository
    {
        public FlowDataListRepository(string apiUrl, int timeOut) :
            base(apiUrl, timeOut)
        {
        }

        public Response<System.Collections.Generic.List<FlowInfo>> GetFlowDataList(Domains.FlowModel model)
        {
            string url = "Flow/GetFlowDataListByAccount";

            // The endpoint path is appended to ApiUrl with a single slash between them.
            var httpClient = new TPHttpClient(
                string.Format("{0}/{1}", ApiUrl, url), TimeOut);

            try
            {
                return httpClient.PostJsonRequest<Response<System.Collections.Generic.List<FlowInfo>>>(model);
            }
            catch (Exception ex)
            {
                // Every failure collapses to the message "4".
                throw new Exception("4");
            }


        }
    }
}
