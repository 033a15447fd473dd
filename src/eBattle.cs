/*
 * UI event handlers for the battle screen that forward button presses to the cBattle,
 * cBattleAnimationWire, cBattleInfo and cBattleView singletons; the hero attack and auto attack
 * handlers do nothing.
 */
using UnityEngine;

/// <summary>
/// Controller for Battle
/// </summary>
public class eBattle : MonoBehaviour {

	public void FleeBtnClicked()
	{
		Singleton<cBattle>.Instance.FleeBtnClicked();
	}

	public void HeroAttackBtnClicked()
	{
	}

	public void ArmyInfoClicked()
	{
		Singleton<cBattle>.Instance.ArmyInfoBtnClicked();
	}

	/// <summary>
	/// Runs the same army attack path as the attack button, on behalf of the attacker army.
	/// </summary>
	public void ArmyAttack()
	{
		// Simulate Attack Button Click
		Singleton<cBattleAnimationWire>.Instance.ArmyAttackClicked(kHero.HeroId.AttackerArmy);
	}

	public void AutoAttackClicked()
	{
	}

	public void CloseFleeBtnClicked()
	{
		Singleton<cBattle>.Instance.CloseFleeBtnClicked(); 
	}

	public void ContinueFleeBtnClicked()
	{
		Singleton<cBattle>.Instance.ContinueFleeBtnClicked();
	}

	public void ToggleSlide()
	{
		Singleton<cBattleInfo>.Instance.ToggleInfo();		
	}

	public void AttackerSkillPlusClicked()
	{
		// The skill counters change with no bounds check here, and updateSkillsLbls must follow
		// each change so the labels show the new value.
		Singleton<cBattleView>.Instance.attackerSkill++;
		Singleton<cBattleView>.Instance.updateSkillsLbls();
	}

	public void AttackerSkillMinusClicked()
	{
		Singleton<cBattleView>.Instance.attackerSkill--;
		Singleton<cBattleView>.Instance.updateSkillsLbls();
	}	

	public void DefenderSkillPlusClicked()
	{
		Singleton<cBattleView>.Instance.defenderSkill++;
		Singleton<cBattleView>.Instance.updateSkillsLbls();
	}

	public void DefenderSkillMinusClicked()
	{
		Singleton<cBattleView>.Instance.defenderSkill--;
		Singleton<cBattleView>.Instance.updateSkillsLbls();
	}
}
