/*
 * Sets the contract for a platform interstitial. CreateInterstitialAd fixes the ad unit id, LoadAd
 * fetches the ad, IsLoaded tells whether ShowInterstitial has anything to show, and
 * DestroyInterstitial releases it. Five events report what happens to the ad.
 */
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    internal interface IInterstitialClient
    {
        event EventHandler<EventArgs> OnAdLoaded;
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<EventArgs> OnAdOpening;
        event EventHandler<EventArgs> OnAdClosed;
        event EventHandler<EventArgs> OnAdLeavingApplication;

        void CreateInterstitialAd(string adUnitId);

        void LoadAd(AdRequest request);

        bool IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();
    } // Defines the callbacks an interstitial will receive from the native GoogleMobileAds library.
}
