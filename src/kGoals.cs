/// <summary>
/// Constants of the goals: the panel and its row, the prefs key of the goals already seen, and the
/// goal kinds (a goal's categoryCode) besides the job kinds of cGameConstants.GOALS.
/// </summary>
public class kGoals
{
	public const string GOALS_PANEL = "GoalsPanel";
	public const string GOAL_CELL = "GoalCell";
	public const string PREFS_SEEN_GOALS = "seenGoals";

	public const string EMAIL = "EMAIL";
	public const string RAID = "RAID";
	public const string BATTLE = "BATTLE";
	public const string GIFTS = "GIFTS";
	public const string GIFTS_SENDBACK = "GIFTS_SENDBACK";
	public const string BUY_MKT = "BUY_MKT";
	public const string BUY_MKT_BY_RANGE = "BUY_MKT_BY_RANGE";
	public const string BUY_MKT_BY_TYPE = "BUY_MKT_BY_TYPE";
}
