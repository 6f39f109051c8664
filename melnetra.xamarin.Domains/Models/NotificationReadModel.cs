/*
 * One account's read flag for a service, held as a string.
 */
namespace melnetra.xamarin.Domains.Models
{
	public class NotificationReadModel
	{
		public string Account { get; set; }
		public string Service { get; set; }
		public string isRead { get; set; }
	}
}
