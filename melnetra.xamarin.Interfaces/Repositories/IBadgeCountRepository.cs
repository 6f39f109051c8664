/*
 * Contract for a source that turns a FlowModel into an integer count.
 */
using melnetra.xamarin.Domains;

namespace melnetra.xamarin.Interfaces.Repositories
{
    public interface IBadgeCountRepository
    {
        int GetBadgeCount(FlowModel model);
    }
}
