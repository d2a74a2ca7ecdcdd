// Stand-in for Photon PUN's TypedLobby: the lobby a room is listed in (null: the default one).
public class TypedLobby
{
}
