// Stand-in for Photon's ExitGames.Client.Photon.Hashtable: the key-value table of room properties.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public class Hashtable : Dictionary<object, object>
    {
    }
}
