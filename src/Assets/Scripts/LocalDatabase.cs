/*
 * Reads every flag and the saved player at startup, and writes each change straight to PlayerPrefs
 * with an immediate save. Awake loads the ints with their defaults and sets GameInfoManager's
 * language. It then either decodes the UserInfo JSON or creates a new player and saves it, so the
 * key exists on the next start. Each property setter pairs the field change with SaveInt, while
 * writing the public fields directly changes memory only.
 */
using UnityEngine;

// Keeps the player (UserDataManager._UserInfo) and the device settings in PlayerPrefs.
public class LocalDatabase : MonoSingleton<LocalDatabase>
{
    // 1 = show, 2 = shown
    public int _IsOnPrologue;
    public int _IsOnTutorialBasic;
    public int _IsOnTutorialSkill;
    public int _IsOnTutorialRestore;
    // 1 = on
    public int _IsOnBGM;
    public int _IsOnEFM;

    int _IsTutorialButton;
    int _IsGetReward;
    int _IsGetReviewReward;

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);

        // A missing key gives 1 for these flags, so a first run shows the prologue and tutorials
        // and has both sounds on.
        _IsOnPrologue = PlayerPrefs.GetInt("IsOnPrologue", 1);
        _IsOnTutorialBasic = PlayerPrefs.GetInt("IsOnTutorialBasic", 1);
        _IsOnTutorialSkill = PlayerPrefs.GetInt("IsOnTutorialSkill", 1);
        _IsOnTutorialRestore = PlayerPrefs.GetInt("IsOnTutorialRestore", 1);
        _IsOnBGM = PlayerPrefs.GetInt("IsOnBGM", 1);
        _IsOnEFM = PlayerPrefs.GetInt("IsOnEFM", 1);
        // These three default to 0 when they have never been saved.
        _IsTutorialButton = PlayerPrefs.GetInt("IsTutorialButton", 0);
        _IsGetReward = PlayerPrefs.GetInt("IsGetReward", 0);
        _IsGetReviewReward = PlayerPrefs.GetInt("IsGetReviewReward", 0);
        // Stored as the enum's int; with no key the language is DEFULT (0).
        MonoSingleton<GameInfoManager>.instance._Language = (LANGUAGE)PlayerPrefs.GetInt("IsLanguage", (int)LANGUAGE.DEFULT);

        if (PlayerPrefs.HasKey("UserInfo"))
        {
            // The decoded JSON replaces the in-memory user object as a whole.
            MonoSingleton<UserDataManager>.instance._UserInfo = JsonUtility.FromJson<UserInfo>(PlayerPrefs.GetString("UserInfo"));
        }
        else
        {
            MonoSingleton<UserDataManager>.instance.InitUserInfo();
            // Saving the fresh user here makes HasKey true on the next start.
            SetUserData();
        }
    }

    public int IsOnPrologue
    {
        set { _IsOnPrologue = value; SaveInt("IsOnPrologue", value); }
    }

    public int IsOnTutorialBasic
    {
        set { _IsOnTutorialBasic = value; SaveInt("IsOnTutorialBasic", value); }
    }

    public int IsOnTutorialSkill
    {
        set { _IsOnTutorialSkill = value; SaveInt("IsOnTutorialSkill", value); }
    }

    public int IsOnTutorialRestore
    {
        set { _IsOnTutorialRestore = value; SaveInt("IsOnTutorialRestore", value); }
    }

    // 0/1 = show, 2 = hidden
    public int IsTutorialButton
    {
        get { return _IsTutorialButton; }
        set { _IsTutorialButton = value; SaveInt("IsTutorialButton", value); }
    }

    public int IsGetReward
    {
        get { return _IsGetReward; }
        set { _IsGetReward = value; SaveInt("IsGetReward", value); }
    }

    // the last stage mark (5, 15, ... 95) the review popup was shown for
    public int IsGetReviewReward
    {
        get { return _IsGetReviewReward; }
        set { _IsGetReviewReward = value; SaveInt("IsGetReviewReward", value); }
    }

    public void SetPrologue(bool on)
    {
        // Passing false stores 2, marking the prologue as shown.
        IsOnPrologue = on ? 1 : 2;
    }

    public void SetIsLanguage(int lang)
    {
        // Only the stored value changes; GameInfoManager._Language is left as it is.
        SaveInt("IsLanguage", lang);
    }

    public void SetUserData()
    {
        PlayerPrefs.SetString("UserInfo", JsonUtility.ToJson(MonoSingleton<UserDataManager>.instance._UserInfo));
        // Save writes to disk right away rather than waiting for the app to quit.
        PlayerPrefs.Save();
    }

    void SaveInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }
}
