// Stand-in for Google Mobile Ads' AdFailedToLoadEventArgs: why an ad did not load (the stand-in's ads always load).
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }
}
