/*
 * One menu entry given by title, image reference and type string.
 */
namespace melnetra.xamarin.Domains
{
	public class MenuModel
	{
		public string Title { get; set; }
		public string Img { get; set; }
		public string type { get; set; }
		public MenuModel ()
		{
		}
	}
}
