// Stand-in for the Google Mobile Ads plugin: why an ad failed to load.
using System;

namespace GoogleMobileAds.Api {

	public class AdFailedToLoadEventArgs : EventArgs {

		public string Message { get; }
	}
}
