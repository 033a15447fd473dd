/// <summary>
/// Build settings: the version shown to the player and sent with error logs.
/// </summary>
public static class config
{
	public const string DISPLAY_BUILD_VERSION = "1.0.0";
}
