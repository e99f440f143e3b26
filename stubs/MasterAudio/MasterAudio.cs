// Stand-in for Master Audio: plays nothing, and keeps what was asked (sounds played and stopped,
// muted buses; playlists are the PlaylistController objects of the scene) for a run to show.
using System.Collections.Generic;
using UnityEngine;

public static class MasterAudio
{
    public static readonly List<string> soundsPlayed = new List<string>();
    public static readonly List<string> soundsStopped = new List<string>();
    public static readonly List<string> mutedBuses = new List<string>();

    /// <summary>The playlist playing now, if any.</summary>
    public static PlaylistController PlayingPlaylist
    {
        get
        {
            foreach (PlaylistController controller in Object.FindObjectsOfType<PlaylistController>())
                if (controller.PlaylistState == PlaylistController.PlaylistStates.Playing) return controller;
            return null;
        }
    }

    public static void PlaySound(string soundGroupName)
    {
        soundsPlayed.Add(soundGroupName);
    }

    public static void StopAllOfSound(string soundGroupName)
    {
        soundsStopped.Add(soundGroupName);
    }

    public static void MuteBus(string busName)
    {
        if (!mutedBuses.Contains(busName)) mutedBuses.Add(busName);
    }

    public static void UnmuteBus(string busName)
    {
        mutedBuses.Remove(busName);
    }

    public static void TriggerPlaylistClip(string playlistControllerName, string clipName)
    {
        PlaylistController controller = Controller(playlistControllerName);
        if (controller != null) controller.Play(clipName);
    }

    public static void TriggerNextPlaylistClip(string playlistControllerName)
    {
        PlaylistController controller = Controller(playlistControllerName);
        if (controller != null) controller.PlayNext();
    }

    /// <summary>Plays the playlist's clip again if it has one.</summary>
    public static void ResumePlaylist(string playlistControllerName)
    {
        PlaylistController controller = Controller(playlistControllerName);
        if (controller != null && controller.clipName != null) controller.Play(controller.clipName);
    }

    public static void StopAllPlaylists()
    {
        foreach (PlaylistController controller in Object.FindObjectsOfType<PlaylistController>())
            controller.PlaylistState = PlaylistController.PlaylistStates.Stopped;
    }

    static PlaylistController Controller(string playlistControllerName)
    {
        PlaylistController controller = PlaylistController.InstanceByName(playlistControllerName);
        if (controller == null) Debug.LogError("MasterAudio: no Playlist Controller named " + playlistControllerName);
        return controller;
    }
}
