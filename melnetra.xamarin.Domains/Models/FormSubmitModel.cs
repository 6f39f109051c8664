/*
 * Carries one flow form submission: account credentials, form identifiers, the chosen operation
 * and command, a URL and a receipt number.
 */
namespace melnetra.xamarin.Domains.Models
{
	public class FormSubmitModel
	{
		public string Account { get; set; }
		public string AuthToken { get; set; }
		public string DbNum { get; set; }
		public string Proxy { get; set; }
		public string Uuid { get; set; }
		public string Sender { get; set; }
		public string Operation { get; set; }
		public string Command { get; set; }
		public string Url { get; set; }
		public string ReceiptNo { get; set; }

		public FormSubmitModel ()
		{
		}
	}
}
