// The Logo scene as its scene file holds it: LogoManager with its two UITextures.
using UnityEngine;

public static class LogoScene
{
    public static void Build()
    {
        LogoManager logo = new GameObject("LogoManager").AddComponent<LogoManager>();
        logo._LogoBackGround = Ui.Add<UITexture>(logo.gameObject, "LogoBackGround");
        logo._Logo = Ui.Add<UITexture>(logo.gameObject, "Logo");
        logo._Logo.alpha = 0;
    }
}
