// The Prologue scene as its scene file holds it: loaded over the menu the first time a new player starts a mode; its
// close button unloads it.
using UnityEngine;

public static class PrologueScene
{
    public static void Build()
    {
        GameObject prologue = new GameObject("ProloguePopup");
        prologue.AddComponent<PrologueClose>();
        Ui.Button(prologue, "CloseBtn", prologue, "ClosePrologue");
    }
}
