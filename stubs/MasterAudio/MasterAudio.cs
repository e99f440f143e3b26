// Stand-in for Master Audio: plays nothing; a sound asked for is dropped. Playlists are the
// PlaylistController objects of the scene, which keep the clip asked for, and the muted buses are
// kept, for a run to show.
using System.Collections.Generic;
using UnityEngine;

public static class MasterAudio
{
    public static readonly HashSet<string> mutedBuses = new HashSet<string>();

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
    }

    public static void StopAllOfSound(string soundGroupName)
    {
    }

    public static void MuteBus(string busName)
    {
        mutedBuses.Add(busName);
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
