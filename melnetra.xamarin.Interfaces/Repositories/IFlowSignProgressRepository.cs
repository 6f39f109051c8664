/*
 * Contract that takes the same FlowContentModel used for flow content and returns a Response
 * holding a list of SignoffItem entries.
 */
using System.Collections.Generic;

using melnetra.xamarin.Domains;


using melnetra.xamarin.Domains.Models;

namespace melnetra.xamarin.Interfaces.Repositories
{
    public interface IFlowSignProgressRepository
    {
        Domains.Response<List<SignoffItem>> GetFlowSignProgress(FlowContentModel model);
    }
}
