/*
 * Numeric status codes, with zero meaning success and 99 covering other failures.
 */
namespace melnetra.xamarin.Domains
{
	public class ErrorCodes
	{
		public ErrorCodes ()
		{
		}

		public enum Status
		{
			Success = 0,
			AccountFail = 1,
			PasswordFail = 2,
			TokenFail = 3,
			ServerFail = 4,
			PushNotificationFail = 5,
			AppVersionFail = 7,
			OtherFail = 99
		}

	}

	
}
