/*
 * Sets the contract for a platform native express ad view. It is created either at a preset
 * AdPosition or at x and y coordinates, and its ad is then loaded, shown, hidden and destroyed.
 * Five events report loading, failure, opening, closing and leaving the app.
 */
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    internal interface INativeExpressAdClient
    {
        event EventHandler<EventArgs> OnAdLoaded;
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<EventArgs> OnAdOpening;
        event EventHandler<EventArgs> OnAdClosed;
        event EventHandler<EventArgs> OnAdLeavingApplication;

        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);

        /// <summary>
        /// The request carries no ad unit id, so loading uses the one given when the view was
        /// created.
        /// </summary>
        void LoadAd(AdRequest request);

        void ShowNativeExpressAdView();

        void HideNativeExpressAdView();

        void DestroyNativeExpressAdView();
    } // Defines the callbacks a native express ad view will receive from the native
      // GoogleMobileAds library.
}
