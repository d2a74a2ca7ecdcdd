// Indexes of SoundManager._PrologueClip.
public enum PROLOGUECLIP
{
}
