using UnityEngine;

// One of SoundManager's two BGM players: its AudioSource and whether it is fading out (IsStop) or in, at Volume.
public class AudioSourceInfo
{
    public int ID { get; private set; }
    public bool IsStop { get; set; }
    public float Volume { get; set; }
    public AudioSource bgmSource { get; private set; }

    public AudioSourceInfo(int id, bool isStop, float volume, AudioSource source)
    {
        ID = id;
        IsStop = isStop;
        Volume = volume;
        bgmSource = source;
    }
}
