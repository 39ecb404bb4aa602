/*
 * Plays game audio from one persistent object that holds a pool of AudioSources created in Awake.
 * Sources 0 and 1 take turns as background music channels, and Update fades the old one out and
 * the new one in. Sources 2 to 4 take menu sounds in turn, and the rest form a pool that PlaySound
 * searches for an idle source. Sound IDs map to clips through the list for CurrentSoundOption,
 * falling back to the Default list. The pause and resume pairs share one set that records which
 * sources to start again.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class SoundsManager : MonoBehaviour
{

    #region Singleton
    /// <summary>
    /// The getter looks for an existing component first and builds a new GameObject only when none
    /// exists. In both cases it keeps the second AudioSource on that object, if there is one, in
    /// the static audioSource.
    /// </summary>
    private static SoundsManager instance = null;
    public static SoundsManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(SoundsManager)) as SoundsManager;

                if (instance != null)
                {
                    AudioSource[] sources = instance.GetComponents<AudioSource>();
                    if (sources.Length > 1)
                    {
                        audioSource = sources[1];
                    }
                }
            }

            if (instance == null)
            {
                GameObject go = new GameObject("SoundsManager");
                instance = go.AddComponent(typeof(SoundsManager)) as SoundsManager;

                AudioSource[] sources = go.GetComponents<AudioSource>();
                if (sources.Length > 1)
                {
                    audioSource = sources[1];
                    Debug.Log("Audio Source Found");
                }
                Debug.Log("Could not locate SoundsManager object. \n SoundsManager was Generated Automatically.");
            }
            return instance;
        }
    }
    #endregion

    private SoundsManager()
    {
    }

    /// <summary>
    /// This array must have at least five entries so that Init and PlayMenuSoundEffects stay in
    /// range, and only indexes 5 and up serve pooled effects.
    /// </summary>
    private AudioSource[] _allAudioSources;
    public int numberOfAudioSources;

    private static AudioSource audioSource;
    private AudioClip _backgroundSound;
    public AudioClip[] backgroundSounds;
    /// <summary>
    /// This index picks which of sources 0 and 1 holds the current music; the other one is the
    /// channel being faded out.
    /// </summary>
    private int _currentAudioSourceIndex;

    /// <summary>
    /// Each member's numeric value indexes backgroundSounds, so FullThemeMusic needs at least six
    /// clips.
    /// </summary>
    public enum BackgroundMusicSoundsEnum
    {
        NinjaRun1, NinjaRun2, NinkaRun3, NinjaRun4, NinjaRun5, FullThemeMusic
    }

    /// <summary>
    /// This is the next menu-sound source; it cycles through 2, 3 and 4 and wraps when it reaches
    /// freeSoundSourcesStart.
    /// </summary>
    private int menuSoundSourcesCount = 2;
    /// <summary>
    /// This is the first pooled effect index, and it is also the exclusive upper bound of the menu
    /// range.
    /// </summary>
    private int freeSoundSourcesStart = 5;

    [HideInInspector]
    public bool willCheckAlternateSoundsFirst;
    /// <summary>
    /// This flag is true during a crossfade, so Update keeps lowering the music channel that is not
    /// current.
    /// </summary>
    private bool fadePlaySound;

    public AudioClip[] wallSteps;
    public AudioClip[] roofSteps;
    public AudioClip[] stoneSteps;
    public AudioClip[] woodSteps;

    private void Awake()
    {
        // Any copy that is not the singleton is destroyed before it adds sources, so only one pool
        // lives across scene loads.
        if (Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(this.transform.gameObject);

        _allAudioSources = new AudioSource[numberOfAudioSources];
        for (int i = 0; i < numberOfAudioSources; i++)
        {
            _allAudioSources[i] = base.gameObject.AddComponent<AudioSource>();
            _allAudioSources[i].playOnAwake = false;
        }
        Debug.Log("SoundManager::Awake");
        // Running the setter here fills defaultListOfSounds and clears listOfSounds.
        CurrentSoundOption = SoundOptionsEnum.Default;
    }

    #region Sound Lists
    //////////////////////LIST OF SOUNDS //////////////////////////////
    public enum SoundOptionsEnum
    {
        /// <summary>
        /// The Default entry in listOfSoundOptions supplies the fallback list that
        /// GetSoundClipFromID searches whenever the option list has no match.
        /// </summary>
        Default = 0, Option1,Option2, Option3, Option4
    };
    [System.Serializable]
    public class ListOfSoundOptions
    {
        public SoundOptionsEnum soundOption;
        public List<ListOfSounds> soundsList;                                //Sounds Objects

    }
    public List<ListOfSoundOptions> listOfSoundOptions;
    /// <summary>
    /// Clips are matched to these IDs by the soundID field, not by position. Unity serializes enum
    /// fields as numbers, so inserting a member before existing ones shifts what saved entries
    /// point to.
    /// </summary>
    public enum LevelSoundsEnum
    {
        ThrowShuriken = 0, 
        PlayerJump, 
        Trip,
        WallFootSteps, 
        WoodFootSteps, 
        StoneFootSteps,
        RooftopFootSteps,
        WallSlide, 
        WoodSlide, 
        HitObstacle,
        PlayerFalling, 
        TripDeath, 
        VortexLoop, 
        VortexGet, 
        ShadowGet,
        ShadowLoop, 
        GetTurbo, 
        FireSpeedLoop, 
        GetMegaStar, 
        ButtonClickSound,
        MenuOpeningSound,
        ActiveWingsSound,
        PlayButtonSound,
        GameOver,
        CountDown,
        StarGet1,
        StarGet2,
        StarGet3,
        StarGet4,
        StarGet5,
        StarGet6,
        StarGet7,
        ResurrectionUsed,
        BreakVase,
        MileMarker,
        WallRunningLanding
    }
    [System.Serializable]
    public class ListOfSounds
    {
        public LevelSoundsEnum soundID;
        public AudioClip soundClip;
    }

    public  List<ListOfSounds> listOfSounds;                                //Sounds Objects
    public List<ListOfSounds> defaultListOfSounds;
    #endregion

    private SoundOptionsEnum  _currentSoundOption;
    public SoundOptionsEnum CurrentSoundOption
    {
        get { return _currentSoundOption; }
        set
        {
            Debug.Log("SoundManager::CurrentSoundOption: " + _currentSoundOption);
            Debug.Log("SoundManager::CurrentSoundOption: " + value);
            _currentSoundOption = value;
            // For Default only the Default list is taken, the option list is dropped and the loop
            // stops; for other options both the chosen list and the Default fallback are picked up
            // in one pass.
            foreach (ListOfSoundOptions soundOption in listOfSoundOptions)
            {
                if (_currentSoundOption == SoundOptionsEnum.Default)
                {
                    if (soundOption.soundOption == SoundOptionsEnum.Default)
                    {
                        defaultListOfSounds = soundOption.soundsList;
                        listOfSounds = null;
                        break;
                    }
                }
                else
                {
                    if (soundOption.soundOption == _currentSoundOption)
                    {
                        listOfSounds = soundOption.soundsList;
                    }
                    if (soundOption.soundOption == SoundOptionsEnum.Default)
                    {
                        defaultListOfSounds = soundOption.soundsList;
                    }
                }
            }
        }
    }

    float _soundEffectsVolume = 1.0f;
    public float musicVolume = 1.0f;
    public float menuSoundVolume = 1.0f;
    /// <summary>
    /// Setting the effect volume also sets menuSoundVolume to the same value, while musicVolume
    /// stays separate.
    /// </summary>
    public float soundEffectsVolume
    {
        get { return _soundEffectsVolume; }
        set
        {
            menuSoundVolume=_soundEffectsVolume = value;
        }
    }
    /// <summary>
    /// Start runs after Awake and reads both volumes from the saved settings in DataManager.
    /// </summary>
    void Start()
    {
        musicVolume = DataManager.Instance.MusicValue;
        soundEffectsVolume = DataManager.Instance.SoundValue;
    }
    public void Init()
    {
        // Init stops and clears the effect pool and both music channels, then loads
        // backgroundSounds[0] on channel 0 without playing it. The next PlayBackgroundMusic
        // therefore starts on channel 0 without a crossfade. Menu sources 2 to 4 are left
        // untouched.
        for (int i = freeSoundSourcesStart; i < _allAudioSources.Length; i++)
        {
            if (_allAudioSources != null && _allAudioSources[i] != null)
            {

                _allAudioSources[i].Stop();
                _allAudioSources[i].clip = null;
            }

        }
        _allAudioSources[0].Stop();
        _allAudioSources[0].clip = null;
        _allAudioSources[1].Stop();
        _allAudioSources[1].clip = null;
        _backgroundSound = backgroundSounds[0];
        _allAudioSources[0].playOnAwake = false;
        _allAudioSources[0].clip = _backgroundSound;
        _allAudioSources[0].loop = true;
        _allAudioSources[1].playOnAwake = false;
        _allAudioSources[1].loop = true;
        _currentAudioSourceIndex = 0;
        fadePlaySound = false;
    }

    // The sources that a pause found playing; only these are played again when it ends.
    private HashSet<AudioSource> pausedSources = new HashSet<AudioSource>();

    /// <summary>
    /// Only pooled effect sources are paused; music and menu sounds keep playing.
    /// </summary>
    public void PauseAllSoundEffects()
     {
        for (int i = freeSoundSourcesStart; i < _allAudioSources.Length; i++)
        {
            if (_allAudioSources[i].isPlaying)
            {
                _allAudioSources[i].Pause();
                pausedSources.Add(_allAudioSources[i]);
            }
        }
    }

    /// <summary>
    /// Only sources recorded by a pause are played again, and each is removed from the set, so a
    /// second call does nothing.
    /// </summary>
    public void UnpauseAllSoundEffects()
    {
        for (int i = freeSoundSourcesStart; i < _allAudioSources.Length; i++)
        {
            if (pausedSources.Remove(_allAudioSources[i]))
                _allAudioSources[i].Play();
        }
    }

    public void PlayBackgroundMusic(BackgroundMusicSoundsEnum soundID)
    {
        _backgroundSound = backgroundSounds[(int)soundID];
        PlayBackgroundMusic();
    }
    public void PlayBackgroundMusic()
    {
        if (_backgroundSound == null)
            _backgroundSound = backgroundSounds[0];

        // If the current channel is playing, music moves to the other channel and fadePlaySound
        // lets Update fade the old one out; otherwise music plays on the same channel. In both
        // cases the new music starts at volume 0 and Update raises it by Time.deltaTime each
        // frame, so it reaches a musicVolume of 1 after about one second.
        if (_allAudioSources[_currentAudioSourceIndex].isPlaying)
        {
            fadePlaySound = true;
            // A call during a crossfade switches back to the channel being faded and restarts it
            // with the new clip. The other channel then becomes the one faded out.
            if (_currentAudioSourceIndex == 0)
                _currentAudioSourceIndex = 1;
            else
                _currentAudioSourceIndex = 0;

            _allAudioSources[_currentAudioSourceIndex].volume = 0;
            _allAudioSources[_currentAudioSourceIndex].clip = _backgroundSound;
            _allAudioSources[_currentAudioSourceIndex].loop = true;
            _allAudioSources[_currentAudioSourceIndex].Play();
        }
        else
        {
            _allAudioSources[_currentAudioSourceIndex].volume = 0;
            _allAudioSources[_currentAudioSourceIndex].clip = _backgroundSound;
            _allAudioSources[_currentAudioSourceIndex].loop = true;
            _allAudioSources[_currentAudioSourceIndex].Play();
        }
    }

    public bool IsPlayingBackgroundSound()
    {
        return _allAudioSources[_currentAudioSourceIndex].isPlaying;
    }

    void Update()
    {
        // The channel that is not current loses Time.deltaTime of volume each frame and stops at
        // 0. On the frame after it stops, its volume returns to musicVolume and the crossfade
        // ends.
        if (fadePlaySound)
        {
            if (_currentAudioSourceIndex == 0)
            {
                if (_allAudioSources[1].isPlaying)
                { 
                    _allAudioSources[1].volume -= Time.deltaTime;
                    if (_allAudioSources[1].volume <= 0)
                        _allAudioSources[1].Stop();
                }
                else
                {
                    _allAudioSources[1].Stop();
                    _allAudioSources[1].volume = musicVolume;
                    fadePlaySound = false;
                }
            }
            else
            {
                if (_allAudioSources[0].isPlaying)
                {
                    _allAudioSources[0].volume -= Time.deltaTime;
                    if (_allAudioSources[0].volume <= 0)
                        _allAudioSources[0].Stop();
                }
                else
                {
                    _allAudioSources[0].Stop();
                    _allAudioSources[0].volume = musicVolume;
                    fadePlaySound = false;
                }
            }
        }

        // Raising musicVolume fades the current channel up gradually, while lowering it takes
        // effect at once.
        if (_allAudioSources[_currentAudioSourceIndex].volume < musicVolume)
        {
            _allAudioSources[_currentAudioSourceIndex].volume += Time.deltaTime;
        }
        else if (_allAudioSources[_currentAudioSourceIndex].volume > musicVolume)
        {
            _allAudioSources[_currentAudioSourceIndex].volume = musicVolume;
        }
    }

    public void PauseCurrentBGSound()
    {
        if (_allAudioSources[_currentAudioSourceIndex].isPlaying)
        {
            _allAudioSources[_currentAudioSourceIndex].Pause();
        }
    }


    public void ResumeCurrentBGSound()
    {
        if ( ! _allAudioSources[_currentAudioSourceIndex].isPlaying)
        {
            _allAudioSources[_currentAudioSourceIndex].Play();
        }
    }


    /// <summary>
    /// This pause covers every source, music and menu included, and the set holds each source once
    /// even if PauseAllSoundEffects already recorded it.
    /// </summary>
    public void PauseAllSounds()
    {
        foreach (AudioSource audioSource in _allAudioSources)
        {
            if (audioSource.isPlaying)
            {
                audioSource.Pause();
                pausedSources.Add(audioSource);
            }
        }
    }


    public void PlayAllSounds()
    {
        foreach (AudioSource audioSource in _allAudioSources)
        {
            if (pausedSources.Remove(audioSource))
                audioSource.Play();
        }
    }


    /// <summary>
    /// Menu sounds rotate over sources 2, 3 and 4, and a fourth sound in quick succession replaces
    /// the first. These sounds skip the pool's duplicate check.
    /// </summary>
    public void PlayMenuSoundEffects(LevelSoundsEnum soundID)
    {
        _allAudioSources[menuSoundSourcesCount].clip = GetSoundClipFromID(soundID);
        _allAudioSources[menuSoundSourcesCount].loop = false;
        _allAudioSources[menuSoundSourcesCount].volume = menuSoundVolume;
        _allAudioSources[menuSoundSourcesCount].Play();
        menuSoundSourcesCount++;

        if (menuSoundSourcesCount == freeSoundSourcesStart)
            menuSoundSourcesCount = 2;
    }



    /// <summary>
    /// Effect IDs and music IDs both play from the pooled sources and differ only in volume and
    /// loop default. PlayMusic does not use the crossfade channels.
    /// </summary>
    public void PlaySoundEffect(LevelSoundsEnum soundID, bool loop = false)
    {
        PlaySound(soundID,soundEffectsVolume, loop) ;
    }

    public void PlayMusic(LevelSoundsEnum soundID, bool loop = true)
    {
        PlaySound(soundID,musicVolume,loop);
    }

    public void StopAllSounds()
    {
        foreach (AudioSource audioSource in _allAudioSources)
        {
            audioSource.Stop();
        }
    }


    /// <summary>
    /// The chosen option's list is searched first, then the Default list. The second loop sits
    /// outside the if, so it runs whenever the first found nothing or listOfSounds is null. An ID
    /// in neither list returns null.
    /// </summary>
    private AudioClip GetSoundClipFromID(LevelSoundsEnum soundID)
    {
        if (listOfSounds != null)
            foreach (ListOfSounds sound in listOfSounds)
            {
                if (sound.soundID == soundID)
                    return sound.soundClip;
            }
      
            foreach (ListOfSounds sound in defaultListOfSounds)
            {
                if (sound.soundID == soundID)
                    return sound.soundClip;
            }
        
        return null;
    }
    /// <summary>
    /// This uses PlayOneShot on the AudioSource from the component's audio property, so it takes no
    /// pool source and ignores soundEffectsVolume.
    /// </summary>
    public void PlaySoundOnce(LevelSoundsEnum soundID, float volume)
    {
        this.audio.PlayOneShot(GetSoundClipFromID(soundID), volume);
    }
    public void PlaySoundOnce(LevelSoundsEnum soundID)
    {
        PlaySoundOnce(soundID, 1f);
    }
    public void PlaySound(LevelSoundsEnum soundID, float volume, bool loop)
    {
        PlaySound(GetSoundClipFromID(soundID), volume, loop);
    }
    public void PlaySound(LevelSoundsEnum soundID, bool loop)
    {
        PlaySound(GetSoundClipFromID(soundID), loop);
    }
    public void PlaySound(LevelSoundsEnum soundID)
    {
        PlaySound(GetSoundClipFromID(soundID));
    }
    public void PlaySound(AudioClip clip)
    {
        PlaySound(clip, false);
    }
    /// <summary>
    /// The clip-only overloads play at volume 1, not at soundEffectsVolume.
    /// </summary>
    public void PlaySound(AudioClip clip, bool loop)
    {
        PlaySound(clip, 1f, loop);
    }

    /// <summary>
    /// This works like PlaySoundEffect but sets mustPlay, so the clip can overlap copies of itself.
    /// </summary>
    public void PlaySoundWithRepeat(LevelSoundsEnum soundID)
    {
        PlaySound(GetSoundClipFromID(soundID), soundEffectsVolume, false, true);
    }

    public void PlaySound(AudioClip clip, float volume, bool loop, bool mustPlay = false)
    {
        // Unless mustPlay is set, a clip already playing on any pooled source is not started
        // again, which stops repeated triggers from stacking.
        if ( ! mustPlay)
        {
            for (int i = freeSoundSourcesStart; i < _allAudioSources.Length; i++)
            {
                if (_allAudioSources[i].clip == clip)
                    if (_allAudioSources[i].isPlaying)
                        return;
            }
        }
        
        // If every pooled source is busy or the ID had no clip, the request is dropped silently.
        AudioSource source = FindFreeAudioSource();
        if (source != null && clip!=null)
        {
            source.clip = clip;
            source.loop = loop;
            source.volume = volume;
            source.Play();
        }
    }
    public void StopSound(LevelSoundsEnum soundID)
    {
        StopSound(GetSoundClipFromID(soundID));
    }
    /// <summary>
    /// Only the first playing source found with this clip is stopped, searching all sources, so
    /// other copies started with mustPlay keep playing.
    /// </summary>
    public void StopSound(AudioClip clip)
    {
        foreach (AudioSource audioSource in _allAudioSources)
        {
            if (audioSource.isPlaying && audioSource.clip == clip)
            {
                audioSource.Stop();
                break;
            }
        }
    }

    /// <summary>
    /// This returns the first idle source at index 5 or above, or null when the pool is full. A
    /// paused source reports isPlaying as false, so it can be handed out here.
    /// </summary>
    private AudioSource FindFreeAudioSource()
    {
        if (_allAudioSources == null) 
            return null;

        int loopCount = freeSoundSourcesStart;

        for (; loopCount < _allAudioSources.Length; loopCount++)
        {
            if (!_allAudioSources[loopCount].isPlaying)
                break;
        }
        if (loopCount < _allAudioSources.Length)
            return _allAudioSources[loopCount];
        return null;
    }
    /// <summary>
    /// A random clip for the matching surface is chosen; int Random.Range excludes the upper bound,
    /// so any index from 0 to Length-1 can come up. Footsteps set mustPlay so quick steps overlap,
    /// an empty array throws, and other IDs are ignored.
    /// </summary>
    public void PlayFootStepSound(LevelSoundsEnum soundID)
    {
        switch (soundID)
        {
            case LevelSoundsEnum.WallFootSteps:
                PlaySound(wallSteps[Random.Range(0, wallSteps.Length)], soundEffectsVolume, false, true);
                break;
            case LevelSoundsEnum.RooftopFootSteps:
                PlaySound(roofSteps[Random.Range(0, roofSteps.Length)], soundEffectsVolume, false, true);
                break;
            case LevelSoundsEnum.StoneFootSteps:
                PlaySound(stoneSteps[Random.Range(0, stoneSteps.Length)], soundEffectsVolume, false, true);
                break;
            case LevelSoundsEnum.WoodFootSteps:
                PlaySound(woodSteps[Random.Range(0, woodSteps.Length)], soundEffectsVolume, false, true);
                break;
            default:
                break;
        }
    }

}
