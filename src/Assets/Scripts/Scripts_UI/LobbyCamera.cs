using UnityEngine;

// Beside MultiLobby on the VS lobby: its search button starts matchmaking and, pressed again, cancels it; once the
// opponent is in, the loading screen comes up and the race starts.
public class LobbyCamera : MonoBehaviour
{
    public GameObject _LoadingObj;

    MultiLobby _MultiLobby;
    bool _IsSeach;

    void Awake()
    {
        _MultiLobby = GetComponent<MultiLobby>();
    }

    /// <summary>
    /// A toggle: the first press starts matchmaking and the next press cancels it.
    /// </summary>
    public void OnSeachBtn()
    {
        if (_IsSeach)
        {
            _MultiLobby.OnSearchCancel();
            CancelSeach();
        }
        else
        {
            _IsSeach = true;
            _MultiLobby.MatchMakingInit();
        }
    }

    /// <summary>
    /// Only clears the flag. SetMultiInit and OnBackPage call this without going through
    /// MultiLobby.OnSearchCancel.
    /// </summary>
    public void CancelSeach()
    {
        _IsSeach = false;
    }

    public void VSGameStart()
    {
        // The loading screen is shown before StartVS begins loading the race scene.
        _LoadingObj.SetActive(true);
        _MultiLobby.SetLoadingTipText();
        _MultiLobby.StartVS();
    }
}
