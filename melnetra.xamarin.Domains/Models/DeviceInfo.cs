/*
 * Device registration for an account: platform, device token, auth token, current device, app
 * version, model and vendor, all as strings.
 */
namespace melnetra.xamarin.Domains.Models
{
	public class DeviceInfo
	{
		public string Account { get; set; }
		public string PlatForm { get; set; }
		public string DeviceToken { get; set; }
		public string AuthToken { get; set; }
		public string CurrentDevice { get; set; }
		public string AppVersion { get; set; }
		public string DeviceModel { get; set; }
		public string Vender { get; set; }
	}
}
