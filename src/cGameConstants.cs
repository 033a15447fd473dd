/// <summary>
/// Game-wide constants: the goal kinds cGoalsUpdate counts progress for.
/// </summary>
public class cGameConstants
{
	public enum GOALS
	{
		COMPLETE_JOB_X_COUNT,
		COMPLETE_HUB_X_COUNT,
		COMPLETE_ZONE_X_COUNT
	}
}
