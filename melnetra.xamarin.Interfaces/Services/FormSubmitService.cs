/*
 * Thin service that forwards a FormSubmitModel to IFormSubmitRepository and returns its string
 * Response untouched. The ServiceContent is passed to ServiceBase for error callbacks.
 */
using melnetra.xamarin.Interfaces.Repositories;

using melnetra.xamarin.Domains;

using melnetra.xamarin.Domains.Models;

namespace melnetra.xamarin.Interfaces.Services
{
    public class FormSubmitService : ServiceBase
    {
        private IFormSubmitRepository formSubmitRepository;
        public FormSubmitService(IFormSubmitRepository formSubmitRepository, ServiceContent content)
            :
            base(content)
        {
            this.formSubmitRepository = formSubmitRepository;
        }

        public Domains.Response<string> FormSubmit(FormSubmitModel model)
        {
            // No validation of the model happens here, so a null or incomplete model reaches the
            // repository as is.
            return formSubmitRepository.FormSubmit(model);
        }
    }
}
