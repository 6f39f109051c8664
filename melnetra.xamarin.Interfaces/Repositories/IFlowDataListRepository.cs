/*
 * Contract that turns a FlowModel query into a Response holding a list of FlowInfo.
 */
using System.Collections.Generic;
using melnetra.xamarin.Domains;

namespace melnetra.xamarin.Interfaces.Repositories
{
    public interface IFlowDataListRepository
    {
        Domains.Response<List<FlowInfo>> GetFlowDataList(FlowModel model);
    }
}
