// The Logo scene as its scene file holds it: the managers that live for the whole run (the saved player first, then
// the game data and the sound), and LogoManager with its two UITextures.
using UnityEngine;

public static class LogoScene
{
    public static void Build()
    {
        new GameObject("LocalDatabase").AddComponent<LocalDatabase>();
        new GameObject("GameDataManager").AddComponent<GameDataManager>();
        SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
        sound._arrAudioClip = Clips("BGM", 2);
        sound._EffectAClip = Clips("UEFF", System.Enum.GetValues(typeof(UEFFCLIP)).Length);
        sound._CommonEffClip = Clips("COMMONEFF", System.Enum.GetValues(typeof(COMMONEFFCLIP)).Length);
        sound._StartVocalClip = Clips("STARTVOCAL", 1);
        sound._PrologueClip = Clips("PROLOGUE", 1);

        LogoManager logo = new GameObject("LogoManager").AddComponent<LogoManager>();
        logo._LogoBackGround = Ui.Add<UITexture>(logo.gameObject, "LogoBackGround");
        logo._Logo = Ui.Add<UITexture>(logo.gameObject, "Logo");
        logo._Logo.alpha = 0;
    }

    // Blank clips standing for the sound files (missing art).
    static AudioClip[] Clips(string name, int count)
    {
        AudioClip[] clips = new AudioClip[count];
        for (int i = 0; i < count; i++) clips[i] = new AudioClip { name = name + i };
        return clips;
    }
}
