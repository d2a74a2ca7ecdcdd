// The Main scene as its scene file holds it.
using UnityEngine;

public static partial class MainScene
{
    public static void Build()
    {
        BuildMulti();
    }

    static partial void BuildMulti();
}
