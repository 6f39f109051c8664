/*
 * Contract for sending a FormSubmitModel, with the outcome returned as a Response wrapping a
 * string.
 */
using System;

using melnetra.xamarin.Domains;

using melnetra.xamarin.Domains.Models;

namespace melnetra.xamarin.Interfaces.Repositories
{
    public interface IFormSubmitRepository
    {
        Domains.Response<String> FormSubmit(FormSubmitModel model);
    }
}
