/// <summary>
/// Empty class that holds no data or behavior.
/// </summary>
public class mBattleLog
{

}
