using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform interstitial client. Loading reports through OnAdLoaded or OnAdFailedToLoad.
    /// </summary>
    public interface IInterstitialClient
    {
        // This event is called when an ad loads.
        event EventHandler<EventArgs> OnAdLoaded;

        // This event is called when an ad fails to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // This event is called when the ad is shown.
        event EventHandler<EventArgs> OnAdOpening;

        // This event is called when an ad is closed.
        event EventHandler<EventArgs> OnAdClosed;

        // This event si called when the user is about to return
        // to the app after tapping on an ad.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        void CreateInterstitialAd(string adUnitId);

        void LoadAd(AdRequest request);

        /// <summary>
        /// Lets callers check that an ad is ready before calling ShowInterstitial.
        /// </summary>
        bool IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();
    }
}
