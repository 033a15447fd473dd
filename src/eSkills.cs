/*
 * Button hooks for the skills panel, each forwarding with no checks of its own to the cSkills
 * singleton. The singleton holds all skill state.
 */
using UnityEngine;

public class eSkills : MonoBehaviour
{
	public void AddAttackSkill()
	{
		Singleton<cSkills>.Instance.AddAttackSkill();
	}

	public void AddDefenceSkill()
	{
		Singleton<cSkills>.Instance.AddDefenceSkill();
	}

	public void AddHealthSkill()
	{
		Singleton<cSkills>.Instance.AddHealthSkill();
	}

	public void AddEnergySkill()
	{
		Singleton<cSkills>.Instance.AddEnergySkill();
	}

	public void AddStaminaSkill()
	{
		Singleton<cSkills>.Instance.AddStaminaSkill();
	}

	public void UndoChanges()
	{
		Singleton<cSkills>.Instance.UndoChanges();
	}

	public void AssignSkills()
	{
		Singleton<cSkills>.Instance.AssignSkills(false);
	}

	/// <summary>
	/// Calls ConfirmSkillReallocation, not a method with this method's name.
	/// </summary>
	public void ReallocateSkills()
	{
		Singleton<cSkills>.Instance.ConfirmSkillReallocation();
	}
}
