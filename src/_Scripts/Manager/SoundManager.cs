/*
 * Runs all game audio from one singleton that survives scene loads, across five AudioSource
 * outputs and a native AudioCenter sound bank. Background music uses two slots, _bs1 and _bs2,
 * which crossfade. PlayBGM sets a slot's stop flag and clip, and Update fades each slot toward a
 * ceiling that it recomputes every frame from the pause, fuel and ad flags in GameInfoManager.
 * Start must run before any PlayBGM call, because Start builds both slots and loads the
 * AudioCenter handles. Every effect method returns at once unless LocalDatabase reports _IsOnEFM
 * as 1.
 */
using UnityEngine;

public class SoundManager : MonoSingleton<SoundManager>
{
    /* BGM 2개 사용 */
    public AudioSourceInfo _bs1;
    public AudioSourceInfo _bs2;

    public AudioSource _bgmStorage1;
    public AudioSource _bgmStorage2;
    public AudioSource _EfmStorage;
    public AudioSource _WarnningStorage;
    public AudioSource _LoopEfmStorage;
    public AudioSource _EFFVolmeStorage;
    public AudioClip[] _arrAudioClip;

    /*유니티엔진  사운드*/
    public AudioClip[] _EffectAClip;
    public AudioClip[] _StartVocalClip;
    public AudioClip[] _CommonEffClip;
    public AudioClip[] _PrologueClip;

    /// <summary>
    /// These two flags make Update call Pause or Play on _EfmStorage once per change of the pause
    /// state, not on every frame.
    /// </summary>
    private bool _IsEfmPaused = false;
    private bool _IsEfmResumed = false;

    /// <summary>
    /// Ceiling that a playing BGM slot may not exceed: 0.75 normally, 0.1875 while paused, and 0 in
    /// the unpaused _IsNoOilFray state. Update recomputes it every frame.
    /// </summary>
    float BGM_MaxVolume = 0.75f;

    /*Andoird*/
    int AndIndex_EFF_BUTTON = 0;
    int AndIndex_EFF_BOMB = 0;
    int AndIndex_EFF_GETOIL = 0;
    int AndIndex_EFF_GETITEM = 0;
    int AndIndex_EFF_SLIDE_LONG = 0;
    int AndIndex_EFF_SLIDE_SHORT = 0;
    int AndIndex_EFF_STARTCAR = 0;
    int AndIndex_EFF_CLEAR_FIRWORK = 0;
    int AndIndex_EFF_OBS_BARI = 0;
    int AndIndex_EFF_ENEMY_EXPLO = 0;
    int AndIndex_EFF_OIL_LEAK = 0;
    int AndIndex_EFF_GETKEY = 0;
    int AndIndex_EFF_MULTIFINDDONE = 0;
    int AndIndex_EFF_HEY = 0;
    int AndIndex_EFF_OBS_ECT = 0;
    int AndIndex_EFF_WARNNING_TIME = 0;
    int AndIndex_EFF_TIMEITEM = 0;

    public enum BUTTONSOUND
    {
        SOUND_ONE,
        SOUND_TWO,
        SOUND_THREE
    }
    public enum SOUNDTYPE
    {
        CLICK,
        MISSIONFAIL,
        MISSIONSUCCESS,
        RESULT,
        NUM
    };

    /// <summary>
    /// Slot IDs 1 and 2 must match the branches in ClearbgmStorage, which picks a source by ID.
    /// </summary>
    void Start()
    {
        _bs1 = new AudioSourceInfo(1, true, 0.0f, _bgmStorage1);
        _bs2 = new AudioSourceInfo(2, true, 0.0f, _bgmStorage2);

        AndroidSoundInit();    // android 사운드 초기화
    }

    protected override void Awake()
    {
        // Keeping this object across scene loads lets music and its fade state carry on through
        // scene changes.
        DontDestroyOnLoad(this.gameObject);
    }
    void Update()
    {
        //BGM 볼륨
        if (MonoSingleton<GameInfoManager>.instance._IsNoOilFray)
        {
            if (MonoSingleton<GameInfoManager>.instance._IsPause)
            {
                if (!_IsEfmPaused)
                {
                    _EfmStorage.Pause();
                    _IsEfmPaused = true;
                    _IsEfmResumed = false;
                    
                }

                // The inequality test alone would almost never land on exactly 0.1875, so the
                // clamp below caps it. Example: from 0 at about 0.016 s per frame, the ceiling
                // reaches 0.1875 in roughly 12 frames.
                if (BGM_MaxVolume != 0.1875f)
                {
                    BGM_MaxVolume += Time.smoothDeltaTime;
                }
                if (BGM_MaxVolume >= 0.1875f)
                {
                    BGM_MaxVolume = 0.1875f;
                }
            }
            else
            {
                if (!_IsEfmResumed)
                {
                    _EfmStorage.Play();
                    _IsEfmResumed = true;
                    _IsEfmPaused = false;
                }

                if (BGM_MaxVolume != 0.0f)
                {
                    BGM_MaxVolume -= Time.smoothDeltaTime;
                }
                if (BGM_MaxVolume <= 0.0f)
                {
                    BGM_MaxVolume = 0.0f;
                }
            }

            
        }
        else
        {
            // In normal play, pausing ramps the ceiling down from 0.75 to 0.1875, which takes
            // about 0.56 seconds. Unpausing snaps it back to 0.75 at once, and the slots then
            // climb toward it at deltaTime per frame.
            if (MonoSingleton<GameInfoManager>.instance._IsPause)
            {
                if (BGM_MaxVolume != 0.1875f)
                {
                    BGM_MaxVolume -= Time.smoothDeltaTime;
                }
                if (BGM_MaxVolume <= 0.1875f)
                {
                    BGM_MaxVolume = 0.1875f;
                }
            }
            else
            {
                BGM_MaxVolume = 0.75f;
            }
        }

        // A slot flagged IsStop loses smoothDeltaTime per frame and is cleared once it reaches 0.
        // An active slot gains deltaTime up to the ceiling. When the ceiling drops, say from 0.75
        // to 0.1875, an active slot above it is clamped that same frame instead of fading.
        if (MonoSingleton<LocalDatabase>.instance._IsOnBGM == 1)
        {//on 일때

            if (_bs1 != null)
            {
                if (_bs1.IsStop)
                {
                    if (_bs1.Volume > 0.0f)
                    {
                        _bs1.Volume -= Time.smoothDeltaTime;
                    }
                    if (_bs1.Volume <= 0.0f)
                    {
                        // While a stopped slot sits at 0 this runs every frame. Its clip is set to
                        // null, so PlayBGM's same-clip test no longer matches a slot that has
                        // fully faded out.
                        ClearbgmStorage(_bs1.ID);
                    }

                    _bgmStorage1.volume = _bs1.Volume;
                }
                else
                {
                    _bs1.Volume += Time.deltaTime;

                    if (_bs1.Volume > BGM_MaxVolume)
                    {
                        _bs1.Volume = BGM_MaxVolume;
                    }
                    _bgmStorage1.volume = _bs1.Volume;
                }
            }

            if (_bs2 != null)
            {
                if (_bs2.IsStop)
                {
                    if (_bs2.Volume > 0.0f)
                    {
                        _bs2.Volume -= Time.smoothDeltaTime;
                    }
                    if (_bs2.Volume <= 0.0f)
                    {
                        ClearbgmStorage(_bs2.ID);
                    }
                    _bgmStorage2.volume = _bs2.Volume;
                }
                else
                {
                    _bs2.Volume += Time.deltaTime;

                    if (_bs2.Volume > BGM_MaxVolume)
                    {
                        _bs2.Volume = BGM_MaxVolume;
                    }

                    _bgmStorage2.volume = _bs2.Volume;
                }
            }


            // Ads mute both sources after the fade math, but the AudioSourceInfo volumes keep
            // their values. Music therefore returns at its previous level on the first frame this
            // flag is clear.
            if (MonoSingleton<GameInfoManager>.instance._IsAdsSound)
            {
                if (_bs1 != null)
                {
                    _bgmStorage1.volume = 0.0f;
                }
                if (_bs2 != null)
                {
                    _bgmStorage2.volume = 0.0f;
                }
            }
        }
        else
        { // off일때
            // With BGM off, both slots are cleared every frame, which leaves both flagged stopped.
            // The first PlayBGM after music is turned back on therefore uses slot 1.
            ClearbgmStorage(_bs1.ID);
            ClearbgmStorage(_bs2.ID);
        }

        // While invincibility is active, this source fades up at 1.5 per second to a cap of 0.5,
        // about a third of a second from silence. Otherwise it fades down and stops once it
        // reaches 0.
        if (_EFFVolmeStorage.isPlaying)
        {
            if (MonoSingleton<GameManager>.instance._IsInvincibility)
            {
                if (_EFFVolmeStorage.volume < 0.5f)
                {
                    _EFFVolmeStorage.volume += Time.smoothDeltaTime * 1.5f;
                }
                if (_EFFVolmeStorage.volume >= 0.5f)
                {
                    _EFFVolmeStorage.volume = 0.5f;
                }
            }
            else
            {
                if (_EFFVolmeStorage.volume > 0.0f)
                {
                    _EFFVolmeStorage.volume -= Time.smoothDeltaTime * 1.5f;
                }
                if (_EFFVolmeStorage.volume <= 0.0f)
                {
                    _EFFVolmeStorage.Stop();
                }
            }
        }
    }
    /*
     * 사운드 사용시 싱글톤 에 접근해서 사용한다.
     * ex) SoundManager.instance.playSound(SoundManager.SOUNDTYPE.CLICK);
     */

    public void ClearbgmStorage(int storagenum)
    {
        // Only IDs 1 and 2 do anything; any other value is ignored. The volume is reset to 0 so
        // the slot's next fade-in starts from silence.
        if (storagenum == 1)
        {
            _bs1.IsStop = true;
            _bs1.Volume = 0.0f;
            _bgmStorage1.Stop();
            _bgmStorage1.clip = null;
        }
        else if (storagenum == 2)
        {
            _bs2.IsStop = true;
            _bs2.Volume = 0.0f;
            _bgmStorage2.Stop();
            _bgmStorage2.clip = null;
        }
    }

    public void PlayEFM(string path, Vector3 position, float volume)
    {
        if (MonoSingleton<LocalDatabase>.instance._IsOnEFM != 1)
        {
            return;
        }

        // The clip is loaded from Resources on every call and not cached. PlayClipAtPoint plays it
        // on a temporary source at the given position, so _EfmStorage's pause in Update does not
        // reach it.
        AudioClip sound = Resources.Load(path) as AudioClip;
        AudioSource.PlayClipAtPoint(sound, position, volume);
    }

    /*유니티엔진*/
    public void PlayEFM(PROLOGUECLIP audioclip, float vol, bool Isloop) // 프롤로그 음성
    {
        if (MonoSingleton<LocalDatabase>.instance._IsOnEFM != 1)
        {
            return;
        }

        // A looped prologue clip goes to the dedicated loop source, so StopLoopSound,
        // PauseLoopSound and UnPauseLoopSound can control it. One-shots on _EfmStorage cannot be
        // stopped one by one.
        if (Isloop)
        {
            // The enum value is cast straight to an array index, so enum order must match the
            // order of the clips in _PrologueClip.
            _LoopEfmStorage.clip = _PrologueClip[(int)audioclip];
            _LoopEfmStorage.volume = vol;
            _LoopEfmStorage.Play();
        }
        else
        {
            _EfmStorage.PlayOneShot(_PrologueClip[(int)audioclip], vol);
        }
    }
    public void StopLoopSound()
    {
        // Pause and UnPause keep the playback position; this Stop rewinds it. The looping PlayEFM
        // overload sets its own volume again before playing.
        _LoopEfmStorage.volume = 1.0f;
        _LoopEfmStorage.Stop();
    }
    public void UnPauseLoopSound()
    {
        _LoopEfmStorage.UnPause();
    }
    public void PauseLoopSound()
    {
        _LoopEfmStorage.Pause();
    }

    /// <summary>
    /// Same as the non-looping branch of the overload above, for callers that never loop.
    /// </summary>
    public void PlayEFM(PROLOGUECLIP audioclip, float vol) // 프롤로그 음성
    {
        if (MonoSingleton<LocalDatabase>.instance._IsOnEFM != 1)
        {
            return;
        }

        _EfmStorage.PlayOneShot(_PrologueClip[(int)audioclip], vol);
    }

    public void PlayEFM(STARTVOCALCLIP audioclip) // 게임 시작시 음성
    {
        if (MonoSingleton<LocalDatabase>.instance._IsOnEFM != 1)
        {
            return;
        }

        // Like the other enum overloads, this indexes its clip array by enum value, so adding an
        // enum entry without a matching clip goes past the end of the array.
        _EfmStorage.PlayOneShot(_StartVocalClip[(int)audioclip]);
    }

    public void PlayEFM(COMMONEFFCLIP audioclip) // 공통 사운드
    {
        if (MonoSingleton<LocalDatabase>.instance._IsOnEFM != 1)
        {
            return;
        }

        _EfmStorage.PlayOneShot(_CommonEffClip[(int)audioclip]);
    }

    public void PlayEFM(UEFFCLIP audioclip) // 게임 전체 사운드
    {
        if (MonoSingleton<LocalDatabase>.instance._IsOnEFM != 1)
        {
            return;
        }

        _EfmStorage.PlayOneShot(_EffectAClip[(int)audioclip]);
    }

    public void PlayEFMForVolme(UEFFCLIP audioclip) // 게임 전체 사운드
    {
        if (MonoSingleton<LocalDatabase>.instance._IsOnEFM != 1)
        {
            return;
        }

        // The volume is zeroed before the one-shot so that Update's ramp decides how loud it gets.
        // If invincibility is not active, Update stops this source on its next pass, because the
        // volume is already 0.
        _EFFVolmeStorage.volume =0.0f;
        _EFFVolmeStorage.PlayOneShot(_EffectAClip[(int)audioclip]);
    }

    public void StopEFMForVolme()
    {
        // Zeroing the volume as well as stopping keeps the next PlayEFMForVolme call starting from
        // silence.
        _EFFVolmeStorage.volume = 0.0f;
        _EFFVolmeStorage.Stop();
    }

    public void PlayEFM(AudioClip sound)
    {
        if (MonoSingleton<LocalDatabase>.instance._IsOnEFM != 1)
        {
            return;
        }

        _EfmStorage.PlayOneShot(sound);
    }

    /* 커스텀 */
    public void PlayEFM(AudioClip sound, Vector3 position, float volume)
    {
        if (MonoSingleton<LocalDatabase>.instance._IsOnEFM != 1)
        {
            return;
        }

        AudioSource.PlayClipAtPoint(sound, position, volume);
    }

    /* 버튼 터치 공통 사운드 */
    public void PlayButtonEFM(AudioClip sound, float volume = 1.0f)
    {
        if (MonoSingleton<LocalDatabase>.instance._IsOnEFM != 1)
        {
            return;
        }

        // Button sounds play at the world origin on a temporary source, outside every AudioSource
        // this class pauses or stops.
        AudioSource.PlayClipAtPoint(sound, Vector3.zero, volume);
    }

    public void PlayBGM(BGMCLIP audioclip)
    {
        if (MonoSingleton<LocalDatabase>.instance._IsOnBGM == 1)
        {

            // The first stopped slot gets the new clip. If the other slot already holds that clip
            // the call returns, so repeat requests do not restart the music. Otherwise the other
            // slot is flagged stopped, and Update fades it out while this one fades in. Example:
            // slot 1 plays A and slot 2 is stopped, then a request for B marks slot 1 stopped and
            // loads B into slot 2. If neither slot is stopped, nothing happens.
            if (_bs1.IsStop)
            {
                if (_bs2.bgmSource.clip == _arrAudioClip[(int)audioclip])
                {
                    return;
                }

                if (!_bs2.IsStop)
                {
                    _bs2.IsStop = true;
                }


                _bs1.bgmSource.clip = _arrAudioClip[(int)audioclip];
                _bs1.IsStop = false;

                // Play is called only when this source is idle, and looping is turned on so the
                // track repeats until the slot is cleared.
                if (!_bs1.bgmSource.isPlaying)
                {
                    _bs1.bgmSource.Play();
                    _bs1.bgmSource.loop = true;
                }
            }
            else if (_bs2.IsStop)
            {
                if (_bs1.bgmSource.clip == _arrAudioClip[(int)audioclip])
                {
                    return;
                }

                if (!_bs1.IsStop)
                {
                    _bs1.IsStop = true;
                }


                _bs2.bgmSource.clip = _arrAudioClip[(int)audioclip];
                _bs2.IsStop = false;

                if (!_bs2.bgmSource.isPlaying)
                {
                    _bs2.bgmSource.Play();
                    _bs2.bgmSource.loop = true;
                }
            }
        }

    }

    /// <summary>
    /// Same crossfade slot logic as the enum overload, but it takes the clip directly instead of
    /// indexing _arrAudioClip.
    /// </summary>
    public void PlayBGM(AudioClip audioclip)
    {
        if (MonoSingleton<LocalDatabase>.instance._IsOnBGM == 1)
        {

            if (_bs1.IsStop)
            {
                if (_bs2.bgmSource.clip == audioclip)
                {
                    return;
                }

                if (!_bs2.IsStop)
                {
                    _bs2.IsStop = true;
                }


                _bs1.bgmSource.clip = audioclip;
                _bs1.IsStop = false;

                if (!_bs1.bgmSource.isPlaying)
                {
                    _bs1.bgmSource.Play();
                    _bs1.bgmSource.loop = true;
                }
            }
            else if (_bs2.IsStop)
            {
                if (_bs1.bgmSource.clip == audioclip)
                {
                    return;
                }

                if (!_bs1.IsStop)
                {
                    _bs1.IsStop = true;
                }


                _bs2.bgmSource.clip = audioclip;
                _bs2.IsStop = false;

                if (!_bs2.bgmSource.isPlaying)
                {
                    _bs2.bgmSource.Play();
                    _bs2.bgmSource.loop = true;
                }
            }
        }

    }

    public void playSound(SOUNDTYPE type)
    {
        string path = "";
        switch (type)
        {
            case SOUNDTYPE.CLICK:
                path = "Sound/u_click_b_ver2";
                break;
            case SOUNDTYPE.MISSIONFAIL:
                path = "Sound/Missionfinish";
                break;
            case SOUNDTYPE.MISSIONSUCCESS:
                path = "Sound/u_mission_success";
                break;
            case SOUNDTYPE.RESULT:
                path = "Sound/Result";
                break;
        }

        // A type with no case, such as NUM, leaves the path empty and returns before anything is
        // loaded.
        if(path.Length == 0)
        {
            return;
        }

        PlayEFM(path, Vector3.zero, 1f);

    }

    public void AndroidSoundInit()
    {
        // Each name is loaded once into AudioCenter, and the returned handle is kept for later
        // play and stop calls.
        AndIndex_EFF_BUTTON = AudioCenter.loadSound("button1");
        AndIndex_EFF_BOMB = AudioCenter.loadSound("in_car_bomb2");
        AndIndex_EFF_GETOIL = AudioCenter.loadSound("in_get_oil");
        AndIndex_EFF_GETITEM = AudioCenter.loadSound("in_get_item");
        AndIndex_EFF_SLIDE_LONG = AudioCenter.loadSound("in_car_slide_2");
        AndIndex_EFF_SLIDE_SHORT = AudioCenter.loadSound("in_car_slide_1");
        AndIndex_EFF_STARTCAR = AudioCenter.loadSound("in_car_start");
        AndIndex_EFF_CLEAR_FIRWORK = AudioCenter.loadSound("in_clear_fire");
        AndIndex_EFF_OBS_BARI = AudioCenter.loadSound("in_bari");
        AndIndex_EFF_ENEMY_EXPLO = AudioCenter.loadSound("in_ecar_bomb");
        AndIndex_EFF_OIL_LEAK = AudioCenter.loadSound("in_low_oil");
        AndIndex_EFF_GETKEY = AudioCenter.loadSound("in_get_key");
        AndIndex_EFF_MULTIFINDDONE = AudioCenter.loadSound("in_search_done");
        AndIndex_EFF_HEY = AudioCenter.loadSound("hey_09");
        AndIndex_EFF_OBS_ECT = AudioCenter.loadSound("oops_05");
        AndIndex_EFF_WARNNING_TIME = AudioCenter.loadSound("in_no_time");
        AndIndex_EFF_TIMEITEM = AudioCenter.loadSound("in_get_time");
    }
    private int GetFindAndroidSoundIndex(COMMONEFFCLIP clip)
    {
        // Any COMMONEFFCLIP not listed below keeps -1, and that value is passed to AudioCenter
        // unchanged.
        int _soundindex = -1;

        switch (clip)
        {
            case COMMONEFFCLIP.EFF_BUTTON:
                _soundindex = AndIndex_EFF_BUTTON;
            break;
            case COMMONEFFCLIP.EFF_BOMB:
            _soundindex = AndIndex_EFF_BOMB;
            break;
            case COMMONEFFCLIP.EFF_GETOIL:
                _soundindex = AndIndex_EFF_GETOIL;
            break;
            case COMMONEFFCLIP.EFF_GETITEM:
                _soundindex = AndIndex_EFF_GETITEM;
            break;
            case COMMONEFFCLIP.EFF_SLIDE_LONG:
                _soundindex = AndIndex_EFF_SLIDE_LONG;
            break;
            case COMMONEFFCLIP.EFF_SLIDE_SHORT:
                _soundindex = AndIndex_EFF_SLIDE_SHORT;
            break;
            case COMMONEFFCLIP.EFF_STARTCAR:
                _soundindex = AndIndex_EFF_STARTCAR;
            break;
            case COMMONEFFCLIP.EFF_CLEAR_FIRWORK:
                _soundindex = AndIndex_EFF_CLEAR_FIRWORK;
            break;
            case COMMONEFFCLIP.EFF_OBS_BARI:
                _soundindex = AndIndex_EFF_OBS_BARI;
            break;
            case COMMONEFFCLIP.EFF_ENEMY_EXPLO:
                _soundindex = AndIndex_EFF_ENEMY_EXPLO;
            break;
            case COMMONEFFCLIP.EFF_OIL_LEAK:
                _soundindex = AndIndex_EFF_OIL_LEAK;
            break;
            case COMMONEFFCLIP.EFF_GETKEY:
                _soundindex = AndIndex_EFF_GETKEY;
            break;
            case COMMONEFFCLIP.EFF_MULTIFINDDONE:
                _soundindex = AndIndex_EFF_MULTIFINDDONE;
            break;
            case COMMONEFFCLIP.EFF_HEY:
                _soundindex = AndIndex_EFF_HEY;
            break;
            case COMMONEFFCLIP.EFF_OBS_ECT:
                _soundindex = AndIndex_EFF_OBS_ECT;
            break;
            case COMMONEFFCLIP.EFF_WARNNING_TIME:
                _soundindex = AndIndex_EFF_WARNNING_TIME;
            break;
            case COMMONEFFCLIP.EFF_TIMEITEM:
                _soundindex = AndIndex_EFF_TIMEITEM;
            break;
        }

        return _soundindex;
    }
    public void PlayEFMForAndroid(COMMONEFFCLIP clip)
    {
        if (MonoSingleton<LocalDatabase>.instance._IsOnEFM != 1)
        {
            return;
        }
            // Plays through the native handle rather than _CommonEffClip, so Update's pausing of
            // _EfmStorage does not reach this sound.
            AudioCenter.playSound(GetFindAndroidSoundIndex(clip));
    }
    public void StopEFMForAndroid(COMMONEFFCLIP clip)
    {
        if (MonoSingleton<LocalDatabase>.instance._IsOnEFM != 1)
        {
            return;
        }
            // The stop request is also skipped while effects are off, so a sound started before
            // effects were turned off is not stopped through this method.
            AudioCenter.stopSound(GetFindAndroidSoundIndex(clip));
    }
}
