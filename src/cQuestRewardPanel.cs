/*
 * Shows a dialog after a quest that presents either an awarded hero card or an amount of gold.
 * Open stores the reward, builds the panel under the HUD camera and registers it on the view stack
 * with Close as its callback. It then takes the hero branch if a hero was passed, or the gold
 * branch otherwise. Each branch fills its labels and runs a DOTween sequence that scales the
 * reward in, fades the backgrounds up and starts an endless glow spin. Close and GoToAltar both
 * end in CloseView, and both dereference the stored panel, so Open must run first.
 */
using UnityEngine;
using DG.Tweening;

public class cQuestRewardPanel : Singleton<cQuestRewardPanel>
{
    private  cQuestRewardPanel (){}

    /// <summary>
    /// Component on the instantiated prefab that holds every widget; Open sets it and the other
    /// methods dereference it.
    /// </summary>
    public rQuestRewardPanel questRewardPanelRef;

    //data
    mHero awardedHero;
    /// <summary>
    /// Used only on the gold path; which path runs is decided by the hero field above, where
    /// non-null means the hero card is shown.
    /// </summary>
    int awardedGold;

    GameObject questRewardPanel;

    /// <summary>
    /// Set on each Open. When true, Close shows the hub completion screen instead of checking for a
    /// level-up, and the hero view hides the go-to-altar button.
    /// </summary>
    bool isHubCompleted = false;

    public void Open(mHero hero, int gold, bool isHubComplete)
    {
        cAudioUtilities.Instance.PlaySfxMissionMastered();

        isHubCompleted = isHubComplete;
        awardedHero = hero;
        awardedGold = gold;
        questRewardPanel = Instantiate(Resources.Load("QuestRewardPanel")) as GameObject;
        cViewStack.Instance.PushView(questRewardPanel, Close, ViewScreen.Dialog);
        // Setting the parent keeps the world transform, so position and scale are reset afterwards
        // to centre the panel in HUD space at unit size.
        questRewardPanel.transform.parent = cHUD.Instance.hudRefs.camera.transform;
        questRewardPanel.transform.localPosition = Vector3.zero;
        questRewardPanel.transform.localScale = Vector3.one;

        questRewardPanelRef = questRewardPanel.GetComponent<rQuestRewardPanel>();
        // Both backgrounds start invisible; the reward animations fade them to full alpha after
        // the reward has popped in.
        questRewardPanelRef.background1.alpha = 0;
        questRewardPanelRef.glowBackground.alpha = 0;

        if(awardedHero != null)
        {
            ShowAwardedHeroCard();
        }
        else
        {
            ShowAwardedGoldBag();
        }
    }

    public void Close()
    {
        // In tutorial mode, closing goes to the altar flow instead and skips the hub-completion
        // and level-up steps; GoToAltar does its own strip flip and CloseView.
        if (cTutorialNew.Instance.IsTutorialMode())
        {
            GoToAltar();
            return;
        }

        if(isHubCompleted)
        {
            cHubMapPanel.Instance.ShowHubCompletionScreen();
        }
        else
        {
			cLevelUp.Instance.CheckForLevelUp();
        }

        cHubHUD.Instance.FlipBackToOriginalStrip();

        CloseView();
    }

    void CloseView()
    {
        // The view is popped first, and the object is then destroyed through the component
        // reference because the GameObject field has just been cleared.
        cViewStack.Instance.PopView(questRewardPanel);
        questRewardPanel = null;

        Destroy(questRewardPanelRef.gameObject);
    }

    #region HERO REWARD
    void ShowAwardedHeroCard()
    {
        cAudioUtilities.Instance.PlaySfxQuestGetHero();

        // Starts at zero scale so that AnimateHeroReward can grow it to full size.
        questRewardPanelRef.awardedHeroContainer.transform.localScale = Vector3.zero;
        NGUITools.SetActive(questRewardPanelRef.awardedHeroContainer.gameObject, true);
        NGUITools.SetActive(questRewardPanelRef.awardedGoldContainer.gameObject, false);

        // Hidden here; in tutorial mode the animation sequence enables it after the card has slid
        // into place.
        NGUITools.SetActive(questRewardPanelRef.fullScreenCloseButton.gameObject, false);

        // Tutorial mode and hub completion both hide the altar button. Tutorial mode also hides
        // the normal close button and mutes the full-screen button's click, which leaves that
        // button as the only way out.
        if (cTutorialNew.Instance.IsTutorialMode() || isHubCompleted)
        {
            NGUITools.SetActive(questRewardPanelRef.goToAltarButton.gameObject, false);

            if(cTutorialNew.Instance.IsTutorialMode())
            {
                questRewardPanelRef.fullScreenCloseButton.IsEnableClickSound = false;
                NGUITools.SetActive(questRewardPanelRef.closeButton.gameObject, false);
            }
        }

        SetColors();
        LocalizeAllLabels();
        FillUpHeroData();
        AnimateHeroReward();
    }

    void SetColors()
    {
        // Grade indexes GLOW_COLORS from 1, so grade 1 uses entry 0; Grade must be between 1 and
        // the table length.
        questRewardPanelRef.paperBackgroundContainer.color = kAltarOfHeroes.GLOW_COLORS[awardedHero.Grade - 1];
        questRewardPanelRef.heroCardFrameContainer.color = kAltarOfHeroes.GLOW_COLORS[awardedHero.Grade - 1];
    }

    void FillUpHeroData()
    {
		questRewardPanelRef.heroNameLabel.text = awardedHero.GetModifiedHeroName();
		questRewardPanelRef.attackLabel.text = awardedHero.Attack.ToString();
		questRewardPanelRef.defenseLabel.text = awardedHero.Defense.ToString();
		
		// Level 0 skips the level and XP display entirely, and the progress bar placeholder keeps
		// its state from the prefab.
		if (awardedHero.Level != 0)
		{
			int divisor = 0;
			int dividend = 0;
			
			if (awardedHero.Level != 1)
			{
				// Progress is measured within the current level. For example, at level 3 with caps
				// of 300 for level 2 and 600 for level 3 and Exp 420, the divisor is 300 and the
				// dividend is 120. That gives a fill of 0.4 and the text "XP: 120/300".
				divisor = awardedHero.GetExpCap(awardedHero.Level.ToString()) - awardedHero.GetExpCap((awardedHero.Level - 1).ToString());
				dividend = awardedHero.Exp - awardedHero.GetExpCap((awardedHero.Level - 1).ToString());
			}
			else
			{
				// Level 1 has no previous cap, so progress counts from zero experience against the
				// level-1 cap.
				divisor = awardedHero.GetExpCap(awardedHero.Level.ToString());
				dividend = awardedHero.Exp;
			}

            NGUITools.SetActive(questRewardPanelRef.progressBarPlaceholder.gameObject, true);

            questRewardPanelRef.levelTextLabel.text = cLocale.Instance.GetString("KEY_LVL");
            questRewardPanelRef.levelLabel.text = awardedHero.Level.ToString();
			// This is float division, so a divisor of 0 gives infinity or NaN rather than
			// throwing.
			questRewardPanelRef.progressBar.fillAmount = (float)dividend / (float)divisor;
			questRewardPanelRef.expLabel.text = "XP: " + dividend.ToString() + "/" + divisor.ToString();
		}

		questRewardPanelRef.rarityTypeLabel.text = awardedHero.GetGradeName();
		questRewardPanelRef.evoGradeLabel.text = awardedHero.GetHeroEvoGradeName();
		questRewardPanelRef.orderLabel.text = awardedHero.GetOrderName();
		questRewardPanelRef.skillLabel.text = awardedHero.GetHeroSkillName();
		questRewardPanelRef.skillDescriptionLabel.text = awardedHero.GetHeroSkillDescription();
		questRewardPanelRef.heroDescriptionLabel.text = awardedHero.GetHeroDescription();
		questRewardPanelRef.manaValueLabel.text = awardedHero.RequiredMana.ToString();
		questRewardPanelRef.requiredManaLabel.text = "Requires " + awardedHero.RequiredMana.ToString() + " mana";
		
        // Order is also 1-based: order 1 uses ORDER_ICONS[0].
        questRewardPanelRef.orderIcon.spriteName = kHero.ORDER_ICONS[awardedHero.Order - 1];
		//HERO IMAGE
		questRewardPanelRef.heroImage.mainTexture = awardedHero.GetImageNameAccToEvolution();
		
		LoadEvolutionStars();
    }
    #endregion

    #region GOLD REWARD
    void ShowAwardedGoldBag()
    {
        cAudioUtilities.Instance.PlaySfxQuestCoinBag();

        NGUITools.SetActive(questRewardPanelRef.awardedHeroContainer.gameObject, false);
        NGUITools.SetActive(questRewardPanelRef.awardedGoldContainer.gameObject, true);

        // Scaled to zero after activation so that AnimateGoldReward can grow it.
        questRewardPanelRef.awardedGoldContainer.transform.localScale = Vector3.zero;

        // For example, 250 gold shows "250 " followed by the localized KEY_GOLD string.
        questRewardPanelRef.rewardLabel.text = awardedGold.ToString() + " " + cLocale.Instance.GetString("KEY_GOLD");

        AnimateGoldReward();
    }
    #endregion

    #region LOCALIZATION
    public void LocalizeAllLabels()
    {
        // Only the hero view has these labels; the gold label is localized in ShowAwardedGoldBag.
        if(awardedHero != null)
        {
            questRewardPanelRef.evoGradeTextLabel.text = cLocale.Instance.GetString("KEY_EVO_GRADE") + ":";
			questRewardPanelRef.skillTextLabel.text = cLocale.Instance.GetString("KEY_SKILL") + ":";

			cLocale.Instance.SetLabelString("KEY_STORY", questRewardPanelRef.storyTextLabel);
            cLocale.Instance.SetLabelString("KEY_GO_TO_ALTAR", questRewardPanelRef.goToAltarLabel);
        }
    }
    #endregion

    void LoadEvolutionStars()
    {
        // Activates only the first Evolution stars and leaves the rest in their prefab state;
        // Evolution must not exceed the list length.
        for (int starIndex = 0; starIndex < awardedHero.Evolution; starIndex++)
        {
            NGUITools.SetActive(questRewardPanelRef.evolutionStarList[starIndex].gameObject, true);
        }
    }

    #region ANIMATIONS
    void AnimateGoldReward()
    {
        // Timeline: a 0.5 s InExpo scale-in, a 0.25 s punch, then both backgrounds fade to full
        // alpha together over 0.25 s. The glow then starts spinning, and after a 3 s wait the
        // background music fade runs.
        Sequence seq = DOTween.Sequence();
        seq.Append(questRewardPanelRef.awardedGoldContainer.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.InExpo))
            .Append(questRewardPanelRef.awardedGoldContainer.transform.DOPunchPosition(new Vector3(15, 15, 0), 0.25f, 50))
            .Append(DOTween.ToAlpha(() => questRewardPanelRef.background1.color, x => questRewardPanelRef.background1.color = x, 1, 0.25f))
            .Join(DOTween.ToAlpha(() => questRewardPanelRef.glowBackground.color, x => questRewardPanelRef.glowBackground.color = x, 1, 0.25f))
            .AppendCallback(RotateGlow)
            .AppendInterval(3);

        seq.AppendCallback(() =>
        {
            cAudioUtilities.Instance.FadeBgmToVolumeIfEnabled(0.4f, 0.2f);
        });

        seq.Play();
    }

    void AnimateHeroReward()
    {
        Sequence seq = DOTween.Sequence();
        // Same start as the gold sequence. The frame and paper slides are joined after the glow
        // callback, so they run together for 0.25 s once the fade ends, moving to x -185 and x
        // 200.
        seq.Append(questRewardPanelRef.awardedHeroContainer.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.InExpo))
            .Append(questRewardPanelRef.awardedHeroContainer.transform.DOPunchPosition(new Vector3(15, 15, 0), 0.25f, 50))
            .Append(DOTween.ToAlpha(() => questRewardPanelRef.background1.color, x => questRewardPanelRef.background1.color = x, 1, 0.25f))
            .Join(DOTween.ToAlpha(() => questRewardPanelRef.glowBackground.color, x => questRewardPanelRef.glowBackground.color = x, 1, 0.25f))
            .AppendCallback(RotateGlow)
            .Join(questRewardPanelRef.heroCardFrameContainer.transform.DOLocalMoveX(-185, 0.25f).SetEase(Ease.OutCirc))
            .Join(questRewardPanelRef.paperBackgroundContainer.transform.DOLocalMoveX(200, 0.25f).SetEase(Ease.OutCirc));

        // Appended after the slides, so the tutorial gets its close button and quest-complete
        // notice as soon as the card settles, before the 3 s wait.
        if(cTutorialNew.Instance.IsTutorialMode())
        {
            seq.AppendCallback(EnableFullScreenCloseButton)
                .AppendCallback(()=> { cTutorialNew.Instance.QuestComplete(); });
        }

        seq.AppendInterval(3)
            .AppendCallback(() =>
            {
                cAudioUtilities.Instance.FadeBgmToVolumeIfEnabled(0.4f, 0.2f);
            }).Play();
    }

    void EnableFullScreenCloseButton()
    {
        NGUITools.SetActive(questRewardPanelRef.fullScreenCloseButton.gameObject, true);
        
    }

    void RotateGlow()
    {
        Sequence seq = DOTween.Sequence();
        // Adds -360 degrees on the local z axis over 25 s at constant speed. A loop count of -1
        // repeats it forever, and the sequence is not stored, so nothing here stops it.
        seq.Append(questRewardPanelRef.glowBackground.gameObject.transform.DORotate(new Vector3(0, 0, -360),
            25, RotateMode.LocalAxisAdd).SetEase(Ease.Linear));
        seq.SetLoops(-1);
        seq.Play();
    }
    #endregion

    /// <summary>
    /// Reached from the altar button and from Close in tutorial mode. The panel is removed before
    /// the branch; the tutorial branch closes the hub HUD and reports the quest closed, and
    /// otherwise the altar of heroes opens.
    /// </summary>
    public void GoToAltar()
    {
        cHubHUD.Instance.FlipBackToOriginalStrip();
        cHubMapPanel.Instance.Enable2DCameraEventType(false);
        CloseView();
        if(cTutorialNew.Instance.IsTutorialMode())
        {
            cHubHUD.Instance.Close();
            cTutorialNew.Instance.QuestClosed();
        }
        else
        {
            cAltarMainPanel.Instance.OpenAltarOfHeroes(false, cAltarMainPanel.CurrentTab.None, false, false);
        }
    }
}
