using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform banner client. Load results and user actions are reported only through its events.
    /// </summary>
    public interface IBannerClient
    {
        // This event is called when an ad loads.
        event EventHandler<EventArgs> OnAdLoaded;

        // This event is called when an ad fails to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // This event is called when the ad is clicked.
        event EventHandler<EventArgs> OnAdOpening;

        // This event is called when an ad is closed.
        event EventHandler<EventArgs> OnAdClosed;

        // This event si called when the user is about to return
        // to the app after tapping on an ad.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// One overload anchors the view by AdPosition; the other places it at x, y coordinates.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        void CreateBannerView(string adUnitId, AdSize adSize, int x, int y);

        void LoadAd(AdRequest request);

        void ShowBannerView();

        void HideBannerView();

        void DestroyBannerView();
    }
}
