// Stand-in for Photon PUN's Room: the room this client made, with its custom properties and the events raised in it.
using System.Collections.Generic;
using ExitGames.Client.Photon;

public class Room
{
    public int PlayerCount { get { return 1; } }

    public Hashtable CustomProperties { get; } = new Hashtable();

    // What this client raised here, in order: what a second player would have received.
    public List<KeyValuePair<byte, object>> Raised { get; } = new List<KeyValuePair<byte, object>>();

    /// <summary>
    /// Unlike Photon, expectedValues is ignored, so the update never fails a check.
    /// </summary>
    public void SetCustomProperties(Hashtable propertiesToSet, Hashtable expectedValues, bool webForward)
    {
        foreach (var property in propertiesToSet)
            CustomProperties[property.Key] = property.Value;
    }
}
