/*
 * Sends a login model to the user-validation endpoint and hands back the reply typed as a Response
 * of UserInfo.
 */
using System;
using Evmetra.Xamarin.Core;
using melnetra.xamarin.Domains;
using melnetra.xamarin.Interfaces.Repositories;

namespace melnetra.xamarin.DataAccesses
{
    public class AuthRepository : RepositoryBase, ILoginRepository
    {
        public AuthRepository(string apiUrl, int timeOut) :
            base(apiUrl, timeOut)
        {
        }

        public Response<UserInfo> Login(LoginModel model)
        {
            string url = "Auth/ValidateUser";

            // ApiUrl has any trailing slash trimmed, so a base of "base/" yields
            // "base/Auth/ValidateUser".
            var httpClient = new TPHttpClient(
                string.Format("{0}/{1}", ApiUrl, url), TimeOut);

            try
            {
                return httpClient.PostJsonRequest<Response<UserInfo>>(model);
            }
            catch (Exception ex)
            {
                // Only the message survives, so callers get a plain Exception without the original
                // type.
                throw new Exception(ex.Message);
            }

        }
    }
}
