/*
 * Thin service that hands a LoginModel to ILoginRepository and returns the Response carrying
 * UserInfo unchanged. ServiceBase keeps the ServiceContent.
 */
using melnetra.xamarin.Interfaces.Repositories;
using melnetra.xamarin.Domains;

namespace melnetra.xamarin.Interfaces.Services
{
    public class LoginService : ServiceBase
    {
        private ILoginRepository loginRepository;
        public LoginService(ILoginRepository loginRepository, ServiceContent content)
            :
            base(content)
        {
            this.loginRepository = loginRepository;
        }

        public Domains.Response<UserInfo> Login(LoginModel model)
        {
            // Any exception from the repository propagates to the caller rather than through
            // OnError.
            return loginRepository.Login(model);
        }
    }
}
