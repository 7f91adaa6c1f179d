/*
 * Declares a banner client. A view is created for an ad unit with a size and either an anchor or
 * explicit coordinates, then loaded with a request, shown, hidden and finally destroyed, while
 * events report loading, failure, opening, closing and leaving the application.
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

        void CreateBannerView(string adUnitId,
                              AdSize adSize,
                              AdPosition position);

        void CreateBannerView(string adUnitId,
                              AdSize adSize,
                              int x, int y);

        void LoadAd(AdRequest request);

        void ShowBannerView();

        void HideBannerView();

        void DestroyBannerView();
    }
}
