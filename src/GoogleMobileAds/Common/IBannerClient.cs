/*
 * Sets the contract for a platform banner view. It is created either at a preset AdPosition or at
 * x and y coordinates, then loaded, shown, hidden and destroyed. Five events report what happens
 * to it while it is in use.
 */
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    internal interface IBannerClient
    {
        event EventHandler<EventArgs> OnAdLoaded;
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<EventArgs> OnAdOpening;
        event EventHandler<EventArgs> OnAdClosed;
        event EventHandler<EventArgs> OnAdLeavingApplication;

        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        void CreateBannerView(string adUnitId, AdSize adSize, int x, int y);

        /// <summary>
        /// LoadAd takes no ad unit id, so it relies on the one given to CreateBannerView.
        /// </summary>
        void LoadAd(AdRequest request);

        void ShowBannerView();

        void HideBannerView();

        void DestroyBannerView();
    } // Defines the callbacks a banner view will receive from the native GoogleMobileAds library.
}
