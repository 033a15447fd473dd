/*
 * Builds and animates the hub screen for cHubHUD. Open loads the HubHUD prefab under the HUD
 * camera and plays a cloud intro that loads and zooms the map, then pushes the screen onto the
 * view stack with cHubHUD.Back as its back action. The lower HUD slides up with the selected quest
 * and slides down on deselection, or on its own for locked quests. It also flips between the
 * normal quest strip and a post-quest reward strip. State lives in hubHUDRef and the cached strip
 * references, which Close sets to null, so methods that touch hubHUDRef expect Open to have run
 * first.
 */
using UnityEngine;
using DG.Tweening;

public class cHubHUDView : Singleton<cHubHUDView>
{
	public rHubHUD hubHUDRef;
	/// <summary>
	/// The lower background, normal or locked, that the slide tweens move. UpdateQuestCellWithQuest
	/// chooses it, and it is cleared after sliding down, so SlideDownLowerHud does nothing when no
	/// background is up.
	/// </summary>
	UISprite animateableLowerHUDBackground;
	/// <summary>
	/// The completed or attempted strip that FlipQuestStrip is currently showing.
	/// </summary>
	UISprite questStripToBeReplaced;
	/// <summary>
	/// Stops a second slide-down from moving the background twice. It is reset whenever the strip
	/// is shown or flipped.
	/// </summary>
	bool isLowerHUDAlreadySlidedDown = false;
	GameObject hubHUD;

	protected cHubHUDView ()
	{
	}

	public void Open()
	{
		// Parenting to the HUD camera and resetting position and scale puts the prefab at the
		// camera's origin at its authored size.
		hubHUD = GameObject.Instantiate(Resources.Load("HubHUD")) as GameObject;
		hubHUD.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		hubHUD.transform.localPosition = Vector3.zero;
		hubHUD.transform.localScale = Vector3.one;

		hubHUDRef = hubHUD.GetComponent<rHubHUD>();
		isLowerHUDAlreadySlidedDown = false;
		UpdateHUDResources();

		if(Singleton<cTutorialNew>.Instance.IsTutorialMode())
		{
			Singleton<cTutorialNew>.Instance.LoadQuestAndHideButtons(hubHUDRef);
		}

		hubHUDRef.hubName.text = Singleton<cHubMapPanel>.Instance.GetHubName();
		UIRoot root = ((Component)UICamera.mainCamera.transform.parent).GetComponent<UIRoot>();
		// Converts screen pixels to NGUI virtual units so the top bar spans the screen. For
		// example, a 1920x1080 screen with activeHeight 720 gives 1920 × 720/1080 = 1280.
		hubHUDRef.topHUD.width = (int)(Screen.width * ((float)root.activeHeight/(float)Screen.height)); 
		// Timeline: the clouds fade in over 0.7 s, and the map loads under them at 0.5 s. After a
		// 0.2 s pause, they part from 0.9 to 1.9 s while the map zooms at 1.5 s. The view is
		// pushed at 1.9 s, and after 0.5 s the top bar slides down by its own height, from 2.4 to
		// 2.9 s.
		var sequence = DOTween.Sequence();
		sequence
			.Append(
				DOTween.ToAlpha(() => hubHUDRef.leftCloudContainer.color, x => hubHUDRef.leftCloudContainer.color = x, 1f, 0.7f)
				.SetEase(Ease.InQuad)
			)
			.Join(
				DOTween.ToAlpha(() => hubHUDRef.rightCloudContainer.color, x => hubHUDRef.rightCloudContainer.color = x, 1f, 0.7f)
				.SetEase(Ease.InQuad)
			)
			.InsertCallback(0.5f, Singleton<cHubMapPanel>.Instance.LoadHubMap)
			.AppendInterval(0.2f)
			.Append(hubHUDRef.leftCloudContainer.transform.DOLocalMoveX(-1180, 1f))
			.Join(hubHUDRef.rightCloudContainer.transform.DOLocalMoveX(928, 1f))
			.InsertCallback(1.5f, Singleton<cHubMapPanel>.Instance.ZoomMapAndEnableTiles)
			.AppendCallback(PopContinentAndPushHub)
			.AppendInterval(0.5f)
			.Append(hubHUDRef.topHUD.transform.DOLocalMoveY(-hubHUDRef.topHUD.height, 0.5f).SetRelative())
			.Play();
	}

	public void PopContinentAndPushHub()
	{
		// The continent view is closed only when the flag is clear. Outside the tutorial the flag
		// is then set, and cHubHUD.Back clears it again.
		if(Singleton<cPlayerPrefs>.Instance.IsHubMapOpenedPreviously == false)
		{
			Singleton<cContinent>.Instance.CloseContinentView();
		}
		Singleton<cViewStack>.Instance.PushView(hubHUD, Singleton<cHubHUD>.Instance.Back, ViewScreen.FullScreen);
		if(Singleton<cTutorialNew>.Instance.IsTutorialMode() == false)
		{
			Singleton<cPlayerPrefs>.Instance.IsHubMapOpenedPreviously = true;
		}
	}

	public void Close()
	{
		// Returns early on a second close or on a close before Open.
		if(hubHUDRef == null)
		{
			return;
		}
		// Pops the view while hubHUD still refers to it, then destroys the prefab and drops the
		// cached widgets so nothing keeps the destroyed objects.
		Singleton<cViewStack>.Instance.PopView(hubHUD);
		hubHUD = null;
		GameObject.Destroy(hubHUDRef.gameObject);
		hubHUDRef = null;
		animateableLowerHUDBackground = null;
		questStripToBeReplaced = null;
		GenericHelper.FreeMemory(0f);
	}

	public void UpdateHUDResources()
	{
		hubHUDRef.playerGold.text = Singleton<cData>.Instance.PlayerData.Gold.ToString();
		hubHUDRef.playerGems.text = Singleton<cData>.Instance.PlayerData.Gems.ToString();
		hubHUDRef.playerLevel.text = Singleton<cData>.Instance.PlayerData.Level.ToString();
		// The bar shows progress within the current level. For example, ExpCurrentLevel 100,
		// ExpToNextLevel 200 and Experience 150 give 50/100 = 0.5.
		float divisorExp = Singleton<cData>.Instance.GameData.ExpToNextLevel - Singleton<cData>.Instance.GameData.ExpCurrentLevel;
		float normalisedExp = Singleton<cData>.Instance.PlayerData.Experience - Singleton<cData>.Instance.GameData.ExpCurrentLevel;
		hubHUDRef.levelProgressBar.fillAmount = normalisedExp/divisorExp;
		hubHUDRef.playerEnergy.text = Singleton<cData>.Instance.PlayerData.Energy.ToString() + "/" + Singleton<cData>.Instance.PlayerData.EnergyCap.ToString();
		// The fill is Energy over EnergyCap, for example 30/60 = 0.5. The float casts prevent
		// integer division.
		hubHUDRef.energyProgressBar.fillAmount = (float)Singleton<cData>.Instance.PlayerData.Energy/(float)Singleton<cData>.Instance.PlayerData.EnergyCap;
		ShowAutoDrinkBottle();
	}

	public void UpdateAndSlideUpTheLowerHUD(mQuest currentQuest)
	{
		isLowerHUDAlreadySlidedDown = false;
		UpdateQuestCellWithQuest(currentQuest);
		Singleton<cHubHUD>.Instance.IsLowerHUDAnimationInProgress = true;
		
		// Slides the chosen background up by its own height. The id set below lets
		// cHubHUD.ShowLowerHud kill this sequence.
		var sequence = DOTween.Sequence();
		sequence
			.Append(
				animateableLowerHUDBackground.transform.DOLocalMoveY(animateableLowerHUDBackground.height, 0.3f)
				.SetRelative()
				);
		// A locked quest is only previewed: after 2 s the strip slides back down on its own.
		if(currentQuest.UnlockLevel > Singleton<cData>.Instance.PlayerData.Level)
		{
			sequence
				.AppendCallback(LowerHUDAnimationEnded)
				.AppendInterval(2f)
				.AppendCallback(SlideDownLowerHud);
		}
		else
		{
			sequence.AppendCallback(LowerHUDAnimationEnded);
		}
		
		sequence.id = "LOWER_HUD_ANIMATION";
		sequence.Play();
	}

	/// <summary>
	/// Clears the busy flag and, in the tutorial, tells the tutorial that the quest strip is ready.
	/// </summary>
	public void LowerHUDAnimationEnded()
	{
		Singleton<cHubHUD>.Instance.IsLowerHUDAnimationInProgress = false;
		if(Singleton<cTutorialNew>.Instance.IsTutorialMode())
		{
			Singleton<cTutorialNew>.Instance.QuestLoaded(hubHUDRef);
		}		
	}

	public void HideTutorialBlocker()
	{
		if(Singleton<cTutorialNew>.Instance.IsTutorialMode())
		{
			NGUITools.SetActive(hubHUDRef.tutorialBlocker.gameObject, false);
		}
	}

	public void SlideDownLowerHud()
	{
		// Runs only while a background is up and not already sliding down. The background
		// reference is cleared at the end, so a new slide-up must pick one again.
		if(animateableLowerHUDBackground!=null && isLowerHUDAlreadySlidedDown == false)
		{
			Singleton<cHubHUD>.Instance.IsLowerHUDAnimationInProgress = true;
			isLowerHUDAlreadySlidedDown = true;
			var sequence = DOTween.Sequence();
			sequence
				.Append(
					animateableLowerHUDBackground.transform.DOLocalMoveY(-animateableLowerHUDBackground.height, 0.3f)
					.SetRelative()
				)
				.AppendCallback(ClearAnimateableLowerHUDBackground)
				.AppendCallback(LowerHUDAnimationEnded);
			sequence.Play();
		}
	}

	void ClearAnimateableLowerHUDBackground()
	{
		animateableLowerHUDBackground = null;
		NGUITools.SetActive(hubHUDRef.questCompletedOnceIndicator.gameObject, false);
	}

	void UpdateQuestCellWithQuest (mQuest currentQuest)
	{
		// A quest is usable when UnlockLevel is at most the player level, and then the normal
		// background is shown and filled. Otherwise, the locked background shows the name and the
		// required level.
		if (currentQuest.UnlockLevel <= Singleton<cData> .Instance.PlayerData.Level) {
			NGUITools.SetActive (hubHUDRef.lowerHUDBackground.gameObject, true);
			NGUITools.SetActive (hubHUDRef.lowerHUDLockedBackground.gameObject, false);
			animateableLowerHUDBackground = hubHUDRef.lowerHUDBackground;
			PopulateNormalQuestStrip (currentQuest);
		} else {
			NGUITools.SetActive (hubHUDRef.lowerHUDBackground.gameObject, false);
			NGUITools.SetActive (hubHUDRef.lowerHUDLockedBackground.gameObject, true);
			animateableLowerHUDBackground = hubHUDRef.lowerHUDLockedBackground;
			hubHUDRef.lockedStateQuestName.text = Singleton<cLocale> .Instance.GetLocalizedDynamicString (currentQuest.MultiLingualItemName, currentQuest.ItemName);
			hubHUDRef.requiredLevelLabel.text = Singleton<cLocale> .Instance.GetString ("KEY_LEVEL") + " " + currentQuest.UnlockLevel.ToString();
		}
	}

	/// <summary>
	/// difference is the number of attempts left. Zero shows the completed strip, which stays up.
	/// Otherwise, the attempted strip shows UserAttempts/AttemptCount1, so 3 of 5 gives 60%, and it
	/// flips back to the normal strip after 1.6 s.
	/// </summary>
	public void FlipQuestStrip(int difference, int rewardedGold, int rewardedExp, mQuest currentQuest)
	{
		isLowerHUDAlreadySlidedDown = false;
		UpdateHUDResources();
		// Starts the reward strip flattened so it can grow in after the normal strip collapses.
		hubHUDRef.postQuestStrip.transform.localScale = new Vector3(1f,0f,1f);
		NGUITools.SetActive(hubHUDRef.postQuestStrip.gameObject, true);
		hubHUDRef.rewardsEarnedText.text = Singleton<cLocale>.Instance.GetString("KEY_REWARDS_EARNED");
		if(difference == 0)
		{
			NGUITools.SetActive(hubHUDRef.questCompletedStrip.gameObject, true);
			NGUITools.SetActive(hubHUDRef.questAttemptedStrip.gameObject, false);
			questStripToBeReplaced = hubHUDRef.questCompletedStrip;
			hubHUDRef.questCompletedText.text = Singleton<cLocale>.Instance.GetString("KEY_QUEST_COMPLETED").ToUpper();
		}
		else
		{
			NGUITools.SetActive(hubHUDRef.questCompletedStrip.gameObject, false);
			NGUITools.SetActive(hubHUDRef.questAttemptedStrip.gameObject, true);
			float userAttempts = currentQuest.UserAttempts;
			float questAttempts = currentQuest.AttemptCount1;
			questStripToBeReplaced = hubHUDRef.questAttemptedStrip;
			int progress = (int)((userAttempts/questAttempts)*100);			
			hubHUDRef.percentageCompleteLabel.text = progress.ToString() + "%";
			hubHUDRef.completeText.text = Singleton<cLocale>.Instance.GetString("KEY_COMPLETE").ToUpper() + "!";
		}
		var sequence = DOTween.Sequence();
		// The normal strip collapses over 0.2 s, then the reward labels are filled and the normal
		// strip is hidden. Finally, the reward strip expands over 0.2 s.
		sequence
				.Append(
					hubHUDRef.normalQuestStrip.transform.DOScale(new Vector3(1f, 0, 1f), 0.2f)
					.SetEase(Ease.InQuint))
				.AppendCallback(()=>
					{
						UpdateStripData(rewardedGold, rewardedExp);
					})
				.Append(
					hubHUDRef.postQuestStrip.transform.DOScale(new Vector3(1f, 1f, 1f), 0.2f)
					.SetEase(Ease.OutQuint)
					)
				.Play();
		if(difference != 0)
		{
			var sequence2 = DOTween.Sequence();
			sequence2
					.AppendInterval(1.6f)
					.AppendCallback(()=>
						{
							FlipBackToNormalQuestStrip(currentQuest);
						})
					.Play();
		}
	}

	/// <summary>
	/// Mirror of FlipQuestStrip: the reward strip collapses, then the normal strip is refilled from
	/// the quest and expands.
	/// </summary>
	public void FlipBackToNormalQuestStrip(mQuest currentQuest)
	{
		hubHUDRef.normalQuestStrip.transform.localScale = new Vector3(1f,0f,1f);
		NGUITools.SetActive(hubHUDRef.normalQuestStrip.gameObject, true);
		var sequence = DOTween.Sequence();
		sequence
				.Append(
					hubHUDRef.postQuestStrip.transform.DOScale(new Vector3(1f, 0, 1f), 0.2f)
					.SetEase(Ease.InQuint))
				.AppendCallback(()=>
					{
						PopulateNormalQuestStrip(currentQuest);
					})
				.Append(
					hubHUDRef.normalQuestStrip.transform.DOScale(new Vector3(1f, 1f, 1f), 0.2f)
					.SetEase(Ease.OutQuint)
					)
				.Play();
		// Clearing the chest drop flag here re-enables cHubHUD.Back, Close and DoQuest, which all
		// wait on it.
		if(Singleton<cHubMapPanel>.Instance.IsChestDropAnimationInProgress)
		{
			Singleton<cHubMapPanel>.Instance.IsChestDropAnimationInProgress = false;
		}
	}

	void UpdateStripData(int rewardedGold, int rewardedExp)
	{
		hubHUDRef.rewardedExp.text = rewardedExp.ToString();
		hubHUDRef.rewardedGold.text = rewardedGold.ToString();
		NGUITools.SetActive(hubHUDRef.normalQuestStrip.gameObject, false);
	}

	void UpdateNormalStrip(mQuest currentQuest)
	{
		PopulateNormalQuestStrip(currentQuest);
		NGUITools.SetActive(hubHUDRef.postQuestStrip.gameObject, false);
		NGUITools.SetActive(questStripToBeReplaced.gameObject, false);
	}

	void PopulateNormalQuestStrip(mQuest currentQuest)
	{
		hubHUDRef.questName.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(
					currentQuest.MultiLingualItemName, currentQuest.ItemName);
		Singleton<cLocale>.Instance.SetLabelString("KEY_REWARDS", hubHUDRef.rewardLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_REQUIRED", hubHUDRef.requiredLabel);
		float userAttempts = currentQuest.UserAttempts;
		float questAttempts = currentQuest.AttemptCount1;
		// Quests completed at least once show the completed indicator, and the name moves right to
		// x 13.3 to make room. Otherwise, the name sits at x 0.
		if(currentQuest.CompletionCount < 1)
		{
			hubHUDRef.questName.transform.localPosition = new Vector3(0f, hubHUDRef.questName.transform.localPosition.y, hubHUDRef.questName.transform.localPosition.z);
		}
		else
		{
			NGUITools.SetActive(hubHUDRef.questCompletedOnceIndicator.gameObject, true);
			hubHUDRef.questName.transform.localPosition = new Vector3(13.3f, hubHUDRef.questName.transform.localPosition.y, hubHUDRef.questName.transform.localPosition.z);
		}
		hubHUDRef.questProgressBar.fillAmount = userAttempts/questAttempts;
		int progress = 0;
		// After a completion with no new attempts, the label reads 100% while the bar stays at
		// zero.
		if(userAttempts == 0 && currentQuest.CompletionCount >= 1)
		{
			progress = 100;
		}
		else
		{
			progress = (int)((userAttempts/questAttempts)*100);
		}
		hubHUDRef.questProgressLabel.text = progress.ToString() + "%";
		//fancy exp calculation from jobs
		int expFromQuest = currentQuest.Experience;
		float jobExpEcon = Singleton<cData>.Instance.GameData.JobsEconExp;
		// The job bonus is a floored percentage. For example, 50 experience with JobsEconExp 15
		// gives floor(7.5) = 7, so the label shows 57.
		int expBoostFromJobs = Mathf.FloorToInt((expFromQuest*(jobExpEcon/100f)));

		hubHUDRef.rewardExpValueLabel.text = (expFromQuest + expBoostFromJobs).ToString();
		hubHUDRef.rewardGoldValueLabel.text = currentQuest.Gold.ToString();
		hubHUDRef.requiredArmyCountLabel.text = "x " + currentQuest.RequiredArmySize.ToString();
		hubHUDRef.requiredEnergyLabel.text = "x " + currentQuest.RequiredEnergy.ToString();
		hubHUDRef.questButtonLabel.text = Singleton<cLocale>.Instance.GetString("KEY_DO_QUEST");
	}

	public void ShowAutoDrinkBottle()
	{
		// The bottle shows only while auto-drink is on, next to the count of owned energy boosts.
		NGUITools.SetActive(hubHUDRef.autoDrinkBottleContainer.gameObject, Singleton<cData>.Instance.GameData.IsAutoDrinkEnable);
		hubHUDRef.boostEnergyValue.text = Singleton<cData>.Instance.GameData.BoostEnergyObject.OwnedCount.ToString();
	}

	public void KillAnimation(string tweenID)
	{
		// DOTween kills every tween whose id matches, which here is whatever sequence was tagged
		// with it.
		DOTween.Kill(tweenID);
	}

	public void BlockMap(bool shouldBlock)
	{
		NGUITools.SetActive(hubHUDRef.mapBlocker.gameObject,shouldBlock);
	}

	/// <summary>
	/// Toggles only the top bar and the normal lower background.
	/// </summary>
	public void HideHubHud(bool shouldHide)
	{
		NGUITools.SetActive(hubHUDRef.topHUD.gameObject, !shouldHide);
		NGUITools.SetActive(hubHUDRef.lowerHUDBackground.gameObject, !shouldHide);
	}
}
