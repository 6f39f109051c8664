/*
 * Writes a user action log entry by posting an ActionInfo to the user-log endpoint and returns the
 * reply as a Response of string.
 */
using System;
using Evmetra.Xamarin.Core;
using melnetra.xamarin.Domains;
using melnetra.xamarin.Domains.Models;
using melnetra.xamarin.Interfaces.Repositories;

namespace melnetra.xamarin.DataAccesses.Repository
{
    public class RecordActionRepository : RepositoryBase, IRecordActionRepository
    {
        public RecordActionRepository(string apiUrl, int timeOut) :
            base(apiUrl, timeOut)
        {
        }

        public Response<string> RecordAction(Domains.Models.ActionInfo model)
        {
            string url = "Auth/InsertUserLog";

            // Resolves to ApiUrl plus "/Auth/InsertUserLog".
            var httpClient = new TPHttpClient(
                string.Format("{0}/{1}", ApiUrl, url), TimeOut);

            try
            {
                return httpClient.PostJsonRequest<Response<string>>(model);
            }
            catch (Exception ex)
            {
                // A failed log call is not swallowed but throws with message "4", so callers must
                // catch it if logging should not interrupt them.
                throw new Exception("4");
            }



        }
    }
}
