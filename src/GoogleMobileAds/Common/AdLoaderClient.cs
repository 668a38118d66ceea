using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    // Client that loads ads.
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Subscribe to both events before calling LoadAd. A C# event raised with no handler
        /// attached is lost and is not replayed to handlers added later.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Sends an ad request.
        void LoadAd(AdRequest request);
    }

    // Client that can handle a loaded custom native template ad.
    public interface ICustomNativeTemplateClient
    {
        // Gets the template ID for the app.
        string GetTemplateId();

        // Gets an image asset as a byte array.
        byte[] GetImageByteArray(string key);

        // Gets a list of available asset keys.
        List<string> GetAvailableAssetNames();

        // Gets a text asset as a string.
        string GetText(string key);

        // Call when an asset is clicked.
        void PerformClick(string assetName);

        // Call when an impression is recorded manually.
        void RecordImpression();
    }
}
