// Stand-in for Photon PUN's Room: the room this client made, with its custom properties.
using ExitGames.Client.Photon;

public class Room
{
    public int PlayerCount { get { return 1; } }

    public Hashtable CustomProperties { get; } = new Hashtable();

    public void SetCustomProperties(Hashtable propertiesToSet, Hashtable expectedValues, bool webForward)
    {
        foreach (var property in propertiesToSet)
            CustomProperties[property.Key] = property.Value;
    }
}
