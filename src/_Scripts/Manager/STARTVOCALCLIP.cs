// Indexes of SoundManager._StartVocalClip; the game picks one at random.
public enum STARTVOCALCLIP
{
}
