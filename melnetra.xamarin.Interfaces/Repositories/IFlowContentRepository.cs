/*
 * Contract for fetching flow content: a FlowContentModel goes in, and a Response wrapping
 * FlowContentInfo comes out.
 */
using melnetra.xamarin.Domains;


using melnetra.xamarin.Domains.Models;

namespace melnetra.xamarin.Interfaces.Repositories
{
    public interface IFlowContentRepository
    {
        Domains.Response<FlowContentInfo> GetFlowContent(FlowContentModel model);
    }
}
