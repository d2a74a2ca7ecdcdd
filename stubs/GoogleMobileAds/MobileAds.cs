// Stand-in for Google Mobile Ads' MobileAds (the ad service is not rebuilt): starting the SDK does nothing.
namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
        }
    }
}
