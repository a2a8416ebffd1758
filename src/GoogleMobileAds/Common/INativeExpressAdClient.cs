using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Defines the action for a NativeExpressAdView object.
    internal interface INativeExpressAdClient
    {
        // Occurs when an ad is received.
        event EventHandler<EventArgs> OnAdLoaded;

        // Occurs when an ad request failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Occurs when an ad is opened.
        event EventHandler<EventArgs> OnAdOpening;

        // Occurs when an ad is closed.
        event EventHandler<EventArgs> OnAdClosed;

        // Occurs when an ad would present a new scene.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates the NativeExpressAdView.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        // Creates the NativeExpressAdView at the specified position.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Shows the NativeExpressAdView.
        void ShowNativeExpressAdView();

        // Hides the NativeExpressAdView from the screen.
        void HideNativeExpressAdView();

        // Destroys the NativeExpressAdView.
        void DestroyNativeExpressAdView();
    }
}
