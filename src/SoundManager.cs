/*
 * Keeps one audio manager alive across scene loads: the first instance is stored in a static field
 * and later copies destroy their objects. The music setting is loaded from PlayerPrefs at Start
 * and saved whenever EnableMusic changes it. Pausing and resuming the background track are skipped
 * while music is off. All effects except the tap share one source, so a new effect replaces the
 * clip of the one playing.
 */
using System;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance = null;
    public AudioSource efxSource, musicSource, tapSource;
    // different audio clips
    public AudioClip buttonClip, colorChangeClip, starClip, gameOverClip, tapClip;
    public bool musicEnabled = true;

    private void Awake()
    {
        if (instance == null)//to make sure that only one instance of this class exist
            instance = this;
        else if (instance != this)
            Destroy(gameObject);

        // Also runs for a duplicate whose object was just passed to Destroy; Unity removes that
        // object at the end of the frame.
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        // The stored int is 1 or 0; a missing key yields 1, so music starts on by default.
        musicEnabled = Convert.ToBoolean(PlayerPrefs.GetInt(GameConsts.MUSIC_SETTING, 1));
        if (musicEnabled)
        {
            musicSource.Play();
        }
    }

    // different audio types
    public enum SoundType
    {
        BUTTON,
        COLOR_CHANGE,
        STAR,
        GAME_OVER,
        TAP
    }

    // play audio effect
    public void PlayEffect(SoundType sound)
    {
        switch (sound)
        {
            case SoundType.BUTTON:
                efxSource.clip = buttonClip;
                efxSource.Play();
                break;
            case SoundType.COLOR_CHANGE:
                efxSource.clip = colorChangeClip;
                efxSource.Play();
                break;
            case SoundType.STAR:
                efxSource.clip = starClip;
                efxSource.Play();
                break;
            case SoundType.GAME_OVER:
                efxSource.clip = gameOverClip;
                efxSource.Play();
                break;
            case SoundType.TAP:
                tapSource.clip = tapClip;
                tapSource.Play();
                break;
        }
    }

    // enable or disable background music
    public void EnableMusic(bool enable)
    {
        // A call with the current state does nothing, so the setting is written only on a change.
        if (enable != musicEnabled) // if the state changes
        {
            // save the setting
            PlayerPrefs.SetInt(GameConsts.MUSIC_SETTING, Convert.ToInt32(enable));
            if (enable)
            {
                musicSource.Play();
            }
            else
            {
                musicSource.Pause();
            }

            musicEnabled = enable;
        }
    }

    public void PauseBGM()
    {
        // Music the player turned off stays silent, so there is nothing to pause or resume.
        if (!musicEnabled)
            return;

        musicSource.Pause();
    }

    public void ResumeBGM()
    {
        if (!musicEnabled)
            return;

        musicSource.Play();
    }
}
