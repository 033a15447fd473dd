/*
 * Animates the defender's side of a battle turn: the delayed pick of a defender hero, moving the
 * chosen card to the centre, its skill, its reaction, its attack swings, its removal, and the
 * scale and glow highlighting of the defender's hero cards. Battle state is read through
 * properties that fetch it from other singletons on every access. Progress goes back to
 * cBattleAnimationWire through callbacks such as DefenderMovedToCenter,
 * DefenderIsDoneWithSkillAnim and SkirmishEnds. NotifyDefenderMove re-schedules itself every 0.7 s
 * until SetDefenderCanMove has been called, and only then runs Move. GlowHeroes and StartGlowPulse
 * share the glow state, the pulse coroutine handle and the looping tween id.
 */
using System.Collections.Generic;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class cDefenderAnimation : Singleton<cDefenderAnimation>
{
	/// <summary>
	/// Set by MovedToCenter once the defender card has finished travelling to the centre; only
	/// Reset clears it.
	/// </summary>
	public bool isMovedToCenter;
	/// <summary>
	/// Gates NotifyDefenderMove: while false, it calls itself again after a delay. Move clears it,
	/// so each SetDefenderCanMove permits a single move.
	/// </summary>
	bool canDefenderMove;
	/// <summary>
	/// One-shot flag: the next NotifyDefenderMove consumes it and continues the army attack instead
	/// of choosing or moving.
	/// </summary>
	bool shouldStopDecidingForArmyAttack = false;

	/// <summary>
	/// Records whether the glow was last switched on, so that a second switch-on fades the old glow
	/// out first.
	/// </summary>
	GlowState glowState = GlowState.OFF;
	/// <summary>
	/// Handle to a pending StartGlowPulse. It is stopped when the glow is switched off so that a
	/// pulse cannot begin after the fade-out.
	/// </summary>
	Coroutine glowPulseRoutine;

	/// <summary>
	/// Clears only the centre flag; the move, army and glow state are left as they are.
	/// </summary>
	public void Reset()
	{
		isMovedToCenter = false;
	}
	
	/// <summary>
	/// Runs once NotifyDefenderMove finds canDefenderMove set. It also ends the hero-turn UI, so
	/// the label and frames are hidden before the card flies in.
	/// </summary>
	void Move()
	{
		Singleton<cBattleAnimationWire>.Instance.ToggleHeroTurnLabel(false, true);
		Singleton<cFramesView>.Instance.Collapse(false, true);

		canDefenderMove = false;				
		Singleton<cAudioUtilities>.Instance.PlaySfxBattleCardSwoosh();
		// Reparents the card next to the cached hero parent, so it leaves its slot layout before
		// being moved.
		DefenderCard.parent.parent = Singleton<cBattleView>.Instance.rHeroes.cachedHeroParent.transform.parent;		
		rHero o = DefenderCard.parent.GetComponent<rHero>();
		o.enemyActiveGlow.gameObject.SetActive(false);		

		o.holder.SetActive(true);	
		// In DefenderMove mode the defence holder is hidden, and in DefenderSelection mode the
		// attack holder is hidden; any other mode hides neither.
		if (CurrentMode == cBattleStepHelper.TurnMode.DefenderMove)
			o.defencekHolder.SetActive(false);						
		else if (CurrentMode == cBattleStepHelper.TurnMode.DefenderSelection)
			o.attackHolder.SetActive(false);

		o.infoHolder.alpha = 0;				
		o.greyBg.gameObject.SetActive(false);

		// The depths keep the card art (25) drawn above the border effect (23) and the border
		// (22).
		DefenderCard.tex.depth = 25;
		DefenderCard.tex.alpha = 1;
		o.border.depth = 22;
		o.borderEffect.depth = 23;
		DefenderCard.parent.DOLocalRotate(Vector3.zero, 0.0f).Play();
		// Half the card's width is the target x; for example, a width of 200 gives a local
		// position of (100, 0, 1).
		float x = DefenderCard.tex.localSize.x / 2f;
		float E = 0f;
		DOTween.Sequence()
			.Insert(E,DefenderCard.parent.DOLocalMove(new Vector3(x,0,1f),0.5f))
			.Insert(E, DefenderCard.parent.DOScale(new Vector3(1f, 1f, 1f), 0.5f))
			.Play();
		Sequence seq2 = DOTween.Sequence();
		// The callback at 1 s fires half a second after both 0.5 s tweens have finished.
		seq2.Insert(E, DefenderCard.card.DOScale(new Vector3(1f, 1f, 1f), 0.5f))
			.InsertCallback(E+1f,MovedToCenter)
		.Play();
		mCardSlot o2 = Singleton<cBattleView>.Instance.GetHeroCardSlotBySlotType(CurrentStep.DefenderSlot, false);
		o2.IsUsed = true;
	}
	
	void MovedToCenter()
	{
		isMovedToCenter = true;
		Singleton<cBattleAnimationWire>.Instance.DefenderMovedToCenter();
	}

	/// <summary>
	/// A skill whose type is above zero is animated, and the wire is told about completion
	/// elsewhere. A null skill or a type of zero or less reports completion at once.
	/// </summary>
	public void ApplySkill()
	{
		if (CurrentStep.DefenderSkill != null && CurrentStep.DefenderSkill.SkillType > 0) 
		{
			Singleton<cBattleSharedAnimations>.Instance.animateSkill_Proc(CurrentStep.DefenderSkill.SkillType, false);
			return;
		}		
		Singleton<cBattleAnimationWire>.Instance.DefenderIsDoneWithSkillAnim();
	}

	/// <summary>
	/// A missing DefenderCard means the attack hit the army, so ArmyHit is reported instead of a
	/// card animation.
	/// </summary>
	public void CardReaction()
	{	
		if (DefenderCard != null)
		{
			if (CurrentStep.AttackerWon)
				Singleton<cBattleSharedAnimations>.Instance.TakeHit(false);
			else
				Singleton<cBattleSharedAnimations>.Instance.Defend(false);
		}
		else
		{
			Singleton<cBattleAnimationWire>.Instance.ArmyHit();
		}
	}


	
	/// <summary>
	/// Three relative z rotations of -5.6, +20 and -14.4 degrees sum to zero, so after 0.42 s the
	/// card is back at its starting angle. The slash starts with the +20 swing at 0.18 s.
	/// </summary>
	public void Attack()
	{
		Tweener animRotate0 = DefenderCard.card.DORotate(new Vector3(0f, 0f, -5.6f), 0.18f, RotateMode.LocalAxisAdd);
		Tweener animRotate1 = DefenderCard.card.DORotate(new Vector3(0f, 0f, 20f), 0.15f, RotateMode.LocalAxisAdd) ;
		Tweener animRotate2 = DefenderCard.card.DORotate(new Vector3(0f, 0f, -14.4f), 0.09f, RotateMode.LocalAxisAdd) ;

		DOTween.Sequence()
			.Insert(0, animRotate0)
			.Insert(0.18f, animRotate1)
			.InsertCallback(0.18f,RunSlash)
			.Insert(0.18f+0.15f, animRotate2)
		.Play();
	}

	/// <summary>
	/// Plays the same swing as Attack. SkirmishEnds fires when the last rotation ends at 0.18 +
	/// 0.15 + 0.09 = 0.42 s. A separate sequence hits the attacker at 0.28 s, during the upswing.
	/// </summary>
	public void CardAttackToArmy()
	{
		float time0 = 0.18f;
		float time1 = 0.15f;
		float time2 = 0.09f;

		Tweener animRotate0 = DefenderCard.card.DORotate(new Vector3(0f, 0f, -5.6f), time0, RotateMode.LocalAxisAdd);
		Tweener animRotate1 = DefenderCard.card.DORotate(new Vector3(0f, 0f, 20f), time1, RotateMode.LocalAxisAdd) ;
		Tweener animRotate2 = DefenderCard.card.DORotate(new Vector3(0f, 0f, -14.4f), time2, RotateMode.LocalAxisAdd) ;

		DOTween.Sequence()
			.Insert(0, animRotate0)
			.Insert(time0, animRotate1)
			.InsertCallback(time0,RunSlash)
			.Insert(time0+time1, animRotate2)
			.InsertCallback(time0+time1+time2,Singleton<cBattleAnimationWire>.Instance.SkirmishEnds)
		.Play();

		//Attacker Part
		DOTween.Sequence()
			.InsertCallback(time0+0.1f,Singleton<cBattleAnimationWire>.Instance.RunHitOnAttacker)
		.Play();
	}

	/// <summary>
	/// Finds the slash sprite for the defender hero's data, shows it and plays its sprite
	/// animation. hideGameObject is registered to run on that sprite's object when the animation
	/// completes.
	/// </summary>
	void RunSlash()
	{
		UISprite defenderHeroSlash = Singleton<cBattleView>.Instance.getOrderSpecificSlash(Singleton<cBattleView>.Instance.GetHeroDataBySlotType(CurrentStep.DefenderSlot, false),false);
		
		NGUITools.SetActive(defenderHeroSlash.gameObject, true);
		SNSUISpriteAnimation SpriteAnim = defenderHeroSlash.GetComponent<SNSUISpriteAnimation>();
		SpriteAnim.enabled = true;
		SpriteAnim.onComplete(new SNSUISpriteAnimation.OnCompleteDelegate(Singleton<cBattleView>.Instance.hideGameObject), defenderHeroSlash.gameObject);
		SpriteAnim.Play();
	}

	public void SetDefenderCanMove()
	{
		canDefenderMove = true;
	}

	public void StopDecidingForArmyAttack()
	{
		shouldStopDecidingForArmyAttack = true;
	}
	
	/// <summary>
	/// Slots are tested in the order leader, left hand, right hand. A slot is chosen only when it
	/// is unused and the roll equals its number, so a used slot's number or a roll of 4 to 6
	/// chooses nothing. Whatever the roll, the method ends by scheduling either Move or another
	/// call of itself.
	/// </summary>
	public void NotifyDefenderMove()
	{				
		if (shouldStopDecidingForArmyAttack)
		{
			Singleton<cBattleAnimationWire>.Instance.ContinueArmyAttack();
			shouldStopDecidingForArmyAttack = false;
			return;
		}						
		float chosingTime = 0.6f;
		// The integer overload excludes its upper bound, so choice falls in 1 to 6.
		int choice = UnityEngine.Random.Range(1, 7);
		bool picked = false;
		// picked stops a later free slot from also starting a choosing coroutine once one has
		// matched.
		mCardSlot chosenSlot = null;
		if (!DefenderPlayer.LeaderSlot.IsUsed)
		{
			chosenSlot = DefenderPlayer.LeaderSlot;
			if (choice == 1)
			{
				StartCoroutine(DefenderChosing(chosenSlot, chosingTime));
				picked = true;
			}
		}
		if (!DefenderPlayer.LHandSlot.IsUsed && !picked)
		{
			chosenSlot = DefenderPlayer.LHandSlot;
			if (choice == 2)
			{
				StartCoroutine(DefenderChosing(chosenSlot, chosingTime));
				picked = true;
			}
		}
		if (!DefenderPlayer.RHandSlot.IsUsed && !picked)
		{
			chosenSlot = DefenderPlayer.RHandSlot;
			if (choice == 3)
			{
				StartCoroutine(DefenderChosing(chosenSlot, chosingTime));
			}
		}
		// The 0.7 s delay (chosingTime + 0.1) gives the choosing coroutine time to finish before
		// the card moves or the flag is polled again.
		if (canDefenderMove)
		{
			DOTween.Sequence()
				.AppendInterval(chosingTime + 0.1f)
				.AppendCallback(Move)
				.Play();
		}
		else
		{
			DOTween.Sequence()
				.AppendInterval(chosingTime + 0.1f)
				.AppendCallback(NotifyDefenderMove)
				.Play();
		}
	}

	IEnumerator DefenderChosing(mCardSlot slot, float animTime)
	{
		yield return new WaitForSeconds(0);
	}

	public void AddCard()
	{
	}
	
	/// <summary>
	/// Clearing BattleHero makes ScaleHeroes, GlowHeroes and StartGlowPulse skip this slot from now
	/// on.
	/// </summary>
	public void HideHero()
	{
		Destroy(DefenderCard.parent.gameObject);
		GetSlot(CurrentStep.DefenderSlot).BattleHero = null;
		
		if (CurrentStep.DefenderSkill != null)
		if (CurrentStep.DefenderSkill.SkillType == 17)
		{
		}
	}

	/// <summary>
	/// Maps slot numbers 1, 2 and 3 to leader, left hand and right hand; any other number returns
	/// null.
	/// </summary>
	mCardSlot GetSlot(int slot)
	{
		switch (slot)
		{
			case 1:
				return DefenderPlayer.LeaderSlot;
			case 2:
				return DefenderPlayer.LHandSlot;
			case 3:
				return DefenderPlayer.RHandSlot;
			default:
				break;
		}
		return null;
	}
	
	/// <summary>
	/// Each occupied slot scales to scaleTo over half of animTime and then back to 0.65; for
	/// example, with animTime 0.4 and delay 0.1, it grows from 0.1 to 0.3 s and shrinks from 0.3 to
	/// 0.5 s. The sound plays only if some slot holds a hero, but the turn strip scales in every
	/// case.
	/// </summary>
	public void ScaleHeroes(float scaleTo,float animTime,float delay)
	{
		float normalScale = 0.65f;
		Sequence seq = DOTween.Sequence();
		bool appendedSfx = false;
		if (DefenderPlayer.LeaderSlot.BattleHero != null)
		{
			seq.Insert(delay,DefenderPlayer.LeaderSlot.AnimCard.parent.transform.DOScale(scaleTo,animTime/2));
			seq.Insert(delay+animTime/2,DefenderPlayer.LeaderSlot.AnimCard.parent.transform.DOScale(normalScale,animTime/2));
			appendedSfx = true;
		}
		if (DefenderPlayer.LHandSlot.BattleHero != null)
		{
			seq.Insert(delay,DefenderPlayer.LHandSlot.AnimCard.parent.transform.DOScale(scaleTo,animTime/2));
			seq.Insert(delay+animTime/2,DefenderPlayer.LHandSlot.AnimCard.parent.transform.DOScale(normalScale,animTime/2));
			appendedSfx = true;
		}
		if (DefenderPlayer.RHandSlot.BattleHero != null)
		{
			seq.Insert(delay,DefenderPlayer.RHandSlot.AnimCard.parent.transform.DOScale(scaleTo,animTime/2));
			seq.Insert(delay+animTime/2,DefenderPlayer.RHandSlot.AnimCard.parent.transform.DOScale(normalScale,animTime/2));
			appendedSfx = true;
		}
		if (appendedSfx)
		{
			seq.InsertCallback(delay, Singleton<cAudioUtilities>.Instance.PlaySfxBattleCardScale);
		}
		seq.Insert(delay,Singleton<cBattleView>.Instance.rBattle.enemyHeroTurn.transform.DOScale(1.29f,animTime/2));
		seq.Insert(delay+animTime/2,Singleton<cBattleView>.Instance.rBattle.enemyHeroTurn.transform.DOScale(1f,animTime/2));
		seq.Play();
	}


	/// <summary>
	/// Switching on while already ON first fades the old glow out over 0.3 s and pushes the fade-in
	/// back by 0.3 s. The pulse starts when the fade-in ends. Switching off kills the pulse and
	/// fades every present glow to zero.
	/// </summary>
	public void GlowHeroes(bool glowON, float animTime, float delay, bool isStartOfBattle = false)
	{
		if (glowON)
		{
			if (glowState == GlowState.ON)
			{
				GlowHeroes(false, 0.3f, 0, false);
				delay += 0.3f;
			}

			glowState = GlowState.ON;
			Sequence seq = DOTween.Sequence();
			AppendToSequence(seq, DefenderPlayer.LeaderSlot, delay, animTime);
			AppendToSequence(seq, DefenderPlayer.LHandSlot, delay, animTime);
			AppendToSequence(seq, DefenderPlayer.RHandSlot, delay, animTime);

			if (Singleton<cBattleStepHelper>.Instance.Mode == cBattleStepHelper.TurnMode.DefenderMove)
			{
				UISprite myHeroStripGlowTag = Singleton<cBattleView>.Instance.rBattle.enemyTurnStripGlowTag;
				seq.Insert(delay, DOTween.ToAlpha(() => myHeroStripGlowTag.color, x => myHeroStripGlowTag.color = x, 1, animTime));
			}

			seq.Play();
			// Any earlier handle has already been stopped and cleared, because a switch-on while
			// ON first calls the switch-off path.
			glowPulseRoutine = StartCoroutine(StartGlowPulse(delay + animTime));
		}

		if (!glowON)
		{
			glowState = GlowState.OFF;
			if (glowPulseRoutine != null)
			{
				StopCoroutine(glowPulseRoutine);
				glowPulseRoutine = null;
			}
			// At the start of a battle only the state flag is reset and any pending pulse start is
			// cancelled; no running pulse is killed and no fade-out is played.
			if (isStartOfBattle)
				return;

			// Kills the looping pulse so that it cannot keep raising the alpha while the fade-out
			// runs.
			DOTween.Kill("ENEMY_HERO_GLOW_TWEEN_ID");
			Sequence seq = DOTween.Sequence();
			if (DefenderPlayer.LeaderSlot.BattleHero != null)
			{
				UISprite leaderGlow = DefenderPlayer.LeaderSlot.AnimCard.parent.GetComponent<rHero>().enemyActiveGlow;
				seq.Insert(delay, DOTween.ToAlpha(() => leaderGlow.color, x => leaderGlow.color = x, 0, animTime));
			}
			if (DefenderPlayer.LHandSlot.BattleHero != null)
			{
				UISprite lHandGlow = DefenderPlayer.LHandSlot.AnimCard.parent.GetComponent<rHero>().enemyActiveGlow;
				seq.Insert(delay, DOTween.ToAlpha(() => lHandGlow.color, x => lHandGlow.color = x, 0, animTime));
			}
			if (DefenderPlayer.RHandSlot.BattleHero != null)
			{
				UISprite rHandGlow = DefenderPlayer.RHandSlot.AnimCard.parent.GetComponent<rHero>().enemyActiveGlow;
				seq.Insert(delay, DOTween.ToAlpha(() => rHandGlow.color, x => rHandGlow.color = x, 0, animTime));
			}

			// The strip tag is faded out only in AttackerMove or DefenderSelection mode; in other
			// modes it keeps its alpha.
			if (Singleton<cBattleStepHelper>.Instance.Mode == cBattleStepHelper.TurnMode.AttackerMove || Singleton<cBattleStepHelper>.Instance.Mode == cBattleStepHelper.TurnMode.DefenderSelection)
			{
				UISprite myHeroStripGlowTag = Singleton<cBattleView>.Instance.rBattle.enemyTurnStripGlowTag;
				seq.Insert(delay, DOTween.ToAlpha(() => myHeroStripGlowTag.color, x => myHeroStripGlowTag.color = x, 0, animTime));
			}

			seq.Play();
		}
	}

	/// <summary>
	/// Inserts rather than appends: every slot's fade starts at the same delay and runs in
	/// parallel.
	/// </summary>
	void AppendToSequence(Sequence sequence, mCardSlot slot, float delay, float animTime)
	{
		if(slot.BattleHero != null)
		{
			rHero rHero = slot.AnimCard.parent.GetComponent<rHero>();
			sequence.Insert(delay, DOTween.ToAlpha(() => rHero.enemyActiveGlow.color, x => rHero.enemyActiveGlow.color = x, 1, animTime));
		}
	}

	/// <summary>
	/// After the delay, each glow holds for 0.1 s, fades to 0.5 over 1 s, then returns to 1 over 1
	/// s. This 2.1 s cycle loops forever under the id that the switch-off path kills.
	/// </summary>
	IEnumerator StartGlowPulse(float delay)
	{
		yield return new WaitForSeconds(delay);
		float fadeFrom = 0.5f;
		float fadeTo = 1f;
		float pulseAnimTime = 1;
		float pulseStaytime = 0.1f;
		Sequence sequence = DOTween.Sequence();	
		if (DefenderPlayer.LeaderSlot.BattleHero != null)
		{
			UISprite leaderGlow = DefenderPlayer.LeaderSlot.AnimCard.parent.GetComponent<rHero>().enemyActiveGlow;
			sequence.Insert(0+pulseStaytime, DOTween.ToAlpha(() => leaderGlow.color, x => leaderGlow.color = x, fadeFrom, pulseAnimTime));
			sequence.Insert(pulseStaytime+pulseAnimTime, DOTween.ToAlpha(() => leaderGlow.color, x => leaderGlow.color = x, fadeTo, pulseAnimTime));
		}
		if (DefenderPlayer.LHandSlot.BattleHero != null)
		{
			UISprite lHandGlow = DefenderPlayer.LHandSlot.AnimCard.parent.GetComponent<rHero>().enemyActiveGlow;
			sequence.Insert(0+pulseStaytime, DOTween.ToAlpha(() => lHandGlow.color, x => lHandGlow.color = x, fadeFrom, pulseAnimTime));
			sequence.Insert(pulseStaytime+pulseAnimTime, DOTween.ToAlpha(() => lHandGlow.color, x => lHandGlow.color = x, fadeTo, pulseAnimTime));
		}
		if (DefenderPlayer.RHandSlot.BattleHero != null)
		{
			UISprite rHandGlow = DefenderPlayer.RHandSlot.AnimCard.parent.GetComponent<rHero>().enemyActiveGlow;
			sequence.Insert(0+pulseStaytime, DOTween.ToAlpha(() => rHandGlow.color, x => rHandGlow.color = x, fadeFrom, pulseAnimTime));
			sequence.Insert(pulseStaytime+pulseAnimTime, DOTween.ToAlpha(() => rHandGlow.color, x => rHandGlow.color = x, fadeTo, pulseAnimTime));
		}
		sequence.SetLoops(-1).SetId("ENEMY_HERO_GLOW_TWEEN_ID").Play();

	}
	
	/// <summary>
	/// Each of these properties looks its value up again on every read, so they always follow the
	/// current battle step.
	/// </summary>
	cBattleStepHelper.TurnMode CurrentMode
	{
		get
		{
			return Singleton<cBattleStepHelper>.Instance.Mode;
		}
	}
	
	public mBattlePlayer DefenderPlayer
	{
		get
		{
			return Singleton<cBattle>.Instance.battleData.DefenderPlayer;
		}
	}
	
	public mBattleStep CurrentStep
	{
		get
		{
			return Singleton<cBattleStepHelper>.Instance.CurrentStep;
		}
	}
	
	/// <summary>
	/// Null is treated by CardReaction as an attack on the army rather than on a card.
	/// </summary>
	mAnimatedCard DefenderCard
	{
		get
		{
			return Singleton<cBattleSharedAnimations>.Instance.DefenderCard;
		}
	}
		
	rBattle rBattle
	{
		get
		{
			return Singleton<cBattleView>.Instance.rBattle;
		}
	}

	/// <summary>
	/// Only GlowHeroes sets this state; StartGlowPulse does not read it.
	/// </summary>
	enum GlowState
	{
		ON,
		OFF
	}

}
