/*
 * Thin service that passes a FlowModel straight to the injected repository and returns its integer
 * unchanged. Its ServiceContent goes to ServiceBase for error reporting.
 */
using melnetra.xamarin.Interfaces.Repositories;
using melnetra.xamarin.Domains;

namespace melnetra.xamarin.Interfaces.Services
{
    public class BadgeCountService : ServiceBase
    {
        private IBadgeCountRepository badgeCountRepository;
        public BadgeCountService(IBadgeCountRepository badgeCountRepository, ServiceContent content)
            :
            base(content)
        {
            this.badgeCountRepository = badgeCountRepository;
        }

        public int GetBadgeCount(FlowModel model)
        {
            // The constructor stores whatever repository it is given, so a null one only shows up
            // as an exception when this runs.
            return badgeCountRepository.GetBadgeCount(model);
        }
    }
}
