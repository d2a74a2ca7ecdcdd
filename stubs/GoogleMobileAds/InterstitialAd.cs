// Stand-in for Google Mobile Ads' InterstitialAd (the ad service is not rebuilt): LoadAd raises OnAdLoaded and the
// ad is then loaded; Show raises OnAdOpening then OnAdClosed at once, and no ad is shown.
using System;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private bool _Loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            _Loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return _Loaded;
        }

        public void Show()
        {
            if (!_Loaded)
                return;
            _Loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            _Loaded = false;
        }
    }
}
