/*
 * Keeps one lazily created SoundManager that logs sound requests instead of playing audio. Nothing
 * is logged while the mute flag stored in PlayerPrefs is 1. It remembers the one looping clip's
 * name so StopLoop can report it and forget it.
 */
using UnityEngine;

/// <summary>
/// Plays the named sound clips (prints "[Sound] name"); one clip can loop. Mute is kept in
/// PlayerPrefs.
/// </summary>
public class SoundManager
{
    private const string MuteKey = "closeSound";

    private static SoundManager _instance;

    private string _loop;

    public static SoundManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new SoundManager();
        }
        return _instance;
    }

    public static bool closeSound
    {
        get { return PlayerPrefs.GetInt(MuteKey, 0) == 1; }
    }

    public static void SetMute(bool mute)
    {
        PlayerPrefs.SetInt(MuteKey, mute ? 1 : 0);
        PlayerPrefs.Save();
        // The flag is saved before StopLoop runs, so on muting StopLoop sees mute on and only
        // clears the loop name without printing.
        if (mute)
        {
            GetInstance().StopLoop();
        }
    }

    public void Play(string name, float volume = 1f)
    {
        if (!closeSound)
        {
            Debug.Log("[Sound] " + name);
        }
    }

    public void PlayLoop(string name, float volume = 1f)
    {
        _loop = name;
        if (!closeSound)
        {
            Debug.Log("[Sound] loop " + name);
        }
    }

    public void StopLoop()
    {
        if (_loop != null && !closeSound)
        {
            Debug.Log("[Sound] stop " + _loop);
        }
        _loop = null;
    }
}
