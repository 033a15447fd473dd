using DG.Tweening;
using System.Collections;
using UnityEngine;

public class cAttackerAnimation : Singleton<cAttackerAnimation>
{
	/// <summary>
	/// Set true only by MovedToCenter, once Move's card-scale tween has finished, and cleared by
	/// Reset, so it reads false while the attacker is still travelling.
	/// </summary>
	public bool isMovedToCenter = false;

	/// <summary>
	/// Remembers whether GlowHeroes last turned the glow on, so a second glow-on request can fade
	/// the old glow out before starting again.
	/// </summary>
	private GlowState glowState = GlowState.OFF;
	/// <summary>
	/// Kept so that glow-off can stop a pulse that is still waiting out its start delay.
	/// </summary>
	private Coroutine glowPulseCoroutine;

	/// <summary>
	/// These properties read the singletons on every access, so they always reflect the current
	/// battle data and step rather than a value cached when the component was created.
	/// </summary>
	public mBattlePlayer AttackerPlayer { get { return Singleton<cBattle>.Instance.battleData.AttackerPlayer; } }
	public mBattleStep CurrentStep { get { return Singleton<cBattleStepHelper>.Instance.CurrentStep; } }

	cBattleStepHelper.TurnMode CurrentMode { get { return Singleton<cBattleStepHelper>.Instance.Mode; } }

	mAnimatedCard AttackerCard { get { return Singleton<cBattleSharedAnimations>.Instance.AttackerCard; } }

	public void Reset()
	{
		isMovedToCenter = false;
	}



	/// <summary>
	/// Brings the attacker card forward, starts its move and scale tweens, and marks its slot used
	/// straight away rather than when the tween ends; AttackerMovedToCenter is signalled through
	/// MovedToCenter after 0.5 seconds.
	/// </summary>
	public void Move()
	{
		Singleton<cBattleAnimationWire>.Instance.ToggleHeroTurnLabel(true, true);
		Singleton<cFramesView>.Instance.Collapse(true, true);
		Singleton<cAudioUtilities>.Instance.PlaySfxBattleCardSwoosh();
		
		float rotationTime = 0.5f;

		// Reparenting under the parent of the cached hero parent lifts the card out of its slot so
		// the tween below moves it in that container's local space.
		AttackerCard.parent.parent = Singleton<cBattleView>.Instance.rHeroes.cachedHeroParent.transform.parent;

		rHero rHero = AttackerCard.parent.GetComponent<rHero>();
		rHero.activeStateGlow.gameObject.SetActive (false);
		rHero.holder.SetActive(true);
		// Only the holder for the role not being played is hidden; any other mode leaves both
		// holders active.
		if (CurrentMode == cBattleStepHelper.TurnMode.AttackerMove)
			rHero.defencekHolder.SetActive(false);
		else if (CurrentMode == cBattleStepHelper.TurnMode.AttackerSelection)
			rHero.attackHolder.SetActive(false);

		rHero.infoHolder.alpha = 0;
		rHero.greyBg.gameObject.SetActive(false);

		// Card texture depth 25 draws above the border effect at 23 and the border at 22.
		AttackerCard.tex.alpha = 1;
		AttackerCard.tex.depth = 25;
		rHero.border.depth = 22;
		rHero.borderEffect.depth = 23;

		// Half the texture width, negated, is used as the x target, so a 200-wide texture ends at
		// x = -100.
		float attackerYMove = -AttackerCard.tex.localSize.x / 2;

		AttackerCard.parent.DOLocalMove(new Vector3(attackerYMove, 0, 1), rotationTime).Play();
		AttackerCard.parent.DOScale(new Vector3(1f, 1f, 1f), rotationTime).Play();

		Sequence sequence = DOTween.Sequence();
		sequence.Append(AttackerCard.card.DOScale(new Vector3(1f, 1f, 1f), rotationTime));
		// The callback comes after the 0.5-second scale step, so MovedToCenter fires only once the
		// card has reached full size.
		sequence.AppendCallback(this.MovedToCenter);

		sequence.Play();

		//update the used state here
		mCardSlot heroCardSlot = Singleton<cBattleView>.Instance.GetHeroCardSlotBySlotType(CurrentStep.AttackerSlot, true);
		heroCardSlot.IsUsed = true;
	}

	void MovedToCenter()
	{
		isMovedToCenter = true;


		Singleton<cBattleAnimationWire>.Instance.AttackerMovedToCenter();
	}

	/// <summary>
	/// With no skill, or a SkillType of 0 or less, no skill animation plays and the wire is told at
	/// once that the attacker is done, so the battle flow still moves on.
	/// </summary>
	public void ApplySkill()
	{

		if (CurrentStep.AttackerSkill != null && CurrentStep.AttackerSkill.SkillType > 0)
			Singleton<cBattleSharedAnimations>.Instance.animateSkill_Proc(CurrentStep.AttackerSkill.SkillType, true);
		else
			Singleton<cBattleAnimationWire>.Instance.AttackerIsDoneWithSkillAnim();
	}

	/// <summary>
	/// The three added rotations sum to zero (5.6 - 20 + 14.4), so the card swings and ends at its
	/// starting angle after 0.42 seconds; the slash starts at 0.18 seconds as the swing reverses.
	/// </summary>
	public void Attack()
	{
		Sequence sequence = DOTween.Sequence();
		sequence.Insert(0f, AttackerCard.card.DORotate(new Vector3(0, 0, 5.6f), 0.18f, RotateMode.LocalAxisAdd));
		sequence.Insert(0.18f, AttackerCard.card.DORotate(new Vector3(0, 0, -20f), 0.15f, RotateMode.LocalAxisAdd));
		sequence.Insert(0.33f, AttackerCard.card.DORotate(new Vector3(0, 0, 14.4f), 0.09f, RotateMode.LocalAxisAdd));

		sequence.InsertCallback(0.18f, RunHeroSlash);

		sequence.Play();
	}

	/// <summary>
	/// With an attacker card, the card defends when the attacker won and takes a hit otherwise;
	/// without one, the hit and the skirmish end are both run 0.43 seconds later, in that insertion
	/// order.
	/// </summary>
	public void CardReaction()
	{
		if (AttackerCard != null)
		{
			if (CurrentStep.AttackerWon)
				Singleton<cBattleSharedAnimations>.Instance.Defend(true);
			else
				Singleton<cBattleSharedAnimations>.Instance.TakeHit(true);
		}
		else
		{
			float shakeDur = 0.43f;
			DOTween.Sequence().
				InsertCallback(shakeDur, RunHitOnAttacker).
				InsertCallback(shakeDur, Singleton<cBattleAnimationWire>.Instance.SkirmishEnds).
				Play(); 
		}
	}

	/// <summary>
	/// Shows the slash sprite chosen for the attacker's hero data and hides it again through
	/// hideGameObject when its sprite animation completes.
	/// </summary>
	void RunHeroSlash() 
	{
		UISprite sprite = Singleton<cBattleView>.Instance.getOrderSpecificSlash(Singleton<cBattleView>.Instance.GetHeroDataBySlotType(CurrentStep.AttackerSlot, true), true);
		NGUITools.SetActive(sprite.gameObject, true);

		SNSUISpriteAnimation animation = sprite.GetComponent<SNSUISpriteAnimation>();
		animation.enabled = true;
		animation.onComplete(Singleton<cBattleView>.Instance.hideGameObject, sprite.gameObject);
		animation.Play();
	}

	/// <summary>
	/// The slot's BattleHero is cleared after the card object is destroyed, so later null checks on
	/// the slot treat it as empty.
	/// </summary>
	public void HideHero()
	{
		Object.Destroy(AttackerCard.parent.gameObject);
		GetSlot(CurrentStep.AttackerSlot).BattleHero = null;
	}

	/// <summary>
	/// Maps slot numbers 1 to 3 onto the leader, left-hand and right-hand slots; any other value
	/// gives null.
	/// </summary>
	mCardSlot GetSlot(int slot)
	{
		switch (slot)
		{
			case 1:
				return AttackerPlayer.LeaderSlot;
			case 2:
				return AttackerPlayer.LHandSlot;
			case 3:
				return AttackerPlayer.RHandSlot;
		}

		return null;
	}

	public void RunHitOnAttacker()
	{
		// The second flag is true only when the wire reports no more turns.
		if (Singleton<cBattleAnimationWire>.Instance.HasMoreTurns())
			Singleton<cBattleView>.Instance.PlayHitAudio(false, false);
		else 
			Singleton<cBattleView>.Instance.PlayHitAudio(false, true);

		Singleton<cBattleView>.Instance.TintBackGroundInLastAttack();
		Singleton<cBattleSharedAnimations>.Instance.CheckForExplodingOrb(true);
		Vector3 pos;
		GameObject burst;

		// Slot 6, or a missing attacker card, hands the hit to the army and returns early, so no
		// HP-loss label, burst or EndRunHit is run here.
		if (AttackerCard != null && CurrentStep.AttackerSlot != 6)
		{
			pos = new Vector3(-134, 5, 0);
			burst = Singleton<cBattleView>.Instance.getOrderSpecificHit(Singleton<cBattleView>.Instance.GetHeroDataBySlotType(CurrentStep.AttackerSlot, false));

			// The burst is parented to the card at zero local offset and unit scale, so it follows
			// the card wherever the card is.
			burst.transform.parent = AttackerCard.card.transform;
			burst.transform.localPosition = Vector3.zero;
			burst.transform.localScale = Vector3.one;

		}
		else
		{
			Singleton<cAttackerArmy>.Instance.RunAttackerHitIfNoHeroCard();
			
			return;
		}

		// The HP-loss label goes 8 units right of the fixed hit point, at (-126, 5, 0).
		Singleton<cBattleView>.Instance.ShowHpLoss(new Vector3(pos.x + 8, pos.y, pos.z));
		NGUITools.SetActive(burst, true);

		SNSUISpriteAnimation animation = burst.GetComponent<SNSUISpriteAnimation>();
		animation.enabled = true;
		animation.onComplete(Singleton<cBattleView>.Instance.hideGameObject, burst);
		animation.Play();

		// EndRunHit is run as a callback on an otherwise empty sequence rather than called
		// directly.
		Sequence sequence = DOTween.Sequence();
		sequence.AppendCallback(Singleton<cBattleAnimationWire>.Instance.EndRunHit);
		sequence.Play();
	}

	/// <summary>
	/// Each occupied slot grows to scaleTo over the first half of animTime and shrinks to 0.65 over
	/// the second half; with delay 0.1 and animTime 0.6 the growth runs from 0.1 to 0.4 and the
	/// shrink from 0.4 to 0.7.
	/// </summary>
	public void ScaleHeroes(float scaleTo, float animTime, float delay)
	{
		float scaleBack = 0.65f;
		Sequence sequence = DOTween.Sequence();

		bool playSfx = false;

		if (AttackerPlayer.LeaderSlot.BattleHero != null)
		{
			sequence.Insert(delay, AttackerPlayer.LeaderSlot.AnimCard.parent.transform.DOScale(scaleTo, animTime / 2)).
				Insert(delay + animTime / 2, AttackerPlayer.LeaderSlot.AnimCard.parent.transform.DOScale(scaleBack, animTime / 2));
			playSfx = true;
		}

		if (AttackerPlayer.LHandSlot.BattleHero != null)
		{
			sequence.Insert(delay, AttackerPlayer.LHandSlot.AnimCard.parent.transform.DOScale(scaleTo, animTime / 2)).
				Insert(delay + animTime / 2, AttackerPlayer.LHandSlot.AnimCard.parent.transform.DOScale(scaleBack, animTime / 2));
			playSfx = true;
		}

		if (AttackerPlayer.RHandSlot.BattleHero != null)
		{
			sequence.Insert(delay, AttackerPlayer.RHandSlot.AnimCard.parent.transform.DOScale(scaleTo, animTime / 2)).
				Insert(delay + animTime / 2, AttackerPlayer.RHandSlot.AnimCard.parent.transform.DOScale(scaleBack, animTime / 2));
			playSfx = true;
		}

		// The sound plays once at the start, and only if at least one slot holds a hero.
		if (playSfx)
			sequence.InsertCallback(delay, Singleton<cAudioUtilities>.Instance.PlaySfxBattleCardScale);

		// The turn label pulses to 1.29 and back to 1 on the same timing, even when every slot is
		// empty.
		sequence.Insert(delay, Singleton<cBattleView>.Instance.rBattle.myHeroTurn.transform.DOScale(1.29f, animTime / 2));
		sequence.Insert(delay + animTime / 2, Singleton<cBattleView>.Instance.rBattle.myHeroTurn.transform.DOScale(1f, animTime / 2));

		sequence.Play();
	}

	void UpdateAttackerSkillGlow(bool show, float delay, float animTime)
	{
		CheckAndToggleAttackerSkillGLow(show, AttackerPlayer.LeaderSlot, delay, animTime);
		CheckAndToggleAttackerSkillGLow(show, AttackerPlayer.LHandSlot, delay, animTime);
		CheckAndToggleAttackerSkillGLow(show, AttackerPlayer.RHandSlot, delay, animTime);
	}

	/// <summary>
	/// Empty slots are skipped. When shown, the skill glow fades in from 0 only if the player's
	/// mana covers the hero's cost (mana 3 with cost 3 shows it); otherwise it is hidden.
	/// </summary>
	void CheckAndToggleAttackerSkillGLow(bool show, mCardSlot slot,float delay, float animTime)
	{
	
		if (slot.BattleHero == null) return;

		int cost = slot.BattleHero.RequiredMana;
		rHero rHero = slot.AnimCard.parent.GetComponent<rHero>();

		if (!show)
		{
			rHero.skillActiveStateGlow.gameObject.SetActive(false);//we are in a show false mode here
			return;
		}
		
		if (AttackerPlayer.Mana >= cost)
		{
			rHero.skillActiveStateGlow.gameObject.SetActive(true);
			rHero.skillActiveStateGlow.alpha = 0;

			DOTween.Sequence().
				Insert(delay, DOTween.ToAlpha(() => rHero.skillActiveStateGlow.color, x => rHero.skillActiveStateGlow.color = x, 1f, animTime))
			.Play();
		}
		else
		{
			rHero.skillActiveStateGlow.gameObject.SetActive(false);
			
		}
			
	}//end of method check and toggle

	/// <summary>
	/// The final UpdateAttackerSkillGlow call runs for both on and off, so skill glows follow mana
	/// after a glow-on and are hidden after a glow-off.
	/// </summary>
	public void GlowHeroes(bool glowON, float animTime, float delay)
	{
		if (glowON)
		{
			//incase we are asked to glow On twice, reset the tween fist
			if (glowState == GlowState.ON)
			{
				// This recursive glow-off takes 0.3 seconds, and the extra 0.31 seconds makes the
				// new fade-in start after it; a delay of 0 becomes 0.31.
				GlowHeroes(false, 0.3f, 0);
				delay += 0.31f;
			}

			glowState = GlowState.ON;
			Sequence sequence = DOTween.Sequence();

			InsertToSequence(sequence, AttackerPlayer.LeaderSlot, delay, animTime);
			InsertToSequence(sequence, AttackerPlayer.LHandSlot, delay, animTime);
			InsertToSequence(sequence, AttackerPlayer.RHandSlot, delay, animTime);

			// The turn strip glow fades in only in AttackerMove mode.
			if(Singleton<cBattleStepHelper>.Instance.Mode == cBattleStepHelper.TurnMode.AttackerMove)
			{
				UISprite sprite = Singleton<cBattleView>.Instance.rBattle.myHeroTurnStripGlowTag;
				sequence.Insert(delay, DOTween.ToAlpha(() => sprite.color, x => sprite.color = x, 1f, animTime));
			}

			sequence.Play();
			// The pulse starts only once the fade-in ends, e.g. delay 0.2 and animTime 0.5 start
			// it at 0.7s. Glow-off stops the coroutine, so a glow-off inside that window starts
			// no looping pulse afterwards.
			glowPulseCoroutine = StartCoroutine(StartGlowPulse(delay + animTime));
		}

		if (!glowON)
		{
			glowState = GlowState.OFF;
			if (glowPulseCoroutine != null)
			{
				StopCoroutine(glowPulseCoroutine);
				glowPulseCoroutine = null;
			}
			// Killing by this id stops the looping pulse sequence that StartGlowPulse tags.
			DOTween.Kill("HERO_GLOW_TWEEN_ID"); //stopping the heroes glow animation
			Sequence sequence = DOTween.Sequence();

			if (AttackerPlayer.LeaderSlot.BattleHero != null)
			{
				rHero rHeroLeader = AttackerPlayer.LeaderSlot.AnimCard.parent.GetComponent<rHero>();
				sequence.Insert(delay, DOTween.ToAlpha(() => rHeroLeader.activeStateGlow.color, x => rHeroLeader.activeStateGlow.color = x, 0, animTime));
			}

			if (AttackerPlayer.LHandSlot.BattleHero != null)
			{
				rHero rHeroLHand = AttackerPlayer.LHandSlot.AnimCard.parent.GetComponent<rHero>();
				sequence.Insert(delay, DOTween.ToAlpha(() => rHeroLHand.activeStateGlow.color, x => rHeroLHand.activeStateGlow.color = x, 0, animTime));
			}

			if (AttackerPlayer.RHandSlot.BattleHero != null)
			{
				rHero rHeroRHand = AttackerPlayer.RHandSlot.AnimCard.parent.GetComponent<rHero>();
				sequence.Insert(delay, DOTween.ToAlpha(() => rHeroRHand.activeStateGlow.color, x => rHeroRHand.activeStateGlow.color = x, 0, animTime));
			}

			// The strip glow fades out only in DefenderMove or AttackerSelection mode; in other
			// modes it keeps its alpha.
			if (Singleton<cBattleStepHelper>.Instance.Mode == cBattleStepHelper.TurnMode.DefenderMove
				|| Singleton<cBattleStepHelper>.Instance.Mode == cBattleStepHelper.TurnMode.AttackerSelection)
			{
				UISprite sprite = Singleton<cBattleView>.Instance.rBattle.myHeroTurnStripGlowTag;
				sequence.Insert(delay, DOTween.ToAlpha(() => sprite.color, x => sprite.color = x, 0, animTime));
			}

			sequence.Play();
		}//end of Glow off if


		UpdateAttackerSkillGlow(glowON, delay, animTime);

	}//end of method

	/// <summary>
	/// Adds fades to full alpha for both the active glow and the skill glow of an occupied slot;
	/// empty slots add nothing.
	/// </summary>
	void InsertToSequence(Sequence sequence, mCardSlot slot, float delay, float animTime)
	{
		if (slot.BattleHero != null)
		{
			rHero rHero = slot.AnimCard.parent.GetComponent<rHero>();
			sequence.Insert(delay, DOTween.ToAlpha(() => rHero.activeStateGlow.color, x => rHero.activeStateGlow.color = x, 1f, animTime));
			sequence.Insert(delay, DOTween.ToAlpha(() => rHero.skillActiveStateGlow.color, x => rHero.skillActiveStateGlow.color = x, 1f, animTime));
		}
	}

	/// <summary>
	/// Each occupied slot holds for 0.1 seconds, fades to 0.5 alpha by 1.1 seconds, and returns to
	/// full alpha by 2.1 seconds; the 2.1-second cycle then loops until killed by its id.
	/// </summary>
	IEnumerator StartGlowPulse(float delay)
	{
		yield return new WaitForSeconds(delay);

		float fadeFrom = 0.5f;
		float fadeTo = 1f;

		float pulseAnimTime = 1f;
		float pulseStaytime = 0.1f;
		Sequence sequence = DOTween.Sequence();

		if (AttackerPlayer.LeaderSlot.BattleHero != null)
		{
			rHero rHeroLeader = AttackerPlayer.LeaderSlot.AnimCard.parent.GetComponent<rHero>();
			sequence.Insert(0 + pulseStaytime, DOTween.ToAlpha(() => rHeroLeader.activeStateGlow.color, x => rHeroLeader.activeStateGlow.color = x, fadeFrom, pulseAnimTime));
			sequence.Insert(pulseStaytime + pulseAnimTime, DOTween.ToAlpha(() => rHeroLeader.activeStateGlow.color, x => rHeroLeader.activeStateGlow.color = x, fadeTo, pulseAnimTime));
		}

		if (AttackerPlayer.LHandSlot.BattleHero != null)
		{
			rHero rHeroLHand = AttackerPlayer.LHandSlot.AnimCard.parent.GetComponent<rHero>();
			sequence.Insert(0 + pulseStaytime, DOTween.ToAlpha(() => rHeroLHand.activeStateGlow.color, x => rHeroLHand.activeStateGlow.color = x, fadeFrom, pulseAnimTime));
			sequence.Insert(pulseStaytime + pulseAnimTime, DOTween.ToAlpha(() => rHeroLHand.activeStateGlow.color, x => rHeroLHand.activeStateGlow.color = x, fadeTo, pulseAnimTime));
		}

		if (AttackerPlayer.RHandSlot.BattleHero != null)
		{
			rHero rHeroRHand = AttackerPlayer.RHandSlot.AnimCard.parent.GetComponent<rHero>();
			sequence.Insert(0 + pulseStaytime, DOTween.ToAlpha(() => rHeroRHand.activeStateGlow.color, x => rHeroRHand.activeStateGlow.color = x, fadeFrom, pulseAnimTime));
			sequence.Insert(pulseStaytime + pulseAnimTime, DOTween.ToAlpha(() => rHeroRHand.activeStateGlow.color, x => rHeroRHand.activeStateGlow.color = x, fadeTo, pulseAnimTime));
		}

		sequence.SetLoops(-1).SetId("HERO_GLOW_TWEEN_ID").Play();
	}//end of method glow pulse infinite


	/// <summary>
	/// ON is set by glow-on requests and OFF by glow-off requests in GlowHeroes.
	/// </summary>
	private enum GlowState
	{
		ON,
		OFF
	}//end of enum glow state

}
