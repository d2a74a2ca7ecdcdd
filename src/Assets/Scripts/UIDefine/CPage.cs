using UnityEngine;
using System.Collections;

// A page of the Main menu. The page starts its own StartPageEvent when it is enabled; MainMenu ends the showing page
// with the next page's object: the page fades _BackGround in, shows that object and hands back through
// MainMenu.EndPage.
public abstract class CPage : MonoBehaviour
{
    public UIWidget _BackGround;

    public void EndPage(GameObject next)
    {
        StartCoroutine(EndPageEvent(next));
    }

    protected abstract IEnumerator StartPageEvent();

    protected virtual IEnumerator ReturnPageEvent()
    {
        yield break;
    }

    protected abstract IEnumerator EndPageEvent();

    protected abstract IEnumerator EndPageEvent(GameObject obj);
}
