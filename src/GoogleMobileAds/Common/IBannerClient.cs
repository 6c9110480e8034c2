namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    /// <summary>
    /// global::AdPosition selects the top-level AdPosition enum declared outside any namespace, not
    /// a same-named type from an imported namespace. Its NONE value is -1 and its corner positions
    /// are 2 to 5.
    /// </summary>
    internal interface IBannerClient
    {
        // Invoked when an ad request loaded an ad. Parameter is null.
        event EventHandler<EventArgs> OnAdLoaded;

        // Invoked when an ad request failed to load an ad. Parameter is the
        // AdFailedToLoadEventArg
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Invoked when an ad is opened. Parameter is null.
        event EventHandler<EventArgs> OnAdOpening;

        // Invoked when an ad is closed. Parameter is null.
        event EventHandler<EventArgs> OnAdClosed;

        // Invoked when the user is about to return to the application after
        // clicking on an ad. Parameter is null.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a banner view and loads the specified ad asynchronously.
        void CreateBannerView(string adUnitId, AdSize adSize, global::AdPosition position);

        // Loads the specified ad asynchronously.
        void LoadAd(AdRequest request);

        // Shows the ad.
        void ShowBannerView();

        // Hides the ad.
        void HideBannerView();

        // Destroys the ad.
        void DestroyBannerView();
    }
}
