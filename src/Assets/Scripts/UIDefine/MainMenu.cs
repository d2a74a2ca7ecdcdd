using System.Collections.Generic;
using UnityEngine;

// The Main scene's page switcher: UIPages holds the pages in PAGE order and one of them shows at a time (the title
// first). The option page has no CPage: it is swapped at once.
public class MainMenu : MonoSingleton<MainMenu>
{
    public List<GameObject> UIPages;

    public GameObject _StageLight;
    public GameObject _InfiLight;
    public GameObject _VSLight;

    public GameObject _LanguagePopup;
    public GameObject _HowtoProlPopup;

    public Transform _KeyEffectTrans;

    public PAGE _curPage = PAGE.P_TITLE;
    public PAGE _prePage = PAGE.P_TITLE;

    public bool _IsOnGarage;

    public void ChangeMainTitlePage()
    {
        ChangePage(PAGE.P_TITLE);
    }

    public void ChangeLobbyPage()
    {
        ChangePage(PAGE.P_LOBBY);
    }

    public void ChangeInfinitePage()
    {
        ChangePage(PAGE.P_INFINITE);
    }

    public void ChangeVSPage()
    {
        ChangePage(PAGE.P_VS);
    }

    public void ChangeOptionPage()
    {
        ChangePage(PAGE.P_OPTION);
    }

    public void CloseOptionPage()
    {
        ChangePage(_prePage);
    }

    public void OnGaragePage()
    {
        if (_IsOnGarage)
            return;

        _IsOnGarage = true;
        ChangePage(PAGE.P_GARAGE);
    }

    void ChangePage(PAGE page)
    {
        if (_curPage == page)
            return;

        GameObject curObj = UIPages[(int)_curPage];
        GameObject nextObj = UIPages[(int)page];

        _prePage = _curPage;
        _curPage = page;

        // The back key follows the page (the garage sets its own state when it opens).
        switch (page)
        {
            case PAGE.P_TITLE:
                MonoSingleton<AndroidEscape>.instance.CState = CurrentState.NONE;
                break;
            case PAGE.P_LOBBY:
                MonoSingleton<AndroidEscape>.instance.CState = CurrentState.STAGE_PAGE;
                break;
            case PAGE.P_INFINITE:
                MonoSingleton<AndroidEscape>.instance.CState = CurrentState.INFINITY_PAGE;
                break;
            case PAGE.P_VS:
                MonoSingleton<AndroidEscape>.instance.CState = CurrentState.MULTI_PAGE;
                break;
            case PAGE.P_OPTION:
                MonoSingleton<AndroidEscape>.instance.CState = CurrentState.OPTION_PAGE;
                break;
        }

        CPage cur = curObj.GetComponent<CPage>();
        if (cur != null)
        {
            cur.EndPage(nextObj);
        }
        else
        {
            nextObj.SetActive(true);
            EndPage(curObj);
        }
    }

    public void EndPage(GameObject page)
    {
        page.SetActive(false);
    }

    public void ShowLanguagePopup()
    {
        _LanguagePopup.SetActive(true);
    }

    public void ShowHowtoProlPopup()
    {
        _HowtoProlPopup.SetActive(true);
    }

    // The garage draws its car straight to the screen here: there is no render texture to release.
    public void OnDestroyRT()
    {
    }

    // The review reward's keys were added (LobbyPage); a key flies in.
    public void ReviewRewardKey()
    {
        GameObject effect = MonoSingleton<MenuPoolManager>.instance.Instantiate("KeyEffect");
        effect.transform.parent = _KeyEffectTrans;
        effect.transform.localPosition = Vector3.zero;
        effect.transform.localScale = Vector3.one;

        MonoSingleton<SoundManager>.instance.PlayEFMForAndroid(COMMONEFFCLIP.EFF_GETKEY);
    }

    // GaragePopup put the price in _TempUserKeyInfo; the upgrade spends it, raises the level and saves.
    public void SavingUserSkillData(SKILLTYPE type)
    {
        MonoSingleton<NetworkManager>.instance.RenewalUserDataForSkill(type, false);
    }

    public void GPGShowAchivement()
    {
        if (!MonoSingleton<NetworkManager>.instance.CheckNetwork())
        {
            ShowOfflineToast();
            return;
        }

        Social.ShowAchievementsUI();
    }

    public void GPGShowLank()
    {
        if (!MonoSingleton<NetworkManager>.instance.CheckNetwork())
        {
            ShowOfflineToast();
            return;
        }

        MonoSingleton<GPGSManager>.instance.ShowLeaderboard();
    }

    public void OnLoginProcessing(LOGINTYPE type)
    {
        if (!MonoSingleton<NetworkManager>.instance.CheckNetwork())
        {
            ShowOfflineToast();
            return;
        }

        Social.localUser.Authenticate((bool success) =>
        {
            if (!success)
                return;

            switch (type)
            {
                case LOGINTYPE.LOGIN_ACHIEVEMENT:
                    GPGShowAchivement();
                    break;
                case LOGINTYPE.LOGIN_LANK:
                    GPGShowLank();
                    break;
            }
        });
    }

    void ShowOfflineToast()
    {
        UIPages[(int)PAGE.P_TITLE].GetComponent<MainTitle>().ShowToastPopup();
    }
}
