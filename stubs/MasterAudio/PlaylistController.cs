// Stand-in for Master Audio: a playlist in the scene (the object's name is the playlist's), as the
// clip it plays and whether it plays.
using System.Collections.Generic;
using UnityEngine;

public class PlaylistController : MonoBehaviour
{
    public enum PlaylistStates
    {
        Stopped,
        Playing
    }

    public List<string> clips = new List<string>();
    public string clipName;
    public PlaylistStates PlaylistState = PlaylistStates.Stopped;

    public static PlaylistController InstanceByName(string playlistControllerName)
    {
        foreach (PlaylistController controller in FindObjectsOfType<PlaylistController>())
            if (controller.name == playlistControllerName) return controller;
        return null;
    }

    internal void Play(string clip)
    {
        clipName = clip;
        PlaylistState = PlaylistStates.Playing;
    }

    /// <summary>The clip after the current one in the list, round; the same one when none is listed.</summary>
    internal void PlayNext()
    {
        Play(clips.Count > 0 ? clips[(clips.IndexOf(clipName) + 1) % clips.Count] : clipName);
    }
}
