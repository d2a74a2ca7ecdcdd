// The Prologue scene as its scene file holds it.
using UnityEngine;

public static class PrologueScene
{
    public static void Build()
    {
    }
}
