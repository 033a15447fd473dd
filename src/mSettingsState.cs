/// <summary>
/// Snapshot of the sound-effects, notification and music switches, copied from cData's game data
/// when the object is constructed. Later changes through the setters stay in this object, since
/// this class writes nothing back.
/// </summary>
public class mSettingsState
{
    private bool soundfxOn;
    private bool notificationOn;
    private bool musicOn;

    public mSettingsState()
    {
        soundfxOn = Singleton<cData>.Instance.GameData.IsSfxEnable;
        notificationOn = Singleton<cData>.Instance.GameData.IsNotificationsEnabled;
        musicOn = Singleton<cData>.Instance.GameData.IsMusicEnable;
    }

    public bool SoundfxOn
    {
        get { return soundfxOn; }
        set { soundfxOn = value; }
    }

    public bool NotificationOn
    {
        get { return notificationOn; }
        set { notificationOn = value; }
    }

    public bool MusicOn
    {
        get { return musicOn; }
        set { musicOn = value; }
    }
}
