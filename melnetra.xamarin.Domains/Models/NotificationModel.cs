/*
 * A notification for a list of accounts, with title, message and service.
 */
using System.Collections.Generic;
namespace melnetra.xamarin.Domains.Models
{
	public class NotificationModel
	{
		public List<string> Accounts { get; set; }
		public string Title { get; set; }
		public string Message { get; set; }
		public string Service { get; set; }
	}
}
