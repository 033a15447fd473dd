/*
 * Owns the full-screen stats view with its skills and armory tabs. On first use Open loads the
 * view from the cache and registers CheckToClose as the view-stack close handler; on later calls
 * it only swaps tabs. Either way it then opens the requested tab, fills the header and badge and
 * hides the HUD. currentTab records the active tab, CloseTab hides it and resets it to None, and
 * the Load*Tab methods switch between tabs. Leaving goes through CheckToClose, which can save
 * pending skill points before Close tears the view down.
 */
using UnityEngine;

public class cStats : Singleton<cStats>
{
    /// <summary>
    /// Holds None only between CloseTab and the next tab being set. SelectTab changes nothing while
    /// it is None.
    /// </summary>
    public cStats.CurrentView currentTab;
    public rStats statsRef;
    private UITexture mask;
    private Shader shader;
    public bool isOpen;
    private GameObject statsPrefab;
    private bool shouldToggleHUD;
    private string selectedTabName;
    private string normalTabName;
    public Color disableStateColor;

    protected cStats()
    {
        this.selectedTabName = "tabSelected";
        this.normalTabName = "tabUnselected";
        // White at about half opacity, used by cSkillsView as the disabled colour of its buttons.
        this.disableStateColor = new Color(1f, 1f, 1f, 0.50980395f);
    }

    public void Open(cStats.CurrentView type, bool shouldToggleHUD = true)
    {
        // On first open the view is parented under the HUD camera at local origin and unit scale,
        // then pushed on the view stack. When already open, the existing view is reused and only
        // the active tab is closed.
        if (!this.isOpen)
        {
            this.statsPrefab = Singleton<cViewCache>.Instance.GetView("stats");
            this.statsRef = this.statsPrefab.GetComponent<rStats>();
            this.statsPrefab.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
            this.statsPrefab.transform.localPosition = Vector3.zero;
            this.statsPrefab.transform.localScale = Vector3.one;
            this.currentTab = cStats.CurrentView.None;
            Singleton<cViewStack>.Instance.PushView(this.statsPrefab, new System.Action(this.CheckToClose), ViewScreen.FullScreenBlurr);
        }
        else
        {
            this.CloseTab();
        }
        // Must come before Init and SelectTab, because SelectTab reads the currentTab that
        // OpenCurrentTab sets.
        this.OpenCurrentTab(type);
        this.Init();
        this.SetSkillNotifications(Singleton<cData>.Instance.PlayerData.SkillPoints);
        this.SelectTab();
        Singleton<cHUD>.Instance.DisableHud();
        this.isOpen = true;
        Singleton<cHubMapPanel>.Instance.CheckForHubMapOpenedAndEnable2DCameraEventType(false);
        if (Singleton<cTutorialNew>.Instance.IsTutorialMode())
        {
            Singleton<cTutorialNew>.Instance.SkillsOpened();
        }
    }

    private void OpenCurrentTab(cStats.CurrentView type)
    {
        // Any other type, None included, opens the armory.
        if (type == cStats.CurrentView.skills)
        {
            this.currentTab = cStats.CurrentView.skills;
            NGUITools.SetActive(this.statsRef.skillsViewRef.gameObject, true);
            Singleton<cSkills>.Instance.Open();
        }
        else
        {
            this.currentTab = cStats.CurrentView.armory;
            NGUITools.SetActive(this.statsRef.armoryViewRef.gameObject, true);
            Singleton<cArmory>.Instance.Open(false);
        }
    }

    private void Init()
    {
        if (Singleton<cTutorialNew>.Instance.IsTutorialMode())
        {
            this.statsRef.playerName.text = Singleton<cTutorialNew>.Instance.tutorialPlayerName;
        }
        else
        {
            this.statsRef.playerName.text = Singleton<cData>.Instance.PlayerData.PlayerName;
        }
        this.statsRef.playerLevel.text = Singleton<cData>.Instance.PlayerData.Level.ToString();
        this.statsRef.coins.text = Singleton<cData>.Instance.PlayerData.Gold.ToString();
        this.statsRef.gems.text = Singleton<cData>.Instance.PlayerData.Gems.ToString();
        Singleton<cLocale>.Instance.SetLabelString("KEY_SKILLS", this.statsRef.skillsTabLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_EQUIPMENT", this.statsRef.armoryTabLabel);
        this.shader = this.statsRef.shader;
        this.mask = this.statsRef.mask;
        this.statsRef.heroImage.transform.localPosition = new Vector3(-4f, -105f, 0f);
        // With no alliance id the player info group moves to y -14; otherwise it sits at 0.
        if (Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceId == null)
        {
            this.statsRef.playerInfoGrp.localPosition = new Vector3(this.statsRef.playerInfoGrp.localPosition.x, -14f, this.statsRef.playerInfoGrp.localPosition.z);
        }
        else
        {
            this.statsRef.playerInfoGrp.localPosition = new Vector3(this.statsRef.playerInfoGrp.localPosition.x, 0f, this.statsRef.playerInfoGrp.localPosition.z);
        }
        // The name and sigil are filled only when a name exists; otherwise the whole alliance
        // group is hidden.
        if (Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceName != null)
        {
            this.statsRef.allianceName.text = Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceName;
            this.statsRef.allianceImage.spriteName = Singleton<cAllianceUtills>.Instance.GetAllianceSigilName(Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceSigil);
        }
        else
        {
            this.statsRef.allianceInfoGrp.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns null without touching the sprite when there is no leader. Otherwise the sprite is
    /// masked using the evolution offsets and moved by -0.67 times each offset, so an x offset of
    /// 30 moves it about 20 units left.
    /// </summary>
    private Texture CreateHero(UITexture heroSprite)
    {
        mHero hero = Singleton<cData>.Instance.PlayerData.Leader;
        if (hero == null)
        {
            return null;
        }
        Texture imageNameAccToEvolution = hero.GetImageNameAccToEvolution();
        heroSprite.mainTexture = imageNameAccToEvolution;
        float x = hero.GetImageOffsetsAccToEvolution().x;
        float y = hero.GetImageOffsetsAccToEvolution().y;
        GenericHelper.MaskTexture(heroSprite, this.mask, new Vector2(x, y), this.shader);
        heroSprite.transform.localPosition = new Vector3(heroSprite.transform.localPosition.x + x * -0.67f, heroSprite.transform.localPosition.y + y * -0.67f, heroSprite.transform.position.z);
        return imageNameAccToEvolution;
    }

    public void CheckToClose()
    {
        // Yes saves with shouldClose true, so the close waits for the server to confirm. No closes
        // at once and drops the pending points.
        if (Singleton<cSkills>.Instance.HasUpdatedSkills())
        {
            Singleton<cYesNoDialog>.Instance.Show("KEY_CONFIRMATION", "KEY_SAVE_SKILL_POINTS_ON_EXIT", "KEY_YES", "KEY_NO", new cYesNoDialog.CallBackYesDelegate(this.SaveSkillsBeforeClose), new cYesNoDialog.CallBackNoDelegate(this.Close), false, 0);
        }
        else
        {
            this.Close();
        }
    }

    public void Close()
    {
        // Close clears cSkills.isOpen, so the next skills tab load runs cSkills.Open again and
        // starts with nothing pending. The armory sort and list flag are also reset for the next
        // visit.
        this.isOpen = false;
        this.CloseTab();
        UnityEngine.Object.Destroy(this.statsRef.gameObject);
        Singleton<cHUD>.Instance.EnableHud();
        Singleton<cArmory>.Instance.sortType = cArmory.SortType.attack;
        Singleton<cArmory>.Instance.ListsInitialized = false;
        Singleton<cHubMapPanel>.Instance.CheckForHubMapOpenedAndEnable2DCameraEventType(true);
        Singleton<cViewStack>.Instance.PopView(this.statsPrefab);
        Singleton<cSkills>.Instance.isOpen = false;
        if (Singleton<cTutorialNew>.Instance.IsTutorialMode())
        {
            Singleton<cTutorialNew>.Instance.SkillClosed();
        }
    }

    public void HideStatsView()
    {
        this.statsRef.gameObject.SetActive(false);
    }

    public void ShowStatsView()
    {
        // Brings back the view hidden by HideStatsView, hides the HUD again and reopens the armory
        // with true.
        Singleton<cHUD>.Instance.DisableHud();
        this.statsRef.gameObject.SetActive(true);
        Singleton<cArmory>.Instance.Open(true);

    }

    public void SaveSkillsBeforeClose()
    {
        // Yes handler of the exit dialog in CheckToClose.
        Singleton<cSkills>.Instance.AssignSkills(true);
    }

    public void LoadSkillsTab()
    {
        if (this.currentTab == cStats.CurrentView.skills)
        {
            return;
        }
        this.CloseTab();
        this.currentTab = cStats.CurrentView.skills;
        NGUITools.SetActive(this.statsRef.skillsViewRef.gameObject, true);
        // cSkills.Open is skipped when cSkills is already open, so the pending counters survive.
        // SetLabelsOnTabSwitch then redraws them.
        if (!Singleton<cSkills>.Instance.isOpen)
        {
            Singleton<cSkills>.Instance.Open();
        }
        this.SelectTab();
        Singleton<cSkills>.Instance.SetLabelsOnTabSwitch();
    }

    public void LoadArmoryTab()
    {
        if (this.currentTab == cStats.CurrentView.armory)
        {
            return;
        }
        this.CloseTab();
        this.currentTab = cStats.CurrentView.armory;
        NGUITools.SetActive(this.statsRef.armoryViewRef.gameObject, true);
        this.SelectTab();
        Singleton<cArmory>.Instance.Open(false);
    }

    public void CloseTab()
    {
        // The skills tab is only hidden, leaving cSkills state intact. The armory view is closed
        // through cArmoryView before its object is hidden.
        if (this.currentTab == cStats.CurrentView.skills)
        {
            NGUITools.SetActive(this.statsRef.skillsViewRef.gameObject, false);
        }
        else if (this.currentTab == cStats.CurrentView.armory)
        {
            Singleton<cArmoryView>.Instance.Close();
            NGUITools.SetActive(this.statsRef.armoryViewRef.gameObject, false);
        }
        this.currentTab = cStats.CurrentView.None;
    }

    public void SelectTab()
    {
        if (this.currentTab == cStats.CurrentView.skills)
        {
            this.statsRef.skillsTab.normalSprite = this.selectedTabName;
            this.statsRef.armoryTab.normalSprite = this.normalTabName;
            GenericHelper.SetSelectedTabTextColor(this.statsRef.skillsTabLabel);
            GenericHelper.SetUnselectedTabTextColor(this.statsRef.armoryTabLabel);
        }
        else if (this.currentTab == cStats.CurrentView.armory)
        {
            this.statsRef.armoryTab.normalSprite = this.selectedTabName;
            this.statsRef.skillsTab.normalSprite = this.normalTabName;
            GenericHelper.SetSelectedTabTextColor(this.statsRef.armoryTabLabel);
            GenericHelper.SetUnselectedTabTextColor(this.statsRef.skillsTabLabel);
        }
    }

    public void RefreshStats()
    {
        this.statsRef.coins.text = Singleton<cData>.Instance.PlayerData.Gold.ToString();
        this.statsRef.gems.text = Singleton<cData>.Instance.PlayerData.Gems.ToString();
    }

    public void SetSkillNotifications(int skillsCount)
    {
        // Only a positive count shows the badge; zero or negative hides it. cSkills passes its
        // remaining balance, so the badge follows pending changes.
        if (skillsCount > 0)
        {
            NGUITools.SetActive(this.statsRef.notification, true);
            this.statsRef.notificationLbl.text = skillsCount.ToString();
        }
        else
        {
            NGUITools.SetActive(this.statsRef.notification, false);
        }
    }

    public enum CurrentView
    {
        None,
        skills,
        armory
    }
}
