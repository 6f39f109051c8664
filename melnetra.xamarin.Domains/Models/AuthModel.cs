/*
 * Authentication result holding success flag and message as strings, plus token and account.
 */
namespace melnetra.xamarin.Domains.Models
{
	public class AuthModel
	{
		public string IsSuccess { get; set; }
		public string Msg { get; set; }
		public string Auth_Token { get; set; }
		public string Account { get; set; }
	}
}
