/// <summary>
/// Local notification constants. The ids of scheduled notifications are saved in prefs under the
/// keys below; the inactive-user reminders use INACTIVE_USER_KEY followed by their index.
/// </summary>
public class kNotifications
{
	public const string STAMINA_FULL_KEY = "STAMINA_FULL_NOTIFICATION_KEY";
	public const string ENERGY_FULL_KEY = "ENERGY_FULL_NOTIFICATION_KEY";
	public const string CROPS_READY_KEY = "CROPS_READY_NOTIFICATION_KEY";
	public const string DAILY_SUMMON_KEY = "DAILY_SUMMON_NOTIFICATION_KEY";
	public const string INACTIVE_USER_KEY = "INACTIVE_USER_NOTIFICATION_KEY";

	public static readonly string[] notificationsKeys = new string[] { STAMINA_FULL_KEY, ENERGY_FULL_KEY, CROPS_READY_KEY, DAILY_SUMMON_KEY };

	/// <summary>
	/// Days after quitting on which the inactive-user reminders fire, one per key suffix 0 to 10.
	/// </summary>
	public static readonly int[] INACTIVE_USER_DAYS = new int[] { 1, 2, 3, 5, 7, 10, 14, 21, 30, 45, 60 };

	// Settings tab toggles, saved in prefs as 1 (on) or 0 (off); all start on.
	public const string SETTING_STAMINA = "NOTIFICATION_SETTING_STAMINA";
	public const string SETTING_ENERGY = "NOTIFICATION_SETTING_ENERGY";
	public const string SETTING_CROPS = "NOTIFICATION_SETTING_CROPS";
	public const string SETTING_DAILY_SUMMON = "NOTIFICATION_SETTING_DAILY_SUMMON";
	public const string SETTING_DO_NOT_DISTURB = "NOTIFICATION_SETTING_DO_NOT_DISTURB";

	/// <summary>
	/// With do-not-disturb on, a notification due between these local hours is moved to the end
	/// hour.
	/// </summary>
	public const int DO_NOT_DISTURB_START_HOUR = 22;
	public const int DO_NOT_DISTURB_END_HOUR = 8;

	public const string SMALL_ICON = "small_icon";
	public const string LARGE_ICON = "large_icon";
}
