/*
 * Thin service in front of IFlowContentRepository. It forwards each FlowContentModel and hands
 * back the repository's Response as is, while ServiceBase holds the ServiceContent for error
 * callbacks.
 */
using melnetra.xamarin.Interfaces.Repositories;

using melnetra.xamarin.Domains;
using melnetra.xamarin.Domains.Models;

namespace melnetra.xamarin.Interfaces.Services
{
    public class FlowContentService : ServiceBase
    {
        private IFlowContentRepository flowContentRepository;
        public FlowContentService(IFlowContentRepository flowContentRepository, ServiceContent content)
            :
            base(content)
        {
            this.flowContentRepository = flowContentRepository;
        }

        public Domains.Response<FlowContentInfo> GetFlowContent(FlowContentModel model)
        {
            // Nothing is caught or wrapped here, so repository exceptions reach the caller
            // directly instead of going through OnError.
            return flowContentRepository.GetFlowContent(model);
        }
    }
}
