// Stand-in for Photon PUN's RoomOptions: how a new room is made.
public class RoomOptions
{
    public byte MaxPlayers;
}
