using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The buff and debuff icons of a battle: an icon per buff in the ten slots of the side that holds
/// it, with the turns it has left; it glows when the buff acts, counts down after each step, and
/// goes (undoing the buff's army bonus) when the buff is over.
/// </summary>
public class cBuffsHelper : Singleton<cBuffsHelper>
{
	/// <summary>
	/// Buffs that act on their own every step (damage or healing over time).
	/// </summary>
	private static readonly int[] DOT_SKILLS = { kHeroSkill.BurningTouch, kHeroSkill.ShadowWord };

	private List<GameObject> attackerSlots = new List<GameObject>();
	private List<GameObject> defenderSlots = new List<GameObject>();

	protected cBuffsHelper()
	{
	}

	public void Open(rBuffPositions buffPositions)
	{
		attackerSlots = new List<GameObject>() {
			buffPositions.attacker_1, buffPositions.attacker_2, buffPositions.attacker_3, buffPositions.attacker_4, buffPositions.attacker_5,
			buffPositions.attacker_6, buffPositions.attacker_7, buffPositions.attacker_8, buffPositions.attacker_9, buffPositions.attacker_10
		};
		defenderSlots = new List<GameObject>() {
			buffPositions.defender_1, buffPositions.defender_2, buffPositions.defender_3, buffPositions.defender_4, buffPositions.defender_5,
			buffPositions.defender_6, buffPositions.defender_7, buffPositions.defender_8, buffPositions.defender_9, buffPositions.defender_10
		};
		ClearPlayer(AttackerPlayer);
		ClearPlayer(DefenderPlayer);
	}

	public void Close()
	{
		ClearPlayer(AttackerPlayer);
		ClearPlayer(DefenderPlayer);
		attackerSlots.Clear();
		defenderSlots.Clear();
	}

	private void ClearPlayer(mBattlePlayer player)
	{
		if (player == null)
		{
			return;
		}
		foreach (GameObject icon in player.BuffSpritesDic.Values)
		{
			if (icon != null)
			{
				Destroy(icon);
			}
		}
		player.BuffSpritesDic.Clear();
		player.Buffs.Clear();
	}

	/// <summary>
	/// A buff skill went off: its icon joins the row of the side holding the buff (the caster's,
	/// or the enemy's for a debuff), showing the turns it lasts.
	/// </summary>
	public void CreateBuffIcon(int skillType, bool isAttacker)
	{
		bool holderIsAttacker = isAttacker;
		mPlayerBuff buff = FindNewBuff(StepBuffs(isAttacker), skillType);
		if (buff == null)
		{
			holderIsAttacker = !isAttacker;
			buff = FindNewBuff(StepBuffs(!isAttacker), skillType);
		}
		mBattlePlayer holder = holderIsAttacker ? AttackerPlayer : DefenderPlayer;
		if (buff == null || holder == null || holder.BuffSpritesDic.ContainsKey(buff.InstanceID))
		{
			return;
		}
		GameObject slot = FreeSlot(holderIsAttacker ? attackerSlots : defenderSlots);
		GameObject template = Singleton<cBattleView>.Instance.rBattle.cachedBuffIcon;
		if (slot == null || template == null || template.GetComponent<rBuff>() == null)
		{
			return;
		}
		GameObject icon = Instantiate(template) as GameObject;
		icon.name = "buff" + buff.InstanceID;
		icon.transform.parent = slot.transform;
		icon.transform.localPosition = Vector3.zero;
		icon.transform.localScale = Vector3.one;
		NGUITools.SetActive(icon, true);

		rBuff buffRef = icon.GetComponent<rBuff>();
		mHeroSkill skill = isAttacker ? Singleton<cBattleStepHelper>.Instance.CurrentStep.AttackerSkill : Singleton<cBattleStepHelper>.Instance.CurrentStep.DefenderSkill;
		buffRef.nameImg.spriteName = "buffIcon" + skillType;
		buffRef.nameLbl.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(skill.LocalizedSkillNameDictionary, skill.SkillName);
		buffRef.countLbl.text = buff.NumberOfInstances.ToString();
		NGUITools.SetActive(buffRef.nameLbl.gameObject, false);
		NGUITools.SetActive(buffRef.glowImg.gameObject, false);

		holder.BuffSpritesDic.Add(buff.InstanceID, icon);
		holder.Buffs.Add(buff);
	}

	private mPlayerBuff FindNewBuff(List<mPlayerBuff> buffs, int skillType)
	{
		if (buffs == null)
		{
			return null;
		}
		return buffs.Find(b => b.SkillType == skillType && b.AppliedInCurrentStep) ?? buffs.Find(b => b.SkillType == skillType);
	}

	private GameObject FreeSlot(List<GameObject> slots)
	{
		foreach (GameObject slot in slots)
		{
			if (slot != null && slot.transform.childCount == 0)
			{
				return slot;
			}
		}
		return null;
	}

	/// <summary>
	/// At the start of a step, the icons of the buffs that act in it glow (the over-time ones
	/// glow after the hit, in AddGlowForDOT).
	/// </summary>
	public void GlowIfExistingBuffIsAppliedInCurrentAttack()
	{
		GlowAppliedBuffs(false);
	}

	public void AddGlowForDOT()
	{
		GlowAppliedBuffs(true);
	}

	private void GlowAppliedBuffs(bool overTime)
	{
		foreach (bool isAttacker in new bool[] { true, false })
		{
			mBattlePlayer holder = isAttacker ? AttackerPlayer : DefenderPlayer;
			List<mPlayerBuff> stepBuffs = StepBuffs(isAttacker);
			if (holder == null || stepBuffs == null)
			{
				continue;
			}
			foreach (mPlayerBuff buff in stepBuffs)
			{
				GameObject icon;
				if (buff.AppliedInCurrentStep && IsOverTime(buff.SkillType) == overTime && holder.BuffSpritesDic.TryGetValue(buff.InstanceID, out icon) && icon != null)
				{
					Glow(icon.GetComponent<rBuff>());
				}
			}
		}
	}

	private void Glow(rBuff buffRef)
	{
		NGUITools.SetActive(buffRef.glowImg.gameObject, true);
		DOTween.Sequence().AppendInterval(0.5f).AppendCallback(() =>
		{
			if (buffRef != null)
			{
				NGUITools.SetActive(buffRef.glowImg.gameObject, false);
			}
		}).Play();
	}

	/// <summary>
	/// After a step each icon shows the turns its buff has left; a buff the step no longer lists,
	/// or with none left, is over: its icon goes and its army bonus is taken back.
	/// </summary>
	public void AdjustBuffCountIfRequired()
	{
		foreach (bool isAttacker in new bool[] { true, false })
		{
			mBattlePlayer holder = isAttacker ? AttackerPlayer : DefenderPlayer;
			List<mPlayerBuff> stepBuffs = StepBuffs(isAttacker);
			if (holder == null)
			{
				continue;
			}
			foreach (mPlayerBuff buff in new List<mPlayerBuff>(holder.Buffs))
			{
				mPlayerBuff current = (stepBuffs != null) ? stepBuffs.Find(b => b.InstanceID == buff.InstanceID) : null;
				GameObject icon = GenericHelper.GetValue<string, GameObject>(holder.BuffSpritesDic, buff.InstanceID);
				if (current != null && current.NumberOfInstances > 0)
				{
					if (icon != null)
					{
						icon.GetComponent<rBuff>().countLbl.text = current.NumberOfInstances.ToString();
					}
					continue;
				}
				if (icon != null)
				{
					Destroy(icon);
				}
				holder.BuffSpritesDic.Remove(buff.InstanceID);
				holder.Buffs.Remove(buff);
				Singleton<cSkillsHelper>.Instance.ResolveSkillsInUI(buff.SkillType, buff.Modifier, false, isAttacker);
			}
		}
	}

	/// <summary>
	/// The part of this step's damage to a side that an over-time debuff on it deals (its modifier
	/// of the side's health cap), shown apart from the hit; 0 when none acts.
	/// </summary>
	public int GetSegmentedHPIfDeBuffIsToApplied(bool isAttacker)
	{
		List<mPlayerBuff> stepBuffs = StepBuffs(isAttacker);
		mBattlePlayer player = isAttacker ? AttackerPlayer : DefenderPlayer;
		mBattleStep step = Singleton<cBattleStepHelper>.Instance.CurrentStep;
		if (stepBuffs == null || player == null || step == null)
		{
			return 0;
		}
		int segmentedHp = 0;
		foreach (mPlayerBuff buff in stepBuffs)
		{
			if (buff.AppliedInCurrentStep && IsOverTime(buff.SkillType))
			{
				segmentedHp += Mathf.CeilToInt(buff.Modifier * player.HealthCap);
			}
		}
		int damage = isAttacker ? step.AttackerDamage : step.DefenderDamage;
		return Mathf.Clamp(segmentedHp, 0, Mathf.Max(0, damage));
	}

	/// <summary>
	/// A tap on an icon shows its buff's name, or hides it again; other names are hidden.
	/// </summary>
	public void BuffClicked(rBuff buffRef)
	{
		if (buffRef == null)
		{
			return;
		}
		bool show = !buffRef.nameLbl.gameObject.activeSelf;
		foreach (mBattlePlayer player in new mBattlePlayer[] { AttackerPlayer, DefenderPlayer })
		{
			if (player == null)
			{
				continue;
			}
			foreach (GameObject icon in player.BuffSpritesDic.Values)
			{
				if (icon != null)
				{
					NGUITools.SetActive(icon.GetComponent<rBuff>().nameLbl.gameObject, false);
				}
			}
		}
		NGUITools.SetActive(buffRef.nameLbl.gameObject, show);
	}

	private bool IsOverTime(int skillType)
	{
		return System.Array.IndexOf(DOT_SKILLS, skillType) >= 0;
	}

	private List<mPlayerBuff> StepBuffs(bool isAttacker)
	{
		mBattleStep step = Singleton<cBattleStepHelper>.Instance.CurrentStep;
		if (step == null)
		{
			return null;
		}
		return isAttacker ? step.AttackerBuffsAndDebuffs : step.DefenderBuffsAndDebuffs;
	}

	private mBattlePlayer AttackerPlayer
	{
		get { return Singleton<cBattle>.Instance.battleData != null ? Singleton<cBattle>.Instance.battleData.AttackerPlayer : null; }
	}

	private mBattlePlayer DefenderPlayer
	{
		get { return Singleton<cBattle>.Instance.battleData != null ? Singleton<cBattle>.Instance.battleData.DefenderPlayer : null; }
	}
}
