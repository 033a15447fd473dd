/*
 * Drives a modal reward dialog for hub completion, played as a fixed chain of animated steps:
 * dialog intro, bobbing chest, gem reward, hero card, optional item reward, then close. Open
 * stores the three rewards, spawns the dialog prefab and starts the intro. Each later step is
 * started by a button event that calls back into this singleton. All steps share
 * hubCompletionViewRef, so Open must run before any other method. The chest button is only enabled
 * while the chest is waiting to be tapped, and the close button only appears once the item reward
 * is shown.
 */
using com.ootii.Graphics;
using com.ootii.Messages;
using DG.Tweening;
using System;
using UnityEngine;

public class cHubCompletionView : Singleton<cHubCompletionView>
{
	/// <summary>
	/// Handle to the dialog spawned in Open; every other method reads its widgets, so it is unset
	/// until Open runs.
	/// </summary>
	private rHubCompletionView hubCompletionViewRef;

	/// <summary>
	/// The three rewards are stored in Open and read later by the gem, hero and item steps.
	/// </summary>
	private int rewardedGems;

	private mHero rewardedHero;

	private mIsoObjectExt rewardedItem;

	/// <summary>
	/// Private so outside code cannot construct it with new; callers go through
	/// Singleton&lt;cHubCompletionView&gt;.Instance.
	/// </summary>
	private cHubCompletionView()
	{
	}

	/// <summary>
	/// rewardItem may be null; CheckForReward then skips the item step and closes straight after
	/// the hero card.
	/// </summary>
	public void Open(int rewardGems, mHero rewardHero, mIsoObjectExt rewardItem)
	{
		this.rewardedGems = rewardGems;
		this.rewardedHero = rewardHero;
		this.rewardedItem = rewardItem;
		GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("HubCompletionView")) as GameObject;
		// Parents the dialog under the HUD camera, then resets local position and scale so it sits
		// centred at its authored size.
		gameObject.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localScale = Vector3.one;
		this.hubCompletionViewRef = gameObject.GetComponent<rHubCompletionView>();
		// Turns off the hub map's 2D camera event handling while the dialog is up; Close turns it
		// back on.
		Singleton<cHubMapPanel>.Instance.CheckForHubMapOpenedAndEnable2DCameraEventType(false);
		// The chest stays untappable until the intro finishes; ScaleUpDownChest re-enables it.
		this.hubCompletionViewRef.chestButton.enabled = false;
		NGUITools.SetActive(this.hubCompletionViewRef.closeButton.gameObject, false);
		this.ScaleDialog();
	}

	/// <summary>
	/// Runs the level-up check, restores hub map input, then destroys the dialog instance.
	/// </summary>
	public void Close()
	{
		Singleton<cLevelUp>.Instance.CheckForLevelUp();
		Singleton<cHubMapPanel>.Instance.CheckForHubMapOpenedAndEnable2DCameraEventType(true);
		UnityEngine.Object.Destroy(this.hubCompletionViewRef.gameObject);
	}

	/// <summary>
	/// Intro timeline: scale in over 0.5 s, punch for 0.25 s, then fade glow and background in
	/// together over 0.25 s. The chest loop therefore starts at 1.0 s, and the glow rotation starts
	/// at 2 s through InsertCallback.
	/// </summary>
	private void ScaleDialog()
	{
		// Starts from zero scale and alpha so the tweens below animate from nothing.
		this.hubCompletionViewRef.dialogContainer.transform.localScale = Vector3.zero;
		this.hubCompletionViewRef.background.alpha = 0f;
		this.hubCompletionViewRef.glow.alpha = 0f;
		NGUITools.SetActive(this.hubCompletionViewRef.background.gameObject, true);
		NGUITools.SetActive(this.hubCompletionViewRef.glow.gameObject, true);
		Singleton<cAudioUtilities>.Instance.PlaySfxHubCompletion();
		DOTween.Sequence().Append(this.hubCompletionViewRef.dialogContainer.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.InExpo)).Append(this.hubCompletionViewRef.dialogContainer.transform.DOPunchPosition(new Vector3(15f, 15f, 0f), 0.25f, 50, 1f, false)).Append(DOTween.ToAlpha(() => this.hubCompletionViewRef.glow.color, (Color x) => this.hubCompletionViewRef.glow.color = x, 1f, 0.25f)).Join(DOTween.ToAlpha(() => this.hubCompletionViewRef.background.color, (Color x) => this.hubCompletionViewRef.background.color = x, 1f, 0.25f)).AppendCallback(new TweenCallback(this.ScaleUpDownChest)).InsertCallback(2f, () => this.RotateGlow(this.hubCompletionViewRef.glow)).Play<Sequence>();
	}

	/// <summary>
	/// Spins the given texture one full turn every 25 s, looping without end. The gem, hero and
	/// item steps reuse it for their own glows.
	/// </summary>
	private void RotateGlow(UITexture glow)
	{
		Sequence sequence = DOTween.Sequence();
		// LocalAxisAdd adds -360 degrees to the current rotation each loop, so the turn is always
		// clockwise whatever the starting angle.
		sequence.Append(glow.transform.DORotate(new Vector3(0f, 0f, -360f), 25f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear));
		sequence.SetLoops(-1);
		sequence.Play<Sequence>();
	}

	private void ScaleUpDownChest()
	{
		Sequence sequence = DOTween.Sequence();
		// One cycle grows to 1.02, shrinks to 0.97, returns to 1 (0.5 s each), then pauses 3 s, so
		// the chest pulses every 4.5 s.
		sequence.Append(this.hubCompletionViewRef.chest.transform.DOScale(new Vector3(1.02f, 1.02f, 1.02f), 0.5f).SetEase(Ease.OutSine)).Append(this.hubCompletionViewRef.chest.transform.DOScale(new Vector3(0.97f, 0.97f, 0.97f), 0.5f).SetEase(Ease.OutSine)).Append(this.hubCompletionViewRef.chest.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutSine)).AppendInterval(3f);
		sequence.SetLoops(-1);
		sequence.Play<Sequence>();
		// OpenChest stops this loop by killing tweens with this id.
		sequence.id = "HUB_COMPLETION_CHEST_ANIMATION";
		// Enabled only now, so a tap cannot reach OpenChest during the intro.
		this.hubCompletionViewRef.chestButton.enabled = true;
	}

	/// <summary>
	/// Stops the chest bob, then, in order, starts the chest sprite frames and shows the gem
	/// reward.
	/// </summary>
	public void OpenChest()
	{
		this.KillAnimation("HUB_COMPLETION_CHEST_ANIMATION");
		Sequence sequence = DOTween.Sequence();
		sequence.AppendCallback(new TweenCallback(this.RunChestAnimationFrames)).AppendCallback(new TweenCallback(this.ShowRewardGem)).Play<Sequence>();
	}

	/// <summary>
	/// Reuses rewardItemContainer in gem mode: gem and amount visible, while the item image, count
	/// and stat placeholders are hidden. ShowRewardItem flips these same children back for the item
	/// view.
	/// </summary>
	private void ShowRewardGem()
	{
		this.hubCompletionViewRef.rewardItemContainer.transform.localScale = Vector3.zero;
		NGUITools.SetActive(this.hubCompletionViewRef.rewardItemContainer.gameObject, true);
		NGUITools.SetActive(this.hubCompletionViewRef.rewardGem.gameObject, true);
		NGUITools.SetActive(this.hubCompletionViewRef.amountPlaceholder.gameObject, true);
		NGUITools.SetActive(this.hubCompletionViewRef.attackPlaceholder.gameObject, false);
		NGUITools.SetActive(this.hubCompletionViewRef.defensePlaceholder.gameObject, false);
		NGUITools.SetActive(this.hubCompletionViewRef.itemCountLabel.gameObject, false);
		NGUITools.SetActive(this.hubCompletionViewRef.rewardItemImage.gameObject, false);
		this.hubCompletionViewRef.rewardLabel.text = Singleton<cLocale>.Instance.GetString("KEY_GEMS");
		this.hubCompletionViewRef.rewardItemAmountLabel.text = this.rewardedGems.ToString();
		Singleton<cAudioUtilities>.Instance.PlaySfxHubCompletionRewardGem();
		// Same scale-in and punch as the dialog intro; the reward glow starts spinning only once
		// the punch ends.
		DOTween.Sequence().Append(this.hubCompletionViewRef.rewardItemContainer.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.InExpo)).Append(this.hubCompletionViewRef.rewardItemContainer.transform.DOPunchPosition(new Vector3(15f, 15f, 0f), 0.25f, 50, 1f, false)).AppendCallback(() => this.RotateGlow(this.hubCompletionViewRef.rewardGlow)).Play<Sequence>();
		// Disables the chest so it cannot be opened a second time.
		this.hubCompletionViewRef.chestButton.enabled = false;
	}

	/// <summary>
	/// Hides the gem view, fills the hero card, then scales it in from zero.
	/// </summary>
	public void ShowRewardedHero()
	{
		this.ResetRewardItem();
		this.SetColors();
		this.LocalizeAllLabels();
		this.UpdateHeroData();
		Singleton<cAudioUtilities>.Instance.PlaySfxQuestGetHero();
		this.hubCompletionViewRef.rewardHeroContainer.transform.localScale = Vector3.zero;
		NGUITools.SetActive(this.hubCompletionViewRef.rewardHeroContainer.gameObject, true);
		this.AnimateHeroReward();
	}

	private void SetColors()
	{
		// Grade is 1-based, so grade 1 reads GLOW_COLORS[0]; both card parts get the same colour.
		this.hubCompletionViewRef.paperBackgroundContainer.color = kAltarOfHeroes.GLOW_COLORS[this.rewardedHero.Grade - 1];
		this.hubCompletionViewRef.heroCardFrameContainer.color = kAltarOfHeroes.GLOW_COLORS[this.rewardedHero.Grade - 1];
	}

	public void LocalizeAllLabels()
	{
		this.hubCompletionViewRef.evoGradeTextLabel.text = Singleton<cLocale>.Instance.GetString("KEY_EVO_GRADE") + ":";
		this.hubCompletionViewRef.skillTextLabel.text = Singleton<cLocale>.Instance.GetString("KEY_SKILL") + ":";
		Singleton<cLocale>.Instance.SetLabelString("KEY_STORY", this.hubCompletionViewRef.storyTextLabel);
	}

	private void AnimateHeroReward()
	{
		// Scale in 0.5 s, punch 0.25 s, start the hero glow, then slide the card frame to x -185
		// and the paper to x 200 together over 0.25 s. After a 3 s wait the background music is
		// faded through FadeBgmToVolumeIfEnabled.
		DOTween.Sequence().Append(this.hubCompletionViewRef.rewardHeroContainer.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.InExpo)).Append(this.hubCompletionViewRef.rewardHeroContainer.transform.DOPunchPosition(new Vector3(15f, 15f, 0f), 0.25f, 50, 1f, false)).AppendCallback(delegate
		{
			this.RotateGlow(this.hubCompletionViewRef.rewardHeroGlow);
		}).Append(this.hubCompletionViewRef.heroCardFrameContainer.transform.DOLocalMoveX(-185f, 0.25f, false).SetEase(Ease.OutCirc)).Join(this.hubCompletionViewRef.paperBackgroundContainer.transform.DOLocalMoveX(200f, 0.25f, false).SetEase(Ease.OutCirc)).AppendInterval(3f).AppendCallback(delegate
		{
			Singleton<cAudioUtilities>.Instance.FadeBgmToVolumeIfEnabled(0.4f, 0.2f);
		}).Play<Sequence>();
	}

	private void UpdateHeroData()
	{
		this.hubCompletionViewRef.heroNameLabel.text = this.rewardedHero.GetModifiedHeroName();
		this.hubCompletionViewRef.attackLabel.text = this.rewardedHero.Attack.ToString();
		this.hubCompletionViewRef.defenseLabel.text = this.rewardedHero.Defense.ToString();
		// Level 0 leaves the level, XP and progress bar section unset and its placeholder in
		// whatever state the prefab has.
		if (this.rewardedHero.Level != 0)
		{
			int levelExpRange = 0;
			int levelExp = 0;
			// XP is shown relative to the current level. Example: Level 3, cap "3" = 300, cap "2"
			// = 200, Exp 250 gives range 100 and levelExp 50, so the bar fills 0.5 and reads "XP:
			// 50/100".
			if (this.rewardedHero.Level != 1)
			{
				levelExpRange = this.rewardedHero.GetExpCap(this.rewardedHero.Level.ToString()) - this.rewardedHero.GetExpCap((this.rewardedHero.Level - 1).ToString());
				levelExp = this.rewardedHero.Exp - this.rewardedHero.GetExpCap((this.rewardedHero.Level - 1).ToString());
			}
			else
			{
				// At level 1 there is no lower cap, so the range is the level 1 cap itself and Exp
				// is used as is.
				levelExpRange = this.rewardedHero.GetExpCap(this.rewardedHero.Level.ToString());
				levelExp = this.rewardedHero.Exp;
			}
			NGUITools.SetActive(this.hubCompletionViewRef.progressBarPlaceholder.gameObject, true);
			this.hubCompletionViewRef.levelTextLabel.text = Singleton<cLocale>.Instance.GetString("KEY_LVL");
			this.hubCompletionViewRef.levelLabel.text = this.rewardedHero.Level.ToString();
			this.hubCompletionViewRef.progressBar.fillAmount = (float)levelExp / (float)levelExpRange;
			this.hubCompletionViewRef.expLabel.text = string.Concat(new string[]
			{
				"XP: ",
				levelExp.ToString(),
				"/",
				levelExpRange.ToString()
			});
		}
		this.hubCompletionViewRef.rarityTypeLabel.text = this.rewardedHero.GetGradeName();
		this.hubCompletionViewRef.evoGradeLabel.text = this.rewardedHero.GetHeroEvoGradeName();
		this.hubCompletionViewRef.orderLabel.text = this.rewardedHero.GetOrderName();
		this.hubCompletionViewRef.skillLabel.text = this.rewardedHero.GetHeroSkillName();
		this.hubCompletionViewRef.skillDescriptionLabel.text = this.rewardedHero.GetHeroSkillDescription();
		this.hubCompletionViewRef.heroDescriptionLabel.text = this.rewardedHero.GetHeroDescription();
		this.hubCompletionViewRef.manaValueLabel.text = this.rewardedHero.RequiredMana.ToString();
		this.hubCompletionViewRef.requiredManaLabel.text = "Requires " + this.rewardedHero.RequiredMana.ToString() + " mana";
		// Order is 1-based, so it is shifted by one to index ORDER_ICONS.
		this.hubCompletionViewRef.orderIcon.spriteName = kHero.ORDER_ICONS[this.rewardedHero.Order - 1];
		this.hubCompletionViewRef.heroImage.mainTexture = this.rewardedHero.GetImageNameAccToEvolution();
		this.LoadEvolutionStars();
	}

	/// <summary>
	/// Turns on the first Evolution stars in list order; an Evolution of 0 shows none.
	/// </summary>
	private void LoadEvolutionStars()
	{
		for (int i = 0; i < this.rewardedHero.Evolution; i++)
		{
			NGUITools.SetActive(this.hubCompletionViewRef.evolutionStarList[i].gameObject, true);
		}
	}

	/// <summary>
	/// Reached from the hero card: it shows the item reward if one was given, otherwise it closes
	/// the dialog.
	/// </summary>
	public void CheckForReward()
	{
		if (this.rewardedItem != null)
		{
			this.ShowRewardItem();
		}
		else
		{
			Singleton<cHubCompletionView>.Instance.Close();
		}
	}

	/// <summary>
	/// Hides the gem view and its close button before the hero card takes over.
	/// </summary>
	private void ResetRewardItem()
	{
		NGUITools.SetActive(this.hubCompletionViewRef.rewardItemContainer.gameObject, false);
		NGUITools.SetActive(this.hubCompletionViewRef.rewardGemCloseButton.gameObject, false);
	}

	/// <summary>
	/// Swaps the hero card for rewardItemContainer in item mode, fills in the item's name, image,
	/// attack, defence and owned count, and animates it in like the gem. It is the only place the
	/// close button is shown.
	/// </summary>
	public void ShowRewardItem()
	{
		NGUITools.SetActive(this.hubCompletionViewRef.rewardHeroContainer.gameObject, false);
		this.hubCompletionViewRef.rewardItemContainer.transform.localScale = Vector3.zero;
		NGUITools.SetActive(this.hubCompletionViewRef.rewardItemContainer.gameObject, true);
		NGUITools.SetActive(this.hubCompletionViewRef.rewardGem.gameObject, false);
		NGUITools.SetActive(this.hubCompletionViewRef.amountPlaceholder.gameObject, false);
		NGUITools.SetActive(this.hubCompletionViewRef.attackPlaceholder.gameObject, true);
		NGUITools.SetActive(this.hubCompletionViewRef.defensePlaceholder.gameObject, true);
		NGUITools.SetActive(this.hubCompletionViewRef.itemCountLabel.gameObject, true);
		NGUITools.SetActive(this.hubCompletionViewRef.rewardItemImage.gameObject, true);
		// Passes the item's multilingual name together with its plain ItemName to the locale
		// lookup.
		this.hubCompletionViewRef.rewardLabel.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(this.rewardedItem.MultiLingualItemName, this.rewardedItem.ItemName);
		this.hubCompletionViewRef.rewardItemImage.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(this.rewardedItem, this.hubCompletionViewRef.rewardItemImage);
		this.hubCompletionViewRef.rewardItemAttackLabel.text = this.rewardedItem.Attack.ToString();
		this.hubCompletionViewRef.rewardItemDefenseLabel.text = this.rewardedItem.Defense.ToString();
		this.hubCompletionViewRef.itemCountLabel.text = this.rewardedItem.OwnedCount.ToString();
		Singleton<cAudioUtilities>.Instance.PlaySfxHubCompletionRewardItem();
		DOTween.Sequence().Append(this.hubCompletionViewRef.rewardItemContainer.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.InExpo)).Append(this.hubCompletionViewRef.rewardItemContainer.transform.DOPunchPosition(new Vector3(15f, 15f, 0f), 0.25f, 50, 1f, false)).AppendCallback(() => this.RotateGlow(this.hubCompletionViewRef.rewardGlow)).Play<Sequence>();
		NGUITools.SetActive(this.hubCompletionViewRef.closeButton.gameObject, true);
	}

	/// <summary>
	/// Plays the chest sprite animation from frames named with the "ChestFrame_" prefix at 6 frames
	/// per second.
	/// </summary>
	private void RunChestAnimationFrames()
	{
		SNSUISpriteAnimation component = this.hubCompletionViewRef.chest.GetComponent<SNSUISpriteAnimation>();
		component.namePrefix = "ChestFrame_";
		component.framesPerSecond = 6;
		component.Play();
	}

	/// <summary>
	/// Passing false stops matching tweens where they are, without jumping them to their end state.
	/// </summary>
	public void KillAnimation(string tweenID)
	{
		DOTween.Kill(tweenID, false);
	}
}
