// The Loading scene as its scene file holds it.
using UnityEngine;

public static class LoadingScene
{
    public static void Build()
    {
    }
}
