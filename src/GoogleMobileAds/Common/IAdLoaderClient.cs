using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
	// The client for the AdLoader.
	internal interface IAdLoaderClient
	{
		// Occurs when an ad is received.
		event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

		// Occurs when an ad request failed to load.
		event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		// Loads an ad.
		void LoadAd(AdRequest request);
	}
}
