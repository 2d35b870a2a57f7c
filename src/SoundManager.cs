using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds on four sources: effects, music, vehicles and boosters, and the run
/// loop. A sound plays only while its channel is on (UserPrefs.isSound for effects, vehicles and
/// running, UserPrefs.isMusic for music) and its source is not muted. Each source's clip is named
/// after the sound it played last, e.g. effectSource.clip.name is "LEVELCOMPLETIONSOUND".
/// </summary>
public class SoundManager : SingeltonBase<SoundManager>
{
    [HideInInspector] public AudioSource effectSource;
    [HideInInspector] public AudioSource musicSource;
    [HideInInspector] public AudioSource vehicleSource;
    [HideInInspector] public AudioSource runSource;

    private const string MUSIC = "MUSIC";
    private const string RUN = "RUN";

    private readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

    void Awake()
    {
        // A second manager, brought by a scene, gives way to the one kept from earlier scenes.
        if (FindObjectsOfType<SoundManager>().Length > 1)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);

        effectSource = gameObject.AddComponent<AudioSource>();
        musicSource = gameObject.AddComponent<AudioSource>();
        vehicleSource = gameObject.AddComponent<AudioSource>();
        runSource = gameObject.AddComponent<AudioSource>();

        musicSource.clip = GetClip(MUSIC);
        musicSource.loop = true;
        runSource.loop = true;
    }

    void Start()
    {
        if (UserPrefs.isMusic)
        {
            musicSource.Play();
        }
    }

    /// <summary>
    /// An effect sound; NONE plays nothing.
    /// </summary>
    public void PlaySound(GameManager.SoundState sound)
    {
        if (sound == GameManager.SoundState.NONE || !UserPrefs.isSound || effectSource.mute)
        {
            return;
        }
        effectSource.clip = GetClip(sound.ToString());
        effectSource.Play();
    }

    /// <summary>
    /// Vehicle engines loop until StopPlayingVehicleSource; booster and hit sounds play once.
    /// </summary>
    public void PlayVehicleAndBoosterSounds(GameManager.SoundState sound)
    {
        if (sound == GameManager.SoundState.NONE || !UserPrefs.isSound || vehicleSource.mute)
        {
            return;
        }
        vehicleSource.clip = GetClip(sound.ToString());
        vehicleSource.loop = sound == GameManager.SoundState.JEEP || sound == GameManager.SoundState.TRACTOR;
        vehicleSource.Play();
    }

    public void StopPlayingVehicleSource()
    {
        vehicleSource.Stop();
    }

    /// <summary>
    /// Readies the run loop for a new player; it plays through playRunSound.
    /// </summary>
    public void RunSound()
    {
        runSource.Stop();
        runSource.clip = GetClip(RUN);
        runSource.loop = true;
    }

    public void playRunSound()
    {
        if (!UserPrefs.isSound || runSource.mute || runSource.isPlaying)
        {
            return;
        }
        runSource.clip = GetClip(RUN);
        runSource.Play();
    }

    public void stopRunSound()
    {
        if (runSource.isPlaying)
        {
            runSource.Stop();
        }
    }

    public void MuteSound()
    {
        effectSource.mute = true;
        vehicleSource.mute = true;
        runSource.mute = true;
    }

    public void UnMuteSound()
    {
        effectSource.mute = false;
        vehicleSource.mute = false;
        runSource.mute = false;
    }

    public void MuteMusic()
    {
        musicSource.mute = true;
    }

    public void UnMuteMusic()
    {
        musicSource.mute = false;
        if (UserPrefs.isMusic && !musicSource.isPlaying)
        {
            musicSource.Play();
        }
        else if (!UserPrefs.isMusic)
        {
            musicSource.Stop();
        }
    }

    /// <summary>
    /// Silences everything but the effect source: the music is muted and the vehicle and run
    /// loops stop. UnMuteMusic brings the music back.
    /// </summary>
    public void muteMusicExceptEffectSource()
    {
        musicSource.mute = true;
        vehicleSource.Stop();
        runSource.Stop();
    }

    private AudioClip GetClip(string clipName)
    {
        AudioClip clip;
        if (!clips.TryGetValue(clipName, out clip) || clip == null)
        {
            clip = AudioClip.Create(clipName, 1, 1, 44100, false);
            clips[clipName] = clip;
        }
        return clip;
    }
}
