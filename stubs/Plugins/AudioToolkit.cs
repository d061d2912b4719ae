// Stand-in for the Audio Toolkit plug-in (AudioController, AudioObject): nothing is heard; each
// sound or music that starts or stops is written to the engine log ("sound: NAME", "music: NAME").
// A played sound is an AudioObject on its own object (under the given parent) until it is stopped.
using System.Collections.Generic;
using UnityEngine;

public class AudioObject : MonoBehaviour
{
    public string audioID = "";
    public float volume = 1;
    public float pitch = 1;

    public void Stop()
    {
        Engine.Log("sound stop: " + audioID);
        Destroy(gameObject);
    }

    void OnDestroy() { AudioController.playing.Remove(this); }
}

public static class AudioController
{
    /// <summary>The music ids PlayMusicPlaylist goes through in turn (set by whoever builds the scene; cleared on reset).</summary>
    public static string[] musicPlaylist = new string[0];

    internal static readonly List<AudioObject> playing = new List<AudioObject>();
    static string music;
    static bool playlistPlaying;
    static int playlistIndex = -1;

    static AudioController()
    {
        Engine.OnReset += () =>
        {
            playing.Clear();
            musicPlaylist = new string[0];
            music = null;
            playlistPlaying = false;
            playlistIndex = -1;
        };
    }

    public static AudioObject Play(string audioID, float volume, float delay = 0, float startTime = 0)
    {
        return Begin(audioID, null, Vector3.zero, volume);
    }

    public static AudioObject Play(string audioID, Vector3 worldPosition, Transform parentObj = null, float volume = 1, float delay = 0, float startTime = 0)
    {
        return Begin(audioID, parentObj, worldPosition, volume);
    }

    static AudioObject Begin(string audioID, Transform parent, Vector3 position, float volume)
    {
        var go = new GameObject("AudioObject " + audioID);
        if (parent != null) go.transform.parent = parent;
        go.transform.position = position;
        AudioObject sound = go.AddComponent<AudioObject>();
        sound.audioID = audioID;
        sound.volume = volume;
        playing.Add(sound);
        Engine.Log("sound: " + audioID + (volume <= 0 ? " (muted)" : ""));
        return sound;
    }

    /// <summary>Stops every playing sound with that id.</summary>
    public static bool Stop(string audioID)
    {
        bool any = false;
        foreach (AudioObject sound in playing.ToArray())
        {
            if (sound == null || sound.audioID != audioID) continue;
            sound.Stop();
            any = true;
        }
        return any;
    }

    public static void PauseAll() { Engine.Log("sound: pause all"); }

    public static void UnpauseAll() { Engine.Log("sound: unpause all"); }

    public static void PlayMusic(string audioID, float volume = 1, float delay = 0, float startTime = 0)
    {
        playlistPlaying = false;
        StartMusic(audioID);
    }

    static void StartMusic(string audioID)
    {
        StopMusic();
        music = audioID;
        Engine.Log("music: " + audioID);
    }

    public static bool StopMusic()
    {
        playlistPlaying = false;
        if (music == null) return false;
        Engine.Log("music stop: " + music);
        music = null;
        return true;
    }

    public static bool IsPlaylistPlaying() { return playlistPlaying && music != null; }

    public static void PlayMusicPlaylist()
    {
        playlistIndex = -1;
        PlayNextMusicOnPlaylist();
    }

    public static void PlayNextMusicOnPlaylist()
    {
        if (musicPlaylist == null || musicPlaylist.Length == 0)
        {
            Debug.LogWarning("AudioController: the music playlist is empty");
            return;
        }
        playlistIndex = (playlistIndex + 1) % musicPlaylist.Length;
        StartMusic(musicPlaylist[playlistIndex]);
        playlistPlaying = true;
    }
}
