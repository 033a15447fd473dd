/*
 * Builds and drives the champion-assignment panel: it loads a panel prefab under the HUD camera,
 * fills three slot cards (leader, left hand, right hand) from the player's heroes, and writes the
 * three bonus labels from game data. Assigning a hero runs in two steps.
 * StartInitialAssignmentAnimation flies a temporary card in, starts a looping glow and then calls
 * the panel controller's AssignChampion. StartPostAssignmentAnimation stops that glow, refills the
 * slot cards and animates the cards settling, with a swap when a displaced hero is involved. The
 * methods share championsPanelRef and slotTypes, so Open (or LoadChampions) must run before either
 * assignment animation and before Close.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class cChampionsPanelView : Singleton<cChampionsPanelView>
{
	/// <summary>
	/// Protected, so outside code cannot create instances with new.
	/// </summary>
	protected cChampionsPanelView()
	{
	}

	/// <summary>
	/// Each call instantiates a new panel copy and overwrites the cached references, so call Close
	/// before opening again. The panel is parented to the HUD camera, then given zero local
	/// position and unit scale, which places it at the camera's origin at its prefab size.
	/// </summary>
	public void Open()
	{
		this.championsPanel = (UnityEngine.Object.Instantiate(Resources.Load("ChampionsPanel")) as GameObject);
		this.championsPanel.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		this.championsPanel.transform.localPosition = Vector3.zero;
		this.championsPanel.transform.localScale = Vector3.one;
		this.championsPanelRef = this.championsPanel.GetComponent<rChampionsPanel>();
		this.championsPanelRef.guidanceLabel.text = Singleton<cLocale>.Instance.GetString("KEY_ASSIGNMENT_TIP");
		this.LoadChampions();
		this.LoadChampionsBonuses();
	}

	/// <summary>
	/// Each of the three bonus dictionaries goes to its own label; the order of the three calls
	/// does not matter.
	/// </summary>
	private void LoadChampionsBonuses()
	{
		this.ShowChampionBonus(Singleton<cData>.Instance.GameData.LeftHandBonusStatsDictionary, this.championsPanelRef.leftHandStatsBonusLabel);
		this.ShowChampionBonus(Singleton<cData>.Instance.GameData.LeaderBonusStatsDictionary, this.championsPanelRef.leaderStatsBonusLabel);
		this.ShowChampionBonus(Singleton<cData>.Instance.GameData.RightHandBonusStatsDictionary, this.championsPanelRef.rightHandStatsBonusLabel);
	}

	/// <summary>
	/// bonusIndex counts every entry in enumeration order, zeros included, so an entry's position
	/// picks its text: 0 is attack, 1 is defense, anything later is mana. Each non-zero entry
	/// overwrites the label, so the last non-zero one wins. Example: entries 10, 0, 5 give "+10%
	/// ATK" at index 0, skip index 1, then replace it with "5 less mana". An empty or all-zero
	/// dictionary leaves the label's existing text untouched.
	/// </summary>
	private void ShowChampionBonus(Dictionary<string, object> bonusDictionary, UILabel bonusLabel)
	{
		int bonusIndex = 0;
		foreach (KeyValuePair<string, object> keyValuePair in bonusDictionary)
		{
			int bonusValue = Convert.ToInt32(keyValuePair.Value);
			if (bonusValue != 0)
			{
				if (bonusIndex == 0)
				{
					bonusLabel.text = "+" + bonusValue.ToString() + "% " + Singleton<cLocale>.Instance.GetString("KEY_ATK");
				}
				else if (bonusIndex == 1)
				{
					bonusLabel.text = "+" + bonusValue.ToString() + "% " + Singleton<cLocale>.Instance.GetString("KEY_DEF");
				}
				else
				{
					bonusLabel.text = bonusValue.ToString() + " less mana";
				}
			}
			// Incremented even for zero values so that later entries keep their positional
			// meaning.
			bonusIndex++;
		}
	}

	/// <summary>
	/// slotTypes and champions are parallel to championCardList: card 0 is the leader with type 1,
	/// card 1 the left hand with type 2, card 2 the right hand with type 3. The 1-based types are
	/// what the assignment animations subtract 1 from to find a card. championCardList must hold at
	/// least three cards.
	/// </summary>
	public void LoadChampions()
	{
		this.slotTypes = new int[]
		{
			1,
			2,
			3
		};
		mPlayer playerData = Singleton<cData>.Instance.PlayerData;
		this.champions = new mHero[]
		{
			playerData.Leader,
			playerData.LeftHand,
			playerData.RightHand
		};
		for (int i = 0; i < this.slotTypes.Length; i++)
		{
			rChampionCard championCard = this.championsPanelRef.championCardList[i].GetComponent<rChampionCard>();
			championCard.championType = this.slotTypes[i];
			this.PopulateChampionCard(this.champions[i], championCard);
		}
	}

	/// <summary>
	/// An empty slot (null hero) shows the placeholder image and the assign prompt in place of the
	/// card frame. The card still records the null so later reads see the slot as empty.
	/// </summary>
	public void PopulateChampionCard(mHero champion, rChampionCard championCard)
	{
		championCard.champion = champion;
		if (champion == null)
		{
			NGUITools.SetActive(championCard.cardFrame.gameObject, false);
			NGUITools.SetActive(championCard.defaultChampionImage.gameObject, true);
			NGUITools.SetActive(championCard.defaultChampionImage.gameObject, true);
			championCard.assignLabel.text = Singleton<cLocale>.Instance.GetString("KEY_ASSIGN");
		}
		else
		{
			NGUITools.SetActive(championCard.cardFrame.gameObject, true);
			NGUITools.SetActive(championCard.defaultChampionImage.gameObject, false);
			this.FillChampionCardData(champion, championCard);
		}
	}

	/// <summary>
	/// Builds a new material from card 0's mask shader, using the shine mask as alpha and the shine
	/// image as colour, so the shine shows only where the mask allows. Only the first card is set
	/// up here.
	/// </summary>
	private void ShineChampionCards()
	{
		rChampionCard championCard = this.championsPanelRef.championCardList[0].GetComponent<rChampionCard>();
		Material material = new Material(championCard.maskShader);
		material.SetTexture("_AlphaTex", championCard.shineMask.mainTexture);
		material.SetTexture("_MainTex", championCard.shine.mainTexture);
		championCard.shine.material = material;
	}

	/// <summary>
	/// Never ends on its own, so the caller must stop the coroutine. Every 0.1 s the shine's UV
	/// offset moves 0.003 from 0.45 toward -0.45. That is about 300 ticks, roughly 30 s per sweep.
	/// It then hides the shine, resets it to 0.45 and shows it again so the jump back is not seen.
	/// The rect is written before the decrement, so the shown offset trails updatedPosition by one
	/// step.
	/// </summary>
	public IEnumerator ShineCoroutine(rChampionCard cardRef)
	{
		float updatedPosition = 0.45f;
		for (;;)
		{
			yield return new WaitForSeconds(0.1f);
			if (updatedPosition <= -0.45f)
			{
				NGUITools.SetActive(cardRef.shine.gameObject, false);
				updatedPosition = 0.45f;
				cardRef.shine.uvRect = new Rect(updatedPosition, updatedPosition, 1f, 1f);
				NGUITools.SetActive(cardRef.shine.gameObject, true);
			}
			else
			{
				cardRef.shine.uvRect = new Rect(updatedPosition, updatedPosition, 1f, 1f);
				updatedPosition -= 0.003f;
			}
		}
	}

	/// <summary>
	/// A zero-size rect at -0.55 puts the shine outside the sweep range, so nothing of it shows.
	/// </summary>
	private void ResetShinePosition(rChampionCard cardRef)
	{
		cardRef.shine.uvRect = new Rect(-0.55f, -0.55f, 0f, 0f);
	}

	/// <summary>
	/// Grade and Order are 1-based indexes into the colour and icon tables, so a value of 0 or one
	/// above a table's length throws. With no skill, the order glow is hidden and the skill label
	/// is blanked, so data from a previously shown hero does not linger.
	/// </summary>
	private void FillChampionCardData(mHero champion, rChampionCard championCard)
	{
		championCard.cardFrame.color = kAltarOfHeroes.GLOW_COLORS[champion.Grade - 1];
		championCard.championSlotBackground.color = kAltarOfHeroes.GLOW_COLORS[champion.Grade - 1];
		if (champion.Skill != null)
		{
			NGUITools.SetActive(championCard.skillTypeGlow.gameObject, true);
			championCard.skillTypeGlow.color = kAltarOfHeroes.ORDER_GLOW_COLORS[champion.Order - 1];
			championCard.skillLabel.text = champion.GetHeroSkillName();
		}
		else
		{
			NGUITools.SetActive(championCard.skillTypeGlow.gameObject, false);
			championCard.skillLabel.text = string.Empty;
		}
		championCard.championNameLabel.text = champion.GetModifiedHeroName();
		championCard.championTypeLabel.text = champion.GetChampionName();
		championCard.attackLabel.text = champion.Attack.ToString();
		championCard.defenseLabel.text = champion.Defense.ToString();
		championCard.attackLabel.text = champion.Attack.ToString();
		championCard.orderIcon.spriteName = kHero.ORDER_ICONS[champion.Order - 1];
		championCard.championImage.mainTexture = champion.GetImageNameAccToEvolution();
	}

	/// <summary>
	/// Rebuilds all three cards from the current player data. This is how the view catches up after
	/// the slots change.
	/// </summary>
	public void UpdateChampionSlots()
	{
		this.LoadChampions();
	}

	/// <summary>
	/// championType is the 1-based target slot. The temporary card takes the hero's frame colour
	/// and image and starts at initialPosition in world space. The target slot is emptied visually
	/// until the post-assignment animation fills it. Without a slot change the card flies to local
	/// zero at full scale.
	/// </summary>
	public void StartInitialAssignmentAnimation(mHero selectedHero, Vector3 initialPosition, int championType)
	{
		rChampionCard championCard = this.championsPanelRef.championCardList[championType - 1].GetComponent<rChampionCard>();
		this.championsPanelRef.temporaryAssignmentCard.cardFrame.color = kAltarOfHeroes.GLOW_COLORS[selectedHero.Grade - 1];
		this.championsPanelRef.temporaryAssignmentCard.championImage.mainTexture = selectedHero.GetImageNameAccToEvolution();
		this.championsPanelRef.temporaryAssignmentCard.transform.position = initialPosition;
		NGUITools.SetActive(championCard.cardFrame.gameObject, false);
		NGUITools.SetActive(championCard.defaultChampionImage.gameObject, true);
		Vector3 localPosition = Vector3.zero;
		Vector3 targetScale = Vector3.one;
		// A hero moving from another slot lands at a mid-swap point instead. The outer table is
		// keyed by the sum of the two slot types, which is unique for any pair of different slots
		// (1+2=3, 1+3=4, 2+3=5). The inner table is keyed by the slot the hero is leaving.
		// Example: leader moving to right hand gives key 4, then entry 1.
		if (selectedHero.IsChampion && selectedHero.ChampionType != championType)
		{
			Dictionary<int, Vector3> animationPositions = GenericHelper.GetValue<int, Dictionary<int, Vector3>>(kAltarOfHeroes.ASSIGNMENT_ANIMATION_POSITIONS, selectedHero.ChampionType + championType);
			localPosition = GenericHelper.GetValue<int, Vector3>(animationPositions, selectedHero.ChampionType);
			targetScale = kAltarOfHeroes.CHAMPIONS_SCALE_VALUE_DURING_ASSIGNMENT;
		}
		// Over 0.4 s the card scales, moves and the dimming background fades to opaque, all
		// together. Only after that does the glow loop start and AssignChampion run, so the
		// assignment happens once the card has arrived.
		DOTween.Sequence().Append(this.championsPanelRef.temporaryAssignmentCard.cardFrame.transform.DOScale(targetScale, 0.4f).SetEase(Ease.OutCirc)).Join(this.championsPanelRef.temporaryAssignmentCard.transform.DOLocalMove(localPosition, 0.4f, false).SetEase(Ease.OutCirc)).Join(DOTween.ToAlpha(() => this.championsPanelRef.disablingBackground.color, delegate(Color x)
		{
			this.championsPanelRef.disablingBackground.color = x;
		}, 1f, 0.4f)).AppendCallback(new TweenCallback(this.CirculateGlow)).AppendCallback(new TweenCallback(Singleton<cChampionsPanel>.Instance.AssignChampion)).Play();
	}

	/// <summary>
	/// Over 1 s the four particles move linearly to their end points, fade out in 0.2 s, jump back
	/// to their start points while invisible, then fade in over 0.2 s. Each loop takes about 1.4 s
	/// and repeats forever. The tween ID lets StartPostAssignmentAnimation stop it. At least four
	/// particles and four end positions are required.
	/// </summary>
	private void CirculateGlow()
	{
		DOTween.Sequence().Append(this.championsPanelRef.temporaryAssignmentCard.glowParticles[0].transform.DOLocalMove(kAltarOfHeroes.GLOW_ENDING_POSITIONS[0], 1f, false).SetEase(Ease.Linear)).Join(this.championsPanelRef.temporaryAssignmentCard.glowParticles[1].transform.DOLocalMove(kAltarOfHeroes.GLOW_ENDING_POSITIONS[1], 1f, false).SetEase(Ease.Linear)).Join(this.championsPanelRef.temporaryAssignmentCard.glowParticles[2].transform.DOLocalMove(kAltarOfHeroes.GLOW_ENDING_POSITIONS[2], 1f, false).SetEase(Ease.Linear)).Join(this.championsPanelRef.temporaryAssignmentCard.glowParticles[3].transform.DOLocalMove(kAltarOfHeroes.GLOW_ENDING_POSITIONS[3], 1f, false).SetEase(Ease.Linear)).Append(DOTween.ToAlpha(() => this.championsPanelRef.temporaryAssignmentCard.glowParticles[0].color, delegate(Color x)
		{
			this.championsPanelRef.temporaryAssignmentCard.glowParticles[0].color = x;
		}, 0f, 0.2f)).Join(DOTween.ToAlpha(() => this.championsPanelRef.temporaryAssignmentCard.glowParticles[1].color, delegate(Color x)
		{
			this.championsPanelRef.temporaryAssignmentCard.glowParticles[1].color = x;
		}, 0f, 0.2f)).Join(DOTween.ToAlpha(() => this.championsPanelRef.temporaryAssignmentCard.glowParticles[2].color, delegate(Color x)
		{
			this.championsPanelRef.temporaryAssignmentCard.glowParticles[2].color = x;
		}, 0f, 0.2f)).Join(DOTween.ToAlpha(() => this.championsPanelRef.temporaryAssignmentCard.glowParticles[3].color, delegate(Color x)
		{
			this.championsPanelRef.temporaryAssignmentCard.glowParticles[3].color = x;
		}, 0f, 0.2f)).AppendCallback(new TweenCallback(this.ResetGlowParticlesPosition)).Append(DOTween.ToAlpha(() => this.championsPanelRef.temporaryAssignmentCard.glowParticles[0].color, delegate(Color x)
		{
			this.championsPanelRef.temporaryAssignmentCard.glowParticles[0].color = x;
		}, 1f, 0.2f)).Join(DOTween.ToAlpha(() => this.championsPanelRef.temporaryAssignmentCard.glowParticles[1].color, delegate(Color x)
		{
			this.championsPanelRef.temporaryAssignmentCard.glowParticles[1].color = x;
		}, 1f, 0.2f)).Join(DOTween.ToAlpha(() => this.championsPanelRef.temporaryAssignmentCard.glowParticles[2].color, delegate(Color x)
		{
			this.championsPanelRef.temporaryAssignmentCard.glowParticles[2].color = x;
		}, 1f, 0.2f)).Join(DOTween.ToAlpha(() => this.championsPanelRef.temporaryAssignmentCard.glowParticles[3].color, delegate(Color x)
		{
			this.championsPanelRef.temporaryAssignmentCard.glowParticles[3].color = x;
		}, 1f, 0.2f)).SetLoops(-1).SetId("HERO_ASSIGNMENT_GLOW_ANIMATION").Play();
	}

	/// <summary>
	/// Used mid-loop while the particles are transparent, and again after assignment so the next
	/// glow starts from the beginning.
	/// </summary>
	private void ResetGlowParticlesPosition()
	{
		this.championsPanelRef.temporaryAssignmentCard.glowParticles[0].transform.localPosition = kAltarOfHeroes.GLOW_STARTING_POSITIONS[0];
		this.championsPanelRef.temporaryAssignmentCard.glowParticles[1].transform.localPosition = kAltarOfHeroes.GLOW_STARTING_POSITIONS[1];
		this.championsPanelRef.temporaryAssignmentCard.glowParticles[2].transform.localPosition = kAltarOfHeroes.GLOW_STARTING_POSITIONS[2];
		this.championsPanelRef.temporaryAssignmentCard.glowParticles[3].transform.localPosition = kAltarOfHeroes.GLOW_STARTING_POSITIONS[3];
	}

	/// <summary>
	/// The glow loop is killed first so it stops moving the particles that the reset at the end
	/// repositions. The real slot card is filled at once but with frame alpha 0, so it can fade in
	/// under the temporary card. championType and previousChampionType are 1-based slot numbers.
	/// </summary>
	public void StartPostAssignmentAnimation(mHero assignedChampion, int championType, mHero previouslyAssignedHero, int previousChampionType)
	{
		this.KillAnimation("HERO_ASSIGNMENT_GLOW_ANIMATION");
		rChampionCard championCard = this.championsPanelRef.championCardList[championType - 1].GetComponent<rChampionCard>();
		Vector3 localPosition = championCard.transform.localPosition;
		Vector3 localScale = kAltarOfHeroes.CHAMPIONS_SCALE_VALUE[championType - 1];
		championCard.championType = this.slotTypes[championType - 1];
		championCard.champion = assignedChampion;
		this.FillChampionCardData(assignedChampion, championCard);
		championCard.cardFrame.alpha = 0f;
		NGUITools.SetActive(championCard.cardFrame.gameObject, true);
		// Swap case: a second temporary card stands for previouslyAssignedHero. It starts at the
		// target slot's position and rest scale. The slot at previousChampionType is refilled with
		// that hero at alpha 0, the same way as the target card.
		if (previouslyAssignedHero != null)
		{
			rChampionCard secondChampionCard = this.championsPanelRef.championCardList[previousChampionType - 1].GetComponent<rChampionCard>();
			Vector3 secondCardPosition = secondChampionCard.transform.localPosition;
			Vector3 secondCardScale = kAltarOfHeroes.CHAMPIONS_SCALE_VALUE[previousChampionType - 1];
			Vector3 assignmentScale = kAltarOfHeroes.CHAMPIONS_SCALE_VALUE_DURING_ASSIGNMENT;
			Dictionary<int, Vector3> animationPositions = GenericHelper.GetValue<int, Dictionary<int, Vector3>>(kAltarOfHeroes.ASSIGNMENT_ANIMATION_POSITIONS, championType + previousChampionType);
			Vector3 previousSlotPosition = GenericHelper.GetValue<int, Vector3>(animationPositions, previousChampionType);
			Vector3 currentSlotPosition = GenericHelper.GetValue<int, Vector3>(animationPositions, championType);
			this.championsPanelRef.secondTemporaryAssignmentCard.cardFrame.color = kAltarOfHeroes.GLOW_COLORS[previouslyAssignedHero.Grade - 1];
			this.championsPanelRef.secondTemporaryAssignmentCard.championImage.mainTexture = previouslyAssignedHero.GetImageNameAccToEvolution();
			this.championsPanelRef.secondTemporaryAssignmentCard.transform.localPosition = localPosition;
			this.championsPanelRef.secondTemporaryAssignmentCard.cardFrame.transform.localScale = localScale;
			NGUITools.SetActive(secondChampionCard.defaultChampionImage.gameObject, true);
			secondChampionCard.championType = this.slotTypes[previousChampionType - 1];
			secondChampionCard.champion = previouslyAssignedHero;
			this.FillChampionCardData(previouslyAssignedHero, secondChampionCard);
			secondChampionCard.cardFrame.alpha = 0f;
			NGUITools.SetActive(secondChampionCard.cardFrame.gameObject, true);
			DOTween.Sequence().AppendCallback(new TweenCallback(Singleton<cHeroSelectorScreen>.Instance.FadeOutHeroSelectorScreen)).AppendInterval(0.5f).AppendCallback(new TweenCallback(Singleton<cHeroSelectorScreen>.Instance.ClearLocalObjects)).Join(DOTween.ToAlpha(() => this.championsPanelRef.temporaryAssignmentCard.glow.color, delegate(Color x)
			{
				this.championsPanelRef.temporaryAssignmentCard.glow.color = x;
			}, 0f, 0.25f)).Join(this.championsPanelRef.secondTemporaryAssignmentCard.cardFrame.transform.DOScale(assignmentScale, 0.4f)).Join(this.championsPanelRef.secondTemporaryAssignmentCard.transform.DOLocalMove(currentSlotPosition, 0.4f, false)).AppendCallback(new TweenCallback(Singleton<cAudioUtilities>.Instance.PlaySfxCardSwoosh)).Append(this.championsPanelRef.temporaryAssignmentCard.transform.DOLocalMove(currentSlotPosition, 0.3f, false).SetEase(Ease.OutQuart)).Join(this.championsPanelRef.secondTemporaryAssignmentCard.transform.DOLocalMove(previousSlotPosition, 0.3f, false).SetEase(Ease.OutQuart)).AppendInterval(0.2f).AppendCallback(new TweenCallback(Singleton<cAudioUtilities>.Instance.PlaySfxChampionSelection)).Append(this.championsPanelRef.temporaryAssignmentCard.cardFrame.transform.DOScale(localScale, 0.5f).SetEase(Ease.InOutBack)).Join(this.championsPanelRef.temporaryAssignmentCard.transform.DOLocalMove(localPosition, 0.5f, false).SetEase(Ease.InOutBack)).Join(this.championsPanelRef.secondTemporaryAssignmentCard.cardFrame.transform.DOScale(secondCardScale, 0.5f).SetEase(Ease.InOutBack)).Join(this.championsPanelRef.secondTemporaryAssignmentCard.transform.DOLocalMove(secondCardPosition, 0.5f, false).SetEase(Ease.InOutBack)).Append(DOTween.ToAlpha(() => this.championsPanelRef.disablingBackground.color, delegate(Color x)
			{
				this.championsPanelRef.disablingBackground.color = x;
			}, 0f, 0.5f)).Join(DOTween.ToAlpha(() => championCard.defaultChampionImage.color, delegate(Color x)
			{
				championCard.defaultChampionImage.color = x;
			}, 0f, 0.5f)).Join(DOTween.ToAlpha(() => championCard.cardFrame.color, delegate(Color x)
			{
				championCard.cardFrame.color = x;
			}, 1f, 0.5f)).Join(DOTween.ToAlpha(() => this.championsPanelRef.temporaryAssignmentCard.cardFrame.color, delegate(Color x)
			{
				this.championsPanelRef.temporaryAssignmentCard.cardFrame.color = x;
			}, 0f, 0.5f)).Join(DOTween.ToAlpha(() => secondChampionCard.defaultChampionImage.color, delegate(Color x)
			{
				secondChampionCard.defaultChampionImage.color = x;
			}, 0f, 0.5f)).Join(DOTween.ToAlpha(() => secondChampionCard.cardFrame.color, delegate(Color x)
			{
				secondChampionCard.cardFrame.color = x;
			}, 1f, 0.5f)).Join(DOTween.ToAlpha(() => this.championsPanelRef.secondTemporaryAssignmentCard.cardFrame.color, delegate(Color x)
			{
				this.championsPanelRef.secondTemporaryAssignmentCard.cardFrame.color = x;
			}, 0f, 0.5f)).AppendCallback(delegate()
			{
				this.ResetTemporaryCardPosition(championCard, secondChampionCard);
			}).Play();
		}
		else
		{
			// No-swap timeline: the selector fades at 0 s and is cleared at 0.5 s while the glow
			// fades. The sound plays at 0.75 s, then over 0.5 s the temporary card settles into
			// the slot. In that time the real frame fades in, the background clears and the
			// placeholder fades in 0.25 s.
			DOTween.Sequence().AppendCallback(new TweenCallback(Singleton<cHeroSelectorScreen>.Instance.FadeOutHeroSelectorScreen)).AppendInterval(0.5f).AppendCallback(new TweenCallback(Singleton<cHeroSelectorScreen>.Instance.ClearLocalObjects)).Join(DOTween.ToAlpha(() => this.championsPanelRef.temporaryAssignmentCard.glow.color, delegate(Color x)
			{
				this.championsPanelRef.temporaryAssignmentCard.glow.color = x;
			}, 0f, 0.25f)).AppendCallback(new TweenCallback(Singleton<cAudioUtilities>.Instance.PlaySfxChampionSelection)).Append(this.championsPanelRef.temporaryAssignmentCard.cardFrame.transform.DOScale(localScale, 0.5f).SetEase(Ease.InOutBack)).Join(this.championsPanelRef.temporaryAssignmentCard.transform.DOLocalMove(localPosition, 0.5f, false).SetEase(Ease.InOutBack)).Join(DOTween.ToAlpha(() => this.championsPanelRef.disablingBackground.color, delegate(Color x)
			{
				this.championsPanelRef.disablingBackground.color = x;
			}, 0f, 0.5f)).Join(DOTween.ToAlpha(() => championCard.defaultChampionImage.color, delegate(Color x)
			{
				championCard.defaultChampionImage.color = x;
			}, 0f, 0.25f)).Join(DOTween.ToAlpha(() => championCard.cardFrame.color, delegate(Color x)
			{
				championCard.cardFrame.color = x;
			}, 1f, 0.5f)).Join(DOTween.ToAlpha(() => this.championsPanelRef.temporaryAssignmentCard.cardFrame.color, delegate(Color x)
			{
				this.championsPanelRef.temporaryAssignmentCard.cardFrame.color = x;
			}, 0f, 0.5f)).AppendCallback(delegate()
			{
				this.ResetTemporaryCardPosition(championCard, null);
			}).Play();
		}
	}

	/// <summary>
	/// Undoes what the animation left behind. The placeholders are hidden and set back to full
	/// alpha, so the next time they are shown they are not invisible. The glow is made opaque
	/// again, and the temporary cards and particles go back to their start positions for the next
	/// assignment.
	/// </summary>
	private void ResetTemporaryCardPosition(rChampionCard championCard, rChampionCard previousChampionCard = null)
	{
		NGUITools.SetActive(championCard.defaultChampionImage.gameObject, false);
		championCard.defaultChampionImage.alpha = 1f;
		this.championsPanelRef.temporaryAssignmentCard.glow.alpha = 1f;
		this.championsPanelRef.temporaryAssignmentCard.transform.localPosition = Vector3.zero;
		this.ResetGlowParticlesPosition();
		if (previousChampionCard != null)
		{
			NGUITools.SetActive(previousChampionCard.defaultChampionImage.gameObject, false);
			previousChampionCard.defaultChampionImage.alpha = 1f;
			this.championsPanelRef.secondTemporaryAssignmentCard.transform.localPosition = Vector3.zero;
		}
	}

	/// <summary>
	/// Destroys the panel through the cached component's GameObject. Clearing both references makes
	/// a second Close a no-op, and Open must run again before the panel is used.
	/// </summary>
	public void Close()
	{
		if (this.championsPanelRef != null)
		{
			this.championsPanel = null;
			UnityEngine.Object.Destroy(this.championsPanelRef.gameObject);
			this.championsPanelRef = null;
		}
	}

	/// <summary>
	/// Passing false stops matching tweens where they are, without jumping them to their end
	/// values.
	/// </summary>
	public void KillAnimation(string tweenID)
	{
		DOTween.Kill(tweenID, false);
	}

	/// <summary>
	/// Null before Open and after Close.
	/// </summary>
	public rChampionsPanel ChampionsPanelRef
	{
		get
		{
			return this.championsPanelRef;
		}
	}

	/// <summary>
	/// Set by Open and cleared by Close. Nearly every method reads it without a null check.
	/// </summary>
	private rChampionsPanel championsPanelRef;

	private GameObject championsPanel;

	/// <summary>
	/// The 1-based slot type of each card index, filled by LoadChampions.
	/// StartPostAssignmentAnimation reads it, so the panel must have been loaded first.
	/// </summary>
	private int[] slotTypes;

	/// <summary>
	/// Heroes in card order: leader, left hand, right hand. Any of them may be null for an empty
	/// slot.
	/// </summary>
	private mHero[] champions;
}
