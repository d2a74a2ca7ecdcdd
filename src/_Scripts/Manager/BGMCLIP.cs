// Indexes of SoundManager._arrAudioClip; the game picks its music from 1 on at random.
public enum BGMCLIP
{
}
