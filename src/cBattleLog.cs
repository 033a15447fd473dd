/// <summary>
/// Battle log button handlers: shows and hides the log of the current battle (cBattleLogView).
/// </summary>
public class cBattleLog : Singleton<cBattleLog>
{
	protected cBattleLog() {}

	public void BattleLogClicked()
	{
		Singleton<cAudioUtilities>.Instance.PlaySfxButtonPress();
		Singleton<cBattleLogView>.Instance.ShowBattleLog();
	}

	public void HideBattleLogClicked()
	{
		Singleton<cBattleLogView>.Instance.HideBattleLog();
	}
}
