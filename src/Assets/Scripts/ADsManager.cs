using System;
using UnityEngine;
using GoogleMobileAds.Api;

// The game's ads: the time item's interstitial through AdMobManager, and the play-count ads (replay, next stage,
// double keys) as a second interstitial whose close carries on what was waiting for it.
public class ADsManager : MonoSingleton<ADsManager>
{
    public enum ADsTYPE
    {
        NONE,
        ADDTIME,
        REPLAYGAME,
        PLAYCNT,
        ADDKEY
    }

    public ADsTYPE _type = ADsTYPE.NONE;

    private InterstitialAd _PlayCountAd;

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);

        MonoSingleton<AdMobManager>.instance.Initialize();
        MonoSingleton<AdMobManager>.instance.RequestInterstitialAd();
        RequestPlayCountAd();
    }

    void RequestPlayCountAd()
    {
        _PlayCountAd = new InterstitialAd("PLAYCOUNT_AD_UNIT_ID");
        _PlayCountAd.OnAdClosed += HandleOnPlayCountAdClosed;
        _PlayCountAd.LoadAd(new AdRequest.Builder().Build());
    }

    // AdMobManager's close handler resumes the game after an ADDTIME ad.
    public void ShowInterstitialAd(ADsTYPE type)
    {
        _type = type;
        MonoSingleton<GameInfoManager>.instance._IsAdsSound = true;
        MonoSingleton<AdMobManager>.instance.ShowInterstitialAd();
    }

    public void ShowPlayCountAds(ADsTYPE type)
    {
        _type = type;
        if (IsReadyForUnityADs())
        {
            MonoSingleton<GameInfoManager>.instance._IsAdsSound = true;
            _PlayCountAd.Show();
        }
        else
        {
            OnPlayCountAdsEnd(false);
        }
    }

    public bool IsReadyForUnityADs()
    {
        return _PlayCountAd.IsLoaded();
    }

    void HandleOnPlayCountAdClosed(object sender, EventArgs args)
    {
        _PlayCountAd.Destroy();
        RequestPlayCountAd();
        OnPlayCountAdsEnd(true);
    }

    void OnPlayCountAdsEnd(bool watched)
    {
        ADsTYPE type = _type;
        _type = ADsTYPE.NONE;
        MonoSingleton<GameInfoManager>.instance._IsAdsSound = false;

        switch (type)
        {
            case ADsTYPE.REPLAYGAME:
                MonoSingleton<GameManager>.instance.ReplayGame();
                break;
            case ADsTYPE.ADDKEY:
                // ClearPopup's handlers of the ad's end are private: reached by message.
                MonoSingleton<GameManager>.instance._ClearOption.SendMessage(watched ? "OnEffectAddkey" : "OnEffectAddkeyForFalse",
                    true, SendMessageOptions.DontRequireReceiver);
                break;
        }
    }
}
