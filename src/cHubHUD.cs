/// <summary>
/// Runs the logic of the hub quest screen, and cHubHUDView draws it. OpenHUD swaps out the map
/// denizens and opens the view. Back returns to the zone, while Close returns to the isometric map.
/// Selecting a quest calls ShowLowerHud, which stores it in currentQuest. DoQuest checks each tap
/// against tutorial state, the chest-drop animation and its own busy flags, then
/// CheckConditionsAndPerformQuest either opens a dialog for the first unmet requirement or asks
/// cHubServer to perform the quest. Other classes reach the busy flags through the public
/// properties, and currentQuest must be set before DoQuest or FlipBackToOriginalStrip run.
/// </summary>
public class cHubHUD : Singleton<cHubHUD>
{
	/// <summary>
	/// Quest shown in the lower HUD. ShowLowerHud and UpdateLowerHUD set it, and it is cleared when
	/// the strip slides down or the HUD closes.
	/// </summary>
	mQuest currentQuest;
	private bool isLowerHUDAnimationInProgress;
	/// <summary>
	/// Set at the start of a quest attempt, and while it is true DoQuest ignores taps. Failed
	/// requirement checks clear it. A request sent to the server leaves it set, and only the
	/// IsQuestAttemptCalculationInProgress setter or OpenHUD clears it then.
	/// </summary>
	private bool isQuestAttemptCalculationInProgress;
	private bool isQuestAttemptIsoAnimationInProgress;
	/// <summary>
	/// The first tap during the iso animation skips the animation, and further taps do nothing
	/// until ShowLowerHud, a new attempt or OpenHUD resets this flag.
	/// </summary>
	private bool isQuestAnimationBeingForcefullyEnded;
	/// <summary>
	/// Counts tutorial attempts that passed every requirement check. OpenHUD does not reset it.
	/// </summary>
	private int tutorialQuestAttemptCount;

	protected cHubHUD ()
	{
	}

	/// <summary>
	/// Resets every busy flag so that a previous session cannot block quest taps, then opens the
	/// view, whose intro animation loads the map.
	/// </summary>
	public void OpenHUD()
	{
		Singleton<cDenizenMap>.Instance.DestroyDenizens();
		isLowerHUDAnimationInProgress = false;
		isQuestAttemptCalculationInProgress = false;
		isQuestAttemptIsoAnimationInProgress = false;
		isQuestAnimationBeingForcefullyEnded = false;
		Singleton<cHubHUDView>.Instance.Open();
	}

	/// <summary>
	/// Reverses OpenHUD: it restores the denizens, forgets the quest and closes both the view and
	/// the map panel.
	/// </summary>
	private void CloseHUD()
	{
		Singleton<cDenizenMap>.Instance.CreateDenizens();
		currentQuest = null;
		Singleton<cHubHUDView>.Instance.Close();
		Singleton<cHubMapPanel>.Instance.Close();
	}

	/// <summary>
	/// Back handler that cHubHUDView pushes with the view. While a chest drop or the progress bar
	/// is animating, the hub stays open, but an open quest info popup closes either way.
	/// </summary>
	public void Back()
	{
		if(Singleton<cHubMapPanel>.Instance.IsChestDropAnimationInProgress == false && !Singleton<cHubMapPanel>.Instance.IsProgressBarAnimationInProgress)
		{
			Singleton<cAudioUtilities>.Instance.FadeBgmToVolumeIfEnabled(1f, 1f);
			// Cleared so that the next hub open closes the continent view again in
			// PopContinentAndPushHub.
			Singleton<cPlayerPrefs>.Instance.IsHubMapOpenedPreviously = false;
			Singleton<cPlayerPrefs>.Instance.SavePrefs();
			CloseHUD();
			Singleton<cContinent>.Instance.OpenZoneComingBackFromHub();
		}
		if(Singleton<cQuestHudInfo>.Instance.isOpen)
		{
			Singleton<cQuestHudInfo>.Instance.Close();
		}
	}

	/// <summary>
	/// Leaves the hub for the isometric map instead of the zone. Unlike Back, it re-enables the
	/// main HUD, switches the music and drops the cached zone and continent data, and only the
	/// chest-drop animation blocks it.
	/// </summary>
	public void Close()
	{
		if(Singleton<cHubMapPanel>.Instance.IsChestDropAnimationInProgress == false)
		{
			Singleton<cAudioUtilities>.Instance.FadeBgmToVolumeIfEnabled(1f, 1f);
			CloseHUD();
			Singleton<cQuestHudInfo>.Instance.Close();
			Singleton<cHUD>.Instance.EnableHud();
			Singleton<cPlayerPrefs>.Instance.SavePrefs();
			Singleton<cAudioUtilities>.Instance.PlayBgmIsomap();
			Singleton<cZone>.Instance.ClearZoneDataModels();
			Singleton<cContinent>.Instance.ClearContinentDataModels();
		}
	}

	public void EnergyClicked()
	{
		Singleton<cQuestHudInfo>.Instance.Open(Singleton<cHubHUDView>.Instance.hubHUDRef.playerEnergy.transform);
	}

	public void UpdateHubHUD()
	{
		Singleton<cHubHUDView>.Instance.UpdateHUDResources();
	}

	public void ShowLowerHud(bool shouldShow, mQuest quest)
	{
		isQuestAnimationBeingForcefullyEnded = false;
		currentQuest = quest;
		// Kills the tween with the id the view assigns, so a running slide cannot fight the new
		// one.
		Singleton<cHubHUDView>.Instance.KillAnimation("LOWER_HUD_ANIMATION");
		if (shouldShow)
		{
			Singleton<cHubHUDView>.Instance.UpdateAndSlideUpTheLowerHUD(currentQuest);
		} 
		else
		{
			Singleton<cHubHUDView>.Instance.SlideDownLowerHud();
			RemoveAllQuestRelatedStuff();
		}
	}

	private void RemoveAllQuestRelatedStuff()
	{
		currentQuest = null;
	}

	/// <summary>
	/// Tap handler for the quest button. In tutorial mode, taps are dropped until the tutorial
	/// allows them. During the iso animation, the first tap forces the gold drop to end and later
	/// taps are ignored; otherwise the requirement checks run.
	/// </summary>
	public void DoQuest()
	{
		if(Singleton<cTutorialNew>.Instance.IsTutorialMode())
		{
			if(Singleton<cTutorialNew>.Instance.canDoQuest == false)
			{
				return;
			}
			else
			{
				Singleton<cHubHUDView>.Instance.HideTutorialBlocker();
			}
		}
		if(Singleton<cHubMapPanel>.Instance.IsChestDropAnimationInProgress == false && isQuestAttemptCalculationInProgress == false)
		{
			Singleton<cHubMapPanel>.Instance.DestroyEnergyFX();
			if(isQuestAttemptIsoAnimationInProgress == true)
			{
				//skip the animation
				if(isQuestAnimationBeingForcefullyEnded == false)
				{
					isQuestAnimationBeingForcefullyEnded = true;
					Singleton<cHubMapPanel>.Instance.StopGoldDropAnimation(true);
				}
				else
				{
					return;
				}
			}
			else
			{
				CheckConditionsAndPerformQuest();
			}
		}
	}

	/// <summary>
	/// Checks requirements in a fixed order and stops at the first failure, opening its dialog:
	/// energy cap below the cost, energy plus owned boosts still short, enough only with boosts
	/// while auto-drink is off, too few soldiers, then attack or defence. For example, with Energy
	/// 5 and RequiredEnergy 8, owning 2 boosts gives 7 and opens the purchase dialog. Owning 3
	/// gives 8, which opens the refill dialog when auto-drink is off and falls through when it is
	/// on.
	/// </summary>
	public void CheckConditionsAndPerformQuest()
	{
		isQuestAttemptCalculationInProgress = true;
		isQuestAnimationBeingForcefullyEnded = false;
		if(Singleton<cData>.Instance.PlayerData.EnergyCap < currentQuest.RequiredEnergy)
		{
			string title = Singleton<cLocale>.Instance.GetString("KEY_ENERGY_REQUIRED") + "!";
			string message = Singleton<cLocale>.Instance.GetString("KEY_ENERGY_REQUIRED_MESSAGE");
			string boostValue = Singleton<cData>.Instance.PlayerData.Energy.ToString() + "/" + Singleton<cData>.Instance.PlayerData.EnergyCap.ToString();
			Singleton<cHubMapPanel>.Instance.Enable2DCameraEventType(false);
			Singleton<cCommonDialogWithImage>.Instance.ShowText(title, message, "energyImage", boostValue, null, string.Empty);
			isQuestAttemptCalculationInProgress = false;
		}
		else if(Singleton<cData>.Instance.PlayerData.Energy < currentQuest.RequiredEnergy && (Singleton<cData>.Instance.GameData.BoostEnergyObject.OwnedCount + Singleton<cData>.Instance.PlayerData.Energy) < currentQuest.RequiredEnergy)
		{
			Singleton<cHubMapPanel>.Instance.Enable2DCameraEventType(false);
			Singleton<cBoostPurchaseDialog>.Instance.Open(cBoostPurchaseDialog.BoostType.Energy, false);
			isQuestAttemptCalculationInProgress = false;
		}
		else if(Singleton<cData>.Instance.PlayerData.Energy < currentQuest.RequiredEnergy && (Singleton<cData>.Instance.GameData.BoostEnergyObject.OwnedCount + Singleton<cData>.Instance.PlayerData.Energy) >= currentQuest.RequiredEnergy && Singleton<cData>.Instance.GameData.IsAutoDrinkEnable == false)
		{
			Singleton<cRefillDialogView>.Instance.Open(cRefillDialogView.BoostType.Energy, false);
			isQuestAttemptCalculationInProgress = false;
		}
		else if(Singleton<cData>.Instance.PlayerData.ArmyCount < currentQuest.RequiredArmySize)
		{
			// Shortfall shown to the player. For example, RequiredArmySize 20 with 14 soldiers
			// asks for 6. OpenArmyMarket is the dialog's follow-up action.
			int requiredSoldiers = currentQuest.RequiredArmySize - Singleton<cData>.Instance.PlayerData.ArmyCount;
			Singleton<cHubMapPanel>.Instance.Enable2DCameraEventType(false);
			Singleton<cNeedSoldiersDlg>.Instance.Show(requiredSoldiers, OpenArmyMarket);
			isQuestAttemptCalculationInProgress = false;
		}
		else if(Singleton<cData>.Instance.PlayerData.AttackScore < currentQuest.RequiredAttack || Singleton<cData>.Instance.PlayerData.DefenseScore < currentQuest.RequiredDefense)
		{
			Singleton<cRequiredItemView>.Instance.Open(currentQuest.RequiredAttack, currentQuest.RequiredDefense, Singleton<cData>.Instance.PlayerData.AttackScore, Singleton<cData>.Instance.PlayerData.DefenseScore);
			isQuestAttemptCalculationInProgress = false;
		}
		else
		{
			//Do Quest
			Singleton<cAudioUtilities>.Instance.PlaySfxDoQuest();
			if(Singleton<cTutorialNew>.Instance.IsTutorialMode())
			{
				// The third and later tutorial attempts stop here, without contacting the server
				// or starting the progress bar.
				tutorialQuestAttemptCount++;
				if(tutorialQuestAttemptCount > 2)
				{
					return;
				}
			}
			// Ids go to the server as strings, and the progress bar starts at once instead of
			// waiting for a reply.
			Singleton<cHubServer>.Instance.PerformQuest(
				Singleton<cZone>.Instance.CurrentZone.ContinentID.ToString(), 
				Singleton<cZone>.Instance.CurrentZone.ItemID.ToString(), 
				Singleton<cHubMapPanel>.Instance.GetHubID(),
				currentQuest.ItemID.ToString()
			);

			Singleton<cHubMapPanelView>.Instance.StartProgressBar();
		}
	}

	public void OpenArmyMarket()
	{
		Singleton<cHubMapPanel>.Instance.Enable2DCameraEventType(false);
		// Hides the hub HUD and map before the army market opens on its soldiers tab.
		HideHubHUDAndMap(true);
		Singleton<cArmyMarket>.Instance.openTab = cArmyMarket.CurrentTab.soldiers;
		Singleton<cMarket>.Instance.Open(cMarket.MarketType.armyMarket);
	}

	public void HideHubHUDAndMap(bool shouldHide)
	{
		if(Singleton<cHubMapPanel>.Instance.IsQuestOpen)
		{
			Singleton<cHubHUDView>.Instance.HideHubHud(shouldHide);
			Singleton<cHubMapPanel>.Instance.HideMapAndClouds(shouldHide);
		}
	}

	public void UpdateLowerHUD(int rewardedGold, int rewardedExp, mQuest quest)
	{
		currentQuest = quest;
		// Attempts left after this result. For example, AttemptCount1 5 and UserAttempts 3 give 2.
		// Zero makes the view show the completed strip and leave it up; any other value flips back
		// after a delay.
		int remainingAttempts = currentQuest.AttemptCount1 - (int)currentQuest.UserAttempts;
		Singleton<cHubHUDView>.Instance.FlipQuestStrip(remainingAttempts, rewardedGold, rewardedExp, currentQuest);
	}

	public void FlipBackToOriginalStrip()
	{
		Singleton<cHubHUDView>.Instance.FlipBackToNormalQuestStrip(currentQuest);
	}

	public void BlockHubMap(bool shouldBlock)
	{
		Singleton<cHubHUDView>.Instance.BlockMap(shouldBlock);
	}

	public void ShowAutoDrinkBottle()
	{
		Singleton<cHubHUDView>.Instance.ShowAutoDrinkBottle();
	}

	public void ShowAutoDrinkOffConfirmation()
	{
		Singleton<cYesNoDialog>.Instance.Show("KEY_CONFIRMATION", "KEY_AUTO_DRINK_OFF_CONFIRMATION", "KEY_YES_CAPITALIZED", "KEY_NO_CAPITALIZED", AutoDrinkOffConfirmTapped, AutoDrinkOffConfirmCancelTapped, false, 0);
	}

	/// <summary>
	/// Turns auto-drink off, copies the setting into saved prefs and refreshes the bottle, which
	/// hides once the flag is false.
	/// </summary>
	public void AutoDrinkOffConfirmTapped()
	{
		Singleton<cData>.Instance.GameData.IsAutoDrinkEnable = false;
		Singleton<cPlayerPrefs>.Instance.IsAutoDrinkEnable = Singleton<cData>.Instance.GameData.IsAutoDrinkEnable;
		Singleton<cPlayerPrefs>.Instance.SavePrefs();
		ShowAutoDrinkBottle();
	}

	/// <summary>
	/// Does nothing, so declining leaves auto-drink on.
	/// </summary>
	public void AutoDrinkOffConfirmCancelTapped()
	{

	}

	/// <summary>
	/// cHubHUDView sets this while its slide tweens run.
	/// </summary>
	public bool IsLowerHUDAnimationInProgress
	{
		get
		{
			return isLowerHUDAnimationInProgress;
		}
		set
		{
			isLowerHUDAnimationInProgress = value;
		}
	}

	/// <summary>
	/// After OpenHUD, only this setter changes the field. DoQuest reads it to choose between
	/// skipping the animation and starting an attempt.
	/// </summary>
	public bool IsQuestAttemptIsoAnimationInProgress
	{
		get
		{
			return isQuestAttemptIsoAnimationInProgress;
		}
		set
		{
			isQuestAttemptIsoAnimationInProgress = value;
		}
	}

	public bool IsQuestAttemptCalculationInProgress
	{
		get
		{
			return isQuestAttemptCalculationInProgress;
		}
		set
		{
			isQuestAttemptCalculationInProgress = value;
		}
	}

	public int TutorialQuestAttemptCount
	{
		get
		{
			return tutorialQuestAttemptCount;
		}
		set
		{
			tutorialQuestAttemptCount = value;
		}
	}
}
