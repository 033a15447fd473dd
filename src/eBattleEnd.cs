/*
 * Done button on the battle end screen, forwarded to cBattle.
 */
using UnityEngine;

public class eBattleEnd : MonoBehaviour
{
	public void DoneBtnClicked()
	{
		Singleton<cBattle>.Instance.DoneBtnClicked();
	}
}
