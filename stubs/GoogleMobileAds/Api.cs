// Stand-in for the mobile ads plug-in's request and event types that the project's ad interfaces
// name. Nothing in the project calls an ad service, so they are empty.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest { }

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class CustomNativeEventArgs : EventArgs { }
}
