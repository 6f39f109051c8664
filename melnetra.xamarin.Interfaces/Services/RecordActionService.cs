/*
 * Thin service that hands an ActionInfo to IRecordActionRepository and returns its string Response
 * unchanged. The ServiceContent goes to ServiceBase for error callbacks.
 */
using melnetra.xamarin.Interfaces.Repositories;

using melnetra.xamarin.Domains;
using melnetra.xamarin.Domains.Models;

namespace melnetra.xamarin.Interfaces.Services
{
    public class RecordActionService : ServiceBase
    {
        private IRecordActionRepository recordActionRepository;
        public RecordActionService(IRecordActionRepository recordActionRepository, ServiceContent content)
            :
            base(content)
        {
            this.recordActionRepository = recordActionRepository;
        }

        public Domains.Response<string> RecordAction(ActionInfo model)
        {
            // Repository exceptions are not caught, so they skip the ServiceBase error callback
            // and reach the caller.
            return recordActionRepository.RecordAction(model);
        }
    }
}
