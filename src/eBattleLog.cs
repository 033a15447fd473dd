/*
 * Opens and closes the battle log by forwarding clicks to cBattleLog.
 */
using UnityEngine;

public class eBattleLog : MonoBehaviour
{
	public void BattleLogClicked()
	{
		Singleton<cBattleLog>.Instance.BattleLogClicked();
	}

	public void CloseBattleLogClicked()
	{
		Singleton<cBattleLog>.Instance.HideBattleLogClicked();
	}
}
