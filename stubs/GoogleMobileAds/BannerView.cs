// Stand-in for Google Mobile Ads' BannerView (the ad service is not rebuilt): no banner is shown.
namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        public void Show()
        {
        }
    }
}
