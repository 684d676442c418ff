/*
 * Contract for a platform ad loader. LoadAd takes an AdRequest, and the result arrives through
 * either the failure event or the custom native template loaded event.
 */
using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    
    public interface IAdLoaderClient
    {
       
        //----------------------------------
        // EVENTS
        //----------------------------------

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        //----------------------------------
        // FUNCTIONS
        //----------------------------------

        void LoadAd(AdRequest request);
       
    }
}
