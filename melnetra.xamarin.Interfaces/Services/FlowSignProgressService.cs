/*
 * Thin service in front of IFlowSignProgressRepository. It takes a FlowContentModel, the same
 * input type as FlowContentService, so one model can drive both lookups. The repository's Response
 * of SignoffItem entries is returned unchanged.
 */
using System.Collections.Generic;
using melnetra.xamarin.Interfaces.Repositories;

using melnetra.xamarin.Domains;
using melnetra.xamarin.Domains.Models;

namespace melnetra.xamarin.Interfaces.Services
{
    public class FlowSignProgressService : ServiceBase
    {
        private IFlowSignProgressRepository flowSignProgressRepository;
        public FlowSignProgressService(IFlowSignProgressRepository flowSignProgressRepository, ServiceContent content)
            :
            base(content)
        {
            this.flowSignProgressRepository = flowSignProgressRepository;
        }

        public Domains.Response<List<SignoffItem>> GetFlowSignProgress(FlowContentModel model)
        {
            // Exceptions from the repository are not caught here, so they bypass the ServiceBase
            // error callback and reach the caller.
            return flowSignProgressRepository.GetFlowSignProgress(model);
        }
    }
}
