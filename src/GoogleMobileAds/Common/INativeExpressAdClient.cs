/*
 * Declares a native express ad view client, shaped like the banner client. The view is created for
 * an ad unit and size, loaded with a request, then shown, hidden and destroyed. Lifecycle events
 * report loading, failure, opening, closing and leaving the application.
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

        void CreateNativeExpressAdView(string adUnitId,
                                       AdSize adSize,
                                       AdPosition position);

        /// <summary>
        /// Places the view at explicit x and y coordinates instead of at an AdPosition anchor.
        /// </summary>
        void CreateNativeExpressAdView(string adUnitId,
                                       AdSize adSize,
                                       int x, int y);

        void LoadAd(AdRequest request);

        void ShowNativeExpressAdView();

        void HideNativeExpressAdView();

        void DestroyNativeExpressAdView();
    }
}
