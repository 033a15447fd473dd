/*
 * Plays the attacking army's side of a battle animation: soldier poses through cSharedArmyAnim,
 * defend and hit sprite effects with their sounds, and the lunge toward the defender. The class
 * keeps no state of its own and reads shared singletons instead. The two IEnumerator methods wait
 * 0.17 s before acting, so they must be run as coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class cAttackerArmy : Singleton<cAttackerArmy> {

	public void SwitchAttackerToBreathing(System.Object obj=null) {
		// Skips the switch when the attacker is already breathing, so the idle animation is not
		// restarted; the argument is ignored.
		if(Singleton<cGroundArmy>.Instance.attackerArmyState != cGroundArmy.ArmyState.Breathing) {
			Singleton<cSharedArmyAnim>.Instance.SwitchSoldierAnimation(true,cGroundArmy.ArmyState.Breathing);
		}
	}

	rGroundArmy rGroundArmy {
		get {
			return Singleton<cGroundArmy>.Instance.rGroundArmy;
		}
	}

	public void RunArmySlash()
	{
		// Unity's integer Range excludes the upper bound, so this yields 1, 2 or 3, giving each of
		// the three attack moves an equal chance.
		int soldierAnimNumber=Random.Range(1,4);
		if(soldierAnimNumber==1) 
			Singleton<cSharedArmyAnim>.Instance.SwitchSoldierAnimation(true, cGroundArmy.ArmyState.AttackingMove1);
		else if(soldierAnimNumber==2) 
			Singleton<cSharedArmyAnim>.Instance.SwitchSoldierAnimation(true,cGroundArmy.ArmyState.AttackingMove2);
		else 
			Singleton<cSharedArmyAnim>.Instance.SwitchSoldierAnimation(true,cGroundArmy.ArmyState.AttackingMove3);
		
	}

	public IEnumerator RunAttackerDefend() {
		yield return new WaitForSeconds(0.17f);
		// The echo variant plays only when HasMoreTurns is false.
		if(Singleton<cBattleAnimationWire>.Instance.HasMoreTurns())
			Singleton<cAudioUtilities>.Instance.PlaySfxBattleDefend();
		else
			Singleton<cAudioUtilities>.Instance.PlaySfxBattleDefendEcho();
		Singleton<cSharedArmyAnim>.Instance.SwitchSoldierAnimation(true,cGroundArmy.ArmyState.Defend);

		Singleton<cBattleSharedAnimations>.Instance.ShowCounter(Singleton<cBattleView>.Instance.rBattle.myCounterText, new Vector2(-90,75),155f);

		UISprite defendSprite = Singleton<cBattleView>.Instance.rBattle.defend;
		defendSprite.transform.localPosition = new Vector3(-85f,75,0f);
		defendSprite.transform.localScale = new Vector3(0.4f,0.4f,0f);

		NGUITools.SetActive(defendSprite.gameObject,true);
		// With an end alpha of 1 and a duration of 0, this tween makes the sprite fully opaque at
		// once, before the frame animation plays.
		DOTween.Sequence().Append(DOTween.ToAlpha(()=>defendSprite.color, x=> defendSprite.color = x, 1.0f, 0.0f)).Play();
		SNSUISpriteAnimation defendAnim=defendSprite.GetComponent<SNSUISpriteAnimation>();
		defendAnim.enabled=true;
		// When the frame animation ends, cBattleView.hideGameObject is called with the sprite's
		// object.
		defendAnim.onComplete(Singleton<cBattleView>.Instance.hideGameObject, defendSprite.gameObject);
		defendAnim.Play();
		DOTween.Sequence().InsertCallback(0.25f, ()=>Singleton<cBattleSharedAnimations>.Instance.FadeDefendAnim(defendSprite)).Play();
		
	}

	public void MoveAttackerTowardsDefender()
	{
		Sequence actionsSequence= DOTween.Sequence();
		// Lunges out to (55,-55) in 0.20 s and returns to the origin in 0.27 s, so the move lasts
		// 0.47 s in all.
		actionsSequence.
		Append(rGroundArmy.attackerArmy.transform.DOLocalMove(new Vector3(55f,-55f,0f), 0.20f, false)).
			                                   Append(rGroundArmy.attackerArmy.transform.DOLocalMove(new Vector3(0f,0f,0f), 0.27f, false));
		// The callback is appended only when the current step was won by the attacker, so it fires
		// after the return leg; otherwise nothing follows from here.
		if (Singleton<cBattleView>.Instance.CurrentStep.AttackerWon) {
			actionsSequence.
			AppendCallback(Singleton<cGroundArmy>.Instance.AttackerMovedTowardsDefender);
		}
		actionsSequence.Play();
	}

	public IEnumerator RunAttackerHit() {
		yield return new WaitForSeconds(0.17f);
		// The second argument is true only when no turns remain, matching the defend sounds above.
		if(Singleton<cBattleAnimationWire>.Instance.HasMoreTurns())
			Singleton<cBattleView>.Instance.PlayHitAudio(true,false);
		else
			Singleton<cBattleView>.Instance.PlayHitAudio(true,true);

		Singleton<cBattleSharedAnimations>.Instance.ShowCriticalStrike(Singleton<cBattleView>.Instance.rBattle.myCriticalText, new Vector2(-90,75),155f);

		Singleton<cBattleView>.Instance.TintBackGroundInLastAttack();
		Singleton<cSharedArmyAnim>.Instance.SwitchSoldierAnimation(true,cGroundArmy.ArmyState.Hit);
		rGroundArmy.hitOnAttacker.SetActive(true);
		
		SNSUISpriteAnimation hitAnim = rGroundArmy.hitOnAttacker.GetComponent<SNSUISpriteAnimation>();
		hitAnim.enabled=true;
		hitAnim.onComplete(Singleton<cBattleView>.Instance.hideGameObject, rGroundArmy.hitOnAttacker);
		hitAnim.Play();

		Singleton<cBattleSharedAnimations>.Instance.CheckForExplodingOrb(true);

		

		Vector3 position = new Vector3(-100f,80f,0f);
		Singleton<cBattleView>.Instance.ShowHpLoss(new Vector3(position.x,position.y,position.z));
		Singleton<cBattleView>.Instance.ShowResultStats(0f);
		
	}

	/// <summary>
	/// Shows the same hit effects as RunAttackerHit, but at once and without audio, critical text,
	/// background tint or orb check.
	/// </summary>
	public void RunAttackerHitIfNoHeroCard() {
		Singleton<cSharedArmyAnim>.Instance.SwitchSoldierAnimation(true,cGroundArmy.ArmyState.Hit);
		rGroundArmy.hitOnAttacker.SetActive(true);
		
		SNSUISpriteAnimation hitAnim = rGroundArmy.hitOnAttacker.GetComponent<SNSUISpriteAnimation>();
		hitAnim.enabled=true;
		hitAnim.onComplete(Singleton<cBattleView>.Instance.hideGameObject, rGroundArmy.hitOnAttacker);
		hitAnim.Play();

		Vector3 position = new Vector3(-100f,80f,0f);
		Singleton<cBattleView>.Instance.ShowHpLoss(new Vector3(position.x,position.y,position.z));
		Singleton<cBattleView>.Instance.ShowResultStats(0f);
		// Unlike RunAttackerHit, this path calls EndRunHit itself, 0.9 s after the hit starts.
		DOTween.Sequence().InsertCallback(0.9f,Singleton<cGroundArmy>.Instance.EndRunHit).Play();
	}


}
