/*
 * Platform hooks for loading native ads. LoadAd starts a request whose outcome arrives only
 * through the failure event or the custom template event. The template client then exposes the
 * loaded ad's assets by key, handles clicks and records impressions.
 */
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public interface IAdLoaderClient
    {
        // Raised when an ad fails to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when a Custom Native Template ad has been successfully loaded.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Loads an ad.
        void LoadAd(AdRequest request);
    }

    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Identifies which custom template the loaded ad uses.
        /// </summary>
        string GetTemplateId();
        // Gets the image asset for the given key.
        byte[] GetImageByteArray(string key);

        // Gets the list of asset keys defined in the ad.
        List<string> GetAvailableAssetNames();

        // Gets the string asset for the given key.
        string GetText(string key);

        // Performs the click action on the given asset.
        void PerformClick(string assetName);

        // Records an impression of the ad.
        void RecordImpression();
    }
}
