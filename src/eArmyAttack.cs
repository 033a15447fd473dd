using UnityEngine;

/// <summary>
/// Controller for Battle
/// </summary>
public class eArmyAttack : MonoBehaviour {
	/// <summary>
	/// Starts an army attack for the attacker side, whichever side this button sits on.
	/// </summary>
	public void OnClick()
	{
		Singleton<cBattleAnimationWire>.Instance.ArmyAttackClicked(kHero.HeroId.AttackerArmy);
	}
}
