/// <summary>
/// Seconds in the units the timers are shown in.
/// </summary>
public class kTimeConstants
{
	public const int SECS_IN_A_MINUTE = 60;
	public const int SEC_IN_AN_HOUR = 3600;
	public const int SECS_IN_A_DAY = 86400;
}
