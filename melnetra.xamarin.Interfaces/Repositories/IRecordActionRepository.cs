/*
 * Contract that records an ActionInfo and returns a Response wrapping a string result.
 */
using System;

using melnetra.xamarin.Domains;

using melnetra.xamarin.Domains.Models;

namespace melnetra.xamarin.Interfaces.Repositories
{
    public interface IRecordActionRepository
    {
        Domains.Response<String> RecordAction(ActionInfo model);
    }
}
