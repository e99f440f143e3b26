/*
 * Stores the music and sound switches in UserData and applies them to Master Audio and the 2D
 * Toolkit UI audio source; it also holds a name field. Its public methods play, stop, queue or
 * reapply audio, always respecting the saved music setting.
 */
using UnityEngine;

public class SettingPanel : Panel
{
	/// <summary>
	/// Indexed as music on, music off, sound on, sound off, so at least four entries are needed.
	/// </summary>
	public GameObject[] checks;

	public tk2dUITextInput_modified uiInput;

	public override void Show ()
    {
        base.Show();

        RefreshUI();
        
        uiInput.Text = UserData.Instance.name;
    }

    void ChangeName()
    {
        UserData.Instance.ChangeName(uiInput.Text);
    }

	/// <summary>
	/// Each toggle saves first, applies the audio change, then redraws the check marks.
	/// </summary>
	void MOn()
    {
        UserData.Instance.isMusicOn = true;
        UserData.Save();
        RefreshSystemMusic();
        RefreshUI();
        // Also starts the main playlist through PlayMusic, which does nothing if that playlist is
        // already playing.
        PlayMusic(GameData.gameConfig.musicName_main);
    }

	void MOff()
    {
        UserData.Instance.isMusicOn = false;
        UserData.Save();
        RefreshSystemMusic();
        RefreshUI();
    }

	void SOn()
    {
        UserData.Instance.isSoundOn = true;
        UserData.Save();
        RefreshSystemSound();
        RefreshUI();
    }

	void SOff()
    {
        UserData.Instance.isSoundOn = false;
        UserData.Save();
        RefreshSystemSound();
        RefreshUI();
    }

    public void RefreshSystemAudio()
    {
        RefreshSystemMusic();
        RefreshSystemSound();
    }

    void RefreshSystemMusic()
    {
        if(UserData.Instance.isMusicOn)
        {
            MasterAudio.ResumePlaylist(GameData.gameConfig.musicName_main);
        }
        else
        {
            MasterAudio.StopAllPlaylists();
        }
    }

    void RefreshSystemSound()
    {
        if(UserData.Instance.isSoundOn)
        {
            // Sound is muted or unmuted on both the Master Audio bus and the tk2d UI audio source,
            // so UI click sounds follow the setting too.
            MasterAudio.UnmuteBus(GameData.gameConfig.audioSoundBusName);
            tk2dUIAudioManager.Instance.audio.mute = false;
        }
        else
        {
            MasterAudio.MuteBus(GameData.gameConfig.audioSoundBusName);
            tk2dUIAudioManager.Instance.audio.mute = true;
        }
    }

    public void PlayMusic(string mName)
    {
        // Nothing plays while music is off. A missing playlist is logged and skipped, and a
        // playlist already playing is left alone so it does not restart.
        if(UserData.Instance.isMusicOn)
        {
            var playlist = PlaylistController.InstanceByName(mName);
            if(playlist == null)
            {
                print(string.Format("bgm \"{0}\" null",mName));
                return;
            }

            bool isPlaying = playlist.PlaylistState == PlaylistController.PlaylistStates.Playing;
            if(isPlaying)
            {
                return;
            }

            MasterAudio.StopAllPlaylists();
            // Stops every playlist, then triggers the clip that shares the playlist's name.
            MasterAudio.TriggerPlaylistClip(mName,mName);
        }

    }

    public void StopMusic()
    {
        MasterAudio.StopAllPlaylists();
    }

    public void SetNextMusic(string mName)
    {
        if(UserData.Instance.isMusicOn)
        {
           MasterAudio.TriggerNextPlaylistClip(mName);
        }
    }

    void RefreshUI()
    {
        // Hides all marks, then shows one per setting, so exactly one music mark and one sound
        // mark end up visible.
        foreach(var check in checks)
        {
		    check.SetActive(false);
	    }

        var mCheck = UserData.Instance.isMusicOn ? checks[0] : checks[1];
        var sCheck = UserData.Instance.isSoundOn ? checks[2] : checks[3];
        mCheck.SetActive(true);
        sCheck.SetActive(true);
    }
}
