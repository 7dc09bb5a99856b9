// Stand-in for the ad plugin's clients that GoogleMobileAdsClientFactory builds. No ad service is
// reached and no ad is ever shown: each client only keeps the listener it is given.
namespace GoogleMobileAds.Common
{
    public interface IAdListener { }

    public interface IGoogleMobileAdsBannerClient { }

    public interface IGoogleMobileAdsInterstitialClient { }
}

namespace GoogleMobileAds.Android
{
    using GoogleMobileAds.Common;

    public class AndroidBannerClient : IGoogleMobileAdsBannerClient
    {
        IAdListener listener;

        public AndroidBannerClient(IAdListener listener) { this.listener = listener; }
    }

    public class AndroidInterstitialClient : IGoogleMobileAdsInterstitialClient
    {
        IAdListener listener;

        public AndroidInterstitialClient(IAdListener listener) { this.listener = listener; }
    }
}
