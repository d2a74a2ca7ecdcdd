// Stand-in for Photon PUN's PhotonPlayer: this client's player.
public class PhotonPlayer
{
    // The stand-in's client is alone in any room it is in, having made it.
    public bool IsMasterClient { get { return PhotonNetwork.inRoom; } }
}
