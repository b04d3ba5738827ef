using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform client for the ad loader. Results arrive through its events, not through return
    /// values.
    /// </summary>
    public interface IAdLoaderClient
    {
        // This event is called for each native template ad that is loaded.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // This event is called when an AdLoader fails to load an ad.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        void LoadAd(AdRequest request);
    }
}
