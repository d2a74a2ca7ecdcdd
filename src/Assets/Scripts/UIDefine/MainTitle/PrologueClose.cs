using UnityEngine;
using UnityEngine.SceneManagement;

// The close button's handler of the Prologue scene, which MainTitle loads over the menu the first time.
public class PrologueClose : MonoBehaviour
{
    public void ClosePrologue()
    {
        SceneManager.UnloadSceneAsync("Prologue");
    }
}
