/*
 * Records an account's action on a platform, with the action held as a string code.
 */
using System;

namespace melnetra.xamarin.Domains.Models
{
	public class ActionInfo
	{
		public string Account { get; set; }
		public string PlatForm { get; set; }
		public string Action { get; set; }//1Login 2Logout 3Notification 4Deep Link

		public ActionInfo ()
		{
		}
	}
}
