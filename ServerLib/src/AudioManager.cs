/// <summary>
/// Plays the UI's sounds at the volumes LocalSave keeps; there is no sound device here, so a sound
/// played is a log line.
/// </summary>
public class AudioManager : SingletonMonoBehaviour<AudioManager>
{
    public bool volumeMute { get { return LocalSave.audio_mute != 0; } }

    public void setVolumeMute(bool is_mute)
    {
        Dbg.logFormat("AudioManager.setVolumeMute( {0} )", is_mute);
        LocalSave.audio_mute = is_mute ? 1 : 0;
        LocalSave.forceSave();
        UIEventManager.muteAudio(is_mute);
    }

    public void playUI(SoundUIId sound_ui_id)
    {
        if (volumeMute || sound_ui_id == SoundUIId.NO_SOUND_ID)
            return;
        Dbg.logFormat("AudioManager.playUI( {0} )   volume {1}", sound_ui_id, LocalSave.audio_volume * LocalSave.audio_fx);
    }
}
