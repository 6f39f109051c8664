/*
 * Submits a form by posting a FormSubmitModel to the submittal endpoint and returns the reply as a
 * Response of string.
 */
using System;
using Evmetra.Xamarin.Core;
using melnetra.xamarin.Domains;
using melnetra.xamarin.Domains.Models;
using melnetra.xamarin.Interfaces.Repositories;

namespace melnetra.xamarin.DataAccesses.Repository
{
    public class FormSubmitRepository : RepositoryBase, IFormSubmitRepository
    {
        public FormSubmitRepository(string apiUrl, int timeOut) :
            base(apiUrl, timeOut)
        {
        }

        public Response<string> FormSubmit(FormSubmitModel model)
        {
            string url = "Flow/FormSubmittal";

            // The timeout is the value given to the constructor and kept by RepositoryBase.
            var httpClient = new TPHttpClient(
                string.Format("{0}/{1}", ApiUrl, url), TimeOut);

            try
            {
                return httpClient.PostJsonRequest<Response<string>>(model);
            }
            catch (Exception ex)
            {
                // Any exception is replaced by one carrying only "4".
                throw new Exception("4");
            }
        }



    }
}
