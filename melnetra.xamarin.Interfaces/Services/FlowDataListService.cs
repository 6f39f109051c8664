/*
 * Thin service in front of IFlowDataListRepository. A FlowModel goes in, and the repository's
 * Response with its FlowInfo list comes back untouched. The ServiceContent is kept by ServiceBase
 * for error reporting.
 */
using System.Collections.Generic;
using melnetra.xamarin.Interfaces.Repositories;

using melnetra.xamarin.Domains;
using melnetra.xamarin.Domains.Models;

namespace melnetra.xamarin.Interfaces.Services
{
    public class FlowDataListService : ServiceBase
    {
        private IFlowDataListRepository flowDataListRepository;
        public FlowDataListService(IFlowDataListRepository flowDataListRepository, ServiceContent content)
            :
            base(content)
        {
            this.flowDataListRepository = flowDataListRepository;
        }

        public Domains.Response<List<FlowInfo>> GetFlowDataList(FlowModel model)
        {
            // The list is returned exactly as the repository built it; no filtering, copying or
            // empty-list substitution happens here.
            return flowDataListRepository.GetFlowDataList(model);
        }
    }
}
