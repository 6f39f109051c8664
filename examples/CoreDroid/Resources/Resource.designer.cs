// Written by hand in the shape that Xamarin generates from Resources/, as for the app.
[assembly: global::Android.Runtime.ResourceDesignerAttribute("Evmetra.Xamarin.Core.Droid.Example.Resource", IsApplication=true)]

namespace Evmetra.Xamarin.Core.Droid.Example
{
	public partial class Resource
	{
		public partial class Id
		{
			public const int status = 0x7f0a0000;
			public const int ask = 0x7f0a0001;
		}

		public partial class Layout
		{
			public const int main = 0x7f0c0000;
		}

		public partial class String
		{
			public const int app_name = 0x7f100000;
			public const int ask = 0x7f100001;
		}
	}
}
