// Replacement for the Sound plug-in (a static sound player over Unity's audio), written from its
// callers. There is no audio device: it keeps the key-to-clip table, the BGM that plays and each
// channel's volume, and prints one line for each sound it plays.
using System.Collections.Generic;
using UnityEngine;

public static class Sound
{
    static readonly Dictionary<string, string> Bgms = new Dictionary<string, string>();
    static readonly Dictionary<string, string> Ses = new Dictionary<string, string>();
    static readonly Dictionary<int, float> SeVolumes = new Dictionary<int, float>();
    static string playingBgm;
    static float bgmVolume = 1f;

    public static void LoadBgm(string key, string resName) => Bgms[key] = resName;

    public static void LoadSe(string key, string resName) => Ses[key] = resName;

    public static void PlayBgm(string key)
    {
        if (!Bgms.TryGetValue(key, out string clip))
        {
            Debug.LogWarning("Sound: no BGM '" + key + "'");
            return;
        }
        playingBgm = key;
        Debug.Log("Sound: BGM " + key + " (" + clip + ") volume " + bgmVolume);
    }

    public static void StopBgm()
    {
        if (playingBgm != null) Debug.Log("Sound: BGM " + playingBgm + " stopped");
        playingBgm = null;
    }

    public static void BGMVolume(float volume) => bgmVolume = volume;

    /// <summary>Plays a sound effect on a channel (-1: any channel) at that channel's volume.</summary>
    public static void PlaySe(string key, int channel = -1)
    {
        if (!Ses.TryGetValue(key, out string clip))
        {
            Debug.LogWarning("Sound: no SE '" + key + "'");
            return;
        }
        float volume = SeVolumes.TryGetValue(channel, out float v) ? v : 1f;
        Debug.Log("Sound: SE " + key + " (" + clip + ") channel " + channel + " volume " + volume);
    }

    public static void SEVolume(float volume, int channel) => SeVolumes[channel] = volume;
}
