/*
 * Drives the main game HUD: it copies player resources, level, league, hero portrait and alliance
 * into the widgets held by rHUD, counts down stamina, energy, sale and item-pack timers, and sends
 * HUD button presses to other singleton controllers. Awake finds the rHUD, OnEnable subscribes to
 * alliance and feedback events, and Initialize fills the labels and scales the top-left group to
 * 5x so that AnimateHudPosition can tween it back to normal size. When that tween ends outside
 * tutorial mode, the special-icon and market-banner priority queues are built and shown. Tick does
 * its work at most once per whole second, however often it is called. The Plus/Minus handlers edit
 * the scale, offset and footprint of the selected iso object and save scale changes to the live
 * catalog.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

/// <summary>
/// A single shared instance, reached through Singleton&lt;cHUD&gt;.Instance as the other
/// controllers here are. Most methods read from and write to the hudRefs widgets, so hudRefs must
/// be set in Awake before anything else runs.
/// </summary>
public class cHUD : Singleton<cHUD>
{
    /// <summary>
    /// The value stored through UpdateSpecialIconType and checked through CompareSpecialIconType.
    /// Backed by int, with None as 0 and GemSale as 4.
    /// </summary>
    public enum SpecialIconType : int 
    {
        None,
        Summon,
        FreeSummon,
        ItemPack,
        GemSale
    }

    /// <summary>
    /// Set true by Initialize. While it is false, SetName and RefreshHudLabels return without
    /// touching any label.
    /// </summary>
    public bool isOpen;

    /// <summary>
    /// Reset to false by Initialize. This class never reads it.
    /// </summary>
    public bool isOfferShown;

    private rOfferIcon rOfferIcon;

    /// <summary>
    /// Reference instant for Tick's whole-second clock, set in Start. Only differences between two
    /// timestamps are used, so the chosen instant only shifts the count.
    /// </summary>
    private System.DateTime epochStart;

    /// <summary>
    /// Timestamp at which Tick last did its work. Starts at 0, so the first Tick after Start always
    /// passes the one-second check.
    /// </summary>
    private int prevTime;

    /// <summary>
    /// Whole seconds since epochStart, recomputed at the start of every Tick.
    /// </summary>
    private int timestamp;

    public rHUD hudRefs;

    /// <summary>
    /// True while the More subset is expanded. While it is true, ToggleMoreBtnNotification leaves
    /// the More badge alone, because the per-button badges are showing instead.
    /// </summary>
    private bool isMoreButtonOpen;

    /// <summary>
    /// Copied from hudRefs in Initialize and passed to GenericHelper.MaskTexture when drawing the
    /// hero portrait.
    /// </summary>
    private UITexture mask;

    private UnityEngine.Shader shader;

    /// <summary>
    /// Guard shared by AnimateMoreBtnSubsetOn and AnimateMoreBtnSubsetOff. If a coroutine starts
    /// while the other's 0.13 s slide is still running, it does nothing at all.
    /// </summary>
    private bool isAnimationPlaying;

    private SpecialIconType specialIconType;

    protected cHUD()
    {
    }

    /// <summary>
    /// Awake runs before OnEnable and Start, so every later use of hudRefs depends on an rHUD
    /// existing in the loaded scene.
    /// </summary>
    public void Awake()
    {
        this.hudRefs = Object.FindObjectOfType<rHUD>();
    }

    private void OnEnable()
    {
        // Each of these four alliance-membership events re-runs RefreshHudLabels, so the alliance
        // sigil, name and the other labels follow the change.
        Singleton<cMyAllianceUpdated>.Instance.OnAllianceLeave.AddListener(new UnityEngine.Events.UnityAction(this.RefreshHudLabels));
        Singleton<cInbox>.Instance.OnPlayerKicked.AddListener(new UnityEngine.Events.UnityAction(this.RefreshHudLabels));
        Singleton<cJoinAlliance>.Instance.OnAllianceJoined.AddListener(new UnityEngine.Events.UnityAction(this.RefreshHudLabels));
        Singleton<cManageAllianceUpdated>.Instance.OnDisbandAlliance.AddListener(new UnityEngine.Events.UnityAction(this.RefreshHudLabels));
        Singleton<cUserFeedback>.Instance.onNotificationCountUpdated.AddListener(UpdateUserFeedbackNotificationCount);
        // Subscribing before fetching means the count that comes back reaches
        // UpdateUserFeedbackNotificationCount.
        Singleton<cUserFeedback>.Instance.FetchNotificationCount();
    }

    /// <summary>
    /// The count arrives as a string and only the exact text "0" hides the bubble. Any other text
    /// shows the bubble and becomes its label, so "3" displays as 3.
    /// </summary>
    public void UpdateUserFeedbackNotificationCount(string count)
    {
        if (count == "0")
        {
            this.hudRefs.userFeedbackNotificationBubble.SetActive(false);
        }
        else
        {
            this.hudRefs.userFeedbackNotificationBubble.SetActive(true);
            this.hudRefs.userFeedbackNotificationCount.text = count;
        }
    }

    private void OnDisable()
    {
        // These are new delegate instances, but UnityEvent matches listeners by target and method,
        // so each call removes the listener that OnEnable added.
        Singleton<cMyAllianceUpdated>.Instance.OnAllianceLeave.RemoveListener(new UnityEngine.Events.UnityAction(this.RefreshHudLabels));
        Singleton<cInbox>.Instance.OnPlayerKicked.RemoveListener(new UnityEngine.Events.UnityAction(this.RefreshHudLabels));
        Singleton<cJoinAlliance>.Instance.OnAllianceJoined.RemoveListener(new UnityEngine.Events.UnityAction(this.RefreshHudLabels));
        Singleton<cManageAllianceUpdated>.Instance.OnDisbandAlliance.RemoveListener(new UnityEngine.Events.UnityAction(this.RefreshHudLabels));
        Singleton<cUserFeedback>.Instance.onNotificationCountUpdated.RemoveListener(UpdateUserFeedbackNotificationCount);
    }

    private void Start()
    {
        // EnableHud fades the HUD panel in and refreshes the More badge from current player data.
        this.EnableHud();
        this.DisableIsoEditor();
        this.epochStart = new System.DateTime(1970, 1, 1, 8, 0, 0, System.DateTimeKind.Utc);
    }

    /// <summary>
    /// Must run before AnimateHudPosition. It sets isOpen, which RefreshHudLabels and SetName need,
    /// and copies mask and shader before SetHeroImage uses them.
    /// </summary>
    public void Initialize()
    {
        this.SetLocalizeStrings();
        this.hudRefs.playerNameLbl.text = Singleton<cData>.Instance.PlayerData.PlayerName;
        this.isOpen = true;
        this.isMoreButtonOpen = false;
        this.RefreshHudLabels();
        this.UpdateNewsCountNotification();
        this.UpdateGoalsCountNotification();
        // Scales the top-left group to five times its size. AnimateHudPosition later tweens this
        // same transform back to Vector3.one.
        this.hudRefs.topLeftItems.parent.localScale = new UnityEngine.Vector3(5f, 5f, 0f);
        this.isOfferShown = false;
        this.shader = this.hudRefs.shader;
        this.mask = this.hudRefs.mask;
        this.SetHeroImage();
        this.ShowPlayerLeague();
        // Both calls come after the HUD labels and portrait are set.
        Singleton<cSummon>.Instance.CheckSummonTier();
        Singleton<cLiveOpsHUD>.Instance.SetLiveOpsTimers();
    }

    public void SetLocalizeStrings()
    {
        // Each key is resolved by cLocale into the text of its matching label. Call this again
        // after a language change.
        Singleton<cLocale>.Instance.SetLabelString("KEY_DOMINION", this.hudRefs.dominionLbl);
        Singleton<cLocale>.Instance.SetLabelString("KEY_MARKET", this.hudRefs.menuBtnLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_BATTLE", this.hudRefs.attackBtnLbl);
        Singleton<cLocale>.Instance.SetLabelString("KEY_QUESTS", this.hudRefs.QuestsBtnLbl);
        Singleton<cLocale>.Instance.SetLabelString("KEY_MENU", this.hudRefs.moreBtnLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_SKILLS", this.hudRefs.skillBtnLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_EQUIPMENT", this.hudRefs.equipmentBtnLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_VAULT", this.hudRefs.vaultBtnLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_SALE", this.hudRefs.salesBannerLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_LIMITED", this.hudRefs.itemPackBannerLabel);
    }

    private void ShowPlayerLeague()
    {
        // Looks up the player's CurrentLeague in the league data. Category and Division are
        // 1-based, so Category 1 selects LEAGUE_TEXTHOLDERS[0] and Division 3 selects
        // ROMAN_NUMERALS[2].
        mLeague mLeague = GenericHelper.GetValue<string, mLeague>(Singleton<cData>.Instance.GameData.LeaguesData, Singleton<cData>.Instance.PlayerData.CurrentLeague);
        this.hudRefs.leagueBadgeImage.mainTexture = Singleton<cCatalog>.Instance.GetImage(mLeague.ImageDic);
        this.hudRefs.leagueBadgeTextHolder.mainTexture = (Resources.Load(kLeaderboard.LEAGUE_TEXTHOLDERS[mLeague.Category - 1]) as Texture);
        this.hudRefs.leagueSubCategoryLabel.text = kLeaderboard.ROMAN_NUMERALS[mLeague.Division - 1];
    }

    /// <summary>
    /// With a leader, the portrait container is shown, the portrait is reset to
    /// kHud.HUD_HERO_DEFAULT_POS and then redrawn. Without one, only the placeholder image shows.
    /// </summary>
    public void SetHeroImage()
    {
        if (Singleton<cData>.Instance.PlayerData.Leader != null)
        {
            NGUITools.SetActive(this.hudRefs.heroImage.transform.parent.gameObject, true);
            NGUITools.SetActive(this.hudRefs.noHeroImage.gameObject, false);
            // The reset has to come first because CreateHero shifts from the current position.
            // Without it, every call would push the portrait further away.
            this.hudRefs.heroImage.transform.localPosition = kHud.HUD_HERO_DEFAULT_POS;
            this.CreateHero(this.hudRefs.heroImage);
        }
        else
        {
            NGUITools.SetActive(this.hudRefs.heroImage.transform.parent.gameObject, false);
            NGUITools.SetActive(this.hudRefs.noHeroImage.gameObject, true);
        }
    }

    /// <summary>
    /// Sets the leader's evolution-dependent texture on the sprite, masks it with the shared mask
    /// and shader at the image offset, and returns the texture. It returns null and changes nothing
    /// when there is no leader.
    /// </summary>
    private UnityEngine.Texture CreateHero(UITexture heroSprite)
    {
        mHero mHero = Singleton<cData>.Instance.PlayerData.Leader;
        if (mHero == null)
        {
            return null;
        }

        UnityEngine.Texture imageNameAccToEvolution = mHero.GetImageNameAccToEvolution();
        heroSprite.mainTexture = imageNameAccToEvolution;
        float x = mHero.GetImageOffsetsAccToEvolution().x;
        float y = mHero.GetImageOffsetsAccToEvolution().y;
        GenericHelper.MaskTexture(heroSprite, this.mask, new UnityEngine.Vector2(x, y), this.shader);
        // Moves the sprite against its image offset by 0.37 per unit. An offset of (10, -20)
        // shifts it by (-3.7, +7.4) from the default position set in SetHeroImage. Z is taken from
        // the world position, not the local one.
        heroSprite.transform.localPosition = new UnityEngine.Vector3(heroSprite.transform.localPosition.x + x * (-0.37f), heroSprite.transform.localPosition.y + y * (-0.37f), heroSprite.transform.position.z);
        return imageNameAccToEvolution;
    }

    /// <summary>
    /// Grows the selected iso object's sprite and its ghost box together by 0.1, so a scale of 1.0
    /// becomes 1.1. It shows the scaled bounds and the factor in isoObjectScale and saves the new
    /// scale to the live catalog.
    /// </summary>
    public void PlusClicked()
    {
        if (Singleton<cIso>.Instance.isoLib.theIsoView.getSelectedObject() != null)
        {
            float num = Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.sprite.getScaleX();
            num += 0.1f;
            Singleton<cIso>.Instance.isoLib.theIsoView.getGhostBoxSprite().Scale = num;
            Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.sprite.Scale = num;
            UnityEngine.Vector2 vector = Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.sprite.GetBounds().size * num;
            this.hudRefs.isoObjectScale.text = vector.ToString() + " x " + num;
            this.SaveScaleInfo(num);
        }
    }

    /// <summary>
    /// Gets the live-catalog entry for the selected object's item id and writes the scale under
    /// "CustomScale". Remove-then-Add avoids the duplicate-key exception that Dictionary.Add
    /// throws. The entry is then stored back under the same key and SaveLiveCatalog is called.
    /// </summary>
    public void SaveScaleInfo(float scale)
    {
        System.Collections.Generic.Dictionary<string, object> dictionary = GenericHelper.GetValue<string, object>(Singleton<cData>.Instance.GameData.LiveCatalogDictionary, Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.itemID.ToString()) as System.Collections.Generic.Dictionary<string, object>;
        if (dictionary.ContainsKey("CustomScale"))
        {
            dictionary.Remove("CustomScale");
        }
        dictionary.Add("CustomScale", scale);
        Singleton<cData>.Instance.GameData.LiveCatalogDictionary.Remove(Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.itemID.ToString());
        Singleton<cData>.Instance.GameData.LiveCatalogDictionary.Add(Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.itemID.ToString(), dictionary);
        Singleton<cData>.Instance.SaveLiveCatalog();
    }

    /// <summary>
    /// Reads back what SaveScaleInfo stored. An object whose catalog entry has a "CustomScale" gets
    /// that sprite scale, and other objects keep theirs.
    /// </summary>
    public void CheckScale(IsoObject isoObject)
    {
        System.Collections.Generic.Dictionary<string, object> dictionary = GenericHelper.GetValue<string, object>(Singleton<cData>.Instance.GameData.LiveCatalogDictionary, (isoObject.userData as mIsoObjectExt).ItemID.ToString()) as System.Collections.Generic.Dictionary<string, object>;
        if (dictionary.ContainsKey("CustomScale"))
        {
            isoObject.sprite.Scale = GenericHelper.GetFloat("CustomScale", dictionary);
        }
    }

    /// <summary>
    /// Like PlusClicked but subtracts 0.1, and only when the scale is above zero. SaveScaleInfo
    /// runs either way, so at zero or below the unchanged scale is written again.
    /// </summary>
    public void MinusClicked()
    {
        if (Singleton<cIso>.Instance.isoLib.theIsoView.getSelectedObject() != null)
        {
            float num = Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.sprite.getScaleX();
            if (num > 0f)
            {
                num -= 0.1f;
                Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.sprite.Scale = num;
                Singleton<cIso>.Instance.isoLib.theIsoView.getGhostBoxSprite().Scale = num;
                UnityEngine.Vector2 vector = Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.sprite.GetBounds().size * num;
                this.hudRefs.isoObjectScale.text = vector.ToString() + " x " + num;
            }
            this.SaveScaleInfo(num);
        }
    }

    /// <summary>
    /// The offset moves in steps of 2 while the label shows half the value. An offset y of 4
    /// becomes 6 and the label reads 3. The three methods that follow use the same scheme for the
    /// other direction and axis.
    /// </summary>
    public void PlusOffsetYClicked()
    {
        if (Singleton<cIso>.Instance.isoLib.theIsoView.getSelectedObject() != null)
        {
            float num = Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.spriteOffset.y;
            num += 2f;
            Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.spriteOffset = new UnityEngine.Vector2(Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.spriteOffset.x, num);
            this.hudRefs.yOffsetLbl.text = (num / 2f).ToString();
        }
    }

    public void MinusOffsetYClicked()
    {
        if (Singleton<cIso>.Instance.isoLib.theIsoView.getSelectedObject() != null)
        {
            float num = Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.spriteOffset.y;
            num -= 2f;
            Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.spriteOffset = new UnityEngine.Vector2(Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.spriteOffset.x, num);
            this.hudRefs.yOffsetLbl.text = (num / 2f).ToString();
        }
    }

    public void PlusOffsetXClicked()
    {
        if (Singleton<cIso>.Instance.isoLib.theIsoView.getSelectedObject() != null)
        {
            float num = Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.spriteOffset.x;
            num += 2f;
            Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.spriteOffset = new UnityEngine.Vector2(num, Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.spriteOffset.y);
            this.hudRefs.xOffsetLbl.text = (num / 2f).ToString();
        }
    }

    public void MinusOffsetXClicked()
    {
        if (Singleton<cIso>.Instance.isoLib.theIsoView.getSelectedObject() != null)
        {
            float num = Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.spriteOffset.x;
            num -= 2f;
            Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.spriteOffset = new UnityEngine.Vector2(num, Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.spriteOffset.y);
            this.hudRefs.xOffsetLbl.text = (num / 2f).ToString();
        }
    }

    /// <summary>
    /// size.x counts pivot rows. Each added row copies the first row's object into pivotRows, so
    /// pivotRows.Count follows size.x.
    /// </summary>
    public void PlusRowsClicked()
    {
        if (Singleton<cIso>.Instance.isoLib.theIsoView.getSelectedObject() != null)
        {
            float num = Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.size.x;
            num += 1f;
            Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.size = new UnityEngine.Vector2(num, Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.size.y);
            this.hudRefs.rowsPivotLbl.text = num.ToString();
            Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.pivotRows.Add(Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.pivotRows[0]);
        }
    }

    /// <summary>
    /// Refuses to go below one row. The last pivot row is removed so the list shrinks with size.x.
    /// </summary>
    public void MinusRowsClicked()
    {
        if (Singleton<cIso>.Instance.isoLib.theIsoView.getSelectedObject() != null && Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.size.x > 1f)
        {
            float num = Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.size.x;
            num -= 1f;
            Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.size = new UnityEngine.Vector2(num, Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.size.y);
            this.hudRefs.rowsPivotLbl.text = num.ToString();
            Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.pivotRows.RemoveAt(Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.pivotRows.Count - 1);
        }
    }

    /// <summary>
    /// size.y counts columns. Only the first pivot row gets a new cell, a copy of its first
    /// element.
    /// </summary>
    public void PlusColumnsClicked()
    {
        if (Singleton<cIso>.Instance.isoLib.theIsoView.getSelectedObject() != null)
        {
            float num = Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.size.y;
            num += 1f;
            Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.size = new UnityEngine.Vector2(Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.size.x, num);
            this.hudRefs.columnPivotLbl.text = num.ToString();
            System.Collections.Generic.List<object> firstRow = (System.Collections.Generic.List<object>)Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.pivotRows[0];
            firstRow.Add(firstRow[0]);
        }
    }

    /// <summary>
    /// Refuses to go below one column. The last cell of the first pivot row is removed.
    /// </summary>
    public void MinusColumnsClicked()
    {
        if (Singleton<cIso>.Instance.isoLib.theIsoView.getSelectedObject() != null && Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.size.y > 1f)
        {
            float num = Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.size.y;
            num -= 1f;
            Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.size = new UnityEngine.Vector2(Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.size.x, num);
            this.hudRefs.columnPivotLbl.text = num.ToString();
            System.Collections.Generic.List<object> firstRow = (System.Collections.Generic.List<object>)Singleton<cIso>.Instance.isoLib.theIsoView.selectedObject.pivotRows[0];
            firstRow.RemoveAt(firstRow.Count - 1);
        }
    }

    public void SetName(string name)
    {
        if (this.isOpen)
        {
            this.hudRefs.playerNameLbl.text = name;
        }
    }

    /// <summary>
    /// Sets the panel alpha to 0 and tweens it to 1 over 0.5 s, so the HUD fades in each time
    /// EnableHud runs.
    /// </summary>
    private void AnimateHudTransparency()
    {
        UIPanel panel = this.hudRefs.GetComponent<UIPanel>();
        panel.alpha = 0f;
        DG.Tweening.TweenExtensions.Play<DG.Tweening.Core.TweenerCore<float, float, DG.Tweening.Plugins.Options.FloatOptions>>(DOTween.To(() => panel.alpha, x => panel.alpha = x, 1f, 0.5f));
    }

    /// <summary>
    /// Any running tween with the same id is killed first, so repeated calls restart cleanly from
    /// the current scale. speed is the tween's duration in seconds, and HudScaleAnimationComplete
    /// runs when it ends.
    /// </summary>
    public void AnimateHudPosition(float speed = 0.8f, float delay = 0f)
    {
        DOTween.Kill("HUD_POSITION_ANIM");
        this.hudRefs.topLeftItems.parent
            .DOScale(Vector3.one, speed)
            .SetId("HUD_POSITION_ANIM")
            .OnComplete(new TweenCallback(this.HudScaleAnimationComplete))
            .Play();
    }

    /// <summary>
    /// In tutorial mode nothing happens here. Otherwise events launch and both priority queues are
    /// initialized before CheckAndAddItemsInPriorityQueue fills them and ShowPriorityItems shows
    /// the top entries.
    /// </summary>
    private void HudScaleAnimationComplete()
    {
        if (!Singleton<cTutorialNew>.Instance.IsTutorialMode())
        {
            Singleton<cEvent>.Instance.LaunchEvent();
            Singleton<cHUDSpecialIconPriorityQueue>.Instance.InitializePriorityQueue();
            Singleton<cMarketBannerPriorityQueue>.Instance.InitializePriorityQueue();
            this.CheckAndAddItemsInPriorityQueue();
            // An EmailQuestStatus of "2" updates the email goal once, then moves to "3" so later
            // completions skip it.
            if (Singleton<cData>.Instance.PlayerData.EmailQuestStatus.Equals("2"))
            {
                Singleton<cGoalsUpdate>.Instance.Update_GOAL_EMAIL();
                Singleton<cData>.Instance.PlayerData.EmailQuestStatus = "3";
            }
            this.ShowPriorityItems();
        }
    }

    /// <summary>
    /// Each check enqueues with its own fixed number, 1 to 4. The queues, not the order of these
    /// calls, decide which entry is shown.
    /// </summary>
    public void CheckAndAddItemsInPriorityQueue()
    {
        this.CheckAndAddSummonInPriortyQueue();
        this.CheckAndAddFreeSummonInPriortyQueue();
        this.CheckAndAddItemPackInPriortyQueue();
        this.CheckAndAddGemSalesInPriortyQueue();
    }

    public void CheckAndAddSummonInPriortyQueue()
    {
        if (Singleton<cSummon>.Instance.CheckForSummon())
        {
            Singleton<cHUDSpecialIconPriorityQueue>.Instance.Enqueue(1, "ICON_TYPE_SUMMON");
        }
    }

    public void CheckAndAddFreeSummonInPriortyQueue()
    {
        if (Singleton<cSummon>.Instance.CheckForFreeSummon())
        {
            Singleton<cHUDSpecialIconPriorityQueue>.Instance.Enqueue(2, "ICON_TYPE_FREE_SUMMON");
        }
    }

    /// <summary>
    /// An item pack is offered both as a HUD special icon and as a market banner, which is why it
    /// goes into both queues.
    /// </summary>
    public void CheckAndAddItemPackInPriortyQueue()
    {
        if (Singleton<cData>.Instance.GameData.CurrentlyEnabledItemPack != null)
        {
            Singleton<cHUDSpecialIconPriorityQueue>.Instance.Enqueue(3, "ICON_TYPE_ITEM_PACK");
            Singleton<cMarketBannerPriorityQueue>.Instance.Enqueue(3, "ICON_TYPE_ITEM_PACK");
        }
    }

    /// <summary>
    /// Only a sale with time left is queued. Tick calls ReplacePriorityItems to remove it once
    /// RemainingTime reaches zero.
    /// </summary>
    public void CheckAndAddGemSalesInPriortyQueue()
    {
        if (Singleton<cData>.Instance.GameData.SalesItem != null && Singleton<cData>.Instance.GameData.SalesItem.RemainingTime > 0)
        {
            Singleton<cHUDSpecialIconPriorityQueue>.Instance.Enqueue(4, "ICON_TYPE_GEM_SALE");
            Singleton<cMarketBannerPriorityQueue>.Instance.Enqueue(4, "ICON_TYPE_GEM_SALE");
        }
    }

    public void ShowPriorityItems()
    {
        Singleton<cHUDSpecialIconPriorityQueue>.Instance.ShowIconInSpecialSlotOnPriority();
        Singleton<cMarketBannerPriorityQueue>.Instance.ShowBannerOnPriority();
        Singleton<cItemPack>.Instance.ShowPreviouslyBoughtItemPackRewards();
    }

    /// <summary>
    /// Removes the entry from the HUD icon queue. Only item packs and gem sales are also removed
    /// from the market banner queue, matching the two kinds that CheckAndAdd put there.
    /// </summary>
    public void ReplacePriorityItems(string iconType)
    {
        Singleton<cHUDSpecialIconPriorityQueue>.Instance.RemoveIconInSpecialSlotOnPriority(iconType);
        if (iconType.Equals("ICON_TYPE_ITEM_PACK") || iconType.Equals("ICON_TYPE_GEM_SALE"))
        {
            Singleton<cMarketBannerPriorityQueue>.Instance.RemoveBannerOnPriority(iconType);
        }
    }

    /// <summary>
    /// Opening turns the subset on first, marks it open, slides the buttons out, rotates the menu
    /// button and hides the combined badge. Closing marks it closed, restores the combined badge
    /// and slides the buttons back. The subset itself is deactivated by AnimateMoreBtnSubsetOff
    /// after its slide.
    /// </summary>
    public void MoreBtnClicked()
    {
        if (!this.hudRefs.moreBtnSubset.activeSelf)
        {
            this.ToggleMoreBtnSubSet();
            this.isMoreButtonOpen = true;
            base.StartCoroutine(this.AnimateMoreBtnSubsetOn());
            this.hudRefs.menuButtonRotation.PlayForward();
            this.HideMoreButtonNotification();
            return;
        }
        this.isMoreButtonOpen = false;
        // isMoreButtonOpen is already false here, so the badge is recalculated instead of skipped.
        this.ToggleMoreBtnNotification();
        this.hudRefs.menuButtonRotation.PlayReverse();
        base.StartCoroutine(this.AnimateMoreBtnSubsetOff());
    }

    /// <summary>
    /// Flips the subset's active state and refreshes the skills and vault badges. Skill points 2
    /// give a skills badge of 2, and 0 stored items hide the vault badge.
    /// </summary>
    public void ToggleMoreBtnSubSet()
    {
        this.hudRefs.moreBtnSubset.SetActive(!this.hudRefs.moreBtnSubset.activeSelf);
        int skillPoints = Singleton<cData>.Instance.PlayerData.SkillPoints;
        this.ToggleSkillPointsNotification(skillPoints > 0, skillPoints);
        int count = Singleton<cData>.Instance.PlayerData.RewardedStoredItemList.Count;
        this.ToggleStoredItemsNotification(count > 0, count);
    }

    private void ToggleSkillPointsNotification(bool isEnabled, int skillpoints)
    {
        this.hudRefs.skillsNotification.SetActive(isEnabled);
        this.hudRefs.skillsNotificationLabel.text = skillpoints.ToString();
    }

    private void ToggleStoredItemsNotification(bool isEnabled, int storedItemCount)
    {
        this.hudRefs.vaultNotification.SetActive(isEnabled);
        this.hudRefs.vaultNotificationLabel.text = storedItemCount.ToString();
    }

    public void UpdateMoreBtnNotificationCount()
    {
        this.ToggleMoreBtnNotification();
    }

    /// <summary>
    /// Does nothing while the subset is open. Otherwise the badge shows skill points plus stored
    /// rewarded items, so 2 and 3 show 5, and a total of 0 hides it.
    /// </summary>
    private void ToggleMoreBtnNotification()
    {
        if (this.isMoreButtonOpen)
        {
            return;
        }
        int skillPoints = Singleton<cData>.Instance.PlayerData.SkillPoints;
        int count = Singleton<cData>.Instance.PlayerData.RewardedStoredItemList.Count;
        int num = skillPoints + count;
        this.hudRefs.moreBtnNotification.SetActive(num > 0);
        this.hudRefs.moreBtnNotificationLabel.text = num.ToString();
    }

    private void HideMoreButtonNotification()
    {
        this.hudRefs.moreBtnNotification.SetActive(false);
    }

    /// <summary>
    /// Slides the buttons out to x = 88, 170, 252, 334 and 416, 82 units apart. It flips the arrow
    /// and waits out the 0.13 s tween before clearing the guard.
    /// </summary>
    public IEnumerator AnimateMoreBtnSubsetOn()
    {
        if (!this.isAnimationPlaying)
        {
            this.isAnimationPlaying = true;
            TweenPosition.Begin(this.hudRefs.vaultBtn, 0.13f, new UnityEngine.Vector3(88f, 2f, 0f));
            TweenPosition.Begin(this.hudRefs.armoryBtn, 0.13f, new UnityEngine.Vector3(170f, 2f, 0f));
            TweenPosition.Begin(this.hudRefs.skillsBtn, 0.13f, new UnityEngine.Vector3(252f, 2f, 0f));
            TweenPosition.Begin(this.hudRefs.dominionBtn, 0.13f, new UnityEngine.Vector3(334f, 2f, 0f));
            TweenPosition.Begin(this.hudRefs.settingBtn, 0.13f, new UnityEngine.Vector3(416f, 2f, 0f));
            TweenPosition.Begin(this.hudRefs.weChatBtn, 0.13f, new UnityEngine.Vector3(0f, 2f, 0f));
            this.hudRefs.moreBtnArrow.flip = UIBasicSprite.Flip.Horizontally;
            yield return new UnityEngine.WaitForSeconds(0.13f);
            this.isAnimationPlaying = false;
        }
        yield break;
    }

    /// <summary>
    /// Slides every button back to x = 0 and the weChat button to y = 90, then toggles the subset
    /// off after the tween. If the guard is already set, the subset stays active.
    /// </summary>
    public IEnumerator AnimateMoreBtnSubsetOff()
    {
        if (!this.isAnimationPlaying)
        {
            this.isAnimationPlaying = true;
            TweenPosition.Begin(this.hudRefs.dominionBtn, 0.13f, new UnityEngine.Vector3(0f, 2f, 0f));
            TweenPosition.Begin(this.hudRefs.skillsBtn, 0.13f, new UnityEngine.Vector3(0f, 2f, 0f));
            TweenPosition.Begin(this.hudRefs.armoryBtn, 0.13f, new UnityEngine.Vector3(0f, 2f, 0f));
            TweenPosition.Begin(this.hudRefs.settingBtn, 0.13f, new UnityEngine.Vector3(0f, 2f, 0f));
            TweenPosition.Begin(this.hudRefs.vaultBtn, 0.13f, new UnityEngine.Vector3(0f, 2f, 0f));
            TweenPosition.Begin(this.hudRefs.weChatBtn, 0.13f, new UnityEngine.Vector3(0f, 90f, 0f));
            this.hudRefs.moreBtnArrow.flip = UIBasicSprite.Flip.Nothing;
            yield return new UnityEngine.WaitForSeconds(0.13f);
            this.isAnimationPlaying = false;
            this.ToggleMoreBtnSubSet();
        }
        yield break;
    }

    /// <summary>
    /// Refreshes the currency, level, energy and stamina displays and the alliance info, then the
    /// More badge. Each fill bar is a ratio, so energy 5 of cap 10 fills it halfway.
    /// </summary>
    public void RefreshHudLabels()
    {
        if (!this.isOpen)
        {
            return;
        }
        mPlayer playerData = Singleton<cData>.Instance.PlayerData;
        this.hudRefs.coins.text = playerData.Gold.ToString();
        this.hudRefs.diamonds.text = playerData.Gems.ToString();
        this.hudRefs.honour.text = playerData.HonourPts.ToString();
        this.hudRefs.level.text = playerData.Level.ToString();
        // Level progress is measured inside the current level. With ExpCurrentLevel 100,
        // ExpToNextLevel 300 and Experience 200, the bar is 100 / 200 = 0.5.
        float num = (float)(Singleton<cData>.Instance.GameData.ExpToNextLevel - Singleton<cData>.Instance.GameData.ExpCurrentLevel);
        float num2 = (float)(playerData.Experience - Singleton<cData>.Instance.GameData.ExpCurrentLevel);
        this.hudRefs.levelFillBar.fillAmount = num2 / num;
        this.hudRefs.energy.text = playerData.Energy.ToString() + "/" + playerData.EnergyCap.ToString();
        this.hudRefs.energyFillBar.fillAmount = (float)playerData.Energy / (float)playerData.EnergyCap;

        this.hudRefs.stamina.text = playerData.Stamina.ToString() + "/" + playerData.StaminaCap.ToString();
        this.hudRefs.staminaFillBar.fillAmount = (float)playerData.Stamina / (float)playerData.StaminaCap;

        this.UpdateAllianceInfo();
        // Sets the alliance name label again after UpdateAllianceInfo, using the localized "no
        // alliance" text when the name is null.
        this.hudRefs.allianceNameLbl.text = ((playerData.AllianceInfo.AllianceName != null) ? playerData.AllianceInfo.AllianceName : Singleton<cLocale>.Instance.GetString("KEY_NO_ALLIANCE"));
        this.hudRefs.allianceImage.spriteName = Singleton<cAllianceUtills>.Instance.GetAllianceSigilName(Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceSigil);
        this.ToggleMoreBtnNotification();
    }

    /// <summary>
    /// True shows the reward icon and spins it one full turn every 25 s with a linear ease, looping
    /// forever. False hides it and kills the spin by its id.
    /// </summary>
    public void ShowGlowOnLeaderboard(bool state)
    {
        NGUITools.SetActive(this.hudRefs.claimChampionshipRewardIcon.gameObject, state);
        if (state)
        {
            Sequence sequence = DOTween.Sequence();
            UnityEngine.Transform transform = this.hudRefs.claimChampionshipRewardIcon.transform;
            Vector3 val = new UnityEngine.Vector3(0f, 0f, -360f);
            float duration = 25f;
            sequence.Append(transform.DORotate(val, duration, RotateMode.LocalAxisAdd).SetEase(Ease.Linear));
            sequence.SetLoops(-1);
            sequence.Play<Sequence>();
            sequence.id = "CHAMPIONSHIP_REWARD_ANIMATION";
            return;
        }
        DOTween.Kill("CHAMPIONSHIP_REWARD_ANIMATION");
    }

    /// <summary>
    /// A null AllianceId counts as no alliance and shows the placeholder. Any other value shows the
    /// sigil frame, name and sigil sprite.
    /// </summary>
    public void UpdateAllianceInfo()
    {
        if (Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceId == null)
        {
            this.hudRefs.AllianceSigilFrame.SetActive(false);
            this.hudRefs.noAllianceImage.enabled = true;
            this.hudRefs.allianceNameLbl.text = Singleton<cLocale>.Instance.GetString("KEY_NO_ALLIANCE");
        }
        else
        {
            this.hudRefs.AllianceSigilFrame.SetActive(true);
            this.hudRefs.noAllianceImage.enabled = false;
            this.hudRefs.allianceNameLbl.text = Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceName;
            this.hudRefs.allianceImage.spriteName = Singleton<cAllianceUtills>.Instance.GetAllianceSigilName(Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceSigil);
        }
    }

    /// <summary>
    /// Refreshes the currency, energy and stamina texts and the league badge. It skips the isOpen
    /// check and the fill bars that RefreshHudLabels handles.
    /// </summary>
    public void PolarUpdates()
    {
        mPlayer playerData = Singleton<cData>.Instance.PlayerData;
        this.hudRefs.coins.text = playerData.Gold.ToString();
        this.hudRefs.diamonds.text = playerData.Gems.ToString();
        this.hudRefs.honour.text = playerData.HonourPts.ToString();
        this.hudRefs.energy.text = playerData.Energy.ToString() + "/" + playerData.EnergyCap.ToString();
        this.hudRefs.stamina.text = playerData.Stamina.ToString() + "/" + playerData.StaminaCap.ToString();
        this.ShowPlayerLeague();
    }

    /// <summary>
    /// Counts down the regen, sale and item-pack timers by one per whole second. A call within the
    /// same second returns early, so only the first call in a second takes effect.
    /// </summary>
    public void Tick()
    {
        this.timestamp = (int)(System.DateTime.UtcNow - this.epochStart).TotalSeconds;
        if (this.timestamp - this.prevTime < 1)
        {
            return;
        }
        mGameData gameData = Singleton<cData>.Instance.GameData;
        mPlayer playerData = Singleton<cData>.Instance.PlayerData;
        cHudInfo cHudInfo = Singleton<cHudInfo>.Instance;
        cRaids cRaids = Singleton<cRaids>.Instance;
        this.prevTime = this.timestamp;

        // Starting a countdown adds 1 because the block below decrements in this same tick. With
        // StaminaRegen 300 it is set to 301 and shows 300 straight away.
        if (playerData.Stamina < playerData.StaminaCap && gameData.NextStaminaSec == 0)
        {
            gameData.NextStaminaSec = gameData.StaminaRegen + 1;
        }
        if (playerData.Energy < playerData.EnergyCap && gameData.NextEnergySec == 0)
        {
            gameData.NextEnergySec = gameData.EnergyRegen + 1;
        }
        if (gameData.NextStaminaSec > 0)
        {
            gameData.NextStaminaSec--;
            if (cHudInfo.isOpen)
            {
                cHudInfo.UpdateStaminaTimer(GenericHelper.getTimerStringValue(gameData.NextStaminaSec));
            }
            // When the countdown reaches zero, one point is added. A new full countdown starts
            // only while still below cap, so at cap the counter stays at 0 until the top check
            // restarts it.
            if (gameData.NextStaminaSec <= 0)
            {
                playerData.Stamina++;
                this.hudRefs.stamina.text = string.Concat(playerData.Stamina, "/", playerData.StaminaCap);
                this.hudRefs.staminaFillBar.fillAmount = (float)playerData.Stamina / (float)playerData.StaminaCap;
                if (playerData.Stamina < playerData.StaminaCap)
                {
                    gameData.NextStaminaSec = gameData.StaminaRegen;
                }
            }
            if (cRaids.isOpen)
            {
                cRaids.UpdateHud();
            }
        }
        if (gameData.NextEnergySec > 0)
        {
            gameData.NextEnergySec--;
            if (cHudInfo.isOpen)
            {
                cHudInfo.UpdateEnergyTimer(GenericHelper.getTimerStringValue(gameData.NextEnergySec));
            }
            if (Singleton<cQuestHudInfo>.Instance.isOpen)
            {
                Singleton<cQuestHudInfo>.Instance.UpdateEnergyTimer(GenericHelper.getTimerStringValue(gameData.NextEnergySec));
            }
            if (gameData.NextEnergySec <= 0)
            {
                playerData.Energy++;
                this.hudRefs.energy.text = string.Concat(playerData.Energy, "/", playerData.EnergyCap);
                this.hudRefs.energyFillBar.fillAmount = (float)playerData.Energy / (float)playerData.EnergyCap;
                if (playerData.Energy < playerData.EnergyCap)
                {
                    gameData.NextEnergySec = gameData.EnergyRegen;
                }
            }
        }
        // True on the tick a countdown has just started or restarted at its full regen value,
        // which triggers a poll through cGameTick.
        if (gameData.NextEnergySec == gameData.EnergyRegen || gameData.NextStaminaSec == gameData.StaminaRegen)
        {
            Singleton<cGameTick>.Instance.TrigerPoll();
        }
        // An active sale counts down one second per tick and updates every open sale timer. Once
        // it reaches zero, its HUD icon and banner are removed on each later tick while EnableSale
        // is still true.
        if (Singleton<cData>.Instance.GameData.SalesItem != null && Singleton<cData>.Instance.GameData.SalesItem.EnableSale)
        {
            if (Singleton<cData>.Instance.GameData.SalesItem.RemainingTime > 0)
            {
                Singleton<cData>.Instance.GameData.SalesItem.RemainingTime--;
                Singleton<cLiveOpsHUD>.Instance.UpdateSalesTimer();
                if (Singleton<cMarket>.Instance.isOpen)
                {
                    Singleton<cLiveOpsMarket>.Instance.UpdateSalesTimer();
                }
                if (Singleton<cPremiumMarketView>.Instance.isOpen)
                {
                    Singleton<cPremiumMarketView>.Instance.UpdateTimer();
                }
            }
            else if (Singleton<cData>.Instance.GameData.SalesItem.RemainingTime <= 0)
            {
                Singleton<cHUD>.Instance.ReplacePriorityItems("ICON_TYPE_GEM_SALE");
                if (Singleton<cMarket>.Instance.isOpen)
                {
                    Singleton<cLiveOpsMarket>.Instance.ShowSales(false);
                }
                // isSaleEndDialogShown makes sure the "sale ended" dialog opens once, and only
                // when the premium market asked for it through shouldCheckForSaleEnd.
                if (Singleton<cPremiumMarketView>.Instance.isOpen && Singleton<cPremiumMarketView>.Instance.shouldCheckForSaleEnd && !Singleton<cPremiumMarketView>.Instance.isSaleEndDialogShown)
                {
                    Singleton<cPremiumMarketView>.Instance.isSaleEndDialogShown = true;
                    Singleton<cCommonDialog>.Instance.ShowText("Too Late!", "The Sale has ended", cCommonDialog.dialogButtonType.Ok, new cCommonDialog.CallBackDelegate(Singleton<cPremiumMarketView>.Instance.RemoveSalesItems));
                }
            }
        }
        // The item pack countdown mirrors the sale's. When it runs out, the market hides the pack,
        // and the HUD marks it expired only while the item pack view is closed. This is the last
        // step of Tick, so the early returns only end it.
        if (Singleton<cData>.Instance.GameData.CurrentlyEnabledItemPack != null && Singleton<cData>.Instance.GameData.CurrentlyEnabledItemPack.EnableItemPack)
        {
            if (Singleton<cData>.Instance.GameData.CurrentlyEnabledItemPack.RemainingTime > 0)
            {
                Singleton<cData>.Instance.GameData.CurrentlyEnabledItemPack.RemainingTime--;
                Singleton<cLiveOpsHUD>.Instance.UpdateItemPackTimer();
                if (Singleton<cItemPack>.Instance.IsOpen)
                {
                    Singleton<cItemPack>.Instance.UpdateTimer();
                }
                if (Singleton<cMarket>.Instance.isOpen)
                {
                    Singleton<cLiveOpsMarket>.Instance.UpdateItemPackTimer();
                    return;
                }
            }
            else
            {
                if (Singleton<cMarket>.Instance.isOpen)
                {
                    Singleton<cLiveOpsMarket>.Instance.ShowItemPack(false);
                }
                if (!Singleton<cItemPack>.Instance.IsOpen)
                {
                    Singleton<cLiveOpsHUD>.Instance.ItemPackExpired();
                    return;
                }
            }
        }
    }

    public void CoinsClicked()
    {
        Singleton<cPremiumMarketView>.Instance.Open(false, cPremiumMarketView.Tab.Gold, true);
    }

    public void DiamondsClicked()
    {
        Singleton<cPremiumMarketView>.Instance.Open(false, cPremiumMarketView.Tab.Gems, true);
    }

    public void LevelClicked()
    {
        Singleton<cHudInfo>.Instance.Open(cHudInfo.DialogType.level);
    }

    public void RaidsLevelClicked()
    {
        Singleton<cHudInfo>.Instance.Open(cHudInfo.DialogType.raidsLevel);
    }

    public void RaidStaminaClicked()
    {
        Singleton<cHudInfo>.Instance.Open(cHudInfo.DialogType.raidsStamina);
    }

    public void EnergyClicked()
    {
        Singleton<cHudInfo>.Instance.Open(cHudInfo.DialogType.energy);
    }

    public void ReputationClicked()
    {
        Singleton<cHudInfo>.Instance.Open(cHudInfo.DialogType.reputation);
    }

    public void StaminaClicked()
    {
        Singleton<cHudInfo>.Instance.Open(cHudInfo.DialogType.stamina);
    }

    public void InboxClicked()
    {
        Singleton<cInbox>.Instance.OpenView();
    }

    /// <summary>
    /// The badge total is unread messages plus news plus system news, so 1, 2 and 0 show 3. Both
    /// widgets are skipped when newsNotification is missing.
    /// </summary>
    public void UpdateNewsCountNotification()
    {
        int num = Singleton<cInbox>.Instance.GetMessageUnreadCount() + Singleton<cInbox>.Instance.GetNewsUnreadCount() + Singleton<cInbox>.Instance.GetSystemNewsUnreadCount();
        if (num == 0)
        {
            if (this.hudRefs.newsNotification != null)
            {
                this.hudRefs.newsNotification.gameObject.SetActive(false);
                this.hudRefs.newsNotificationCount.gameObject.SetActive(false);
                return;
            }
        }
        else if (this.hudRefs.newsNotification != null)
        {
            this.hudRefs.newsNotification.gameObject.SetActive(true);
            this.hudRefs.newsNotificationCount.gameObject.SetActive(true);
            this.hudRefs.newsNotificationCount.text = num.ToString();
        }
    }

    /// <summary>
    /// The goals badge shows cGoals.countOfNewGoals while it is positive and hides at zero or
    /// below.
    /// </summary>
    public void UpdateGoalsCountNotification()
    {
        int countOfNewGoals = Singleton<cGoals>.Instance.countOfNewGoals;
        if (countOfNewGoals > 0)
        {
            this.hudRefs.goalsNotification.gameObject.SetActive(true);
            this.hudRefs.goalsNotificationCount.gameObject.SetActive(true);
            this.hudRefs.goalsNotificationCount.text = countOfNewGoals.ToString();
            return;
        }
        this.hudRefs.goalsNotification.gameObject.SetActive(false);
        this.hudRefs.goalsNotificationCount.gameObject.SetActive(false);
    }

    public void LeaderboardClicked()
    {
        Singleton<cLeaderboard>.Instance.Open(true, false);
    }

    /// <summary>
    /// In tutorial mode the tutorial is told a quest was picked. The continent view opens in both
    /// cases.
    /// </summary>
    public void JobsClicked()
    {
        if (Singleton<cTutorialNew>.Instance.IsTutorialMode())
        {
            Singleton<cTutorialNew>.Instance.QuestSelected();
        }
        Singleton<cContinent>.Instance.Open();
    }

    /// <summary>
    /// Tutorial mode skips every check and only requests the raid list. Otherwise the player must
    /// pass, in this order, the reputation minimum, having at least one army, and having a leader.
    /// The first failed check shows its dialog and stops there.
    /// </summary>
    public void RaidsClicked()
    {
        if (Singleton<cTutorialNew>.Instance.IsTutorialMode())
        {
            Singleton<SNSLoader>.Instance.Show(false);
            Singleton<cTutorialNew>.Instance.AttackSelected();
            Singleton<cRaids>.Instance.GetRaidList();
            return;
        }
        // MinimumRaidRep is a percent of ReputationCap. With 25 and a cap of 400 the minimum is
        // 100, so reputation 99 gets the low-reputation dialog.
        float num = (float)Singleton<cData>.Instance.GameData.MinimumRaidRep / 100f;
        int num2 = (int)(num * (float)Singleton<cData>.Instance.PlayerData.ReputationCap);
        if (Singleton<cData>.Instance.PlayerData.Reputation < num2)
        {
            Singleton<cLowRepDialog>.Instance.showLowRepDialog();
            return;
        }
        if (Singleton<cData>.Instance.PlayerData.ArmyCount < 1)
        {
            string @string = Singleton<cLocale>.Instance.GetString("KEY_SORRY");
            string string2 = Singleton<cLocale>.Instance.GetString("KEY_NOT_ENOUGH_ARMY");
            Singleton<cCommonDialog>.Instance.ShowText(@string, string2, cCommonDialog.dialogButtonType.Ok, new cCommonDialog.CallBackDelegate(this.OpenArmyMarket));
            return;
        }
        if (Singleton<cData>.Instance.PlayerData.Leader == null)
        {
            string string3 = Singleton<cLocale>.Instance.GetString("KEY_SORRY");
            string string4 = Singleton<cLocale>.Instance.GetString("KEY_NOT_ENOUGH_CHAMP");
            Singleton<cCommonDialog>.Instance.ShowText(string3, string4, cCommonDialog.dialogButtonType.Ok, new cCommonDialog.CallBackDelegate(this.OpenAlarOfHeroes));
            return;
        }
        Singleton<cRaids>.Instance.Open(cRaidsView.OpenTab.Raids);
    }

    /// <summary>
    /// Clearing currentTab before setting openTab to soldiers means the army market opens on the
    /// soldiers tab.
    /// </summary>
    private void OpenArmyMarket()
    {
        Singleton<cArmyMarket>.Instance.currentTab = cArmyMarket.CurrentTab.None;
        Singleton<cArmyMarket>.Instance.openTab = cArmyMarket.CurrentTab.soldiers;
        Singleton<cMarket>.Instance.Open(cMarket.MarketType.armyMarket);
    }

    private void OpenAlarOfHeroes()
    {
        Singleton<cAltarMainPanel>.Instance.OpenAltarOfHeroes(false, cAltarMainPanel.CurrentTab.None, false, true);
    }

    public void ItemPackClicked()
    {
        Singleton<cItemPack>.Instance.Open(false);
    }

    public void VaultClicked()
    {
        Singleton<cVault>.Instance.Open();
    }

    public void SettingsClicked()
    {
        Singleton<cSettings>.Instance.OpenSettingsView(true);
    }

    public void inventoryClicked()
    {
        Singleton<cInventory>.Instance.Open();
    }

    /// <summary>
    /// The HUD is hidden before the gift shop opens.
    /// </summary>
    public void giftClicked()
    {
        this.DisableHud();
        Singleton<cGifts>.Instance.OpenGiftShop();
    }

    public void EnableHud()
    {
        NGUITools.SetActive(this.hudRefs.hudContainer, true);
        this.AnimateHudTransparency();
        this.ToggleMoreBtnNotification();
    }

    /// <summary>
    /// Collapses an open More subset, resets the open flag and menu rotation, then hides the HUD
    /// container.
    /// </summary>
    public void DisableHud()
    {
        if (this.hudRefs.moreBtnSubset.activeSelf)
        {
            base.StartCoroutine(this.AnimateMoreBtnSubsetOff());
        }
        this.isMoreButtonOpen = false;
        this.hudRefs.menuButtonRotation.PlayReverse();
        NGUITools.SetActive(this.hudRefs.hudContainer, false);
    }

    public void StatClicked()
    {
        Singleton<cStats>.Instance.Open(cStats.CurrentView.armory, true);
    }

    public void SkillsClicked()
    {
        Singleton<cStats>.Instance.Open(cStats.CurrentView.skills, true);
    }

    public void AlliancesClicked()
    {
        if (Singleton<cTutorialNew>.Instance.IsTutorialMode())
        {
            return;
        }
        Singleton<cAllianceManager>.Instance.Open();
    }

    /// <summary>
    /// Only stores the value. Nothing in this class reads it except CompareSpecialIconType.
    /// </summary>
    public void UpdateSpecialIconType(SpecialIconType iconType)
    {
        this.specialIconType = iconType;
    }

    public bool CompareSpecialIconType(SpecialIconType iconType)
    {
        return this.specialIconType == iconType;
    }

    public void EnableIsoEditor()
    {
    }

    public void DisableIsoEditor()
    {
    }
}
