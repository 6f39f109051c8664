/*
 * Contract that exchanges a LoginModel for a Response carrying UserInfo.
 */
using melnetra.xamarin.Domains;

namespace melnetra.xamarin.Interfaces.Repositories
{
    public interface ILoginRepository
    {
        Domains.Response<UserInfo> Login(LoginModel model);
    }
}
