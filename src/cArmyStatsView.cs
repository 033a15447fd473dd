/*
 * Shows damage and counter chance for both sides of a battle and runs the army panels' entry, glow
 * and scale animations. Open must run first because every other member reads the stored rArmyInfo.
 * Stat updates reread battleData, then either write the plain value or start an animated count
 * tinted by the sign of the modifier. Glow pulses run as looping tweens under one shared id, and
 * their start coroutines are tracked per side so they can be cancelled.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class cArmyStatsView : Singleton<cArmyStatsView>
{
	rArmyInfo rArmyInfo;
	/// <summary>
	/// Hex colour strings handed to the integer animation for rising and falling stats.
	/// </summary>
	string red = GenericHelper.ColorToHex ((Color32)new Color (255, 0, 0));
	string green = GenericHelper.ColorToHex ((Color32)new Color (0, 255, 0));
	/// <summary>
	/// Handles of pending pulse starts, so switching a glow off can cancel one still in its delay.
	/// </summary>
	Coroutine attackerGlowPulse;
	Coroutine defenderGlowPulse;


	public void Open (rArmyInfo rArmyInfo)
	{
		this.rArmyInfo = rArmyInfo;

		InitializeElements ();
	}

	void InitializeElements ()
	{
		rArmyInfo.attackerDmg.text = "" + Singleton<cBattle>.Instance.battleData.AttackerPlayer.ArmyDamage;
		rArmyInfo.attackerCounter.text = "" + Singleton<cBattle>.Instance.battleData.AttackerPlayer.ArmyCounterChance + "%";

		rArmyInfo.defenderDmg.text = "" + Singleton<cBattle>.Instance.battleData.DefenderPlayer.ArmyDamage;
		rArmyInfo.defenderCounter.text = "" + Singleton<cBattle>.Instance.battleData.DefenderPlayer.ArmyCounterChance + "%";
	}

	/// <summary>
	/// Damage and counter chance are refreshed together for one side.
	/// </summary>
	public void UpdateArmyStats (bool isAttacker, bool isAdding)
	{
		this.UpdateArmyDamage (isAttacker, isAdding);
		this.UpdateArmyCounterChance (isAttacker, isAdding);
	}

	void UpdateArmyDamage (bool isAttacker, bool isAdding)
	{
		float modifier = isAttacker ? Singleton<cBattle>.Instance.battleData.AttackerPlayer.ArmyDamageModifier : Singleton<cBattle>.Instance.battleData.DefenderPlayer.ArmyDamageModifier;
		int realValue = isAttacker ? Singleton<cBattle>.Instance.battleData.AttackerPlayer.ArmyDamage : Singleton<cBattle>.Instance.battleData.DefenderPlayer.ArmyDamage;
		UILabel label = isAttacker ? rArmyInfo.attackerDmg : rArmyInfo.defenderDmg;


		// Without adding, the label is written straight away with no animation. With adding, a
		// modifier of -3.7 starts a red animation given 3 and "-", and a modifier of 0 just writes
		// the value.
		if (!isAdding) {
			label.text = "" + realValue;
			return;
		}

		if (modifier > 0) {
			StartCoroutine (Singleton<cBattleSharedAnimations>.Instance.AnimateInteger (label, 1, realValue, green, (int)modifier, "+"));
		} else if (modifier < 0) {
			StartCoroutine (Singleton<cBattleSharedAnimations>.Instance.AnimateInteger (label, 1, realValue, red, (int)Mathf.Abs (modifier), "-"));
		} else {
			label.text = "" + realValue;
		}
	}

	void UpdateArmyCounterChance (bool isAttacker, bool isAdding)
	{
		float modifier = isAttacker ? Singleton<cBattle>.Instance.battleData.AttackerPlayer.ArmyCounterChanceModifier : Singleton<cBattle>.Instance.battleData.DefenderPlayer.ArmyCounterChanceModifier;
		int realValue = isAttacker ? Singleton<cBattle>.Instance.battleData.AttackerPlayer.ArmyCounterChance : Singleton<cBattle>.Instance.battleData.DefenderPlayer.ArmyCounterChance;
		UILabel label = isAttacker ? rArmyInfo.attackerCounter : rArmyInfo.defenderCounter;
		

		// Same scheme as damage, with "%" added to both the plain text and the animated text.
		if (!isAdding) {
			label.text = "" + realValue + "%";
			return;
		}


		if (modifier > 0) {
			StartCoroutine (Singleton<cBattleSharedAnimations>.Instance.AnimateInteger (label, 1, realValue, green, (int)modifier, "+", "%"));
		} else if (modifier < 0) {
			StartCoroutine (Singleton<cBattleSharedAnimations>.Instance.AnimateInteger (label, 1, realValue, red, (int)Mathf.Abs (modifier), "-", "%"));
		} else {
			label.text = "" + realValue;
		}
		// Runs after any branch, adding a "%" to whatever text the label holds at that moment.
		label.text += "%";
	}

	/// <summary>
	/// The soldier slides to a fixed local x after delay, then its info holder fades in over 0.5
	/// seconds. With a delay of 0.2 and a slide of 0.5, the fade runs from 0.7 to 1.2.
	/// </summary>
	public void AnimateSoldierEntry (bool isAttacker, float slideInAnimTime, float delay)
	{
		if (isAttacker) {
			DOTween.Sequence ().Insert (delay, rArmyInfo.mySoldier.transform.DOLocalMoveX (42.5f, slideInAnimTime)).Play ();
			DOTween.Sequence ().Insert (delay + slideInAnimTime, DOTween.ToAlpha (() => rArmyInfo.myInfoHolder.color, x => rArmyInfo.myInfoHolder.color = x, 1f, .5f)).Play ();
		} else {
			DOTween.Sequence ().Insert (delay, rArmyInfo.enemySoldier.transform.DOLocalMoveX (-44, slideInAnimTime)).Play ();
			DOTween.Sequence ().Insert (delay + slideInAnimTime, DOTween.ToAlpha (() => rArmyInfo.enemyInfoHolder.color, x => rArmyInfo.enemyInfoHolder.color = x, 1f, .5f)).Play ();
		}
	}

	/// <summary>
	/// Turning on fades the glow to full, then starts the pulse once that fade ends. Turning off
	/// cancels a pulse that has not started and fades the glow out.
	/// </summary>
	public void GlowStateToggle (bool isAttacker, bool glowON, float animTime, float delay)
	{
		UISprite glow = isAttacker ? rArmyInfo.myActiveStateGlow : rArmyInfo.enemyActiveStateGlow;


		if (glowON) {
			DOTween.Sequence ().Insert (delay, DOTween.ToAlpha (() => glow.color, x => glow.color = x, 1f, animTime)).Play ();
			Coroutine pulse = StartCoroutine(StartGlowPulse (glow, animTime, delay + animTime));
			if (isAttacker) attackerGlowPulse = pulse; else defenderGlowPulse = pulse;
		} else {
			Coroutine pending = isAttacker ? attackerGlowPulse : defenderGlowPulse;
			if (pending != null) StopCoroutine (pending);
			// Both sides' pulses share this id, so this kills any pulse running on either side.
			DOTween.Kill ("ARMY_GLOW_TWEEN_ID");
			DOTween.Sequence ().Insert (delay, DOTween.ToAlpha (() => glow.color, x => glow.color = x, 0f, animTime)).Play ();
		}
	}

	/// <summary>
	/// After the wait, the glow fades to 0.5 from 0.1 to 1.1 seconds and back to 1 from 1.1 to 2.1
	/// seconds. SetLoops(-1) then repeats this until the id is killed.
	/// </summary>
	IEnumerator StartGlowPulse (UISprite glow, float animTime, float delay)
	{
		yield return new WaitForSeconds (delay);

		float fadeFrom = .5f;
		float fadeTo = 1f;
		float pulseAnimTime = 1f;
		float pulseStaytime = .1f;

		DOTween.Sequence ().SetId ("ARMY_GLOW_TWEEN_ID").Insert (0f + pulseStaytime, DOTween.ToAlpha (() => glow.color , x => glow.color = x, fadeFrom, pulseAnimTime))
			.Insert (pulseStaytime + pulseAnimTime, DOTween.ToAlpha (() => glow.color , x => glow.color = x, fadeTo, pulseAnimTime)).SetLoops (-1).Play ();
	}

	/// <summary>
	/// Soldier and info holder scale to 1.2 and back within animTime. With an animTime of 1 and a
	/// delay of 0.5, they grow from 0.5 to 1.0 seconds and shrink from 1.0 to 1.5 seconds.
	/// </summary>
	public void ScaleUpDownArmy (bool isAttacker, float animTime, float delay)
	{
		float scaleUpScale = 1.2f;
		Transform armyObject = isAttacker ? rArmyInfo.mySoldier.transform : rArmyInfo.enemySoldier.transform;
		Transform infoHolderObject = isAttacker ? rArmyInfo.myInfoHolder.transform : rArmyInfo.enemyInfoHolder.transform;


		DOTween.Sequence ()
			.Insert (delay, armyObject.DOScale (scaleUpScale, animTime / 2f))
			.Insert (delay, infoHolderObject.DOScale (scaleUpScale, animTime / 2f))
			.Insert (delay + (animTime / 2f), armyObject.DOScale (1f, animTime / 2f))
			.Insert (delay + (animTime / 2f), infoHolderObject.DOScale (1f, animTime / 2f))
			.Play ();
	}
}
