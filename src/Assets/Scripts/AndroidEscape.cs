using UnityEngine;

// Where the player is (CurrentState), kept up to date by the pages and popups of every scene for the device's back key.
public class AndroidEscape : MonoSingleton<AndroidEscape>
{
    public CurrentState CState;

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
    }
}
