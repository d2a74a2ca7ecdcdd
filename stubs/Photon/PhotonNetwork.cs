// Stand-in for Photon PUN's PhotonNetwork, the client side of Photon (its game server is not rebuilt): connecting
// succeeds at once, no open room is ever found so the client makes its own, which no second player joins, and what
// is raised is kept in the room (Room.Raised) and goes no further. Receive (stand-in only) hands the client an event
// as if the other player had raised it.
using System.Collections.Generic;
using UnityEngine;

public static class PhotonNetwork
{
    public delegate void EventCallback(byte eventCode, object content, int senderId);

    public static EventCallback OnEventCall;

    public static bool connected { get; private set; }

    public static Room room { get; private set; }

    public static bool inRoom { get { return room != null; } }

    public static PhotonPlayer player { get; } = new PhotonPlayer();

    // The server's clock in seconds: the loop's unscaled time.
    public static double time { get { return Host.FrameCount * (double)Host.Step; } }

    public static bool ConnectUsingSettings(string gameVersion)
    {
        connected = true;
        Callback("OnConnectedToMaster", null);
        return true;
    }

    public static bool JoinRandomRoom()
    {
        Callback("OnPhotonRandomJoinFailed", null);
        return true;
    }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        room = new Room();
        // Only OnJoinedRoom is sent, where PUN sends OnCreatedRoom first; roomName and roomOptions
        // are ignored.
        Callback("OnJoinedRoom", null);
        return true;
    }

    public static bool LeaveRoom()
    {
        room = null;
        return true;
    }

    public static bool RaiseEvent(byte eventCode, object eventContent, bool sendReliable, RaiseEventOptions options)
    {
        if (inRoom)
            room.Raised.Add(new KeyValuePair<byte, object>(eventCode, eventContent));
        return inRoom;
    }

    public static void Receive(byte eventCode, object content)
    {
        if (OnEventCall != null)
            OnEventCall(eventCode, content, 2);
    }

    // PUN calls its callbacks by name on every active script that has them.
    static void Callback(string methodName, object arg)
    {
        foreach (GameObject go in Host.Objects)
            if (go)
                go.SendMessage(methodName, arg, SendMessageOptions.DontRequireReceiver);
    }
}
