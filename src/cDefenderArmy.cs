/*
 * Plays the defender army's side of a ground skirmish: attack lunges, the defend effect, the hit
 * effect and the return to idle breathing. Its coroutines are started by cGroundArmy, which uses
 * this class's MonoBehaviour so the delays run here. Its tweens report back to cGroundArmy through
 * DefenderMovedTowardsAttacker or EndRunHit. It shares battle state through singletons:
 * cGroundArmy holds the scene references and army states, cSharedArmyAnim swaps soldier
 * animations, and cBattleView holds the battle UI. It needs cGroundArmy.Open to have run first,
 * because every scene reference comes from there.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class cDefenderArmy : Singleton<cDefenderArmy> 
{
	/// <summary>
	/// This overload takes no arguments, so it can be passed to DOTween.AppendCallback, which is
	/// how MoveDefenderTowardsAttacker uses it.
	/// </summary>
	public void SwitchDefenderToBreathing()
	{
		SwitchDefenderToBreathing(null);
	}

	public void SwitchDefenderToBreathing(object obj)
	{
		// Skips the switch when the defender is already breathing, so the idle animation is not
		// restarted from its first frame.
		if(Singleton<cGroundArmy>.Instance.defenderArmyState!=cGroundArmy.ArmyState.Breathing)
		{
			Singleton<cSharedArmyAnim>.Instance.SwitchSoldierAnimation(false,cGroundArmy.ArmyState.Breathing,true);
		}
	}

	/// <summary>
	/// Starts the defender's counter-attack: it picks an attack animation, lunges toward the
	/// attacker and starts the attacker's hit coroutine at the same time.
	/// </summary>
	public void EndRunDefend(object obj = null)
	{
		// The integer Random.Range excludes its upper bound, so this yields 1, 2 or 3, one for
		// each attack animation below.
		int randomAttack = Random.Range(1,4);
		if(randomAttack == 1)
		{
			Singleton<cSharedArmyAnim>.Instance.SwitchSoldierAnimation(false,cGroundArmy.ArmyState.AttackingMove1,true);
		}
		else if(randomAttack == 2)
		{
			Singleton<cSharedArmyAnim>.Instance.SwitchSoldierAnimation(false,cGroundArmy.ArmyState.AttackingMove2,true);
		}
		else
		{
			Singleton<cSharedArmyAnim>.Instance.SwitchSoldierAnimation(false,cGroundArmy.ArmyState.AttackingMove3,true);
		}

		MoveDefenderTowardsAttacker();
		StartCoroutine(Singleton<cAttackerArmy>.Instance.RunAttackerHit());
	}

	/// <summary>
	/// Waits delayTime seconds, then shows the defender blocking: the defend pose, the counter
	/// text, and a sprite effect that hides itself and fades.
	/// </summary>
	public IEnumerator RunDefenderDefend(float delayTime) 
	{
		yield return new WaitForSeconds(delayTime);
		// When no turns remain, the echo version of the defend sound plays instead, marking the
		// final exchange.
		if (Singleton<cBattleAnimationWire>.Instance.HasMoreTurns ()) {
			Singleton<cAudioUtilities>.Instance.PlaySfxBattleDefend ();
		} else {
			Singleton<cAudioUtilities>.Instance.PlaySfxBattleDefendEcho ();
		}

		Singleton<cSharedArmyAnim>.Instance.SwitchSoldierAnimation(false,cGroundArmy.ArmyState.Defend,true);
		UILabel counterText = Singleton<cBattleView>.Instance.rBattle.enemyCounterText;
		Singleton<cBattleSharedAnimations>.Instance.ShowCounter(counterText,new Vector2(76,-67),13f);

		UISprite defendSprite = Singleton<cBattleView>.Instance.rBattle.defend;
		// Position and scale are reset each time because the same defend sprite is used for every
		// defend.
		defendSprite.transform.localPosition = new Vector3(55,-55,0);
		defendSprite.transform.localScale = new Vector3(0.4f, 0.4f, 0);
		NGUITools.SetActive(defendSprite.gameObject,true);
		// A zero-duration alpha tween sets full opacity at once, so a sprite left faded by an
		// earlier FadeDefendAnim shows again.
		DG.Tweening.DOTween.Sequence()
			.Append(DG.Tweening.DOTween.ToAlpha(()=> defendSprite.color, x=> defendSprite.color = x, 1f, 0f))
			.Play();
		SNSUISpriteAnimation defendAnim = defendSprite.GetComponent<SNSUISpriteAnimation>();
		defendAnim.enabled = true;
		// When the sprite animation finishes, it calls hideGameObject on the sprite's own
		// GameObject, so the effect deactivates itself.
		defendAnim.onComplete(Singleton<cBattleView>.Instance.hideGameObject,defendSprite.gameObject);
		defendAnim.Play();

		// The fade starts 0.25 s in, while the sprite animation is still playing.
		DG.Tweening.DOTween.Sequence()
			.InsertCallback(0.25f,()=>
		    {
				Singleton<cBattleSharedAnimations>.Instance.FadeDefendAnim(defendSprite);
			})
			.Play();
	}

	/// <summary>
	/// Waits delayTime seconds, then plays the full hit reaction: audio, critical text, background
	/// tint, hit sprite, orb check, HP loss and result stats.
	/// </summary>
	public IEnumerator RunDefenderHitCoroutine(float delayTime) 
	{
		yield return new WaitForSeconds(delayTime);

		if (Singleton<cBattleAnimationWire>.Instance.HasMoreTurns ()) {
			// The second argument is false while turns remain and true on the last turn.
			Singleton<cBattleView>.Instance.PlayHitAudio(true,false);
		} else {
			Singleton<cBattleView>.Instance.PlayHitAudio(true,true);
		}

		Singleton<cBattleSharedAnimations>.Instance.ShowCriticalStrike(Singleton<cBattleView>.Instance.rBattle.enemyCriticalText,new Vector2(76,-67),13f);
		Singleton<cBattleView>.Instance.TintBackGroundInLastAttack();

		Singleton<cSharedArmyAnim>.Instance.SwitchSoldierAnimation(false,cGroundArmy.ArmyState.Hit,true);
		this.rGroundArmy.hit.SetActive(true);
		SNSUISpriteAnimation hitAnim = this.rGroundArmy.hit.GetComponent<SNSUISpriteAnimation>();
		hitAnim.enabled = true;
		hitAnim.onComplete(Singleton<cBattleView>.Instance.hideGameObject,this.rGroundArmy.hit);
		hitAnim.Play();

		Singleton<cBattleSharedAnimations>.Instance.CheckForExplodingOrb(false);
		// The HP-loss popup appears at the local offset (45, -40, 0).
		Vector3 hpLoss = new Vector3(45,-40,0);
		Singleton<cBattleView>.Instance.ShowHpLoss(new Vector3(hpLoss.x,hpLoss.y,hpLoss.z));
		Singleton<cBattleView>.Instance.ShowResultStats(0);
	}

	/// <summary>
	/// A shorter hit reaction with no audio, critical text, tint or orb check. 0.9 s later it ends
	/// the hit through cGroundArmy.EndRunHit.
	/// </summary>
	public void RunDefenderHitIfNoHeroCard()
	{
		Singleton<cSharedArmyAnim>.Instance.SwitchSoldierAnimation(false,cGroundArmy.ArmyState.Hit,true);
		this.rGroundArmy.hit.SetActive(true);
		SNSUISpriteAnimation hitAnim = this.rGroundArmy.hit.GetComponent<SNSUISpriteAnimation>();
		hitAnim.enabled = true;
		hitAnim.onComplete(Singleton<cBattleView>.Instance.hideGameObject,this.rGroundArmy.hit);
		hitAnim.Play();
		Vector3 hpLoss = new Vector3(45,-40,0);
		Singleton<cBattleView>.Instance.ShowHpLoss(new Vector3(hpLoss.x,hpLoss.y,hpLoss.z));
		Singleton<cBattleView>.Instance.ShowResultStats(0);

		DG.Tweening.DOTween.Sequence()
			.InsertCallback(0.9f,()=>
		    {
				Singleton<cGroundArmy>.Instance.EndRunHit();
			})
			.Play();
	}

	public void MoveDefenderTowardsAttacker()
	{
		// The army lunges to (-55, 55, 0) in 0.2 s and returns to the origin in 0.27 s, so the
		// callbacks fire after 0.47 s. It returns to breathing before cGroundArmy is told the move
		// finished.
		DG.Tweening.DOTween.Sequence()
			.Append(this.rGroundArmy.defenderArmy.transform.DOLocalMove(new Vector3(-55,55,0), 0.2f, false))
				.Append(this.rGroundArmy.defenderArmy.transform.DOLocalMove(new Vector3(0,0,0), 0.27f, false))
					.AppendCallback(Singleton<cDefenderArmy>.Instance.SwitchDefenderToBreathing)
					.AppendCallback(Singleton<cGroundArmy>.Instance.DefenderMovedTowardsAttacker)
					.Play();
	}

	/// <summary>
	/// Reads the reference stored by cGroundArmy.Open, so it is null until Open has run.
	/// </summary>
	private rGroundArmy rGroundArmy
	{
		get{ return Singleton<cGroundArmy>.Instance.rGroundArmy; }
	}
}
