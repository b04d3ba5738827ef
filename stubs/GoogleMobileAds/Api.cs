// Stand-in for the ad plug-in: empty types that src/GoogleMobileAds/Common's interfaces name.
using System;

namespace GoogleMobileAds.Api
{
	public class AdSize { }

	public class AdRequest { }

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class CustomNativeEventArgs : EventArgs { }
}
