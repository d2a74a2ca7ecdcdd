/*
 * Manages Google Mobile Ads interstitials from a singleton that survives scene loads. Initialize
 * starts the SDK. RequestInterstitialAd replaces any current interstitial with a newly loading one
 * and wires its events. ShowInterstitialAd shows the ad if it has loaded; otherwise it requests
 * another and resumes the game at once. When a shown ad closes, it is destroyed and reloaded, and
 * an ADDTIME ad also resets the ad state, closes the notice popup and resumes play.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class AdMobManager : MonoSingleton<AdMobManager>
{
    private string android_banner_id;
    private string ios_banner_id;
    private string android_interstitial_id = "ANDROID_INTERSTITIAL_AD_UNIT_ID";
    private string ios_interstitial_id = "IOS_INTERSTITIAL_AD_UNIT_ID";

    private BannerView bannerView;
    private InterstitialAd interstitialAd;

    /// <summary>
    /// Keeps this object alive across scene loads, so the loaded interstitial and its handlers
    /// persist between scenes.
    /// </summary>
    public override void Init()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// Starts the SDK with the app id; call it before requesting ads.
    /// </summary>
    public void Initialize()
    {
        string appId = "ADMOB_APP_ID";

        // Initialize the Google Mobile Ads SDK.
        MobileAds.Initialize(appId);
    }

    public void RequestInterstitialAd()
    {
        string adUnitId = android_interstitial_id;

        // Initialize an InterstitialAd.
        if (interstitialAd != null)
            interstitialAd.Destroy();
        interstitialAd = new InterstitialAd(adUnitId);
        // The simulator and the listed device are registered as test devices, so they receive test
        // ads.
        AdRequest request = new AdRequest.Builder()
            .AddTestDevice(AdRequest.TestDeviceSimulator)
            .AddTestDevice("TEST_DEVICE_ID")
            .Build();

        // Load the interstitial with the request.
        interstitialAd.LoadAd(request);

        // Called when the ad is closed.
        this.interstitialAd.OnAdClosed += HandleOnInterstitialAdClosed;
        // Called when an ad request has successfully loaded.
        this.interstitialAd.OnAdLoaded += this.HandleOnAdLoaded;
        // Called when an ad request failed to load.
        this.interstitialAd.OnAdFailedToLoad += this.HandleOnAdFailedToLoad;
        // Called when an ad is shown.
        this.interstitialAd.OnAdOpening += this.HandleOnAdOpened;
        // Called when the ad click caused the user to leave the application.
        this.interstitialAd.OnAdLeavingApplication += this.HandleOnAdLeftApplication;
    }

    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        print("HandleAdLoaded event received");
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleOnAdOpened(object sender, EventArgs args)
    {
        print("HandleAdOpened event received");
    }

    public void HandleOnAdLeftApplication(object sender, EventArgs args)
    {
        print("HandleAdLeftApplication event received");
    }

    public void HandleOnInterstitialAdClosed(object sender, EventArgs args)
    {
        print("HandleOnInterstitialAdClosed event received.");

        // Destroys the shown ad and loads a replacement, so the next ShowInterstitialAd finds one
        // ready.
        this.interstitialAd.Destroy();
        this.RequestInterstitialAd();

        // Only ADDTIME resumes the game here; any other type just gets the reload above.
        ADsManager.ADsTYPE type = ADsManager.instance._type;
        switch (type)
        {
            case ADsManager.ADsTYPE.ADDTIME:
                ADsManager.instance._type = ADsManager.ADsTYPE.NONE;
                GameInfoManager.instance._IsAdsSound = false;
                NoticePopup.instance.ClosePopupToADs();
                GameManager.instance.Resume();
                break;
        }
    }


    public void ShowBannerAd()
    {
        bannerView.Show();
    }

    /// <summary>
    /// Only loads a fresh interstitial; ShowInterstitialAd does the showing.
    /// </summary>
    public void ShowShowInterstitialAdForLoad()
    {
        this.RequestInterstitialAd();
    }

    /// <summary>
    /// Needs RequestInterstitialAd to have run at least once, since interstitialAd is read without
    /// a null check. If the ad is still loading, it is re-requested and the game resumes
    /// immediately, using the same steps as the ADDTIME branch in the close handler. Otherwise the
    /// close handler performs the resume later.
    /// </summary>
    public void ShowInterstitialAd()
    {
        if (!interstitialAd.IsLoaded())
        {
            this.RequestInterstitialAd();

            ADsManager.instance._type = ADsManager.ADsTYPE.NONE;
            GameInfoManager.instance._IsAdsSound = false;
            NoticePopup.instance.ClosePopupToADs();
            GameManager.instance.Resume();
        }
        else
        {
            this.interstitialAd.Show();
        }
    }

}
