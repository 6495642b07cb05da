// Stand-in for the sound toolkit: prints what is played, muted or enabled.
using System.Collections.Generic;
using UnityEngine;

public class AudioController : SingletonMonoBehaviour<AudioController>
{
    private static readonly List<string> _played = new List<string>();

    /// <summary>
    /// Names of the sounds played, in order (stand-in extra).
    /// </summary>
    public static IReadOnlyList<string> Played
    {
        get { return _played; }
    }

    public static bool IsSoundMuted { get; private set; }

    public static bool IsMusicEnabled { get; private set; } = true;

    /// <summary>
    /// Muted sounds are neither printed nor recorded.
    /// </summary>
    public static void Play(string name)
    {
        if (IsSoundMuted)
        {
            return;
        }
        _played.Add(name);
        Debug.Log("Play sound: " + name);
    }

    public static void MuteSound(bool mute)
    {
        IsSoundMuted = mute;
        Debug.Log(mute ? "Sound muted" : "Sound unmuted");
    }

    public static void EnableMusic(bool enable)
    {
        IsMusicEnabled = enable;
        Debug.Log(enable ? "Music enabled" : "Music disabled");
    }
}
