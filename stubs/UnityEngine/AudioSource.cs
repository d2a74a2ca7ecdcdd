// Stand-in for Unity's AudioSource: holds its clip, volume and loop flag and whether it plays; nothing sounds.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private float _Volume = 1f;
        private bool _Paused;

        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        /// <summary>
        /// Unlike Unity, where isPlaying turns false once a non-looping clip ends, here it stays
        /// true until Stop or Pause.
        /// </summary>
        public bool isPlaying { get; private set; }

        public float volume
        {
            get { return _Volume; }
            set { _Volume = Mathf.Clamp01(value); }
        }

        public void Play()
        {
            isPlaying = clip != null;
            _Paused = false;
        }

        public void Stop()
        {
            isPlaying = false;
            _Paused = false;
        }

        public void Pause()
        {
            _Paused = isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            if (_Paused)
                isPlaying = true;
            _Paused = false;
        }

        public void PlayOneShot(AudioClip clip) { }

        public void PlayOneShot(AudioClip clip, float volumeScale) { }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }
}
