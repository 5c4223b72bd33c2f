/*
 * Keeps one persistent sound controller that plays looping background music on one AudioSource and
 * one-shot effects on another, and sends volume settings to an AudioMixer. Awake keeps the first
 * instance across scene loads and removes later copies. Start then asks GameManager to load game
 * data before reading the saved volumes, so SaveData.Instance exists when LoadDefaultVolumes runs.
 * Music can be started at once or crossfaded: the crossfade coroutine fades the current track out
 * over SoundFadeDuration, swaps the clip, then starts itself again to fade in to the per-track
 * volume. PlayMusicLoop checks MenuMusicStarted, and the stop, gameplay and crossfade paths clear
 * it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using BrireLio.EasyMonetizer;
using Sirenix.OdinInspector;

public class GDK_SFXController : MonoBehaviour
{
    #region Sound Types

    [VerticalGroup("BGMusic", PaddingTop = 5)]
    [FoldoutGroup("BGMusic/Background Music")]
    [SerializeField] AudioClip GameSplash;
    [FoldoutGroup("BGMusic/Background Music")]
    [SerializeField] AudioClip MenusMusic;
    [FoldoutGroup("BGMusic/Background Music")]
    [SerializeField] AudioClip GamePlayMusic;

    [VerticalGroup("GamePlay", PaddingTop = 5)]
    [FoldoutGroup("GamePlay/GamePlay SFX")]
    [SerializeField] AudioClip LevelComplete;
    [FoldoutGroup("GamePlay/GamePlay SFX")]
    [SerializeField] AudioClip LevelFailed;
    [FoldoutGroup("GamePlay/GamePlay SFX")]
    [SerializeField] AudioClip CountDown;
  

    [VerticalGroup("UI",PaddingTop =5)]
    [FoldoutGroup("UI/UI SFX")]
    [SerializeField] AudioClip ButtonPress;
    [FoldoutGroup("UI/UI SFX")]
    [SerializeField] AudioClip VirtualItemPurchase;
    [FoldoutGroup("UI/UI SFX")]
    [SerializeField] AudioClip CurrencyItemPurchase;
    #endregion

    [VerticalGroup("SFXSettings", PaddingTop = 5)]
    [BoxGroup("SFXSettings/SFX Settings")]
    [Range(0.0f, 2.0f)][SerializeField] float SoundFadeDuration = 0.5f;

    [VerticalGroup("AudioSources", PaddingTop = 5)]
    [FoldoutGroup("AudioSources/Audio Sources")]
    [SerializeField] AudioSource BGAudioSource;
    [FoldoutGroup("AudioSources/Audio Sources")]
    [SerializeField] AudioSource SFXAudioSource;

    #region Classes
    enum FadeType { In, Out }
    #endregion

    [VerticalGroup("AudioMixer", PaddingTop = 5)]
    [FoldoutGroup("AudioMixer/Audio Mixers")]
    [SerializeField] AudioMixer SoundMixer;

    /// <summary>
    /// AudioSource volumes for each track, applied by PlayMusicLoop and used as the target of a
    /// fade in. They are separate from the mixer levels set below, and the two combine.
    /// </summary>
    [SerializeField] float menuMusicVolume;
    [SerializeField] float gameplayMusicVolume;

    bool MenuMusicStarted;
    float tempMusicVolume, tempSFXVolume;

    #region Singleton
    public static GDK_SFXController Instance { get; private set; }

    #endregion

    #region Variables

    private void Awake()
    {
        // To cache a stand-alone/first SoundController if we enter the scene from somewhere else.
        if (Instance != null)
        {
            // The duplicate is removed at once, and the return keeps it from replacing Instance or
            // being marked to survive scene loads.
            DestroyImmediate(this.gameObject);
            return;
        }
        Instance = this;

        DontDestroyOnLoad(this.gameObject);
    }

    private void Start()
    {
        // InitializeGame creates SaveData.Instance and loads progress, so it has to run before
        // LoadDefaultVolumes reads from SaveData.
        GameManager.Instance.InitializeGame();
        LoadDefaultVolumes();
    }

    #endregion

    #region SFXController
    public void PlayMusicLoop(SoundType audioType)
    {
        switch (audioType)
        {
            case SoundType.MenusMusic:
                // Menu music starts only once per run, so returning to a menu scene does not
                // restart the track; StopMusicLoop or gameplay music, played or crossfaded to,
                // clears the flag.
                if (!MenuMusicStarted)
                {
                    MenuMusicStarted = true;
                    BGAudioSource.clip = MenusMusic;
                    BGAudioSource.volume = menuMusicVolume;
                    BGAudioSource.Play();
                }
                break;
            // Gameplay music always restarts from the beginning, even if it is already playing.
            case SoundType.GamePlayMusic:
                MenuMusicStarted = false;
                BGAudioSource.volume = gameplayMusicVolume;
                BGAudioSource.clip = GamePlayMusic;
                BGAudioSource.Play();
                break;
        }
    }

    public void PauseMusicLoop()
    {
        BGAudioSource.Pause();
    }

    public void ResumMusicLoop()
    {
        // UnPause continues from the paused position, while Play would start the clip over.
        BGAudioSource.UnPause();
    }

    public void StopMusicLoop()
    {
        MenuMusicStarted = false;
        BGAudioSource.Stop();
    }

    public void CrossFadeMusicLoop(SoundType audioType)
    {
        AudioClip _clip = null;
        switch (audioType)
        {
            case SoundType.MenusMusic:
                _clip = MenusMusic;
                break;
            case SoundType.GamePlayMusic:
                MenuMusicStarted = false;
                _clip = GamePlayMusic;
                break;
        }
        StartCoroutine(FadeSwitchAudio(SoundFadeDuration, FadeType.Out, _clip, audioType));
    }

    /// <summary>
    /// The fade uses unscaled time, so it keeps going while Time.timeScale is 0. Example: timer 0.5
    /// gives step 2; at 60 fps each pass adds about 2 × 0.0167 ≈ 0.033 to i, so about 30 passes, or
    /// roughly half a second.
    /// </summary>
    IEnumerator FadeSwitchAudio(float timer, FadeType fadeType, AudioClip audio, SoundType soundType)
    {
        // A fade out moves from the playing volume to 0; a fade in from 0 to the per-track volume.
        float start = fadeType == FadeType.In ? 0f : BGAudioSource.volume;
        // A fade in targets 1 times the per-track volume, so it settles at menuMusicVolume or
        // gameplayMusicVolume. A fade out targets 0.
        float end = fadeType == FadeType.In ? 1f : 0f;
        float i = 0f;
        float step = 1f / timer;

        // Mathf.Lerp clamps i to 1, so the last pass, where i goes past 1, sets the volume exactly
        // to the end value.
        while (i <= 1)
        {
            i += step * Time.unscaledDeltaTime;
            if (soundType == SoundType.MenusMusic)
            {
                BGAudioSource.volume = Mathf.Lerp(start, end * menuMusicVolume, i);
            }
            else if (soundType == SoundType.GamePlayMusic)
            {
                BGAudioSource.volume = Mathf.Lerp(start, end * gameplayMusicVolume, i);
            }
            yield return new WaitForSecondsRealtime(step * Time.unscaledDeltaTime);
        }

        // Only a finished fade out chains on. The new clip starts from the beginning at the
        // faded-out volume, and a fade-in coroutine takes over. A fade in ends without chaining.
        if (fadeType.Equals(FadeType.Out))
        {
            BGAudioSource.clip = audio;
            BGAudioSource.Play();
            StartCoroutine(FadeSwitchAudio(SoundFadeDuration, FadeType.In, audio, soundType));
        }
    }

    /// <summary>
    /// The chosen clip replaces whatever the shared SFX source holds, and Play restarts that
    /// source, so a new effect cuts off one still playing. A SoundType with no case replays the
    /// last clip assigned.
    /// </summary>
    public void PlaySingleSFX(SoundType audioType)
    {
        switch (audioType)
        {
            case SoundType.GameSplash:
                SFXAudioSource.clip = GameSplash;
                break;
            case SoundType.LevelComplete:
                SFXAudioSource.clip = LevelComplete;
                break;
            case SoundType.LevelFailed:
                SFXAudioSource.clip = LevelFailed;
                break;
            case SoundType.ButtonPressed:
                SFXAudioSource.clip = ButtonPress;
                break;
            case SoundType.CountDown:
                SFXAudioSource.clip = CountDown;
                break;
            case SoundType.CurrencyItemPurchase:
                SFXAudioSource.clip = CurrencyItemPurchase;
                break;
            case SoundType.VirtualItemPurchased:
                SFXAudioSource.clip = VirtualItemPurchase;
                break;
        }
        SFXAudioSource.Play();
    }
    #endregion

    #region Volume Control

    public void SetMusicVolume(float volume)
    {
        // The value goes straight to the exposed mixer parameter and is not written to SaveData
        // here. LoadDefaultVolumes restores only what is stored in SaveData.Instance.
        SoundMixer.SetFloat("MusicVolume", volume);
    }

    public void SetSFXVolume(float volume)
    {
        SoundMixer.SetFloat("SFXVolume", volume);
    }

    public void LoadDefaultVolumes()
    {
        // Both exposed parameters are set from saved data. This needs SaveData.Instance to exist,
        // which Start ensures.
        SoundMixer.SetFloat("MusicVolume", SaveData.Instance.MusicVolume);
        SoundMixer.SetFloat("SFXVolume", SaveData.Instance.SFXVolume);
    }
    #endregion
}
