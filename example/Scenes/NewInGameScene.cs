// The NewInGame scene as its scene file holds it.
using UnityEngine;

public static partial class NewInGameScene
{
    public static void Build()
    {
        BuildOnline();
    }

    static partial void BuildOnline();
}
