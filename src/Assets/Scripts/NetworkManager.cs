/*
 * A thin singleton that survives scene loads, checks reachability and passes each renewal call on
 * unchanged to the matching UserDataManager method.
 */
using UnityEngine;

// The game keeps no server: each renewal goes straight to UserDataManager, which saves locally.
public class NetworkManager : MonoSingleton<NetworkManager>
{
    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
    }

    public bool CheckNetwork()
    {
        // True for Wi-Fi or carrier data; it reports a possible route only, not that any host
        // answers.
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    public void EenewalUserData()
    {
        MonoSingleton<UserDataManager>.instance.RenewalUserInfo();
    }

    public void RenewalUserDataForMulti(bool win)
    {
        MonoSingleton<UserDataManager>.instance.RenewalUserInfoForMulti(win);
    }

    public void RenewalUserDataForInfinity()
    {
        MonoSingleton<UserDataManager>.instance.RenewalUserDataForInfinity();
    }

    public void RenewalUserDataForSkill(SKILLTYPE type, bool IsLock)
    {
        MonoSingleton<UserDataManager>.instance.RenewalUserInfoForSkill(type, IsLock);
    }

    /// <summary>
    /// The ad flag is passed through as the shop renewal's argument.
    /// </summary>
    public void RenewalUserKeyData(bool IsNoADs)
    {
        MonoSingleton<UserDataManager>.instance.RenewalUserInfoForShop(IsNoADs);
    }
}
