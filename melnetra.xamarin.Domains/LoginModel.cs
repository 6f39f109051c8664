/*
 * Holds login input (account, password and app version) and a user profile whose last password-set
 * time is nullable and so may be absent.
 */
using System;

namespace melnetra.xamarin.Domains
{
	public class LoginModel
	{
		public string Account { get; set; }
		public string Pwd { get; set; }
		public string AppVersion { get; set; }
		public LoginModel ()
		{
		}
	}

	public class UserInfo
	{
		public string Name { get; set; }
		public string Department { get; set; }
		public DateTime? LastPasswordSet { get; set; }
		public UserInfo ()
		{

		}
	}

}
