namespace GoogleMobileAds
{
    using GoogleMobileAds.Android;
    using GoogleMobileAds.Common;

    /// <summary>
    /// Factory class to build GoogleMobileAds clients.
    /// </summary>
    class GoogleMobileAdsClientFactory
    {
        /// <summary>
        /// Constructs a platform specific <see cref="IGoogleMobileAdsBannerClient"/>.
        /// </summary>
        internal static IGoogleMobileAdsBannerClient GetGoogleMobileAdsBannerClient(IAdListener listener)
        {
            // Returns the Android client on every platform. The listener is passed on to receive
            // the banner's ad events.
            return new AndroidBannerClient(listener);
        }

        /// <summary>
        /// Constructs a platform specific <see cref="IGoogleMobileAdsInterstitialClient"/>.
        /// </summary>
        internal static IGoogleMobileAdsInterstitialClient GetGoogleMobileAdsInterstitialClient(
                IAdListener listener)
        {
            // Always builds the Android interstitial client, whatever platform is running.
            return new AndroidInterstitialClient(listener);
        }
    }
}
