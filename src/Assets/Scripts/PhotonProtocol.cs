using UnityEngine;

// The VS race over Photon: matchmaking (join a random room or make one for two) and the messages the two players'
// games exchange, handed to MultiLobby and GameManager on the receiving side.
public class PhotonProtocol : MonoSingleton<PhotonProtocol>
{
    public const byte UserDataEvent = 1;   // object[] { id, total, wins, win streak, lose streak, six skill levels, map index }
    public const byte CurTimeEvent = 2;    // double: seconds since the room's StartTime
    public const byte StartGameEvent = 3;  // int
    public const byte MyUpdateEvent = 4;   // object[] { message number, x, miles }
    public const byte GameOverEvent = 5;   // int: 0 the sender won, 1 the sender was destroyed

    const string GameVersion = "1.0";

    int _MsgNum;

    public double startTime
    {
        get
        {
            object temp_time;
            return PhotonNetwork.room.CustomProperties.TryGetValue("StartTime", out temp_time) ? (double)temp_time : 0d;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
        PhotonNetwork.OnEventCall += OnEvent;
    }

    protected override void OnDestroy()
    {
        PhotonNetwork.OnEventCall -= OnEvent;
    }

    public void Connect()
    {
        _MsgNum = 0;
        if (PhotonNetwork.connected)
            PhotonNetwork.JoinRandomRoom();
        else
            PhotonNetwork.ConnectUsingSettings(GameVersion);
    }

    public void LeaveRoom()
    {
        MonoSingleton<GameInfoManager>.instance._IsOnline = false;
        if (PhotonNetwork.inRoom)
            PhotonNetwork.LeaveRoom();
    }

    public void SendCurTimeDataForEach(double time)
    {
        Send(CurTimeEvent, time);
    }

    public void SendStartGameDataForEach(int state)
    {
        Send(StartGameEvent, state);
    }

    public void SendMyUpdateForEach(float x, float miles)
    {
        Send(MyUpdateEvent, new object[] { ++_MsgNum, x, miles });
    }

    public void SendGameOverForEach(int state)
    {
        Send(GameOverEvent, state);
    }

    void Send(byte eventCode, object content)
    {
        PhotonNetwork.RaiseEvent(eventCode, content, true, null);
    }

    // Photon's callbacks
    void OnConnectedToMaster()
    {
        PhotonNetwork.JoinRandomRoom();
    }

    void OnPhotonRandomJoinFailed()
    {
        PhotonNetwork.CreateRoom(null, new RoomOptions { MaxPlayers = 2 }, null);
    }

    void OnJoinedRoom()
    {
        MonoSingleton<GameInfoManager>.instance._IsOnline = true;
        if (PhotonNetwork.room.PlayerCount == 2)
            SendMyUserData();
    }

    void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
    {
        SendMyUserData();
    }

    void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        GameManager game = FindObjectOfType(typeof(GameManager)) as GameManager;
        if (game != null)
            game._IsOtherPlayerOut = true;
    }

    // Both players race on the master's map: each sends its own pick, the master plays its own.
    void SendMyUserData()
    {
        UserInfo user = MonoSingleton<UserDataManager>.instance._UserInfo;
        int temp_map = Random.Range(1, MonoSingleton<GameDataManager>.instance._MultiModeData.Count + 1);
        MonoSingleton<GameInfoManager>.instance._MultiMapIndexMine = temp_map;
        string temp_id = Social.localUser.authenticated ? Social.localUser.userName : "GUEST";

        Send(UserDataEvent, new object[] { temp_id, user._TotalPlayCnt, user._WinCnt, user._WinningStreak, user._LosingStreak,
            user._BoosterLevel, user._SlowLevel, user._LuckyLevel, user._MagnetLevel, user._BumperLevel, user._TimeLevel, temp_map });
    }

    void OnEvent(byte eventCode, object content, int senderId)
    {
        if (eventCode == UserDataEvent)
        {
            object[] d = (object[])content;
            MonoSingleton<MultiLobby>.instance.EnemyUserDataReceived((string)d[0], (int)d[1], (int)d[2], (int)d[3], (int)d[4],
                (int)d[5], (int)d[6], (int)d[7], (int)d[8], (int)d[9], (int)d[10], (int)d[11]);
            return;
        }

        // The race's messages wait for the race's scene; asking GameManager.instance earlier would make one.
        GameManager game = FindObjectOfType(typeof(GameManager)) as GameManager;
        if (game == null)
            return;

        switch (eventCode)
        {
            case CurTimeEvent:
                game.UpdataReceivedToStanding((double)content);
                break;
            case StartGameEvent:
                game.UpdateRecvToStartGame((int)content);
                break;
            case MyUpdateEvent:
                object[] u = (object[])content;
                game.UpdataReceived((int)u[0], (float)u[1], (float)u[2]);
                break;
            case GameOverEvent:
                game.UpdataReceived((int)content);
                break;
        }
    }
}
