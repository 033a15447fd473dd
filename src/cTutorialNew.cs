/*
 * Runs a scripted first-play walkthrough as a state machine that only moves forward through
 * TUTORIAL_STEP. Open sets the first step and passes ExecuteTutorial to a camera animation as its
 * callback; ExecuteTutorial builds the overlay and runs the current step through
 * ExucuteTutorialStep. Public hook methods, named for market, quest, battle, level-up and naming
 * events, move the step on with TutorialStepComplete. A target widget is highlighted by raising
 * its UI depth above a blocker or fade sprite and showing an arrow and popup, and the depth is
 * lowered again once the player taps it. One shared coroutine handle lets a delayed arrow be
 * cancelled when the player acts first, and TutorialComplete saves the completed state and starts
 * normal gameplay.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Keeps all tutorial progress in instance fields. The step, the shared coroutine handle and the
/// cached HUD and overlay references are read by nearly every method, so the methods depend on
/// being called in step order.
/// </summary>
public class cTutorialNew : Singleton<cTutorialNew>
{
    /// <summary>
    /// The order of the members is the order of the walkthrough, because TutorialStepComplete does
    /// tutorialStep++; inserting, removing or reordering a member shifts every later transition.
    /// ExucuteTutorialStep has no case for None, PurchaseArmour, PurchaseMount, GoToQuest or
    /// RegisterName. Those steps are left only through hook methods: for example, WeaponPurchased
    /// moves PurchaseWeapon to PurchaseArmour and calls SwitchToArmourTab itself.
    /// </summary>
    public enum TUTORIAL_STEP
    {
        None,
        AssistantIntroduction,
        IntermissionPurchaseInfantryTent,
        PurchaseInfantryTent,
        PurchaseSoldier,
        PurchaseWeapon,
        PurchaseArmour,
        PurchaseMount,
        IntermissionDoQuest,
        GoToQuest,
        DoQuest,
        DoBattle,
        LevelUp,
        RegisterName,
        IntermissionCompleteGoals,
    }

    /// <summary>
    /// Set to AssistantIntroduction by Open; apart from that, it changes only through the increment
    /// in TutorialStepComplete.
    /// </summary>
    public TUTORIAL_STEP tutorialStep;

    /// <summary>
    /// Stays false until ValidateTutorialState copies the saved flag or TutorialComplete sets it,
    /// so IsTutorialMode reports true before either of them runs.
    /// </summary>
    private bool isTutorialCompleted = false;
    /// <summary>
    /// Set in ExecuteTutorial and never cleared in this class, so IsTutorialStarted stays true even
    /// after the tutorial is completed.
    /// </summary>
    private bool tutorialStarted = false;

    public int weaponItemId = 0;
    public int vehicleItemId = 0;

    /// <summary>
    /// ExecuteTutorial overwrites the default with the localized KEY_YOU string, and
    /// SelectMarketToPurchaseInfantryTent writes it to the HUD name.
    /// </summary>
    public string tutorialPlayerName = "Player";

    public Dictionary<string, object> opponentLocalizedNameDict;

    /// <summary>
    /// Set to true by BattleSubmitted and not reset anywhere in this class.
    /// </summary>
    private bool isBattleSubmitted = false;

    /// <summary>
    /// Handle of the one delayed call that can be cancelled. SelectMarketToPurchaseInfantryTent,
    /// SelectWeapon, SelectArmour and SelectMount overwrite it, and the Selected and Closed hooks
    /// stop it so a late arrow does not appear after the player has already acted. The delays
    /// started in InfantryTentPurchased, MountPurchased and FadeAssistantToGoals are not stored
    /// here, so they cannot be stopped this way.
    /// </summary>
    private Coroutine coroutine = null;

    /// <summary>
    /// Counts calls to EnableAttackArrow; the count picks the battle hint text.
    /// </summary>
    private int attackCount = 0;

    /// <summary>
    /// Captured by QuestLoaded and dereferenced by DoQuest, so QuestLoaded must run before the
    /// DoQuest step executes.
    /// </summary>
    private rHubHUD hubHUDRef = null;

    /// <summary>
    /// Set to true when DoQuest shows the do-quest arrow; nothing in this class sets it back.
    /// </summary>
    public bool canDoQuest = false;
	
	/// <summary>
	/// Battle hint phase: PlayerTurn shows the army popup while this is true. ArmyAttackBtnClicked
	/// switches to IsHeroAttack, and HeroSelectedToAttack clears both, after which later turns show
	/// no popup.
	/// </summary>
	public bool IsArmyAttack = true;

	public bool IsHeroAttack = false;

    /// <summary>
    /// hudRef and tutorialViewRef are cached by Open, and rtutorial by ExecuteTutorial. Almost
    /// every step uses them, so Open and then ExecuteTutorial must run first.
    /// </summary>
    private cHUD hudRef;
    private cTutorialViewNew tutorialViewRef;
    private rTutorial rtutorial;

    /// <summary>
    /// Set by RaidListAttackSelected so that RaidListLoaded stops showing the scout hint again.
    /// </summary>
    private bool isRaidAttackBtnClicked = false;

    /// <summary>
    /// The menu blocker is turned on and the HUD disabled before the camera animation starts.
    /// ExecuteTutorial is passed to CameraScaleAnimation as a callback instead of being called
    /// directly.
    /// </summary>
    public void Open()
    {
        tutorialStep = TUTORIAL_STEP.AssistantIntroduction;

        hudRef = Singleton<cHUD>.Instance;
        tutorialViewRef = Singleton<cTutorialViewNew>.Instance;

        hudRef.hudRefs.menuBlocker.SetActive(true);

        hudRef.DisableHud();
        gState.world.gestureController.CameraScaleAnimation (ExecuteTutorial);
    }

    /// <summary>
    /// Updates only the completion flag, not tutorialStep, so a player who already finished is
    /// recognised through IsTutorialMode rather than through the step.
    /// </summary>
    public void ValidateTutorialState()
    {
        isTutorialCompleted = Singleton<cPlayerPrefs>.Instance.IsTutorialCompleted;
    }

    /// <summary>
    /// The order matters here. rtutorial is read from the view only after InstantiateTutorial has
    /// run, and SaveHudDefaultDepth runs before any step in this class changes a HUD depth. The
    /// method ends by running the current step, which is AssistantIntroduction when reached through
    /// Open.
    /// </summary>
    public void ExecuteTutorial()
    {
        Singleton<cLoadingView>.Instance.DestoryLoading();

        tutorialStarted = true;

        Singleton<cTutorialViewNew>.Instance.InstantiateTutorial();
        rtutorial = tutorialViewRef.refTutorial;

        tutorialViewRef.SaveHudDefaultDepth();

        tutorialPlayerName = Singleton<cLocale>.Instance.GetString("KEY_YOU");

        ExucuteTutorialStep();
    }

    /// <summary>
    /// Runs the work for the current step; the step advances only where a case or its callee calls
    /// TutorialStepComplete. Example: at IntermissionPurchaseInfantryTent the case shows the second
    /// assistant message and moves to PurchaseInfantryTent, and the next call hides the assistant
    /// and highlights the market button. Steps without a case do nothing here.
    /// </summary>
    public void ExucuteTutorialStep()
    {
        switch (tutorialStep)
        {
            case TUTORIAL_STEP.AssistantIntroduction:
                {
                    Singleton<cAnalytics>.Instance.LogEvent("tutorialStart");
                    AssistantIntroduction();
                    break;
                }
            case TUTORIAL_STEP.IntermissionPurchaseInfantryTent:
                {
                    Singleton<cAnalytics>.Instance.LogTutorialStepEnd(1, "welcomeScreen");
                    ShowAssistant("KEY_TUTORIAL_BUILD_CAMP", true, null, 0);
                    TutorialStepComplete();
                    break;
                }
            case TUTORIAL_STEP.PurchaseInfantryTent:
                {
                    Singleton<cAnalytics>.Instance.LogTutorialStepEnd(2, "enemyIsNear");
                    HideAssistant();
                    SelectMarketToPurchaseInfantryTent();
                    break;
                }
            case TUTORIAL_STEP.PurchaseSoldier:
                {
                    Singleton<cAnalytics>.Instance.LogTutorialStepEnd(6, "housingInfo");
                    HideAssistant();
                    OpenArmyMarket();
                    SelectSoldier();
                    break;
                }
            case TUTORIAL_STEP.PurchaseWeapon:
                {
                    Singleton<cAnalytics>.Instance.LogTutorialStepEnd(8, "soldierInfo");
                    HideAssistant();
                    SwitchToWeaponTab();
                    break;
                }
            case TUTORIAL_STEP.IntermissionDoQuest:
                {
                    // Moves to GoToQuest before SelectQuest runs. GoToQuest has no case, so the
                    // next advance comes from QuestLoaded, which moves the step to DoQuest.
                    Singleton<cAnalytics>.Instance.LogTutorialStepEnd(13, "soldierFullyEquipped");
                    TutorialStepComplete();
                    HideAssistant();
                    SelectQuest();
                    break;
                }
            case TUTORIAL_STEP.DoQuest:
                {
                    HideAssistant();
                    DoQuest();
                    break;
                }
            case TUTORIAL_STEP.DoBattle:
                {
                    HideAssistant();
                    SelectAttack();
                    break;
                }
            case TUTORIAL_STEP.LevelUp:
                {
                    // Moves LevelUp to RegisterName before the name dialog opens. The
                    // TutorialComplete call in RenameUserCompleted then lands on
                    // IntermissionCompleteGoals, whose case moves the assistant into the goals
                    // button.
                    TutorialStepComplete();
                    Singleton<cAnalytics>.Instance.LogTutorialStepEnd(23, "victoryComplement");
                    RegisterPlayer();
                    break;
                }
            case TUTORIAL_STEP.IntermissionCompleteGoals:
                {
                    FadeAssistantToGoals();
                    break;
                }
        }
    }

    /// <summary>
    /// Only the tent and mount steps react to a placement. The two checks are separate ifs, but
    /// InfantryTentPlaced leaves the step unchanged, so at most one branch runs.
    /// </summary>
    public void ObjectPlacedOnIso()
    {
        if (tutorialStep == TUTORIAL_STEP.PurchaseInfantryTent)
        {
            InfantryTentPlaced();
        }

        if (tutorialStep == TUTORIAL_STEP.PurchaseMount)
        {
            MountPlaced();
        }
    }

    /// <summary>
    /// Each handler advances the step, so the else-if chain makes one purchase move exactly one
    /// step. Example: at PurchaseWeapon, WeaponPurchased moves the step to PurchaseArmour; with
    /// separate ifs, ArmourPurchased would then run in the same call.
    /// </summary>
    public void ObjectPurchased()
    {
        if (tutorialStep == TUTORIAL_STEP.PurchaseInfantryTent)
        {
            InfantryTentPurchased ();
        }
        else if (tutorialStep == TUTORIAL_STEP.PurchaseSoldier)
        {
            SoldierPurchased();
        }
        else if (tutorialStep == TUTORIAL_STEP.PurchaseWeapon)
        {
            WeaponPurchased();
        }
        else if (tutorialStep == TUTORIAL_STEP.PurchaseArmour)
        {
            ArmourPurchased();
        }
        else if (tutorialStep == TUTORIAL_STEP.PurchaseMount)
        {
            MountPurchased();
        }
    }

    /// <summary>
    /// openTab is set before Open so that the army market opens on the soldiers tab.
    /// </summary>
    private void OpenArmyMarket()
    {
        Singleton<cArmyMarket>.Instance.openTab = cArmyMarket.CurrentTab.soldiers;
        Singleton<cMarket>.Instance.Open(cMarket.MarketType.armyMarket);
    }

    /// <summary>
    /// Only the infantry-tent and soldier steps open a market from here; at any other step a tap
    /// does nothing. Step 3 is logged only on the tent path.
    /// </summary>
    public void OpenMarket()
    {
        if (tutorialStep == TUTORIAL_STEP.PurchaseInfantryTent)
        {
            Singleton<cAnalytics>.Instance.LogTutorialStepEnd(3, "visitMarket");
            OpenBaseMarket();
        }
        else if (tutorialStep == TUTORIAL_STEP.PurchaseSoldier)
        {
            OpenArmyMarket();
        }
    }

    public bool IsTutorialMode()
    {
        return ! isTutorialCompleted;
    }

    public bool IsTutorialStarted()
    {
        return tutorialStarted;
    }

    public void ShowAssistant(string key, bool isSecondMessage = false, Dictionary<string, string> dynamicDataDictionary = null, int textStripHeight = 0)
    {
        tutorialViewRef.ShowAssistant(key, isSecondMessage, dynamicDataDictionary, textStripHeight);
    }

    public void HideAssistant()
    {
        tutorialViewRef.HideAssistant();
    }

    #region Assistant Introduction

    /// <summary>
    /// Zero scale hides the goals notification until FadeAssistantToGoals passes it to the goals
    /// animation. The recover-account button is shown with an OutBounce tween. Finishing with
    /// TutorialStepComplete means the next ExucuteTutorialStep shows the follow-up message.
    /// </summary>
    private void AssistantIntroduction()
    {
        hudRef.hudRefs.goalsNotification.transform.localScale = Vector3.zero;

        Singleton<cAudioUtilities>.Instance.PlayBgmIsomap();
        ShowAssistant("KEY_TUTORIAL_INTRODUCTION", false, null, 282);
        Singleton<cAudioUtilities>.Instance.FadeBgmToVolumeIfEnabled(1.0f, 1.0f);

        rtutorial.recoverAccount.SetActive(true);
        tutorialViewRef.MoveYAnimation(rtutorial.recoverAccount.transform, 0f, 0f, 2f, global::DG.Tweening.Ease.OutBounce);

        TutorialStepComplete();
    }

    #endregion

    #region Purchase Infantry Tent

    /// <summary>
    /// Turns the HUD on, stops the view's moveSequence and tweens the recover-account button back
    /// to its default Y over one second. The menu button goes to depth 16 and its label to 17, and
    /// FadeBg is reparented next to the menu at depth 15, so the fade sits just under the market
    /// button in the same parent. The arrow appears 0.7 s later through the shared coroutine.
    /// </summary>
    private void SelectMarketToPurchaseInfantryTent()
    {
        hudRef.EnableHud();
        hudRef.SetName (tutorialPlayerName);
        tutorialViewRef.moveSequence.Kill();
        rtutorial.recoverAccount.transform.DOLocalMoveY(tutorialViewRef.recoverAccountDefaultY, 1.0f).SetEase(Ease.Linear);
        tutorialViewRef.AnimateAssistantPopup(rtutorial.marketPopup, new Vector3(1, 1, 1), 1, Ease.OutBack);

        hudRef.hudRefs.menuBlocker.SetActive(true);
        hudRef.hudRefs.menu.depth = 16;

        hudRef.hudRefs.menuBtnLabel.depth = hudRef.hudRefs.menu.depth + 1;

        rtutorial.FadeBg.SetActive(true);
        rtutorial.FadeBg.transform.parent = hudRef.hudRefs.menu.gameObject.transform.parent;
        rtutorial.FadeBg.GetComponent<UISprite>().depth = hudRef.hudRefs.menu.depth - 1;

        rtutorial.marketPopup.SetActive(true);
        Singleton<cLocale>.Instance.SetLabelString("KEY_TUTORIAL_VISIT_MARKET", rtutorial.marketLbl);

        coroutine = StartCoroutine(CallMethodAfterWait(ShowMarketArrow, 0.7f));
    }

    /// <summary>
    /// Stopping the shared coroutine first means that a direct call made before the 0.7 s wait ends
    /// keeps the pending call from running this again.
    /// </summary>
    public void ShowMarketArrow()
    {
        if (coroutine != null)
            StopCoroutine(coroutine);

        rtutorial.selectMarketArrow.SetActive(true);
    }

    /// <summary>
    /// Undoes the market-button highlight. The menu drops to two below the menu blocker, so a
    /// blocker at depth 10 gives menu 8 and label 9. The fade, arrow and popup are hidden before
    /// the base market opens, and the market's own blocker is then set to depth 20.
    /// </summary>
    private void OpenBaseMarket()
    {
        if (coroutine != null)
            StopCoroutine(coroutine);

        rtutorial.FadeBg.SetActive(false);
        hudRef.hudRefs.menu.depth = hudRef.hudRefs.menuBlocker.GetComponent<UISprite>().depth - 2;

        hudRef.hudRefs.menuBtnLabel.depth = hudRef.hudRefs.menu.depth + 1;
        rtutorial.selectMarketArrow.SetActive(false);
        rtutorial.marketPopup.SetActive(false);
        Singleton<cMarket>.Instance.Open(cMarket.MarketType.baseMarket);
        Singleton<cMarket>.Instance.marketRef.blocker.GetComponent<UISprite>().depth = 20;
    }

    /// <summary>
    /// Setting Transform.parent keeps the world scale, so localScale is reset to one to size the
    /// arrow to the given cell. Disabling the item list's UIScrollView and the base-defence tab
    /// keeps the list still and the tab unswitchable while the arrow points at the cell.
    /// </summary>
    public void SelectInfantryTent(Transform parent)
    {
        rtutorial.selectInfantryTentArrow.transform.parent = parent;
        rtutorial.selectInfantryTentArrow.transform.localScale = Vector3.one;

        Singleton<cMarket>.Instance.marketRef.tutorialBlocker.SetActive (true);

        rtutorial.selectInfantryTentArrow.SetActive(true);
        rtutorial.infantryTentPopup.SetActive(true);
        tutorialViewRef.AnimatePopupYoyo(rtutorial.infantryTentPopup, tutorialViewRef.assitantPopupAnimatedScale, 0.2f, 0.35f, global::DG.Tweening.Ease.Linear);

        Singleton<cLocale>.Instance.SetLabelString("KEY_TUTORIAL_BUY_TENT", rtutorial.buyInfantryTentLbl);

        Singleton<cBase>.Instance.baseMarketRef.itemsListScroll.GetComponent<UIScrollView>().enabled=false;
        Singleton<cBase>.Instance.baseMarketRef.baseDefenceTab.enabled=false;
    }

    /// <summary>
    /// Releases the menu blocker and turns off the iso cancel button while the tent is placed. The
    /// placement arrow and popup replace the tent-selection hints, and step 4 is logged.
    /// </summary>
    public void InfantryTentSelected()
    {
        Singleton<cAnalytics>.Instance.LogTutorialStepEnd(4, "buyInfantryTent");
        hudRef.hudRefs.menuBlocker.SetActive(false);
        Singleton<cIsoUIView>.Instance.DisableCancelButton();
        rtutorial.selectInfantryTentArrow.SetActive(false);
        rtutorial.infantryTentPopup.SetActive(false);
        rtutorial.selectPlaceOnISOArrow.SetActive(true);

        rtutorial.placeOnISOPopup.SetActive (true);
        tutorialViewRef.AnimatePopupYoyo(rtutorial.placeOnISOPopup, tutorialViewRef.assitantPopupAnimatedScale, 0.2f, 0.35f, global::DG.Tweening.Ease.Linear);

        Singleton<cLocale>.Instance.SetLabelString("KEY_TUTORIAL_TAP_TO_PLACE_TENT", rtutorial.placeOnISOLbl);
    }
    private void InfantryTentPlaced()
    {
        hudRef.hudRefs.menuBlocker.SetActive(true);
        rtutorial.selectPlaceOnISOArrow.SetActive(false);
        rtutorial.placeOnISOPopup.SetActive (false);
    }

    /// <summary>
    /// Moves PurchaseInfantryTent to PurchaseSoldier at once, then shows the recruit-soldier
    /// message one second later through a delay that cannot be cancelled.
    /// </summary>
    public void InfantryTentPurchased()
    {
        Singleton<cAnalytics>.Instance.LogTutorialStepEnd(5, "placeInfantaryTent");
        TutorialStepComplete();
        StartCoroutine(CallMethodAfterWait(InfantryTentStepCompleted, 1.0f));
    }

    private void InfantryTentStepCompleted()
    {
        ShowAssistant("KEY_TUTORIAL_READY_TO_RECRUIT_SOLDIER");
    }

    #endregion

    #region Purchase Soldier

    /// <summary>
    /// Puts the market blocker at depth 19 and raises every UISprite and UILabel under SoldierCell
    /// by 19 so the cell draws above it; a child at depth 3 becomes 22. The army market's soldiers
    /// tab is disabled, and the market's soldier tab and its label are raised by the same 19.
    /// SoldierSelected subtracts that 19 from the tab and label again.
    /// </summary>
    private void SelectSoldier()
    {
        Singleton<cMarket>.Instance.marketRef.tutorialBlocker.SetActive (true);
        Singleton<cMarket>.Instance.marketRef.blocker.GetComponent<UISprite>().depth = 19;

        // for soldiers cell
        UISprite[] cellSprite;

        cellSprite=Singleton<cMarket>.Instance.marketRef.SoldierCell.GetComponentsInChildren<UISprite>();
        for(int i=0 ;i<cellSprite.Length; i++)
        {
           cellSprite[i].depth+=19;
        }

        UILabel[] cellLabel;

        cellLabel = Singleton<cMarket>.Instance.marketRef.SoldierCell.GetComponentsInChildren<UILabel>();
        for (int i = 0; i < cellLabel.Length; i++)
        {
            cellLabel[i].depth += 19;
        }

        Singleton<cArmyMarket>.Instance.armyMarketRef.soldiersTab.enabled = false;

        //for soldiers tab
        Singleton<cMarket>.Instance.marketRef.soldierTab.depth += 19;
        Singleton<cMarket>.Instance.marketRef.soldierTabLbl.depth += 19;

        rtutorial.selectSoldierArrow.SetActive(true);
        rtutorial.soldierPopup.SetActive(true);
        tutorialViewRef.AnimatePopupYoyo(rtutorial.soldierPopup, tutorialViewRef.assitantPopupAnimatedScale, 0.2f, 0.35f, global::DG.Tweening.Ease.Linear);
        Singleton<cLocale>.Instance.SetLabelString("KEY_TUTORIAL_BUY_SOLDIER", rtutorial.recruitSoldierLbl);
    }

    public void SoldierSelected()
    {
        //for soldiers tab
        Singleton<cMarket>.Instance.marketRef.soldierTab.depth -= 19;
        Singleton<cMarket>.Instance.marketRef.soldierTabLbl.depth -= 19;
        rtutorial.selectSoldierArrow.SetActive(false);
        rtutorial.soldierPopup.SetActive(false);
    }

    /// <summary>
    /// Moves to PurchaseWeapon. The PurchaseWeapon case of ExucuteTutorialStep then switches to the
    /// weapons tab.
    /// </summary>
    public void SoldierPurchased()
    {
        Singleton<cAnalytics>.Instance.LogTutorialStepEnd(7, "buySoldier");
        TutorialStepComplete();
        ShowAssistant("KEY_TUTORIAL_BUY_EQUIPMENT");
    }

    #endregion

    #region Purchase Weapon

    /// <summary>
    /// The weapons tab is disabled and raised to depth 20, with its label at 21, before the weapons
    /// market opens. SwitchToArmourTab later sets them back to 8 and 10.
    /// </summary>
    private void SwitchToWeaponTab()
    {
        rtutorial.equipments.SetActive(false);

        Singleton<cArmyMarket>.Instance.armyMarketRef.weaponsTab.enabled = false;

        Singleton<cArmyMarket>.Instance.armyMarketRef.weaponsTab.gameObject.GetComponent<UISprite>().depth = 20;
        Singleton<cArmyMarket>.Instance.armyMarketRef.weaponsTabLabel.depth = 21;

        Singleton<cArmyMarket>.Instance.OpenWeaponsMarket();
    }

    /// <summary>
    /// The arrow is reparented to the weapon cell at unit scale and revealed after 0.8 s.
    /// WeaponSelected stops that delay, so if a weapon is picked within 0.8 s the arrow never
    /// appears.
    /// </summary>
    public void SelectWeapon(Transform parent)
    {
        rtutorial.selectWeaponArrow.transform.parent = parent;
        rtutorial.selectWeaponArrow.transform.localScale = Vector3.one;

        rtutorial.selectWeaponArrow.transform.localPosition = new Vector3(rtutorial.selectWeaponArrow.transform.localPosition.x, rtutorial.selectWeaponArrow.transform.localPosition.y, rtutorial.selectWeaponArrow.transform.localPosition.z);

        coroutine = StartCoroutine(CallMethodAfterWait(ShowSelectWeaponArrow, 0.8f));
    }

    /// <summary>
    /// The label text is set before the arrow shows, and the arrow is placed at (90, 110, 0) in the
    /// cell's local space.
    /// </summary>
    private void ShowSelectWeaponArrow()
    {
        Singleton<cLocale>.Instance.SetLabelString("KEY_TUTORIAL_BUY_WEAPON", rtutorial.buyWeaponLbl);
        rtutorial.selectWeaponArrow.SetActive(true);
        rtutorial.selectWeaponArrow.transform.localPosition = new Vector3(90, 110, 0);
        rtutorial.weaponPopup.SetActive (true);
        tutorialViewRef.AnimatePopupYoyo(rtutorial.weaponPopup, tutorialViewRef.assitantPopupAnimatedScale, 0.2f, 0.35f, global::DG.Tweening.Ease.Linear);
    }

    public void WeaponSelected()
    {
        if (coroutine != null)
            StopCoroutine(coroutine);

        rtutorial.selectWeaponArrow.SetActive(false);
        rtutorial.weaponPopup.SetActive (false);
    }

    /// <summary>
    /// Moves to PurchaseArmour and goes straight to the armour tab, because ExucuteTutorialStep has
    /// no PurchaseArmour case.
    /// </summary>
    public void WeaponPurchased()
    {
        Singleton<cAnalytics>.Instance.LogTutorialStepEnd(9, "buyWeapon");
        TutorialStepComplete();
        Singleton<cWeapons>.Instance.Close();
        SwitchToArmourTab();
    }

    #endregion

    #region Purchase Armour

    /// <summary>
    /// Uses the same pattern as the weapons tab: the weapons tab returns to 8/10, then the armours
    /// tab is disabled and raised to 20/21.
    /// </summary>
    private void SwitchToArmourTab()
    {
        Singleton<cArmyMarket>.Instance.armyMarketRef.weaponsTab.gameObject.GetComponent<UISprite>().depth = 8;
        Singleton<cArmyMarket>.Instance.armyMarketRef.weaponsTabLabel.depth = 10;

        Singleton<cArmyMarket>.Instance.armyMarketRef.armoursTab.enabled = false;
        Singleton<cArmyMarket>.Instance.armyMarketRef.armoursTab.gameObject.GetComponent<UISprite>().depth = 20;
        Singleton<cArmyMarket>.Instance.armyMarketRef.armoursTabLabel.depth = 21;

        Singleton<cArmyMarket>.Instance.OpenArmoursMarket();
    }

    /// <summary>
    /// The arrow is revealed after the same 0.8 s delay as in SelectWeapon, and ArmourSelected
    /// cancels it.
    /// </summary>
    public void SelectArmour(Transform parent)
    {
        rtutorial.selectArmourArrow.transform.parent = parent;
        rtutorial.selectArmourArrow.transform.localScale = Vector3.one;

        coroutine = StartCoroutine(CallMethodAfterWait(ShowSelectArmourArrow, 0.8f));
    }

    private void ShowSelectArmourArrow()
    {
        Singleton<cLocale>.Instance.SetLabelString("KEY_TUTORIAL_BUY_ARMOUR", rtutorial.buyArmourLbl);
        rtutorial.selectArmourArrow.SetActive(true);
        // Fixed offset (100, 170, 0) inside the armour cell the arrow was reparented to.
        rtutorial.selectArmourArrow.transform.localPosition = new Vector3(100, 170, 0);
        rtutorial.armourPopup.SetActive (true);
        tutorialViewRef.AnimatePopupYoyo(rtutorial.armourPopup, tutorialViewRef.assitantPopupAnimatedScale, 0.2f, 0.35f, global::DG.Tweening.Ease.Linear);
    }

    public void ArmourSelected()
    {
        if (coroutine != null)
            StopCoroutine(coroutine);

        rtutorial.selectArmourArrow.SetActive(false);
        rtutorial.armourPopup.SetActive (false);
    }

    /// <summary>
    /// Moves to PurchaseMount and opens the mount tab directly, because ExucuteTutorialStep has no
    /// case for that step.
    /// </summary>
    public void ArmourPurchased()
    {
        Singleton<cAnalytics>.Instance.LogTutorialStepEnd(10, "buyArmor");
        TutorialStepComplete();
        Singleton<cArmours>.Instance.Close();
        SwitchToMountTab();
    }

    #endregion

    #region Purchase Mount

    /// <summary>
    /// The armours tab returns to 8/10, and the vehicles tab is disabled and lifted to 20/21 before
    /// the vehicles market opens.
    /// </summary>
    private void SwitchToMountTab()
    {
        Singleton<cArmyMarket>.Instance.armyMarketRef.armoursTab.gameObject.GetComponent<UISprite>().depth = 8;
        Singleton<cArmyMarket>.Instance.armyMarketRef.armoursTabLabel.depth = 10;

        Singleton<cArmyMarket>.Instance.armyMarketRef.vehiclesTab.enabled = false;

        Singleton<cArmyMarket>.Instance.armyMarketRef.vehiclesTab.gameObject.GetComponent<UISprite>().depth = 20;
        Singleton<cArmyMarket>.Instance.armyMarketRef.vehiclesTabLabel.depth = 21;

        Singleton<cArmyMarket>.Instance.OpenVehiclesMarket();
    }

    /// <summary>
    /// Reparents the arrow to the mount cell at unit scale; ShowSelectMountArrow runs after 0.8 s
    /// unless MountSelected stops it first.
    /// </summary>
    public void SelectMount(Transform parent)
    {
        rtutorial.selectMountArrow.transform.parent = parent;
        rtutorial.selectMountArrow.transform.localScale = Vector3.one;

        coroutine = StartCoroutine(CallMethodAfterWait(ShowSelectMountArrow, 0.8f));
    }

    private void ShowSelectMountArrow()
    {
        Singleton<cLocale>.Instance.SetLabelString("KEY_TUTORIAL_BUY_MOUNT", rtutorial.buyMountLbl);
        rtutorial.selectMountArrow.SetActive(true);
        GenericHelper.SetLocalPositionX(rtutorial.selectMountArrow.transform, 100);
        rtutorial.mountPopup.SetActive(true);
        tutorialViewRef.AnimatePopupYoyo(rtutorial.mountPopup, tutorialViewRef.assitantPopupAnimatedScale, 0.2f, 0.35f, global::DG.Tweening.Ease.Linear);
    }

    /// <summary>
    /// Cancels the pending arrow and, as InfantryTentSelected does, releases the menu blocker and
    /// shows the placement arrow, reusing placeOnISOLbl for the mount text. Step 11 is logged on
    /// selection, not on purchase.
    /// </summary>
    public void MountSelected()
    {
        if (coroutine != null)
            StopCoroutine(coroutine);

        hudRef.hudRefs.menuBlocker.SetActive(false);
        Singleton<cLocale>.Instance.SetLabelString("KEY_TUTORIAL_TAP_TO_PLACE_MOUNT", rtutorial.placeOnISOLbl);
        rtutorial.selectPlaceOnISOArrow.SetActive(true);
        rtutorial.placeOnISOPopup.SetActive(true);
        tutorialViewRef.AnimatePopupYoyo(rtutorial.placeOnISOPopup, tutorialViewRef.assitantPopupAnimatedScale, 0.2f, 0.35f, global::DG.Tweening.Ease.Linear);

        rtutorial.mountPopup.SetActive(false);
        Singleton<cAnalytics>.Instance.LogTutorialStepEnd(11, "buyMount");
    }

    /// <summary>
    /// Calls ResetCancelButton on the iso UI, after InfantryTentSelected had called
    /// DisableCancelButton.
    /// </summary>
    private void MountPlaced()
    {
        Singleton<cIsoUIView>.Instance.ResetCancelButton();
        rtutorial.selectPlaceOnISOArrow.SetActive(false);
        rtutorial.placeOnISOPopup.SetActive (false);
    }

    /// <summary>
    /// Turns the menu blocker back on, moves PurchaseMount to IntermissionDoQuest, and shows the
    /// equipped message one second later.
    /// </summary>
    public void MountPurchased()
    {
        hudRef.hudRefs.menuBlocker.SetActive(true);
        TutorialStepComplete();
        StartCoroutine(CallMethodAfterWait(MountPurchaseComplete, 1.0f));
    }

    private void MountPurchaseComplete()
    {
        Singleton<cAnalytics>.Instance.LogTutorialStepEnd(12, "placeMount");
        ShowAssistant("KEY_TUTORIAL_SOLDIER_EQUIPPED");
    }

    #endregion

    #region Select Quest
    
    /// <summary>
    /// Restores the saved HUD depths first, then lifts the job button to 16 and its label to 17
    /// above the fade. The job arrow is reparented under the tutorial root.
    /// </summary>
    private void SelectQuest()
    {
        rtutorial.FadeBg.SetActive(true);
        tutorialViewRef.SetHudDefaultDepth();
       
        hudRef.hudRefs.menuBlocker.SetActive(true);
        hudRef.hudRefs.job.depth = 16;

        hudRef.hudRefs.QuestsBtnLbl.depth = hudRef.hudRefs.job.depth + 1;

        Singleton<cAudioUtilities>.Instance.PlaySfxTutorialSelectQuest();
        hudRef.hudRefs.selectJobArrow.SetActive(true);
        hudRef.hudRefs.jobPopup.SetActive (true);
        tutorialViewRef.AnimatePopupYoyo(hudRef.hudRefs.jobPopup, tutorialViewRef.assitantPopupAnimatedScale, 0.2f, 0.35f, global::DG.Tweening.Ease.Linear);

        hudRef.hudRefs.selectJobArrow.transform.parent = tutorialViewRef.tutorial.transform;
        Singleton<cLocale>.Instance.SetLabelString("KEY_TUTORIAL_GO_TO_QUEST", hudRef.hudRefs.selectJoblLbl);
    }

    /// <summary>
    /// Drops the job button two below the menu blocker and reapplies the saved depths. It then
    /// turns on questBlocker, which DoQuest turns off again.
    /// </summary>
    public void QuestSelected()
    {
        rtutorial.FadeBg.SetActive(false);
        hudRef.hudRefs.job.depth = hudRef.hudRefs.menuBlocker.GetComponent<UISprite>().depth - 2;

        hudRef.hudRefs.QuestsBtnLbl.depth = hudRef.hudRefs.job.depth + 1;

        tutorialViewRef.SetHudDefaultDepth();
        hudRef.hudRefs.selectJobArrow.SetActive(false);
        hudRef.hudRefs.jobPopup.SetActive (false);
        rtutorial.questBlocker.SetActive(true);
    }

    /// <summary>
    /// Works only on the passed hub HUD and does not store it; QuestLoaded is the method that keeps
    /// the reference.
    /// </summary>
    public void LoadQuestAndHideButtons(rHubHUD hubHUDRef)
    {
        hubHUDRef.closeButton.enabled = false;
        hubHUDRef.backButton.enabled = false;
    }

    /// <summary>
    /// Stores the hub HUD that DoQuest needs and moves GoToQuest to DoQuest before showing the
    /// welcome message.
    /// </summary>
    public void QuestLoaded(rHubHUD hubHUDRef)
    {
        this.hubHUDRef = hubHUDRef;

        TutorialStepComplete();
        ShowAssistant("KEY_TUTORIAL_WELCOME_TO_BORDERLANDS");
       
        Singleton<cAnalytics>.Instance.LogTutorialStepEnd(14, "visitQuest");
    }

    /// <summary>
    /// Turns on the hub's tutorial blocker, sets canDoQuest and removes the overlay's questBlocker
    /// before showing the do-quest arrow and popup.
    /// </summary>
    private void DoQuest()
    {
        NGUITools.SetActive(hubHUDRef.tutorialBlocker.gameObject, true);
        canDoQuest = true;
        rtutorial.questBlocker.SetActive(false);
        rtutorial.assistantQuestImage.SetActive(false);

        hubHUDRef.doJobArrow.SetActive (true);
        hubHUDRef.doJobPopup.SetActive (true);
        tutorialViewRef.AnimatePopupYoyo(hubHUDRef.doJobPopup, tutorialViewRef.assitantPopupAnimatedScale, 0.2f, 0.35f, global::DG.Tweening.Ease.Linear);
        Singleton<cLocale>.Instance.SetLabelString("KEY_TUTORIAL_DO_QUEST", hubHUDRef.doQuestLbl);
        Singleton<cAnalytics>.Instance.LogTutorialStepEnd(15, "questInfo");
    }

    /// <summary>
    /// Shows the hero-found popup. ShowCloseHeroArrow later passes its label to SmoothLabelFading
    /// together with a second label.
    /// </summary>
    public void QuestComplete()
    {
        rtutorial.closeHeroDialogPopup.SetActive(true);
        tutorialViewRef.AnimatePopupYoyo(rtutorial.closeHeroDialogPopup, tutorialViewRef.assitantPopupAnimatedScale, 0.2f, 0.35f, global::DG.Tweening.Ease.Linear);
        Singleton<cLocale>.Instance.SetLabelString("KEY_TUTORIAL_HERO_FOUND", rtutorial.closeHeroDialogLbl);
        Singleton<cAudioUtilities>.Instance.PlaySfxTutorialGoToAltar();
        Singleton<cAnalytics>.Instance.LogTutorialStepEnd(16, "doQuest");
    }

    /// <summary>
    /// FadeBg is reparented beside the reward panel's close button. SmoothLabelFading is called
    /// with 0 for the first label and 1 for the second before the second label's text is set.
    /// </summary>
    public void ShowCloseHeroArrow()
    {
        if (coroutine != null)
            StopCoroutine(coroutine);

        rtutorial.FadeBg.transform.parent = Singleton<cQuestRewardPanel>.Instance.questRewardPanelRef.closeButton.transform.parent;
        rtutorial.SelectCloseHeroInQuestArrow.SetActive(true);

        tutorialViewRef.SmoothLabelFading(0, rtutorial.closeHeroDialogLbl, 0.3f);
        tutorialViewRef.SmoothLabelFading(1, rtutorial.closeHeroDialogSecondLbl, 0.3f);

        Singleton<cLocale>.Instance.SetLabelString("KEY_TUTORIAL_LETS_RETURN_TO_CAMP", rtutorial.closeHeroDialogSecondLbl);
    }

    /// <summary>
    /// FadeBg goes back to the menu's parent at the menu blocker's depth, the step moves from
    /// DoQuest to DoBattle, and assistantMessage is narrowed by 76. SelectAttack adds the 76 back.
    /// </summary>
    public void QuestClosed()
    {
        if (coroutine != null)
            StopCoroutine(coroutine);

        hudRef.SetHeroImage();
        rtutorial.assistantImage.GetComponent<UISprite>().enabled = true;
        rtutorial.FadeBg.SetActive(false);

        rtutorial.FadeBg.transform.parent = hudRef.hudRefs.menu.gameObject.transform.parent;
        rtutorial.FadeBg.GetComponent<UISprite>().depth = hudRef.hudRefs.menuBlocker.GetComponent<UISprite>().depth;

        TutorialStepComplete();
        rtutorial.SelectCloseHeroInQuestArrow.SetActive(false);
        rtutorial.closeHeroDialogPopup.SetActive(false);
        ShowAssistant("KEY_TUTORIAL_READY_TO_FIGHT");
        rtutorial.assistantMessage.width -= 76;
        Singleton<cAnalytics>.Instance.LogTutorialStepEnd(17, "questRewardHero");
    }

    #endregion

    #region Game Play Tutorial

    /// <summary>
    /// Restores the 76 units of width, releases the menu blocker and lifts the attack button to 16
    /// with its label at 17, above the fade.
    /// </summary>
    private void SelectAttack()
    {
        rtutorial.assistantMessage.width += 76;
        rtutorial.FadeBg.SetActive(true);
        Singleton<cAudioUtilities>.Instance.PlaySfxTutorialAttack();
        hudRef.hudRefs.menuBlocker.SetActive(false);

        hudRef.hudRefs.attack.depth = 16;

        hudRef.hudRefs.attackBtnLbl.depth = hudRef.hudRefs.attack.depth + 1;
        rtutorial.selectAttackArrow.SetActive(true);
        rtutorial.attackPopup.SetActive(true);
        tutorialViewRef.AnimatePopupYoyo(rtutorial.attackPopup, tutorialViewRef.assitantPopupAnimatedScale, 0.2f, 0.35f, global::DG.Tweening.Ease.Linear);
        Singleton<cLocale>.Instance.SetLabelString("KEY_TUTORIAL_GO_TO_BATTLE", rtutorial.battleLbl);
        Singleton<cAnalytics>.Instance.LogTutorialStepEnd(18, "readyForBattle");
    }

    /// <summary>
    /// Puts the attack button one below the menu blocker and its label level with it; a blocker at
    /// 10 gives attack 9 and label 10.
    /// </summary>
    public void AttackSelected()
    {
        rtutorial.FadeBg.SetActive(false);
        hudRef.hudRefs.attack.depth = hudRef.hudRefs.menuBlocker.GetComponent<UISprite>().depth - 1;

        hudRef.hudRefs.attackBtnLbl.depth = hudRef.hudRefs.attack.depth + 1;
        rtutorial.selectAttackArrow.SetActive(false);
        rtutorial.attackPopup.SetActive (false);
    }

    /// <summary>
    /// The flag makes the scout hint show only until the player has pressed attack in the raid list
    /// once; later list loads skip it.
    /// </summary>
    public void RaidListLoaded()
    {
        if (!isRaidAttackBtnClicked)
        {
            rtutorial.selectScoutArrow.SetActive(true);
            rtutorial.attackInRaidPopup.SetActive(true);
            tutorialViewRef.AnimatePopupYoyo(rtutorial.attackInRaidPopup, tutorialViewRef.assitantPopupAnimatedScale, 0.2f, 0.35f, global::DG.Tweening.Ease.Linear);
            Singleton<cAudioUtilities>.Instance.PlaySfxTutorialScout();
            Singleton<cLocale>.Instance.SetLabelString("KEY_TUTORIAL_FOUND_AN_ENEMY", rtutorial.raidAttackLbl);
        }
    }

    /// <summary>
    /// Clears the hint, then forwards the press to cRaids.AttackBtnClicked.
    /// </summary>
    public void RaidListAttackSelected()
    {
        isRaidAttackBtnClicked = true;
        rtutorial.selectScoutArrow.SetActive(false);
        rtutorial.attackInRaidPopup.SetActive (false);
        Singleton<cRaids>.Instance.AttackBtnClicked();
    }

    /// <summary>
    /// Disables the flee and army-info buttons; PlayerTurn disables them again on every turn.
    /// </summary>
    public void BattleStart()
    {
        Singleton<cBattleView>.Instance.rBattleInfo.fleeBtn.enabled = false;
        Singleton<cBattleView>.Instance.rBattle.armyInfoBtn.enabled = false;
    }

    /// <summary>
    /// Logs step 22 on every call, and both BattleSubmitted and BattleClosed call it.
    /// </summary>
    public void DisableAttackArrow()
    {
        Singleton<cAnalytics>.Instance.LogTutorialStepEnd(22, "victory");
        rtutorial.doAttackArrow.SetActive(false);
        rtutorial.doAttackPopup.SetActive (false);
    }

    /// <summary>
    /// Every call increments attackCount, and only counts 2 and 3 change the label: the third call
    /// sets KEY_TUTORIAL_ARMY_ATTACK. The first call, and any call after the third, keeps the text
    /// battleAttackLbl already has.
    /// </summary>
    public void EnableAttackArrow()
    {
        rtutorial.doAttackArrow.SetActive(true);
        rtutorial.doAttackPopup.SetActive (true);
        attackCount++;
        if (attackCount == 2)
        {
            Singleton<cLocale>.Instance.SetLabelString("KEY_TUTORIAL_HERO_ATTACK", rtutorial.battleAttackLbl);
        }
        else if (attackCount == 3)
        {
            Singleton<cLocale>.Instance.SetLabelString("KEY_TUTORIAL_ARMY_ATTACK", rtutorial.battleAttackLbl);
        }
    }

    public void BattleSubmitted()
    {
        rtutorial.doAttackPopup.SetActive(false);
        isBattleSubmitted = true;
        DisableAttackArrow();
    }

    public bool IsBattleSubmitted()
    {
        return isBattleSubmitted;
    }

    /// <summary>
    /// Moves DoBattle to LevelUp, sets the excellent text and moves the arrow and popup to fixed
    /// positions. EnableAttackArrow then increments attackCount, and if that makes the count 2 or 3
    /// the label is overwritten right after the excellent text was set.
    /// </summary>
    public void BattleComplete()
    {
        TutorialStepComplete();
        Singleton<cAnalytics>.Instance.LogTutorialStepEnd(21, "heroAttack");
        rtutorial.doAttackPopup.SetActive (true);
        tutorialViewRef.AnimatePopupYoyo(rtutorial.doAttackPopup, tutorialViewRef.assitantPopupAnimatedScale, 0.2f, 0.35f, global::DG.Tweening.Ease.Linear);
        Singleton<cLocale>.Instance.SetLabelString("KEY_TUTORIAL_EXCELLENT", rtutorial.battleAttackLbl);
        rtutorial.doAttackArrow.transform.localPosition = new Vector3(-113, -130, 0);
        rtutorial.doAttackPopup.transform.localPosition = new Vector3(-160, -230, 0);
        EnableAttackArrow();
    }

    /// <summary>
    /// Cross-fades battleAttackLbl to battleAttackSecondLbl the way ShowCloseHeroArrow does, and
    /// its EnableAttackArrow call also increments attackCount.
    /// </summary>
    public void ShowBattleVictoryArrow()
    {
        if (coroutine != null)
            StopCoroutine(coroutine);

        EnableAttackArrow();

        tutorialViewRef.SmoothLabelFading(0, rtutorial.battleAttackLbl, 0.3f);
        tutorialViewRef.SmoothLabelFading(1, rtutorial.battleAttackSecondLbl, 0.3f);

        Singleton<cLocale>.Instance.SetLabelString("KEY_TUTORIAL_LETS_RETURN_TO_CAMP", rtutorial.battleAttackSecondLbl);
    }

    /// <summary>
    /// Hides the attack hints, which logs step 22, blocks the menu again and starts the level-up
    /// check.
    /// </summary>
    public void BattleClosed()
    {
        if (coroutine != null)
            StopCoroutine(coroutine);

        DisableAttackArrow();
        hudRef.hudRefs.menuBlocker.SetActive(true);
        LevelUp();
    }

    /// <summary>
    /// The army hint is checked first. After ArmyAttackBtnClicked the hero hint shows, and after
    /// HeroSelectedToAttack neither hint shows.
    /// </summary>
    public void PlayerTurn()
    {
        Singleton<cBattleView>.Instance.rBattleInfo.fleeBtn.enabled = false;
        Singleton<cBattleView>.Instance.rBattle.armyInfoBtn.enabled = false;

        if (IsArmyAttack) {
			PlayerTurnWithArmyAttack();
		} else if (IsHeroAttack) {
			PlayerTurnWithHeroAttack();
		}
    }

	private void PlayerTurnWithArmyAttack(){
		Singleton<cAnalytics>.Instance.LogTutorialStepEnd (19, "visitBattle");
		Singleton<cBattleView>.Instance.rTutorialBattle.armyAssistantPopup.SetActive(true);
		Singleton<cLocale>.Instance.SetLabelString("KEY_TUTORIAL_ARMY_ATTACK",Singleton<cBattleView>.Instance.rTutorialBattle.armyAssistantLbl);
	}

    public void ArmyAttackBtnClicked(){
        Singleton<cAnalytics>.Instance.LogTutorialStepEnd(20, "armyAttack");
		Singleton<cBattleView>.Instance.rTutorialBattle.armyAssistantPopup.SetActive(false);
		IsArmyAttack = false;
		IsHeroAttack = true;
	}

	/// <summary>
	/// The popup is reparented under the attacker's leader hero card, so the offset (12, 180, 0)
	/// and the 1.4 scale are relative to that card.
	/// </summary>
	private void PlayerTurnWithHeroAttack(){
		Singleton<cBattleView>.Instance.rTutorialBattle.heroAssistantPopup.SetActive(true);
		Singleton<cBattleView>.Instance.rTutorialBattle.heroAssistantPopup.transform.parent=Singleton<cBattleView>.Instance.AttackerPlayer.LeaderSlot.HeroCard.gameObject.transform;
		Singleton<cBattleView>.Instance.rTutorialBattle.heroAssistantPopup.transform.localPosition = new Vector3(12, 180, 0);
		Singleton<cBattleView>.Instance.rTutorialBattle.heroAssistantPopup.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
		Singleton<cLocale>.Instance.SetLabelString("KEY_TUTORIAL_HERO_ATTACK",Singleton<cBattleView>.Instance.rTutorialBattle.heroAssistantLbl);
	}

	public void HeroSelectedToAttack(){
		Singleton<cBattleView>.Instance.rTutorialBattle.heroAssistantPopup.SetActive(false);
		IsHeroAttack = false;
	}

    #endregion

    #region Level Up

    /// <summary>
    /// Calls SNSLoader.Show(false), then hands off to cLevelUp.CheckForLevelUpInTutorial.
    /// </summary>
    private void LevelUp()
    {
        Singleton<SNSLoader>.Instance.Show(false);
        Singleton<cLevelUp>.Instance.CheckForLevelUpInTutorial();
    }

    /// <summary>
    /// The close button is disabled while the spend-skills hint is showing, and the unlocked-items
    /// scroll panel is set to depth 78.
    /// </summary>
    public void LevelUpDialogOpened()
    {
        Singleton<cLevelUpView>.Instance.levelUpRefs.closeBtn.enabled =false;
        Singleton<cLevelUpView>.Instance.levelUpRefs.unlockedItemsScroll.gameObject.GetComponent<UIPanel>().depth = 78;
        rtutorial.spendSkillsPopup.SetActive(true);
        tutorialViewRef.AnimatePopupYoyo(rtutorial.spendSkillsPopup, tutorialViewRef.assitantPopupAnimatedScale, 0.2f, 0.35f, global::DG.Tweening.Ease.Linear);
        Singleton<cLocale>.Instance.SetLabelString("KEY_TUTORIAL_TIME_TO_SPEND", rtutorial.levelUpLbl);
        rtutorial.selectSpendSkillsArrow.SetActive(true);

    }

    /// <summary>
    /// Cross-fades levelUpLbl to levelUpSecondLbl using the same 0 and 1 arguments as the other
    /// fades, then shows the spend arrow.
    /// </summary>
    public void ShowSpendArrow()
    {
        if (coroutine != null)
            StopCoroutine(coroutine);

        tutorialViewRef.SmoothLabelFading(0, rtutorial.levelUpLbl, 0.3f);
        tutorialViewRef.SmoothLabelFading(1, rtutorial.levelUpSecondLbl, 0.3f);

        Singleton<cLocale>.Instance.SetLabelString("KEY_TUTORIAL_TIME_TO_SPEND", rtutorial.levelUpSecondLbl);
        rtutorial.selectSpendSkillsArrow.SetActive(true);
    }

    public void LevelUpClosed()
    {
        if (coroutine != null)
            StopCoroutine(coroutine);

        rtutorial.selectSpendSkillsArrow.SetActive(false);
        rtutorial.spendSkillsPopup.SetActive(false);
    }

    /// <summary>
    /// Turns on the stats tutorial blocker and places the energy button one above it. The undo
    /// button's default colour is replaced with its disabled colour.
    /// </summary>
    public void SkillsOpened()
    {
        Singleton<cStats>.Instance.statsRef.tutorialBlocker.gameObject.SetActive(true);
        Singleton<cStats>.Instance.statsRef.skillsViewRef.undoBtn.defaultColor = Singleton<cStats>.Instance.statsRef.skillsViewRef.undoBtn.disabledColor;
        rtutorial.addEnergyPopup.SetActive(true);
        tutorialViewRef.AnimatePopupYoyo(rtutorial.addEnergyPopup, tutorialViewRef.assitantPopupAnimatedScale, 0.2f, 0.35f, global::DG.Tweening.Ease.Linear);
        rtutorial.selectAddEnergyArrow.SetActive(true);
        Singleton<cLocale>.Instance.SetLabelString("KEY_TUTORIAL_ASSIGN_SKILL_POINTS", rtutorial.assignSkillsLbl);
        Singleton<cStats>.Instance.statsRef.skillsViewRef.energyBtn.GetComponent<UISprite>().depth = Singleton<cStats>.Instance.statsRef.tutorialBlocker.GetComponent<UISprite>().depth + 1;
    }

    /// <summary>
    /// Moves the highlight by depth: energy goes to blocker-1, save to blocker+1 and the save text
    /// one above that. With the blocker at 30 this gives energy 29, save 31 and text 32.
    /// </summary>
    public void SkillsAssigned()
    {
        rtutorial.addEnergyPopup.SetActive(false);
        rtutorial.selectAddEnergyArrow.SetActive(false);
        rtutorial.saveSkillsPopup.SetActive(true);
        tutorialViewRef.AnimatePopupYoyo(rtutorial.saveSkillsPopup, tutorialViewRef.assitantPopupAnimatedScale, 0.2f, 0.35f, global::DG.Tweening.Ease.Linear);
        rtutorial.selectSaveSkillsArrow.SetActive(true);
        Singleton<cLocale>.Instance.SetLabelString("KEY_TUTORIAL_SAVE_SKILLS_POINTS", rtutorial.saveSkillsLbl);
        Singleton<cStats>.Instance.statsRef.skillsViewRef.energyBtn.GetComponent<UISprite>().depth = Singleton<cStats>.Instance.statsRef.tutorialBlocker.GetComponent<UISprite>().depth - 1;
        Singleton<cStats>.Instance.statsRef.skillsViewRef.saveBtn.GetComponent<UISprite>().depth = Singleton<cStats>.Instance.statsRef.tutorialBlocker.GetComponent<UISprite>().depth + 1;
        Singleton<cStats>.Instance.statsRef.skillsViewRef.saveText.depth = Singleton<cStats>.Instance.statsRef.skillsViewRef.saveBtn.GetComponent<UISprite>().depth + 1;
    }

    /// <summary>
    /// Advances the step, drops the save button below the blocker and raises the stats close button
    /// above it.
    /// </summary>
    public void SkillSaved()
    {
        TutorialStepComplete();
        rtutorial.saveSkillsPopup.SetActive(false);
        rtutorial.selectSaveSkillsArrow.SetActive(false);
        Singleton<cStats>.Instance.statsRef.skillsViewRef.saveBtn.GetComponent<UISprite>().depth = Singleton<cStats>.Instance.statsRef.tutorialBlocker.GetComponent<UISprite>().depth - 1;
        Singleton<cStats>.Instance.statsRef.closeBtnSprite.depth = Singleton<cStats>.Instance.statsRef.tutorialBlocker.GetComponent<UISprite>().depth + 1;
    }

    /// <summary>
    /// Opens name registration as the LevelUp case does, but without advancing the step.
    /// </summary>
    public void SkillClosed()
    {
        RegisterPlayer();
    }

    public void CongradualationLeveledUp()
    {
        ShowAssistant("KEY_TUTORIAL_CONGRATULATION_LEVELED_UP");
    }

    #endregion

    #region Register Player Name

    /// <summary>
    /// Opens the name dialog and shows the register message at y 85, widened by 40. Tap-to-continue
    /// stays disabled until RenameUserCompleted turns it back on.
    /// </summary>
    public void RegisterPlayer()
    {
        Singleton<cRegisterNameDialog>.Instance.Open();
        ShowAssistant("KEY_TUTORIAL_REGISTER_NAME", false, null, 359);
        rtutorial.assistantMessage.transform.localPosition = new Vector3(0, 85, 0);
        rtutorial.registerName.SetActive(true);
        rtutorial.assistantMessage.width += 40;
        rtutorial.tapToContinue.enabled = false;
    }

    /// <summary>
    /// Narrows the message by 60 and fills FMT_NAME with the saved player name in the goals
    /// message. The message returns to the origin and tap-to-continue moves to (155, -120) before
    /// TutorialComplete runs.
    /// </summary>
    public void RenameUserCompleted()
    {
        Singleton<cAnalytics>.Instance.LogTutorialStepEnd(24, "enterName");
        Singleton<cAudioUtilities>.Instance.PlaySfxTutorialCompleted();
        rtutorial.assistantMessage.width -= 60;
        Dictionary<string, string> LocalizedKeys = new Dictionary<string, string>();
        LocalizedKeys.Add("FMT_NAME", Singleton<cData>.Instance.PlayerData.PlayerName);
        ShowAssistant("KEY_TUTORIAL_FIND_ME_IN_THE_GOAL", false, LocalizedKeys, 320);
        rtutorial.assistantMessage.transform.localPosition = Vector3.zero;
        rtutorial.tapToContinue.enabled = true;
        rtutorial.tapToContinue.transform.localPosition = new Vector3(155, -120, 0);
        TutorialComplete();
    }

    #endregion

    #region Completed

    /// <summary>
    /// Removes the assistant blocker and animates the assistant into the goals button while
    /// EnableObjects restores the HUD. The follow-up delay uses the same 0.7 as the animation call,
    /// and tutorialEnd is logged right away, not after the delay.
    /// </summary>
    public void FadeAssistantToGoals()
    {
        rtutorial.assistantBlocker.SetActive(false);
        tutorialViewRef.AnimateAssistantToGoals(tutorialViewRef.tutorial, hudRef.hudRefs.goals, hudRef.hudRefs.goalsNotification, Vector3.zero, 0.7f, Ease.InQuad);
        EnableObjects();

        StartCoroutine(CallMethodAfterWait(EnableFreeSummonAndAnyLiveOpsEventAvailable, 0.7f));
        Singleton<cAnalytics>.Instance.LogEvent("tutorialEnd");
    }

    /// <summary>
    /// Launching the event and building the HUD and market banner priority queues is left until
    /// after the tutorial's final animation delay.
    /// </summary>
    private void EnableFreeSummonAndAnyLiveOpsEventAvailable()
    {
        Singleton<cEvent>.Instance.LaunchEvent();
        Singleton<cHUDSpecialIconPriorityQueue>.Instance.InitializePriorityQueue();
        Singleton<cMarketBannerPriorityQueue>.Instance.InitializePriorityQueue();
        hudRef.CheckAndAddItemsInPriorityQueue();
        hudRef.ShowPriorityItems();
    }
    /// <summary>
    /// Waits with WaitForSeconds, which follows scaled time, so a timeScale of 0 holds the
    /// callback. The callback runs once unless the coroutine is stopped first.
    /// </summary>
    private IEnumerator CallMethodAfterWait(System.Action callback, float delay)
    {
        yield return new WaitForSeconds(delay);
        callback();
    }

    public void RecoverAccount()
    {
        Singleton<cRecoverAccountDialog>.Instance.Open ();
    }

    /// <summary>
    /// After Open, this is the only place the step changes. Incrementing past
    /// IntermissionCompleteGoals gives an unnamed value that ExucuteTutorialStep ignores.
    /// </summary>
    private void TutorialStepComplete()
    {
        tutorialStep++;
    }

    /// <summary>
    /// Moves RegisterName to IntermissionCompleteGoals and sets the completion flag, then writes it
    /// to player prefs so a later ValidateTutorialState reads it back. Enables the town, switches
    /// loading to gameplay mode and logs step 25.
    /// </summary>
    private void TutorialComplete()
    {
        TutorialStepComplete();
        isTutorialCompleted = true;
        Singleton<cIso>.Instance.isoLib.theIsoView.EnableTown();
        Singleton<cPlayerPrefs>.Instance.IsTutorialCompleted = isTutorialCompleted;
        Singleton<cLoading>.Instance.GamePlayModeStart();
        Singleton<cAnalytics>.Instance.LogTutorialStepEnd(25, "tutorialComplete");
    }

    /// <summary>
    /// Restores the saved HUD depths, turns the HUD on, removes the menu blocker and closes the
    /// chat panel.
    /// </summary>
    public void EnableObjects()
    {
        tutorialViewRef.SetHudDefaultDepth();
        tutorialViewRef.SetHudEnableOrDisable(true);
        hudRef.hudRefs.menuBlocker.SetActive(false);
        Singleton<cChat>.Instance.CloseChatPanel();
    }

    /// <summary>
    /// Drops the HUD reference, which Open fetches again, and closes the view.
    /// </summary>
    public void Close()
    {
        hudRef = null;
        tutorialViewRef.Close();
    }
    #endregion
}
