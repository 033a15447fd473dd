/*
 * Drives the battle screen's shared card animations with DOTween sequences: the skill proc glow,
 * each skill's effect visuals and HP changes, hits, defends, exploding strike orbs, floating
 * counter labels and a counting number label. The class holds no state of its own. Every property
 * reads live from other singletons, so the attacker and defender cards are re-resolved from the
 * current battle step on each read. A skill plays as animateSkill_Proc, which after one second
 * calls animateSkill_Effect, which then tells cBattleAnimationWire that the side is done after a
 * duration set per skill. Hit and defend animations also report back to cBattleAnimationWire
 * through timed callbacks, so the timings below set the pace of the battle flow.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class cBattleSharedAnimations : Singleton<cBattleSharedAnimations>
{
	/// <summary>
	/// Reads through to cBattle's battle data on every access, so it reflects whatever battle is
	/// live at the moment of the call.
	/// </summary>
	public mBattlePlayer AttackerPlayer
	{
		get
		{
			return Singleton<cBattle>.Instance.battleData.AttackerPlayer;
		}
	}

	public mBattlePlayer DefenderPlayer
	{
		get
		{
			return Singleton<cBattle>.Instance.battleData.DefenderPlayer;
		}
	}

	/// <summary>
	/// Maps the current step's DefenderSlot to one of the defender's hero slots: 1 is the leader, 2
	/// the left hand and 3 the right hand. Returns null when that slot has no hero, its hero is
	/// shattered, the slot number is 6, or it is any other number. Callers that dereference the
	/// result depend on the step naming an occupied, intact slot.
	/// </summary>
	public mAnimatedCard DefenderCard
	{
		get
		{
			switch (this.CurrentStep.DefenderSlot)
			{
				case 1:
				{
					if (this.DefenderPlayer.LeaderSlot.BattleHero != null)
					{
						// A shattered slot yields no card even though a hero is still assigned to
						// it.
						if(this.DefenderPlayer.LeaderSlot.IsShattered) return null;
						// The animated card is built on first request, so reading this property
						// can have the side effect of creating it through SetAnimCard.
						if(this.DefenderPlayer.LeaderSlot.AnimCard == null)this.DefenderPlayer.LeaderSlot.SetAnimCard();
						return this.DefenderPlayer.LeaderSlot.AnimCard;
					}
					break;
				}
				case 2:
				{
					if ( this.DefenderPlayer.LHandSlot.BattleHero != null )
					{
						if(this.DefenderPlayer.LHandSlot.IsShattered) return null;
						if(this.DefenderPlayer.LHandSlot.AnimCard == null) this.DefenderPlayer.LHandSlot.SetAnimCard();
						return this.DefenderPlayer.LHandSlot.AnimCard;
					}
					break;
				}
				case 3:
				{
					if ( this.DefenderPlayer.RHandSlot.BattleHero != null )
					{
						if(this.DefenderPlayer.RHandSlot.IsShattered) return null;
						if(this.DefenderPlayer.RHandSlot.AnimCard == null) this.DefenderPlayer.RHandSlot.SetAnimCard();
						return this.DefenderPlayer.RHandSlot.AnimCard;
					}
					break;
				}
				// Slot 6 is handled explicitly but ends the same way as an unmatched slot number:
				// no card.
				case 6:
				{
					return null;
				}
				default:
					break;
			}
			return null;
		}
	}

	/// <summary>
	/// Same slot mapping as DefenderCard, applied to the attacker player and the step's
	/// AttackerSlot, with the same lazy SetAnimCard and the same null cases.
	/// </summary>
	public mAnimatedCard AttackerCard
	{
		get
		{
			switch (this.CurrentStep.AttackerSlot)
			{
				case 1:
				{
					if (this.AttackerPlayer.LeaderSlot.BattleHero != null)
					{
						if(this.AttackerPlayer.LeaderSlot.IsShattered) return null;
						if(this.AttackerPlayer.LeaderSlot.AnimCard == null) this.AttackerPlayer.LeaderSlot.SetAnimCard();
						return this.AttackerPlayer.LeaderSlot.AnimCard;
					}
					break;
				}
				case 2:
				{
					if ( this.AttackerPlayer.LHandSlot.BattleHero != null )
					{
						if(this.AttackerPlayer.LHandSlot.IsShattered) return null;
						if(this.AttackerPlayer.LHandSlot.AnimCard == null) this.AttackerPlayer.LHandSlot.SetAnimCard();
						return this.AttackerPlayer.LHandSlot.AnimCard;
					}
					break;
				}
				case 3:
				{
					if ( this.AttackerPlayer.RHandSlot.BattleHero != null )
					{
						if(this.AttackerPlayer.RHandSlot.IsShattered) return null;
						if(this.AttackerPlayer.RHandSlot.AnimCard == null) this.AttackerPlayer.RHandSlot.SetAnimCard();
						return this.AttackerPlayer.RHandSlot.AnimCard;
					}
					break;
				}
				case 6:
				{
					return null;
				}
				default:
					break;
			}
			return null;
		}
	}

	/// <summary>
	/// Step data comes from cBattleStepHelper here; ShowCriticalStrike instead reads its step from
	/// cBattleView.
	/// </summary>
	public mBattleStep CurrentStep
	{
		get
		{
			return Singleton<cBattleStepHelper>.Instance.CurrentStep;
		}
	}

	/// <summary>
	/// View references are fetched from cBattleView on each access instead of being cached in this
	/// class.
	/// </summary>
	private rBattle rBattle
	{
		get
		{
			return Singleton<cBattleView>.Instance.rBattle;
		}
	}

	private rHeroes rHeroes
	{
		get
		{
			return Singleton<cBattleView>.Instance.rHeroes;
		}
	}

	private rBattleLog rBattleLog
	{
		get
		{
			return Singleton<cBattleView>.Instance.rBattleLog;
		}
	}

	private rBattleEnd rBattleEnd
	{
		get
		{
			return Singleton<cBattleView>.Instance.rBattleEnd;
		}
	}

	private rSkillAnimations rSkillAnimations
	{
		get
		{
			return Singleton<cBattleView>.Instance.rSkillAnimations;
		}
	}

 	/// <summary>
 	/// Plays the opening of a skill for one side: a glow copy of the card, a pulsing overlay, a
 	/// scale pulse and the skill label popping in. After animationTime (one second) it hands over
 	/// to animateSkill_Effect for the same side. For the defender it also spends the skill's mana
 	/// before any visuals start.
 	/// </summary>
 	public void animateSkill_Proc(int skillID, bool isAttacker)
    {
		Singleton<cAudioUtilities>.Instance.PlaySfxBattleSkillProc();

		// Mana Removed At Once
		if (!isAttacker)
		{
			// Requires DefenderCard to resolve to a card on the defender side; the hero's
			// RequiredMana is the cost.
			var skillCost = DefenderCard.hero.RequiredMana;
			// The argument is the defender's mana left after the cost: 10 mana and a cost of 4
			// passes 6. The attacker's mana is not touched here.
			Singleton<cMana>.Instance.ConsumeDefenderMana(DefenderPlayer.Mana - skillCost);
		}

		float animationTime = 1f;

		// Resolved once here, so every tween below keeps using this card even if the current step
		// changes before the tweens finish.
		mAnimatedCard mySkillCard = isAttacker ? this.AttackerCard : this.DefenderCard;

		// The glow is a clone of the card's texture, drawn at depth 75 with the glow shader set
		// below, so it overlays the card instead of replacing it.
		UITexture heroGlow = UnityEngine.Object.Instantiate<UITexture>(mySkillCard.tex);
		heroGlow.depth = 75;
		// A zero-duration alpha tween, which sets the clone's alpha to 0.2 as soon as the sequence
		// starts.
		Sequence glowSkillSeq = DOTween.Sequence();
		glowSkillSeq
			.Append(DOTween.ToAlpha(() => heroGlow.color, x => heroGlow.color = x, 0.2f, 0f))
			.Play()
		;

		// Shader.Find looks the glow shader up by name at runtime.
		heroGlow.shader = Shader.Find("Unlit/SNSGlow");
		// Placed under the card's parent with the card's local position and scale copied over, so
		// the glow lines up exactly with the card.
		heroGlow.transform.parent = mySkillCard.parent;
		heroGlow.transform.localPosition = new Vector2(mySkillCard.card.localPosition.x, mySkillCard.card.localPosition.y);
		heroGlow.transform.localScale = mySkillCard.card.localScale;
		heroGlow.name = "heroGlow";
		// The overlay is a clone of the glowOverlayCard template, set at a fixed offset inside the
		// card parent and switched on through NGUITools.
		UISprite hoGlowOverlay = UnityEngine.Object.Instantiate<UISprite>(this.rBattle.glowOverlayCard);
		hoGlowOverlay.transform.parent = mySkillCard.parent;
		hoGlowOverlay.transform.localPosition = new Vector2(-6f, 2.75f);
		hoGlowOverlay.transform.localScale = Vector3.one;
		NGUITools.SetActive(hoGlowOverlay.gameObject, true);
		float animationTime2 = 1f;
		// Fades the overlay up to full alpha over half of animationTime2 and back out over the
		// other half, 0.5 s each with the value of 1.
		Sequence progressImgSequenceSuccess2 = DOTween.Sequence();
		progressImgSequenceSuccess2
			.Append(DOTween.ToAlpha(() => hoGlowOverlay.color, x => hoGlowOverlay.color = x, 1f, animationTime2 / 2f))
			.Append(DOTween.ToAlpha(() => hoGlowOverlay.color, x => hoGlowOverlay.color = x, 0f, animationTime2 / 2f))
			.Play()
		;

		// The card, its glow clone and the overlay each get the same pulse, 1.1 and then back to
		// 1, in half-second legs, so the three separate sequences stay in step.
		Sequence cardScaleMultiplyUp = DOTween.Sequence();
		cardScaleMultiplyUp
			.Append(mySkillCard.card.DOScale(new Vector3(1.1f, 1.1f), animationTime/2f))
			.Append(mySkillCard.card.DOScale(new Vector3(1f, 1f), animationTime/2f))
			.Play()
		;

		Sequence cardGlowScaleMultiplyUp = DOTween.Sequence();
		cardGlowScaleMultiplyUp
			.Append(heroGlow.transform.DOScale(new Vector3(1.1f, 1.1f), animationTime/2f))
			.Append(heroGlow.transform.DOScale(new Vector3(1f, 1f), animationTime/2f))
			.Play()
			;

		Sequence glowOverlayScaleMultiplyUp = DOTween.Sequence();
		glowOverlayScaleMultiplyUp
			.Append(hoGlowOverlay.transform.DOScale(new Vector3(1.1f, 1.1f), animationTime/2f))
			.Append(hoGlowOverlay.transform.DOScale(new Vector3(1f, 1f), animationTime/2f))
			.Play()
			;

		// show proc
		float animationTime3 = 1f;
		// Three appended alpha tweens that all target 0 on the glow clone: the first is instant
		// and the other two each last half of animationTime3.
		Sequence progressImgSequenceSuccess = DOTween.Sequence();
		progressImgSequenceSuccess
			.Append(DOTween.ToAlpha(() => heroGlow.color, x => heroGlow.color = x, 0f, 0f))
			.Append(DOTween.ToAlpha(() => heroGlow.color, x => heroGlow.color = x, 0f, animationTime3 / 2f))
			.Append(DOTween.ToAlpha(() => heroGlow.color, x => heroGlow.color = x, 0f, animationTime3 / 2f))
			.Play()
		;

		// SKILL TEXT SHOW
		rHero mySkillHero = mySkillCard.parent.GetComponent<rHero>();
		// The skill label sits under a parent object that is switched on here and scaled from
		// zero, so the pop-in starts invisible.
		mySkillHero.skillLbl.transform.parent.gameObject.SetActive(true);
		Transform heroSkillLblGO = mySkillHero.skillLbl.transform.parent.transform;
		heroSkillLblGO.localScale = Vector2.zero;
		// Waits half of animationTime, grows to 1.2 over 0.5 s and settles to 1 over 0.5 s, ending
		// at 1.5 s. The InCirc ease is set on the whole sequence.
		Sequence heroSkillLblGOanimSequence = DOTween.Sequence();
		heroSkillLblGOanimSequence
			.AppendInterval(animationTime/2f)
			.Append(heroSkillLblGO.DOScale(new Vector2(1.2f, 1.2f), 0.5f))
			.Append(heroSkillLblGO.DOScale(new Vector2(1f, 1f), 0.5f))
			.SetEase(Ease.InCirc)
			.Play()
		;

		// The effect phase starts after animationTime (1 s), while the label pop-in above keeps
		// running until 1.5 s.
		Sequence heroHideSequence = DOTween.Sequence();
		heroHideSequence
			.AppendInterval(animationTime)
			.AppendCallback(() => {
				animateSkill_Effect(isAttacker);
			})
			.Play()
			;
    }

	/// <summary>
	/// Plays the effect of the skill one side has just proced. The skill user's card is mySkillCard
	/// and the other side's card is defenderCard, whichever player that is. The skill type and
	/// modifier come from the current step and the UI state is resolved first. The switch then adds
	/// visuals, sound and, for several damage and heal skills, HP changes timed to animationTime.
	/// The final value of animationTime is also the delay before cBattleAnimationWire is told this
	/// side is done.
	/// </summary>
	public void animateSkill_Effect(bool isAttacker){
		mAnimatedCard mySkillCard = isAttacker ? this.AttackerCard : this.DefenderCard;
		// Named from the skill user's view: when the defender is proccing, this holds the
		// attacker's card.
		mAnimatedCard defenderCard = isAttacker ? this.DefenderCard : this.AttackerCard;

		// Both values come from this side's skill in the step. The modifier is a float and is
		// truncated to int wherever it turns into HP.
		int skillType = isAttacker ? CurrentStep.AttackerSkill.SkillType : CurrentStep.DefenderSkill.SkillType;
		float modifAmount = isAttacker ? CurrentStep.AttackerSkill.Modifier : CurrentStep.DefenderSkill.Modifier;

		// Skill effects are resolved in the UI before any visuals for this skill are queued.
		Singleton<cSkillsHelper>.Instance.ResolveSkillsInUI (skillType, modifAmount, true, isAttacker);

		// Default duration for buff skills and for types with no case. The other cases overwrite
		// it with their own length.
		float animationTime = 1f;

		switch (skillType)
		{
			// Buff skills only play a sound and add a buff icon for this side, and keep the
			// one-second default.
			case 2: // Brutality
			case 3: // Regeneration
			case 7: // Recovery
			case 8: // Armor Block
			case 13: // Berserk
			case 14: // Defender
			case 20: // HolyShield
			case 22: // Holy Blessing
			{
				Singleton<cAudioUtilities>.Instance.PlaySfxBattleSkillBuffProc();
				Singleton<cBuffsHelper>.Instance.CreateBuffIcon(skillType, isAttacker);
				break;
			}
			// The three strike skills share one sound and setup and differ only in the prefab that
			// is cloned. The prefab is attached to the user's card at a fixed offset.
			case 1: // Fire Strike
			case 9: // Frost Frenzy
			case 19: // Heroic Strike
			{
				Singleton<cAudioUtilities>.Instance.PlaySfxBattleSkillHeroicStrike();
				animationTime = 2f; // overwrite animation...
				GameObject fireStrikeAnimation = null;
				// Any type in this case other than 1 or 9, which here can only be 19, gets the
				// heroic strike prefab.
				if (skillType == 1) { //Fire strike logic
					fireStrikeAnimation = UnityEngine.Object.Instantiate<GameObject>(this.rSkillAnimations.fireStrike);
				} 
				else if(skillType == 9) // anim for frost strike
				{
					fireStrikeAnimation = UnityEngine.Object.Instantiate<GameObject>(this.rSkillAnimations.frostFrenzy);
				}
				else // animation for heroic
				{
					fireStrikeAnimation = UnityEngine.Object.Instantiate<GameObject>(this.rSkillAnimations.heroicStrike);
				}

				fireStrikeAnimation.transform.parent = mySkillCard.card;
				fireStrikeAnimation.transform.localPosition = new Vector3 (-82f, -5f, 0f);
				fireStrikeAnimation.transform.localScale = new Vector3 (1f, 1f); 
				break;
			}
			// The cripple projectile spawns under the user's parent and flies along X for one
			// second. At one second the explosion and the debuff sprite are added on the opponent
			// card.
			case 15: // Cripple - Adding debuff to opponent card
			{
				Singleton<cAudioUtilities>.Instance.PlaySfxBattleSkillCripple();
				animationTime = 3f;
				float criptlingAnimationTime = 1f;

				GameObject crippleEffectAnim = UnityEngine.Object.Instantiate<GameObject>(this.rSkillAnimations.crippleEffect);
				crippleEffectAnim.transform.parent = mySkillCard.parent;
				crippleEffectAnim.transform.localPosition = new Vector3 (0f, 0f, 0f);
				crippleEffectAnim.transform.localScale = new Vector3 (1f, 1f,0f);
				Transform crippleEffectAnimTransform = crippleEffectAnim.transform;

				// The target X is twice the opponent parent's local X. The move is eased with
				// InExpo so it speeds up into the hit.
				Vector3 crippleTargetPosition = defenderCard.parent.localPosition;
				crippleEffectAnimTransform.DOLocalMoveX (crippleTargetPosition.x * 2f, criptlingAnimationTime).SetEase (Ease.InExpo).Play ();
				float afterBounceTime = 2f;
				// Inserting the callback at criptlingAnimationTime makes the explosion land just
				// as the one-second move ends.
				Sequence lightningSequ = DOTween.Sequence();
				lightningSequ
					.InsertCallback(
						criptlingAnimationTime, 
						()=>AddLightningExplosionForCrippleOn(defenderCard, afterBounceTime)
					)
					.Play();
				
				break;
			}
			// Same timing pattern as Cripple: a one-second flight to twice the opponent's X, then
			// the frost explosion and ice overlay on arrival.
			case 11: // Frost Bite - adding visual effect to opponent card
			{
				Singleton<cAudioUtilities>.Instance.PlaySfxBattleSkillFrostBite();
				animationTime = 3f;
				float frostBiteAnimationTime = 1f;

				GameObject frostBiteEffectAnim = UnityEngine.Object.Instantiate<GameObject>(this.rSkillAnimations.frostBite);
				frostBiteEffectAnim.transform.parent = mySkillCard.parent;
				frostBiteEffectAnim.transform.localPosition = new Vector3 (0f, 0f, 0f);
				frostBiteEffectAnim.transform.localScale = new Vector3 (1f, 1f,0f);
				frostBiteEffectAnim.transform.DOLocalMoveX (defenderCard.parent.localPosition.x * 2f, frostBiteAnimationTime).SetEase (Ease.InExpo).Play ();

				float afterBounceTime = 2f;
				Sequence explosionSequ = DOTween.Sequence();
				explosionSequ
					.InsertCallback(
						frostBiteAnimationTime, 
						()=>AddExplosionForFrostBiteOn(defenderCard, afterBounceTime)
					)
					.Play();

				break;
			}
			// ================================================ Hero Skills
			case 4: //Fire Lust
			{
				// Clones five prefabs: a ball and an absorb effect under the user's parent, a ball
				// and a trail under the opponent's parent, and a fire strike on the user's card.
				// There is no HP change in this case.
				Singleton<cAudioUtilities>.Instance.PlaySfxBattleSkillFireLust();
				animationTime = 2.15f; // overwrite animation...

				// Which ball and trail assets count as attacker or defender flips with isAttacker,
				// so the skill user gets its own side's version.
				var attackerBallAnim = isAttacker ? rSkillAnimations.fireLustBall_Attacker : rSkillAnimations.fireLustBall_Defender;
				var defenderBallAnim = isAttacker ? rSkillAnimations.fireLustBall_Defender : rSkillAnimations.fireLustBall_Attacker;
				var ballTrailAnim = isAttacker ? rSkillAnimations.fireLustTrail_Attacker : rSkillAnimations.fireLustTrail_Defender;

				GameObject fireLustAttacker = UnityEngine.Object.Instantiate<GameObject>(attackerBallAnim);
				fireLustAttacker.transform.parent = mySkillCard.parent;
				fireLustAttacker.transform.localPosition = new Vector3 (0f, 0f, 0f);
				fireLustAttacker.transform.localScale = new Vector3 (1f, 1f, 0f);

				GameObject fireLustDefender = UnityEngine.Object.Instantiate<GameObject>(defenderBallAnim);
				fireLustDefender.transform.parent = defenderCard.parent;
				fireLustDefender.transform.localPosition = new Vector3 (0f, 0f, 0f);
				fireLustDefender.transform.localScale = new Vector3 (1f, 1f, 0f);

				GameObject fireLustTrail = UnityEngine.Object.Instantiate<GameObject>(ballTrailAnim);
				fireLustTrail.transform.parent = defenderCard.parent;
				fireLustTrail.transform.localPosition = new Vector3 (0f, 0f, 0f);
				fireLustTrail.transform.localScale = new Vector3 (1f, 1f, 0f);

				GameObject fireLustAbsorb = UnityEngine.Object.Instantiate<GameObject>(this.rSkillAnimations.fireLust_Absorb);
				fireLustAbsorb.transform.parent = mySkillCard.parent;
				fireLustAbsorb.transform.localPosition = new Vector3 (0f, 0f, 0f);
				fireLustAbsorb.transform.localScale = new Vector3 (1f, 1f, 0f);

				GameObject fireLustDeal = UnityEngine.Object.Instantiate<GameObject>(this.rSkillAnimations.fireLust_FireStrike);
				fireLustDeal.transform.parent = mySkillCard.card;
				fireLustDeal.transform.localPosition = new Vector3 (-82f, -5f, 0f);
				fireLustDeal.transform.localScale = new Vector3 (1f, 1f, 0f);
				break;
			}
			// Life Steal uses the same ball, trail and absorb layout as Fire Lust, and also heals
			// the user and damages the opponent within the 2.15 s.
			case 16: //LifeSteal
			{
				Singleton<cAudioUtilities>.Instance.PlaySfxBattleSkillLifeSteal();
				animationTime = 2.15f; // overwrite animation...

				var attackerBallAnim = isAttacker ? rSkillAnimations.lifeSteal_Attacker : rSkillAnimations.lifeSteal_Defender;
				var defenderBallAnim = isAttacker ? rSkillAnimations.lifeSteal_Defender : rSkillAnimations.lifeSteal_Attacker;
				var ballTrailAnim = isAttacker ? rSkillAnimations.lifeStealTrail_Attacker : rSkillAnimations.lifeStealTrail_Defender;

				GameObject fireLustAttacker = UnityEngine.Object.Instantiate<GameObject>(attackerBallAnim);
				fireLustAttacker.transform.parent = mySkillCard.parent;
				fireLustAttacker.transform.localPosition = new Vector3 (0f, 0f, 0f);
				fireLustAttacker.transform.localScale = new Vector3 (1f, 1f, 0f);

				GameObject fireLustDefender = UnityEngine.Object.Instantiate<GameObject>(defenderBallAnim);
				GameObject fireLustTrail = UnityEngine.Object.Instantiate<GameObject>(ballTrailAnim);
				// With no opponent card, the second ball and the trail go under the user's own
				// parent instead, shifted 268 units along X, with the sign set by isAttacker.
				if (defenderCard != null && defenderCard.parent != null){
					fireLustDefender.transform.parent = defenderCard.parent;
					fireLustDefender.transform.localPosition = new Vector3 (0f, 0f, 0f);
					fireLustDefender.transform.localScale = new Vector3 (1f, 1f, 0f);

					fireLustTrail.transform.parent = defenderCard.parent;
					fireLustTrail.transform.localPosition = new Vector3 (0f, 0f, 0f);
					fireLustTrail.transform.localScale = new Vector3 (1f, 1f, 0f);
				} else {
					int directionY = isAttacker ? 268 : -268;
					fireLustDefender.transform.parent = mySkillCard.parent;
					fireLustDefender.transform.localPosition = new Vector3 ( (int)directionY, 0f, 0f);
					fireLustDefender.transform.localScale = new Vector3 (1f, 1f, 0f);

					fireLustTrail.transform.parent = mySkillCard.parent;
					fireLustTrail.transform.localPosition = new Vector3 ((int)directionY, 0f, 0f);
					fireLustTrail.transform.localScale = new Vector3 (1f, 1f, 0f);
				}

				GameObject fireLustAbsorb = UnityEngine.Object.Instantiate<GameObject>(this.rSkillAnimations.lifeSteal_Absorb);
				fireLustAbsorb.transform.parent = mySkillCard.parent;
				fireLustAbsorb.transform.localPosition = new Vector3 (0f, 0f, 0f);
				fireLustAbsorb.transform.localScale = new Vector3 (1f, 1f, 0f);

				// Shake opponent card and set red
				float acShakeTime = 0.35f;

				// Tints the opponent card to a light red and back to white, 0.35 s each way,
				// looped twice, for 1.4 s in all.
				if (defenderCard != null && defenderCard.tex != null){
					Tweener whiteRedScaleTweenOn = DOTween.To(() => defenderCard.tex.color, x => defenderCard.tex.color = x, Color.white , acShakeTime);
					Tweener whiteRedScaleTweenOff = DOTween.To(() => defenderCard.tex.color, x => defenderCard.tex.color = x, new Color(1f, 0.4f, 0.4f) , acShakeTime);
					Sequence whiteRedScaleSequ = DOTween.Sequence();
					whiteRedScaleSequ
						.Append(whiteRedScaleTweenOff)
						.Append(whiteRedScaleTweenOn)	
						.SetLoops(2)
						.Play();
				}

				if (isAttacker) {
					// The heal is the modifier capped at the health cap. With 90 HP, a modifier of
					// 20 and a cap of 100, attackerLife is 110, so modBy becomes 10. The
					// attacker's cap is read from cData's PlayerData.
					var attackerLife = AttackerPlayer.Hp + (int)CurrentStep.AttackerSkill.Modifier; 
					var modBy = (int)CurrentStep.AttackerSkill.Modifier; 
					if (attackerLife > Singleton<cData>.Instance.PlayerData.HealthCap) {
						modBy = Singleton<cData>.Instance.PlayerData.HealthCap - AttackerPlayer.Hp;
					}
					// A negative damage amount is the heal. Normal deduction is used for the heal
					// and DeltaAmount for the damage that follows.
					Singleton<cBattleView>.Instance.ApplyHPDamageToAttacker(-(int)(modBy), animationTime, 0f, cBattleView.HealthDeduction.Normal);
	                int updatedModifier = (int)CurrentStep.AttackerSkill.Modifier;
	                // Damage is the full modifier unless it would take the defender below zero, in
	                // which case it is the defender's whole HP: 15 HP against a modifier of 20
	                // deals 15.
	                int defenderHP =     DefenderPlayer.Hp - (int)CurrentStep.AttackerSkill.Modifier;
	                if (defenderHP < 0) {
	                    updatedModifier = DefenderPlayer.Hp;
	                }
	                Singleton<cBattleView>.Instance.ApplyHPDamageToDefender(updatedModifier, animationTime, 0f, cBattleView.HealthDeduction.DeltaAmount);
				} else {
					// Mirror of the attacker branch, except that the cap comes from
					// DefenderPlayer.HealthCap.
					var defenderLife = DefenderPlayer.Hp + (int)CurrentStep.DefenderSkill.Modifier; 
					var modBy = (int)(CurrentStep.DefenderSkill.Modifier); 
					if (defenderLife > DefenderPlayer.HealthCap) {
						modBy = DefenderPlayer.HealthCap - DefenderPlayer.Hp;
					}
					Singleton<cBattleView>.Instance.ApplyHPDamageToDefender(-(int)(modBy), animationTime, 0f, cBattleView.HealthDeduction.Normal);
	                int updatedModifier = (int)CurrentStep.DefenderSkill.Modifier;
	                int attackerHP =     AttackerPlayer.Hp - (int)CurrentStep.DefenderSkill.Modifier;
	                if (attackerHP < 0) {
	                    updatedModifier = AttackerPlayer.Hp;
	                }
	                Singleton<cBattleView>.Instance.ApplyHPDamageToAttacker(updatedModifier, animationTime, 0f, cBattleView.HealthDeduction.DeltaAmount);
				}

				break;
			}		
			// Hell Fire gives 2 s of fire, a red background flash and a red tint on the opponent
			// card, with the modifier dealt to the opponent.
			case 5: // Hell Fire
			{
				Singleton<cAudioUtilities>.Instance.PlaySfxBattleSkillHellFire();
				animationTime = 2f; // overwrite animation...
				GameObject hellFire = UnityEngine.Object.Instantiate<GameObject>(this.rSkillAnimations.hellFire);
				// With an opponent card, the fire goes under its parent at 260 units along X.
				// Without one, it goes under the user's parent at 520 units, twice as far. In both
				// cases the sign is set by isAttacker.
				if (defenderCard != null && defenderCard.tex != null){
					hellFire.transform.parent = defenderCard.parent;
					hellFire.transform.localPosition = new Vector3 ( (int)(260 * (isAttacker ? 1 : -1)), 0f, 0f);
					hellFire.transform.localScale = new Vector3 (1f, 1f, 0f); 
				} else {
					int directionYV2 = isAttacker ? 520 : -520;
					hellFire.transform.parent = mySkillCard.parent;
					hellFire.transform.localPosition = new Vector3 (directionYV2, 0f, 0f);
					hellFire.transform.localScale = new Vector3 (1f, 1f, 0f); 
				}

				// Flash Background For Smooth Transition into fire
				float bgFlashTransTime = 0.25f;
				Tweener bgRedTweenOn = DOTween.To(() => rBattle.bg.color, x => rBattle.bg.color = x, Color.red, bgFlashTransTime);
				Tweener bgWhiteReturnTween = DOTween.To(() => rBattle.bg.color, x => rBattle.bg.color = x, Color.white, bgFlashTransTime);
				// Red and back to white, 0.25 s each, looped 4 times, makes 2 s, the same as
				// animationTime.
				Sequence bgColorSequence = DOTween.Sequence();
				bgColorSequence
					.Append(bgRedTweenOn)
					.Append(bgWhiteReturnTween)
					.SetLoops(4)
					.Play();

				// Shake opponent card and set red
				float acShakeTimeV2 = 0.75f;
				// A single red-and-back tint, 0.75 s each way and not looped, 1.5 s in total.
				if (defenderCard != null && defenderCard.tex != null){
					Tweener whiteRedScaleTweenOnV2 = DOTween.To(() => defenderCard.tex.color, x => defenderCard.tex.color = x, Color.white , acShakeTimeV2);
					Tweener whiteRedScaleTweenOffV2 = DOTween.To(() => defenderCard.tex.color, x => defenderCard.tex.color = x, new Color(1f, 0.4f, 0.4f) , acShakeTimeV2);
					Sequence whiteRedScaleSequV2 = DOTween.Sequence();
					whiteRedScaleSequV2
						.Append(whiteRedScaleTweenOffV2)
						.Append(whiteRedScaleTweenOnV2)	
						.Play();
				}

				// Unlike Life Steal, the damage here is the raw modifier with no clamp to the
				// opponent's HP.
				if (isAttacker) {
					Singleton<cBattleView>.Instance.ApplyHPDamageToDefender((int)CurrentStep.AttackerSkill.Modifier, animationTime, 0f, cBattleView.HealthDeduction.DeltaAmount);
				} else {
					Singleton<cBattleView>.Instance.ApplyHPDamageToAttacker((int)CurrentStep.DefenderSkill.Modifier, animationTime, 0f, cBattleView.HealthDeduction.DeltaAmount);
				}

				break;
			}
			// Clones the healing wave template under the template's own parent and sets it at y
			// 822, with x at -685 for the attacker and 685 for the defender.
			case 21: // healing wave
			{
				Singleton<cAudioUtilities>.Instance.PlaySfxBattleSkillHealingWave();
				animationTime = 2f; // overwrite animation...
				GameObject healingWaveUI = UnityEngine.Object.Instantiate<GameObject>(this.rSkillAnimations.healingWave);
				NGUITools.SetActive(healingWaveUI, true);
				int directionBasedOnAttacker = 1;
				if (isAttacker == false) {
					directionBasedOnAttacker = -1;
				}
				healingWaveUI.transform.parent = rSkillAnimations.healingWave.transform.parent;
				healingWaveUI.transform.localPosition = new Vector3 ((int)(-685 * directionBasedOnAttacker), 822f, 0f);
				healingWaveUI.transform.localScale = new Vector3 (1f, 1f, 0f);

				if (isAttacker) {
					// Here modBy is the overflow above the cap and the heal is the modifier minus
					// that overflow. With 95 HP, a modifier of 20 and a cap of 100, the overflow
					// is 15 and the heal is 5. This is the same capped amount Life Steal gets by a
					// different route.
					var attackerLife = AttackerPlayer.Hp + (int)CurrentStep.AttackerSkill.Modifier; 
					int modBy = 0;
					if (attackerLife > Singleton<cData>.Instance.PlayerData.HealthCap) {
						modBy = attackerLife - Singleton<cData>.Instance.PlayerData.HealthCap;
					}
					Singleton<cBattleView>.Instance.ApplyHPDamageToAttacker(-((int)CurrentStep.AttackerSkill.Modifier - modBy), animationTime, 0f, cBattleView.HealthDeduction.Normal);
				} else {
					var defenderLife = DefenderPlayer.Hp + (int)CurrentStep.DefenderSkill.Modifier; 
					int modBy = 0;
					if (defenderLife > DefenderPlayer.HealthCap) {
						modBy = defenderLife - DefenderPlayer.HealthCap;
					}
					Singleton<cBattleView>.Instance.ApplyHPDamageToDefender(-((int)CurrentStep.DefenderSkill.Modifier - modBy), animationTime, 0f, cBattleView.HealthDeduction.Normal);
				}
				break;
			}
			// Ice Storm switches on a pre-placed object for the caster's side instead of cloning
			// one, and flashes the background blue.
			case 10: // Ice Storm
			{
				Singleton<cAudioUtilities>.Instance.PlaySfxBattleSkillIceStorm();
				animationTime = 3f;
				float colorAnimSpeed = 0.5f;
				NGUITools.SetActive(isAttacker ? rSkillAnimations.iceStorm_attacker : rSkillAnimations.iceStorm_defender, true);
				// Blue and white at 0.5 s each, looped 4 times, runs 4 s, one second past the 3 s
				// animationTime that schedules the done callback.
				Tweener bgBlueTween = DOTween.To(() => rBattle.bg.color, x => rBattle.bg.color = x, Color.blue, colorAnimSpeed);
				Tweener bgWhiteTween = DOTween.To(() => rBattle.bg.color, x => rBattle.bg.color = x, Color.white, colorAnimSpeed);
				Sequence bgColorSequence = DOTween.Sequence();
				bgColorSequence
					.Append(bgBlueTween)
					.Append(bgWhiteTween)
					.SetLoops(4)
					.Play();

				// Damage is the unclamped modifier, as in Hell Fire.
				if (isAttacker) {
					Singleton<cBattleView>.Instance.ApplyHPDamageToDefender((int)CurrentStep.AttackerSkill.Modifier, animationTime, 0f, cBattleView.HealthDeduction.DeltaAmount);
				} else {
					Singleton<cBattleView>.Instance.ApplyHPDamageToAttacker((int)CurrentStep.DefenderSkill.Modifier, animationTime, 0f, cBattleView.HealthDeduction.DeltaAmount);
				}

				break;
			}
			// Blade Fury flips the user's card, sends it round a circle and flashes the background
			// red while dealing the unclamped modifier as damage.
			case 23: // Blade Fury
			{
				Singleton<cAudioUtilities>.Instance.PlaySfxBattleSkillBladeFury();
				animationTime = 3f;
				// Depth 17 for the attacker and 18 for the defender, applied to the card texture
				// and to the blade sprites.
				int cardDepth = isAttacker ? 17 : 18;
				// animation
				float zoomAnimationInOutTime = 0.1f;
				// Scaling X to -1 and back mirrors the card, which reads as a flip. Each half
				// takes 0.1 s.
				Tweener zoomInTween = mySkillCard.card.DOScaleX(-1, zoomAnimationInOutTime);
				Tweener zoomOutTween = mySkillCard.card.DOScaleX(1, zoomAnimationInOutTime);
				// The number of flips that fit in animationTime: 3 s divided by 0.2 s per flip,
				// roughly 15, so the flipping lasts about as long as the skill.
				int lastFlip2 = (int)(animationTime / (zoomAnimationInOutTime * 2f));
				Sequence addCardFlipping = DOTween.Sequence();
				addCardFlipping
					.Append(zoomInTween)
					.Append(zoomOutTween)
					.SetLoops(lastFlip2)
					.Play();

				// make sure card is on top of everything
				mySkillCard.tex.depth = cardDepth;

				GameObject attackAnimSumm2 = UnityEngine.Object.Instantiate<GameObject>(this.rSkillAnimations.blades);
				attackAnimSumm2.transform.parent = mySkillCard.card;
				attackAnimSumm2.transform.localPosition = new Vector3 (0f, 0f, 0f);
				attackAnimSumm2.transform.localScale = new Vector3 (1f, 1f, 0f);

				// set blade depth
				this.rSkillAnimations.bladeL.depth = cardDepth;
				this.rSkillAnimations.bladeR.depth = cardDepth;

				// keep between animationTime, go in a full circle
				DrawCircleForBladeFury(isAttacker, animationTime);

				// Red and white at 0.5 s each, looped 4 times, 4 s in all.
				float bloodAnimSpeed = 0.5f;
				Tweener bloodTween = DOTween.To(() => rBattle.bg.color, x => rBattle.bg.color = x, Color.red, bloodAnimSpeed);
				Tweener blackTween = DOTween.To(() => rBattle.bg.color, x => rBattle.bg.color = x, Color.white, bloodAnimSpeed);
				Sequence bgColorSequence2 = DOTween.Sequence();
				bgColorSequence2
					.Append(bloodTween)
					.Append(blackTween)
					.SetLoops(4)
					.Play();
				if (isAttacker) {
					Singleton<cBattleView>.Instance.ApplyHPDamageToDefender((int)CurrentStep.AttackerSkill.Modifier, animationTime, 0f, cBattleView.HealthDeduction.DeltaAmount);
				} else {
					Singleton<cBattleView>.Instance.ApplyHPDamageToAttacker((int)CurrentStep.DefenderSkill.Modifier, animationTime, 0f, cBattleView.HealthDeduction.DeltaAmount);
				}

				break;
			}
			// Fatal Wind blows the opponent card away. Its parent moves to (±750, 300) while its
			// texture fades to zero and the card flips 8 times, all over 3 s. This case
			// dereferences defenderCard without a check, so it requires an opponent card.
			case 17: // fatal wind
			{
				Singleton<cAudioUtilities>.Instance.PlaySfxBattleSkillFatalWind();
				animationTime = 3f; // overwrite animation...
				GameObject fireStrikeAnimation = UnityEngine.Object.Instantiate<GameObject>(this.rSkillAnimations.fatalWind);

				// When the defender casts, the prefab's MoveThis component gets OnAttacker set to
				// true and an animTime of 3 s.
				if(isAttacker == false){
					MoveThis move = fireStrikeAnimation.GetComponent<MoveThis>();
					move.OnAttacker = true;
					move.animTime = 3f;
				}

				fireStrikeAnimation.SetActive(true);
				// Defender
				fireStrikeAnimation.transform.parent = defenderCard.parent;
				fireStrikeAnimation.transform.localPosition = new Vector3 (0f, 0f, 0f);
				fireStrikeAnimation.transform.localScale = new Vector3 (1f, 1f, 0f);

				// For the attacker the direction is -1, so the target x is 750. For the defender
				// it is -750.
				float addFatalWindDirection = isAttacker ? -1 : 1;
				// Move card
				defenderCard.parent.DOLocalMove(new Vector3(-1 * 750f * addFatalWindDirection, 300f, 0f), animationTime).Play();
				DOTween.ToAlpha(() => defenderCard.tex.color, x => defenderCard.tex.color = x, 0f, animationTime).Play();

				// Each flip leg takes animationTime / 16, about 0.19 s, so 8 loops fill the 3 s.
				int lastFlip = 8;
				Sequence addCardFlipping = DOTween.Sequence();
				addCardFlipping
					.Append(defenderCard.card.DOScaleX(-1, animationTime/(lastFlip*2)))
					.Append(defenderCard.card.DOScaleX(1, animationTime/(lastFlip*2)))
					.SetLoops(lastFlip)
					.Play();
				break;
			}
			default:
				break;
		}

		// set the time to run attacker/defender return to original position
		if (isAttacker) {
			// The done callback fires after the animationTime the case left: 1 s for buffs, 2.15 s
			// for Life Steal and 3 s for Blade Fury, for example. The attacker and the defender
			// report through separate methods.
			Sequence complete = DOTween.Sequence();
			complete
				.AppendInterval(animationTime)
				.AppendCallback(() => Singleton<cBattleAnimationWire>.Instance.AttackerIsDoneWithSkillAnim())
				.Play();
		} else {
			Sequence complete = DOTween.Sequence();
			complete
				.AppendInterval(animationTime)
				.AppendCallback(() => Singleton<cBattleAnimationWire>.Instance.DefenderIsDoneWithSkillAnim())
				.Play();
		}
	}

	/// <summary>
	/// Starts the Blade Fury orbit. The attacker starts at angle π and the defender at 0, and 0.05
	/// s is kept for the final move back to the resting point.
	/// </summary>
	public void DrawCircleForBladeFury(bool isAttacker, float animTime){
		// 2 * Math.PI = 360 degree
		float lastAngle = isAttacker ? Mathf.PI : 0f;
		float lastTime = 0.05f;
		movePointsForBladeFury(isAttacker, animTime, lastTime, lastAngle);
	}


	/// <summary>
	/// Moves the skill user's card a tenth of a circle per call and calls itself again from the
	/// tween's completion callback until one full turn is done, then moves the card to endPoint.
	/// The card is re-resolved from the current step on every call.
	/// </summary>
	public void movePointsForBladeFury(bool isAttacker, float animTime, float lastStepTime, float angle){
		mAnimatedCard mySkillCard = isAttacker ? this.AttackerCard : this.DefenderCard;
		//calculate X position along the circle
		float radius = 200f;
		float offsetDirection = isAttacker ? 1 : -1;
		Vector3 endPoint = new Vector3(-134f * offsetDirection, 0f, 0f);
		// The centre sits 66 units from the origin (200 minus 134), so the point at the start
		// angle equals endPoint. For the attacker, angle π gives x = -200 + 66 = -134, so the
		// orbit starts where the card settles.
		Vector3 centerPoint = new Vector3((radius - Mathf.Abs(endPoint.x)) * offsetDirection, 0f, 0f);
		// Each end angle is exactly one turn after its start angle: π to 3π for the attacker, 0 to
		// 2π for the defender.
		float lastCirclePoint = isAttacker ? Mathf.PI * 3f : Mathf.PI * 2f;
		float totalSteps = 10f;
		// Ten steps of 2π/10, or 36 degrees each.
		var stepRadians = (2 * Math.PI) / totalSteps;
		angle += (float)(stepRadians);

		// For the attacker's first step, angle 1.2π gives a cosine of -0.809 and a sine of -0.588,
		// so x = -161.8 + 66 = -95.8 and y = -117.6.
		float x = (float)System.Math.Cos(angle) * radius + centerPoint.x;
		float y = (float)System.Math.Sin(angle) * radius + centerPoint.y;
		Vector3 curvePosVec = new Vector3(x , y , 0f);
		// Test End Point
		if(angle < lastCirclePoint){
			Sequence bladeSequ = DOTween.Sequence();
			// Each leg takes (animTime - lastStepTime) / 10, which is 0.295 s with 3 s and 0.05 s.
			// The callback captures the angle that was already advanced, so the next call
			// continues from it.
			bladeSequ.Append(mySkillCard.parent.DOLocalMove(curvePosVec, (animTime - lastStepTime)/totalSteps))
			.AppendCallback(
				()=>movePointsForBladeFury(isAttacker, animTime, lastStepTime, angle)
			)
			.Play();
		} else {
			// Reached once the advanced angle is no longer below the end angle. It returns the
			// card to endPoint over lastStepTime.
			mySkillCard.parent.DOLocalMove(endPoint, lastStepTime).Play();
		}
	}

	/// <summary>
	/// Plays the frost bite impact on the given card: a 0.2 s shake, an explosion under the card's
	/// parent and an ice sprite on the card.
	/// </summary>
	public void AddExplosionForFrostBiteOn(mAnimatedCard opponentCard, float animTime){
		// The shake runs in two 0.1 s halves. At 0 the card rotates -5 degrees, scales to 0.95 and
		// moves +15 in X relative to its position. At 0.1 each of these is undone.
		float shakeTime = 0.1f;
		Tweener rotationTweenLeft = opponentCard.card.DORotate(new Vector3(0f, 0f, -5f), shakeTime, RotateMode.LocalAxisAdd);
		Tweener scaleDownTween = opponentCard.card.DOScale(new Vector3 (0.95f, 0.95f, 0.95f), shakeTime);
		Tweener moveLeftTween = opponentCard.card.DOLocalMoveX(15f, shakeTime).SetRelative(true);
		Tweener rotationTweenRight = opponentCard.card.DORotate(new Vector3(0f, 0f, 5f), shakeTime, RotateMode.LocalAxisAdd);
		Tweener scaleDownTweenBackTween = opponentCard.card.DOScale(new Vector3 (1f, 1f, 1f), shakeTime);
		Tweener MoveRightTween = opponentCard.card.DOLocalMoveX(-15f, shakeTime).SetRelative(true);
		Sequence freshBiteSequ = DOTween.Sequence();
		freshBiteSequ
			.Insert(0f, rotationTweenLeft)
			.Insert(0f, scaleDownTween)
			.Insert(0f, moveLeftTween)
			.Insert(shakeTime, rotationTweenRight)
			.Insert(shakeTime, scaleDownTweenBackTween)
			.Insert(shakeTime, MoveRightTween)
			.Play();

		// adding explosion
		GameObject frostBiteExplosiveAnimation = UnityEngine.Object.Instantiate<GameObject>(this.rSkillAnimations.frostBite_explosion);
		frostBiteExplosiveAnimation.transform.parent = opponentCard.parent;
		frostBiteExplosiveAnimation.transform.localPosition = new Vector3 (0f, 0f, 0f);
		frostBiteExplosiveAnimation.transform.localScale = new Vector3 (1f, 1f, 0f);

		// add ice
		UISprite iceScreenShatter = UnityEngine.Object.Instantiate<UISprite>(this.rSkillAnimations.frostBite_IceSprite);
		iceScreenShatter.transform.parent = opponentCard.card;
		iceScreenShatter.transform.localPosition = new Vector3 (0f, 0f, 0f);
		iceScreenShatter.transform.localScale = new Vector3 (1f, 1f, 0f);
		float showIceScreenAgainTime = 0.25f;
		// From 0.1 s, the ice sprite's alpha tweens over one second toward showIceScreenAgainTime,
		// 0.25, which serves here as the target alpha.
		Sequence showIceSequ = DOTween.Sequence();
		showIceSequ
			.Insert(0.1f, DOTween.ToAlpha(() => iceScreenShatter.color, x => iceScreenShatter.color = x, showIceScreenAgainTime, 1f))
			.Play();
	}

	/// <summary>
	/// Same shake and explosion layout as the frost bite impact, using the cripple assets. The
	/// debuff sprite fades to full alpha instead of 0.25.
	/// </summary>
	public void AddLightningExplosionForCrippleOn(mAnimatedCard opponentCard, float animTime){
		float shakeTime = 0.1f;
		Tweener rotationTweenLeft = opponentCard.card.DORotate(new Vector3(0f, 0f, -5f), shakeTime, RotateMode.LocalAxisAdd);
		Tweener scaleDownTween = opponentCard.card.DOScale(new Vector3 (0.95f, 0.95f, 0.95f), shakeTime);
		Tweener moveLeftTween = opponentCard.card.DOLocalMoveX(15f, shakeTime).SetRelative(true);
		Tweener rotationTweenRight = opponentCard.card.DORotate(new Vector3(0f, 0f, 5f), shakeTime, RotateMode.LocalAxisAdd);
		Tweener scaleDownTweenBackTween = opponentCard.card.DOScale(new Vector3 (1f, 1f, 1f), shakeTime);
		Tweener MoveRightTween = opponentCard.card.DOLocalMoveX(-15f, shakeTime).SetRelative(true);
		Sequence freshBiteSequ = DOTween.Sequence();
		freshBiteSequ
			.Insert(0f, rotationTweenLeft)
			.Insert(0f, scaleDownTween)
			.Insert(0f, moveLeftTween)
			.Insert(shakeTime, rotationTweenRight)
			.Insert(shakeTime, scaleDownTweenBackTween)
			.Insert(shakeTime, MoveRightTween)
			.Play();

		// adding explosion
		GameObject crippleExplosiveAnimation = UnityEngine.Object.Instantiate<GameObject>(this.rSkillAnimations.cripple_explosion);
		crippleExplosiveAnimation.transform.parent = opponentCard.parent;
		crippleExplosiveAnimation.transform.localPosition = new Vector3 (0f, 0f, 0f);
		crippleExplosiveAnimation.transform.localScale = new Vector3 (1f, 1f, 0f);

		// add cripple sprite
		UISprite crippleScreen = UnityEngine.Object.Instantiate<UISprite>(this.rSkillAnimations.cripple_sprite);
		crippleScreen.transform.parent = opponentCard.card;
		crippleScreen.transform.localPosition = new Vector3 (0f, 0f, 0f);
		crippleScreen.transform.localScale = new Vector3 (1f, 1f, 0f);
		Sequence showIceSequ = DOTween.Sequence();
		showIceSequ
			.Insert(0.1f, DOTween.ToAlpha(() => crippleScreen.color, x => crippleScreen.color = x, 1f, 1f))
			.Play();
	}

	/// <summary>
	/// Decides whether the side named by isAttacker shows the other side's strike exploding on its
	/// card. That happens only when this side lost the step and the winner's skill is a strike type
	/// (1, 9 or 19). For isAttacker true, the attacker must have lost and the defender's skill must
	/// be a strike; for false it is the reverse.
	/// </summary>
	public void CheckForExplodingOrb(bool isAttacker){
		// fire strike bonus animation
		if (isAttacker) {
			if (CurrentStep.AttackerWon == true)
			{ return; }
			switch (CurrentStep.DefenderSkill.SkillType)
			{
				case 1:
				case 9:
				case 19:
					break;
				default:
					return;
			}
		} else {
			if (CurrentStep.AttackerWon == false)
			{ return;}
			switch (CurrentStep.AttackerSkill.SkillType)
			{
				case 1:
				case 9:
				case 19:
					break;
				default:
					return;
			}
		}

		// Also returns when exactly one of the two step skills is set.
		if ( CurrentStep.AttackerSkill == null && CurrentStep.DefenderSkill != null || CurrentStep.AttackerSkill != null && CurrentStep.DefenderSkill == null ){
			return;
		}

		// The explosion is added 0.1 s later through a sequence holding a single callback.
		Sequence adjustFatalWindPositionSequence = DOTween.Sequence ();
		adjustFatalWindPositionSequence
			.InsertCallback (0.1f,
				() => AddExplodingFireTo (isAttacker)
			)
			.Play();
	}

	/// <summary>
	/// Clones the exploding version of the other side's strike onto this side's card. With
	/// isAttacker true, the defender's skill type picks the prefab and the attacker's card receives
	/// it.
	/// </summary>
	public void AddExplodingFireTo(bool isAttacker){

			int targetSkillType = isAttacker ? CurrentStep.DefenderSkill.SkillType : CurrentStep.AttackerSkill.SkillType;
			mAnimatedCard opponentCard = isAttacker ? this.AttackerCard : this.DefenderCard;
			GameObject fireStrikeAnimation2 = null;

			// Types 1 and 9 have their own prefabs. Any other type, which after
			// CheckForExplodingOrb means 19, gets the heroic one.
			if (targetSkillType == 1) { //Fire strike logic
				fireStrikeAnimation2 = UnityEngine.Object.Instantiate<GameObject>(this.rSkillAnimations.fireStrike_exploding);
			} 
			else if(targetSkillType == 9) // anim for frost strike logic
			{
				fireStrikeAnimation2 = UnityEngine.Object.Instantiate<GameObject>(this.rSkillAnimations.frostFrenzy_exploding);
			}
			else // animation for heroic
			{
				fireStrikeAnimation2 = UnityEngine.Object.Instantiate<GameObject>(this.rSkillAnimations.heroicStrike_exploding);
			}

			fireStrikeAnimation2.transform.parent = opponentCard.card;
			fireStrikeAnimation2.transform.localPosition = new Vector3 (0f, 0f, 0f);
			fireStrikeAnimation2.transform.localScale = new Vector3 (1f, 1f, 0f); 

	}
		
	/// <summary>
	/// Fades the given sprite to zero alpha over 0.25 s. RunDefendShield uses it for the defend
	/// shield.
	/// </summary>
	public void FadeDefendAnim(UISprite defendAnim)
		{
			float animationTime = 0.25f;
			Sequence progressImgSequenceSuccess = DOTween.Sequence();
			progressImgSequenceSuccess
				.Append(DOTween.ToAlpha(() => defendAnim.color, x => defendAnim.color = x, 0f, animationTime))
				.Play()
			;
		}

	/// <summary>
	/// Resets the label to its start position, normal scale and full alpha so it can be replayed.
	/// It then pops to 1.2 and back over 0.6 s, and from 1 s drifts to moveTo in Y while fading out
	/// over 1 s, ending at 2 s.
	/// </summary>
	public void ShowCounter(UILabel counterText, Vector2 initialPos, float moveTo){
		counterText.transform.localPosition = initialPos;
		counterText.transform.localScale = Vector2.one;
		counterText.alpha = 1f;
		// show counter
		Sequence counterSequence = DOTween.Sequence();
		counterSequence
			.Insert(0f, counterText.transform.DOScale(new Vector2(1.2f, 1.2f), 0.3f))
			.Insert(0.3f, counterText.transform.DOScale(new Vector2(1f, 1f), 0.3f))
			.Insert(1f, counterText.transform.DOLocalMoveY(moveTo, 1f))
			.Insert(1f, DOTween.ToAlpha(() => counterText.color, x => counterText.color = x, 0f, 1f))
			.Play();
	}

	/// <summary>
	/// Same pop, drift and fade as ShowCounter, but only when cBattleView's current step is a
	/// critical strike. Otherwise the label is left untouched.
	/// </summary>
	public void ShowCriticalStrike(UILabel criticalText , Vector2 initialPos, float moveTo){
		if (Singleton<cBattleView>.Instance.CurrentStep.IsCriticalStrike == false)
		{
			return;
		}
		criticalText.transform.localPosition = initialPos;
		criticalText.transform.localScale = Vector2.one;
		criticalText.alpha = 1f;
		// show counter
		Sequence counterSequence = DOTween.Sequence();
		counterSequence
			.Insert(0f, criticalText.transform.DOScale(new Vector2(1.2f, 1.2f), 0.3f))
			.Insert(0.3f, criticalText.transform.DOScale(new Vector2(1f, 1f), 0.3f))
			.Insert(1f, criticalText.transform.DOLocalMoveY(moveTo, 1f))
			.Insert(1f, DOTween.ToAlpha(() =>criticalText.color, x => criticalText.color = x, 0f, 1f))
			.Play();
	}

	/// <summary>
	/// Plays one side taking a hit. A reaction callback fires at 0.40 s. At 0.43 s the card tilts,
	/// shrinks, shifts and turns red, and these are undone from 0.57 s. The card fades out from
	/// 0.87 s to 1.57 s, and the result stats are shown at 0.43 s.
	/// </summary>
	public void TakeHit(bool isAttacker)
	{
		float waitBeforeRotation = 0.43f;
		float rotateTime = 0.04f;
		float moveAmount = 0.3f; 
		float fadeCardTime = 0.7f;
		float addRedOnShakeTime = 0.1f;

		// The card is resolved once, and every tween and tint below acts on it.
		mAnimatedCard playerCard = isAttacker ? this.AttackerCard : this.DefenderCard;

		Tweener twAlpha = DOTween.ToAlpha(() => playerCard.tex.color, x => playerCard.tex.color = x, 0f, fadeCardTime);
		Tweener addRedOn = DOTween.To(() => playerCard.tex.color, x => playerCard.tex.color = x, Color.red, addRedOnShakeTime);

		int direction = isAttacker ? 5 : -5;
		int directionMove = isAttacker ? -15 : 15;
		// The attacker's reaction comes from cAttackerAnimation.RunHitOnAttacker and the
		// defender's from cBattleAnimationWire.RunHit. Both fire 0.03 s before the tilt.
		TweenCallback cardReactionToHit;
		if (isAttacker)
		{
			cardReactionToHit = new TweenCallback(Singleton<cAttackerAnimation>.Instance.RunHitOnAttacker);
		}
		else
		{
			cardReactionToHit = new TweenCallback(Singleton<cBattleAnimationWire>.Instance.RunHit);
		}
		// card reacts later than damage to show
		Sequence seq = DOTween.Sequence();
		// The undo starts at 0.43 + 0.04 + 0.1 = 0.57 s, which is also when TakeHitComplete fires.
		// The fade starts at 0.43 + 0.04 + 0.3 + 0.1 = 0.87 s and lasts fadeCardTime, 0.7 s.
		seq
			.InsertCallback(waitBeforeRotation - 0.03f, cardReactionToHit) // sync with reaction
			.Insert(waitBeforeRotation, playerCard.card.DORotate(new Vector3(0f, 0f, direction), addRedOnShakeTime, RotateMode.LocalAxisAdd))
			.Insert(waitBeforeRotation, playerCard.card.DOScale(new Vector3 (0.95f, 0.95f, 0.95f), addRedOnShakeTime))
			.Insert(waitBeforeRotation, playerCard.card.DOLocalMoveX(directionMove, addRedOnShakeTime)).SetRelative(true)
			.Insert(waitBeforeRotation, addRedOn)
			.Insert(waitBeforeRotation + rotateTime + addRedOnShakeTime, playerCard.card.DORotate(new Vector3(0f, 0f, direction * -1f), addRedOnShakeTime, RotateMode.LocalAxisAdd))
			.Insert(waitBeforeRotation + rotateTime + addRedOnShakeTime, playerCard.card.DOScale(new Vector3 (1f, 1f, 1f), addRedOnShakeTime))
			.Insert(waitBeforeRotation + rotateTime + addRedOnShakeTime, playerCard.card.DOLocalMoveX(directionMove * -1f, addRedOnShakeTime)).SetRelative(true)
			.Insert(waitBeforeRotation + rotateTime + moveAmount + addRedOnShakeTime, twAlpha)
			.InsertCallback(waitBeforeRotation + rotateTime + addRedOnShakeTime, Singleton<cBattleAnimationWire>.Instance.TakeHitComplete)
			.Play();

		// A separate sequence shows the result stats at the same 0.43 s as the tilt.
		Sequence damageSeq = DOTween.Sequence();
		damageSeq.InsertCallback(waitBeforeRotation,
			()=>Singleton<cBattleView>.Instance.ShowResultStats(0f))
			.Play();
	}
		
	/// <summary>
	/// Plays a successful defend. The shield appears at 0.40 s. At 0.43 s the card tilts 5 degrees,
	/// shrinks to 0.95 and shifts 15 units relative to its position, and each is undone at 0.57 s.
	/// AttackBack is called for the same side at 0.67 s.
	/// </summary>
	public void Defend(bool isAttacker)
	{
		mAnimatedCard playerCard = isAttacker ? this.AttackerCard : this.DefenderCard;

		float waitBeforeRotation = 0.43f;
		float rotateTime = 0.04f;
		float moveTime = 0.1f;

		int direction = isAttacker ? 5 : -5;
		int directionMove = isAttacker ? -15 : 15;
		
		Sequence seq = DOTween.Sequence();
		seq
			.InsertCallback(waitBeforeRotation - 0.03f, () => RunDefendShield(isAttacker))
			.Insert(waitBeforeRotation, playerCard.card.DORotate(new Vector3(0f, 0f, direction), moveTime, RotateMode.LocalAxisAdd))
			.Insert(waitBeforeRotation, playerCard.card.DOScale(new Vector3 (0.95f, 0.95f, 0.95f), moveTime))
			.Insert(waitBeforeRotation, playerCard.card.DOLocalMoveX(directionMove, moveTime).SetRelative(true))
			.Insert(waitBeforeRotation + rotateTime + moveTime, playerCard.card.DORotate(new Vector3(0f, 0f, direction * -1f), moveTime, RotateMode.LocalAxisAdd))
			.Insert(waitBeforeRotation + rotateTime + moveTime, playerCard.card.DOScale(new Vector3 (1f, 1f, 1f), moveTime))
			.Insert(waitBeforeRotation + rotateTime + moveTime, playerCard.card.DOLocalMoveX(directionMove * -1f, moveTime).SetRelative(true))
			.InsertCallback(waitBeforeRotation + rotateTime + moveTime + moveTime, () => Singleton<cBattleAnimationWire>.Instance.AttackBack(isAttacker))
			.Play();
	}

	/// <summary>
	/// Clones the defend sprite onto the card at 0.7 scale and plays its frame animation at 10
	/// frames per second. When the frames complete it is hidden through cBattleView.hideGameObject,
	/// and meanwhile it fades out from 0.25 s to 0.5 s.
	/// </summary>
	public void RunDefendShield(bool isAttacker)
	{
		Singleton<cAudioUtilities>.Instance.PlaySfxBattleDefend();
		mAnimatedCard playerCard = isAttacker ? this.AttackerCard : this.DefenderCard;

		UISprite defendSprite = UnityEngine.Object.Instantiate<UISprite>(rBattle.defend);
		defendSprite.transform.parent = playerCard.card.transform;
		defendSprite.transform.localPosition = new Vector3(0f, 0f, 0f);
		defendSprite.transform.localScale = new Vector3 (0.7f, 0.7f, 0f);
		NGUITools.SetActive(defendSprite.gameObject, true);
		// An instant alpha of 1, so the clone starts fully visible whatever the template's alpha
		// was.
		Sequence progressImgSequenceSuccess = DOTween.Sequence();
		progressImgSequenceSuccess
			.Append(DOTween.ToAlpha(() => defendSprite.color, x => defendSprite.color = x, 1f, 0f))
			.Play();

		SNSUISpriteAnimation spriteAnim = defendSprite.GetComponent<SNSUISpriteAnimation>();
		spriteAnim.enabled = true;
		spriteAnim.framesPerSecond = 10;
		// The completion delegate receives the clone's GameObject, so the clone is hidden rather
		// than the template.
		spriteAnim.onComplete(new SNSUISpriteAnimation.OnCompleteDelegate(Singleton<cBattleView>.Instance.hideGameObject), defendSprite.gameObject);
		spriteAnim.Play();
						
		Sequence fadedDownSequeAnim = DOTween.Sequence();
		fadedDownSequeAnim
			.InsertCallback(
				0.25f, 
				()=>FadeDefendAnim(defendSprite)
			)
			.Play();
	}

	/// <summary>
	/// Coroutine that counts a label up from 1 to modifier. Each write shows baseStat, the
	/// operator, the colour text, the running count and an optional percent sign. It yields one
	/// frame every numbersPerFrame counts, so the count takes about timeInSeconds at 18 frames per
	/// second. Nothing is written when rBattle is null or when modifier is zero or negative.
	/// </summary>
	public IEnumerator AnimateInteger(UILabel label, float timeInSeconds, int baseStat, string color, int modifier, string theOperator, string percentSign = "")
	{
		float timePerFrame = 1f/18f; // Each animation completes for 1 second with a rated frame of 18 (1/18)
		// The frame budget: timeInSeconds multiplied by 18, rounded up.
		int maxNumberOfFrames = (int)Mathf.Ceil(timeInSeconds / timePerFrame);
		int start = 0;
		int end = modifier;
		int count = end - start;
		// Counts per frame, never below 1. If maxNumberOfFrames is 18 and modifier is 90, this is
		// 5, which gives 18 yields. A modifier smaller than the frame budget gives 1, so the count
		// advances one number per frame and finishes early.
		int numbersPerFrame = Mathf.Max(1, end / maxNumberOfFrames);
		if (rBattle != null)
		{
			for (int i = 1; i <= count; i++)
			{
				// The yield comes before the write, so each new number appears after the pause.
				// When the loop ends, start equals modifier, so the last text shows the full
				// value.
				if (i % numbersPerFrame == 0)
				{
					yield return null;
				}
				label.text = baseStat.ToString() + theOperator + color + (++start) + percentSign;
			}
		}
	}
}
