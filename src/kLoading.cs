/// <summary>
/// Constants of the loading sequence. The phases run in the order listed; each download queue
/// moves the sequence on to the phase after its own when its last request is done.
/// </summary>
public class kLoading
{
	public enum LOADING_PHASE
	{
		None,
		ConnectToServer,
		DownloadAssets,
		DownloadWebTextures,
		DownloadLocalizationFile,
		CreateWorld,
		LoadingCompleted,
	}

	public const string LOADING_VIEW = "Loading";
	public const string SETTINGS_FILE = "ServerSettings";
	public const string SETTINGS_SERVER_IP = "ServerIP";

	/// <summary>
	/// Share of the loading bar reached when each phase starts.
	/// </summary>
	public static readonly float[] PHASE_PROGRESS = new float[] { 0f, 0.1f, 0.4f, 0.6f, 0.8f, 0.9f, 1f };
}
