/*
 * Builds the UI for the hero evolution flow. It has three parts: a widget holder and tap relay for
 * the evolve panel, a hero detail popup that grows out of a tapped card and shrinks back into it,
 * and a feeder picker that filters, sorts and groups the player's heroes and lays them out as
 * cards. Controllers are singletons. Each view is instantiated from a Resources prefab, parented
 * to the HUD camera and pushed onto cViewStack with a close callback, then popped and destroyed on
 * close. The feeder picker reads cEvolvePanel.Instance.PreEvolutionHero. Its logic singleton fills
 * RarityHeroesDictionary before its view singleton draws cards from it, and closing the picker
 * resumes the evolve panel's paused animation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TurbulenzBridge;
using TurbulenzBridge.Library;
using TurbulenzBridge.Library.Events;
using TurbulenzBridge.Library.Net;
using kSimpleUIObject;
using DG.Tweening;
using Random = UnityEngine.Random;

/// <summary>
/// Inspector-assigned widgets for the evolve panel. They form two parallel groups, one for the hero
/// being evolved and one for the feeder, and each group has an image, stat labels, an order icon, a
/// champion slot, stars and a rarity background.
/// </summary>
public class rEvolvePanel : MonoBehaviour // Class holding all references, NEVER define methods here
{
    // Top half Llabels
    public UILabel evolutionInfoLabel;
    public UILabel evolutionCostLabel;
    public UILabel evolutionCostValueLabel;
    public UILabel evolutionButtonLabel;
    public UILabel guidanceLabel;

    // Buttons
    public UIButton evolveButton;

    // User value holders
    public UILabel goldLabel; // Pure Gold Label
    public UILabel gemLabel; // Pure Gem Label

    // All hero cards will either be a hero to be evolved / a hero to be used as feeder / a default card. Default card places need to be dealt with carefully

    //Hero To Be Evolved
    public UISprite heroToBeEvolvedCard; // Have an empty place holder image that goes behind default card image
    public UISprite defaultHeroImage; // This is the default ? SPRITE
    public UITexture heroImage;
    public UISprite heroAttackDefenseValueHolder;
    public UISprite heroChampionSlotHolder;
    public UISprite heroChampionTypeSlot;
    public UISprite heroChampionTypeSlotBackground;
    public UISprite heroOrderIconHolder;
    public UISprite heroOrderIcon;
    public UISprite heroInfoButtonHolder;
    public UIButton heroButton; // Parent Giant Hero Card Widget
    public UISprite hideableItemsContainer;
    public UIWidget animationItemsContainer;
    public UITexture darkLayer;
    public UITexture glowLayer;
    public UISprite heroGlow;
    public UISprite heroBangGlow;
    public List<UISprite> heroEvolutionStarList;
    public UISprite heroRarityBackground;

    public UILabel heroChampionTypeLabel;
    public UILabel heroNameLabel;
    public UILabel heroAttackLabel;
    public UILabel heroDefenseLabel;

    // Feeder Hero For Evolution
    public UISprite feederCard; // Have an empty place holder image that goes behind default card image
    public UISprite defaultFeederImage; // This is the default ? SPRITE
    public UITexture feederImage;
    public UISprite feederAttackDefenseValueHolder;
    public UISprite feederChampionSlotHolder;
    public UISprite feederChampionTypeSlot;
    public UISprite feederChampionTypeSlotBackground;
    public UISprite feederOrderIconHolder;
    public UISprite feederOrderIcon;
    public UISprite feederInfoButtonHolder;
    public UIButton feederButton; // Parent Giant Hero Card Widget
    public UISprite feederGlow;
    public List<UISprite> feederEvolutionStarList;
    public UISprite feederRarityBackground;

    public UILabel feederChampionTypeLabel;
    public UILabel feederNameLabel;
    public UILabel feederAttackLabel;
    public UILabel feederDefenseLabel;

}

/// <summary>
/// Each handler relays a tap to the matching method on the cEvolvePanel singleton, and the class
/// keeps no state of its own.
/// </summary>
public class eEvolvePanel : MonoBehaviour
{
    // Player tapped the hero to be evolved
    public void HeroToBeEvolvedTapped()
    {
        cEvolvePanel.Instance.SelectHeroToBeEvolved();
    }

    public void HeroInfoTapped()
    {
        cEvolvePanel.Instance.ShowHeroInfoScreen();
    }

    public void FeederInfoTapped()
    {
        cEvolvePanel.Instance.ShowFeederInfoScreen();
    }

    // Player tapped the feeder for evolution
    public void FeederTapped()
    {
        cEvolvePanel.Instance.SelectFeeder();
    }

    // When player presses evolve button
    public void EvolveButtonTapped()
    {
        cEvolvePanel.Instance.BeginEvolution();
    }
}

/// <summary>
/// Controller for the hero detail popup. It tracks one popup at a time: the live instance, its
/// reference component, the hero shown and the position and scale it started from. PackupDetails
/// uses the saved position and scale to animate the popup back to where it came from.
/// </summary>
public class cHeroDetailView : Singleton<cHeroDetailView>
{
    private rHeroDetailView heroDetailViewRef = null;
    private GameObject heroDetailView = null;
    private mHero hero = null;  
    /// <summary>
    /// Local position under the HUD camera where the popup appears. Init tweens it to zero and
    /// PackupDetails tweens it back here.
    /// </summary>
    private Vector3 startingPosition = Vector3.zero;  
    /// <summary>
    /// Starting scale of popupItemContainer. When Open gets no scale it stays Vector3.zero, so the
    /// popup grows from nothing and shrinks back to nothing.
    /// </summary>
    private Vector3 scalingValue = Vector3.zero;

    /// <summary>
    /// Protected so outside code cannot create it with new; callers go through Instance.
    /// </summary>
    protected cHeroDetailView()
    {
    }

    /// <summary>
    /// Does nothing when heroTapped is null. Otherwise it instantiates the prefab and registers
    /// PackupDetails as the view stack's close callback. It then places the popup under the HUD
    /// camera at startPosition, with the inner container at scaleValue, and fills it through Init.
    /// </summary>
    public void Open(mHero heroTapped, Vector3 startPosition = new Vector3(), Vector3 scaleValue = new Vector3())
    {           
        startingPosition = startPosition;
        scalingValue = scaleValue;
        if (heroTapped != null)
        {            
            heroDetailView = UnityEngine.Object.Instantiate(Resources.Load("HeroDetailViewPanel")) as GameObject;
            cViewStack.Instance.PushView(heroDetailView, PackupDetails, ViewScreen.Dialog);
            heroDetailView.transform.parent = cHUD.Instance.hudRefs.camera.transform;
            heroDetailView.transform.localPosition = startPosition;
            // The root keeps unit scale; only popupItemContainer is scaled, so the grow effect
            // comes from the container while the root only moves.
            heroDetailView.transform.localScale = Vector3.one;
            this.heroDetailViewRef = heroDetailView.GetComponent<rHeroDetailView>();
            this.heroDetailViewRef.popupItemContainer.transform.localScale = scalingValue;
            // Re-enabled only at the end of the opening sequence, so a tap during the animation
            // cannot start PackupDetails midway.
            heroDetailViewRef.closeButton.isEnabled = false;
            this.hero = heroTapped;            
            // Init needs heroDetailViewRef, heroDetailView and hero, so it must run after they are
            // set above.
            Init();
        }
    }

    // Function which initializes the details popup.
    public void Init()
    {
        // The dim backdrop starts fully transparent and is faded in only after the popup reaches
        // the centre.
        heroDetailViewRef.background1.alpha = 0f;
        LocalizeAllLabels();

        SetColors();
        // Content is filled before any tween starts, so the popup is already complete while it
        // grows.
        FillUpHeroData();

        // Animate in - scale and Move UP
        Sequence sequence = DOTween.Sequence();
        // Scale and move are joined and run together for 0.4 s, and the callback then starts the
        // second stage. Example: opened from a card at (100, -200) with scale 0.3, the container
        // grows from 0.3 to 1 while the root travels to (0, 0).
        sequence.Append(heroDetailViewRef.popupItemContainer.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutCubic))
                .Join(heroDetailView.transform.DOLocalMove(Vector3.zero, 0.4f).SetEase(Ease.OutCubic))
                .AppendCallback(FadeInBackgroundAndOpenHeroDetails)
                .Play();
    }

    /// <summary>
    /// Second opening stage. After a 0.25 s pause the backdrop fades to full alpha over 0.5 s. At
    /// the same start the card frame slides to x=-185 and the paper panel to x=200 over 0.25 s. The
    /// sound is inserted at time 0, and the close button is enabled at about 0.75 s, when the fade
    /// ends.
    /// </summary>
    private void FadeInBackgroundAndOpenHeroDetails()
    {
        Sequence sequence = DOTween.Sequence();
        sequence.AppendInterval(0.25f)
              .Append(DOTween.ToAlpha(() => heroDetailViewRef.background1.color, x => heroDetailViewRef.background1.color = x, 1f, 0.5f))
              .InsertCallback(0, Singleton<cAudioUtilities>.Instance.PlaySfxSummonCardDetailOpen)
              .Join(heroDetailViewRef.heroCardFrame.transform.DOLocalMoveX(-185f, 0.25f).SetEase(Ease.OutCirc))
              .Join(heroDetailViewRef.paperBackground.transform.DOLocalMoveX(200f, 0.25f).SetEase(Ease.OutCirc))
              .AppendCallback(() => EnableCloseButton(true))
              .Play();
    }

    private void EnableCloseButton(bool state)
    {
        heroDetailViewRef.closeButton.isEnabled = state;
    }

    /// <summary>
    /// Reverses the second stage: frame and paper slide back to x=0 in 0.25 s while the backdrop
    /// fades out over 0.5 s. Unlike PackupDetails, it neither shrinks the popup nor closes it.
    /// </summary>
    private void FadeOutBackgroundAndCloseHeroDetails()
    {
        Sequence sequence = DOTween.Sequence();
        sequence.Append(heroDetailViewRef.heroCardFrame.transform.DOLocalMoveX(0f, 0.25f).SetEase(Ease.InCubic))
                .Join(heroDetailViewRef.paperBackground.transform.DOLocalMoveX(0f, 0.25f).SetEase(Ease.InCubic)) 
                .InsertCallback(0, Singleton<cAudioUtilities>.Instance.PlaySfxSummonCardDetailOpen)
                .Join(DOTween.ToAlpha(() => heroDetailViewRef.background1.color, x => heroDetailViewRef.background1.color = x, 0f, 0.5f))
                .Play();
    }

    /// <summary>
    /// Tints four widgets with the grade colour. Grade is 1-based, so grade 1 takes GLOW_COLORS[0];
    /// a Grade of 0 or past the table's end throws IndexOutOfRangeException.
    /// </summary>
    private void SetColors()
    {
        heroDetailViewRef.paperBackground.color = kAltarOfHeroes.GLOW_COLORS[hero.Grade - 1];
        heroDetailViewRef.heroCardFrame.color = kAltarOfHeroes.GLOW_COLORS[hero.Grade - 1];
        heroDetailViewRef.championTypeSlotBackground.color = kAltarOfHeroes.GLOW_COLORS[hero.Grade - 1];
        heroDetailViewRef.maxEnhancedSeal.color = kAltarOfHeroes.GLOW_COLORS[hero.Grade - 1];
    }

    private void LocalizeAllLabels()
    {
        // Two headers get their localized text with a colon appended; the story header below is
        // set through SetLabelString without one.
        this.heroDetailViewRef.evoGradeTextLabel.text = cLocale.Instance.GetString("KEY_EVO_GRADE") + ":";
        this.heroDetailViewRef.skillTextLabel.text = cLocale.Instance.GetString("KEY_SKILL") + ":";
        cLocale.Instance.SetLabelString("KEY_STORY", heroDetailViewRef.storyTextLabel);
    }

    private void FillUpHeroData()
    {
        heroDetailViewRef.heroNameLabel.text = hero.GetModifiedHeroName();
        heroDetailViewRef.attackLabel.text = hero.Attack.ToString();
        heroDetailViewRef.defenseLabel.text = hero.Defense.ToString();
        // The stamp is only ever switched on here, so a non-champion keeps whatever state the
        // prefab gives it. Each popup is a fresh instance.
        if (hero.IsChampion)
        {
            NGUITools.SetActive(heroDetailViewRef.championTypeStamp.gameObject, true);
            heroDetailViewRef.championTypeLabel.text = hero.GetFullChampionName();
        }        
        // At level 0 the level bubble, progress bar and seal are all hidden. At any other level
        // the popup shows either XP progress within the current level or the max-enhanced seal.
        if (hero.Level != 0)
        {
            if (hero.Level != hero.GetMaxLevel())
            {
                // XP is shown relative to the current level. GetExpCap(n) is used as the
                // cumulative XP at which level n ends, so the span is cap(level) minus
                // cap(level-1) and progress is Exp minus cap(level-1). Example: caps of 100 and
                // 250 for levels 1 and 2, with Exp 180 at level 2, give 80/150 and a fill of about
                // 0.53.
                int expCap = 0;
                int expDone = 0;
                if (hero.Level != 1)
                {
                    expCap = hero.GetExpCap(hero.Level.ToString()) - hero.GetExpCap((hero.Level - 1).ToString());
                    expDone = hero.Exp - hero.GetExpCap((hero.Level - 1).ToString());
                }
                else
                {
                    // Level 1 has no earlier cap to subtract, so the raw cap and raw Exp are used.
                    expCap = hero.GetExpCap(hero.Level.ToString());
                    expDone = hero.Exp;
                }

                NGUITools.SetActive(heroDetailViewRef.progressBarPlaceholder.gameObject, true);
                NGUITools.SetActive(heroDetailViewRef.maxEnhancedSeal.gameObject, false);
                // The casts force float division; integer division would give 0 for any partial
                // progress.
                heroDetailViewRef.progressBar.fillAmount = (float)expDone / (float)expCap;
                heroDetailViewRef.expLabel.text = "XP: " + expDone.ToString() + "/" + expCap.ToString();
            }
            else
            {
                NGUITools.SetActive(heroDetailViewRef.progressBarPlaceholder.gameObject, false);
                // At max level the bar is swapped for the seal, which SetColors has already
                // tinted.
                NGUITools.SetActive(heroDetailViewRef.maxEnhancedSeal.gameObject, true);
                cLocale.Instance.SetLabelString("KEY_MAX_ENHANCED", heroDetailViewRef.maxEnhancedLabel);
            }            
            heroDetailViewRef.levelTextLabel.text = cLocale.Instance.GetString("KEY_LVL");
            heroDetailViewRef.levelLabel.text = hero.Level.ToString();
        }
        else
        {
            NGUITools.SetActive(heroDetailViewRef.progressBarPlaceholder.gameObject, false);
            NGUITools.SetActive(heroDetailViewRef.maxEnhancedSeal.gameObject, false);
            NGUITools.SetActive(heroDetailViewRef.levelBubble.gameObject, false);
        }
        
        heroDetailViewRef.rarityTypeLabel.text = hero.GetGradeName();
        heroDetailViewRef.evoGradeLabel.text = hero.GetHeroEvoGradeName();        
        heroDetailViewRef.orderLabel.text = hero.GetOrderName();
        heroDetailViewRef.skillLabel.text = hero.GetHeroSkillName();
        heroDetailViewRef.skillDescriptionLabel.text = hero.GetHeroSkillDescription();
        heroDetailViewRef.manaValueLabel.text = hero.RequiredMana.ToString();
        // The mana cost appears twice: as a bare number and inside an English sentence.
        heroDetailViewRef.requiredManaLabel.text = "Requires " + hero.RequiredMana.ToString() + " mana";

        heroDetailViewRef.heroDescriptionLabel.text = hero.GetHeroDescription();
        heroDetailViewRef.heroDescriptionLabel.text = hero.GetHeroDescription();

        // Order is 1-based like Grade, so order 1 uses ORDER_ICONS[0].
        heroDetailViewRef.orderIcon.spriteName = kHero.ORDER_ICONS[hero.Order - 1];
        // The hero's evolution-dependent image is assigned straight to the texture slot.
        heroDetailViewRef.heroImage.mainTexture = hero.GetImageNameAccToEvolution();

        LoadEvolutionStars();
    }

    /// <summary>
    /// Turns on the first Evolution stars in list order; for example, Evolution 3 shows stars 0 to
    /// 2. Later stars keep their prefab state, and an Evolution above the list's count throws.
    /// </summary>
    private void LoadEvolutionStars()
    {
        for (int i = 0; i < hero.Evolution; i++)
        {
            NGUITools.SetActive(this.heroDetailViewRef.evolutionStarList[i].gameObject, true);
        }
    }

    /// <summary>
    /// Full closing sequence of about 0.9 s. It first disables the close button, so a second tap
    /// cannot queue another sequence. The halves then slide back and the backdrop fades out over
    /// 0.5 s. Next the container shrinks to scalingValue in 0.38 s while the root returns to
    /// startingPosition in 0.4 s, and Close runs last. Open also hands this method to cViewStack as
    /// the popup's close callback.
    /// </summary>
    public void PackupDetails()
    {
        Sequence sequence = DOTween.Sequence();
        sequence.AppendCallback(() => EnableCloseButton(false))
                .Append(heroDetailViewRef.heroCardFrame.transform.DOLocalMoveX(0f, 0.25f).SetEase(Ease.InCubic))
                .Join(heroDetailViewRef.paperBackground.transform.DOLocalMoveX(0f, 0.25f).SetEase(Ease.InCubic))
                .InsertCallback(0, Singleton<cAudioUtilities>.Instance.PlaySfxSummonCardDetailOpen)
                .Join(DOTween.ToAlpha(() => heroDetailViewRef.background1.color, x => heroDetailViewRef.background1.color = x, 0f, 0.5f))
                .AppendCallback(Singleton<cAudioUtilities>.Instance.PlaySfxSummonSlideIn)
                .Append(heroDetailViewRef.popupItemContainer.transform.DOScale(scalingValue, 0.38f).SetEase(Ease.InCubic))                
                .Join(heroDetailView.transform.DOLocalMove(startingPosition, 0.4f).SetEase(Ease.InCubic))
                .AppendCallback(Close)
                .Play();
    }

    private void FadeAnimation()
    {      

    }

    /// <summary>
    /// Does nothing if no popup is tracked. Otherwise it destroys the popup, pops it from the view
    /// stack and clears both fields. The hero, position and scale stay as they are until the next
    /// Open overwrites them.
    /// </summary>
    public void Close()
    {
        if (heroDetailViewRef != null)
        {
            UnityEngine.Object.Destroy(heroDetailViewRef.gameObject);

            cViewStack.Instance.PopView(this.heroDetailView);
            this.heroDetailView = null;

            this.heroDetailViewRef = null;
        }
    }
}

/// <summary>
/// Inspector references for the detail popup prefab, which cHeroDetailView fills and animates.
/// </summary>
public class rHeroDetailView : MonoBehaviour // Class holding all references, NEVER define methods here
{
    public UILabel championTypeLabel;
    public UILabel heroNameLabel;
    public UILabel attackLabel;
    public UILabel defenseLabel;

    public UILabel levelTextLabel;
    public UILabel levelLabel;
    public UILabel expLabel;
    public UILabel maxEnhancedLabel;
    
    public UILabel rarityTypeLabel;
    public UILabel evoGradeTextLabel;
    public UILabel evoGradeLabel;
    public UILabel orderLabel;
    public UILabel manaValueLabel;
    public UILabel requiredManaLabel;
    
    public UILabel skillTextLabel;
    public UILabel skillLabel;
    public UILabel skillDescriptionLabel;
    public UILabel storyTextLabel;
    public UILabel heroDescriptionLabel;

    /// <summary>
    /// Enabled in order by LoadEvolutionStars, so it needs at least as many entries as the highest
    /// Evolution shown.
    /// </summary>
    public List<UISprite> evolutionStarList;
    public UISprite orderIcon;
    public UISprite championTypeStamp;
    public UISprite championTypeSlotBackground;
    /// <summary>
    /// Dim backdrop whose alpha is tweened between 0 and 1.
    /// </summary>
    public UISprite background1;
    /// <summary>
    /// Frame and paper start at x=0 and slide apart to -185 and 200 while the popup is open.
    /// </summary>
    public UISprite heroCardFrame;
    public UISprite paperBackground;
    public UISprite levelBubble;
    public UISprite progressBarPlaceholder;
    public UISprite progressBar;
    public UISprite maxEnhancedSeal;
    /// <summary>
    /// Scaled from the Open scale up to 1 and back; the popup root itself is only moved.
    /// </summary>
    public UISprite popupItemContainer;
    public UITexture heroImage;
    public UIButton closeButton;
} // End of class

/// <summary>
/// The close button starts the closing animation rather than closing at once, so the popup is
/// destroyed only after PackupDetails finishes.
/// </summary>
public class eHeroDetailView : MonoBehaviour
{
    public void CloseButtonTapped()
    {
        cHeroDetailView.Instance.PackupDetails();
    }
}

/// <summary>
/// Logic half of the feeder picker. It collects eligible feeders for the hero set on the evolve
/// panel and groups them, and cEvolutionFeederSelectorScreenView reads the result to draw cards.
/// </summary>
public class cEvolutionFeederSelectorScreen : Singleton<cEvolutionFeederSelectorScreen>
{    
    /// <summary>
    /// Holds "list" (eligible heroes, sorted by attack plus defense), "sortedHeroDictionary"
    /// (groups of identical copies) and "name" (locale key of the hero's grade). It is set to null
    /// when the picker closes.
    /// </summary>
    private Dictionary<string, object> rarityHeroesDictionary = null;           

    private cEvolutionFeederSelectorScreen() 
    {
    } // End of constructor

    public void Open()
    {        
        // The data must exist before the view opens, because the view's Init reads
        // RarityHeroesDictionary straight away.
        LoadEvolutionFeeders();
        cEvolutionFeederSelectorScreenView.Instance.Open();
    }

    private void LoadEvolutionFeeders()
    {
        mHero heroToBeEvolved = cEvolvePanel.Instance.PreEvolutionHero;    

        if (rarityHeroesDictionary != null && rarityHeroesDictionary.Count > 0)
        {
            rarityHeroesDictionary.Clear();
        }

        rarityHeroesDictionary = new Dictionary<string, object>();
        List<mHero> list = new List<mHero>();
        Dictionary<string, object> sortedHeroDictionary = new Dictionary<string, object>();
        rarityHeroesDictionary.Add("list", list);
        rarityHeroesDictionary.Add("sortedHeroDictionary", sortedHeroDictionary);

        // Grade picks the header's locale key; a grade outside 1 to 5 adds no "name" entry.
        switch (heroToBeEvolved.Grade)
        {
            case 1:
                rarityHeroesDictionary.Add("name", "KEY_COMMON");
                break;
            case 2:
                rarityHeroesDictionary.Add("name", "KEY_UNCOMMON");
                break;
            case 3:
                rarityHeroesDictionary.Add("name", "KEY_RARE");
                break;
            case 4:
                rarityHeroesDictionary.Add("name", "KEY_EPIC");
                break;
            case 5:
                rarityHeroesDictionary.Add("name", "KEY_LEGENDARY");
                break;
            default:
                break;
        }       
        
        foreach (KeyValuePair<string, mHero> kvp in cData.Instance.PlayerData.HeroDictionary)
        {          
           // A hero qualifies as a feeder only if it is not a champion, shares HeroID with the
           // hero being evolved, is a different instance and has an equal or lower Evolution.
           // Example: for a hero at evolution 2, copies at 0, 1 or 2 qualify but a copy at 3 does
           // not.
           if (!kvp.Value.IsChampion && kvp.Value.HeroID == heroToBeEvolved.HeroID && !kvp.Value.HeroInstanceID.Equals(heroToBeEvolved.HeroInstanceID) && kvp.Value.Evolution <= heroToBeEvolved.Evolution)
           {
                AddHeroToDictionary(kvp.Value);
           }          
        }
        // Sorting and grouping run once, after every candidate has been added.
        SortRarityHeroesDictionary();
    }

    /// <summary>
    /// Appends to the list already stored under "list", so LoadEvolutionFeeders must have created
    /// it first.
    /// </summary>
    private void AddHeroToDictionary(mHero hero)
    {             
        List<mHero> list = GenericHelper.GetValue<string, object>(rarityHeroesDictionary, "list") as List<mHero>;                 
        list.Add(hero);
    }
              
    /// <summary>
    /// Sorts the list, then walks it in that order and groups identical copies under one key.
    /// </summary>
    private void SortRarityHeroesDictionary()
    {
        List<mHero> list = GenericHelper.GetValue<string, object>(rarityHeroesDictionary, "list") as List<mHero>;       
        GetSortedListOnSumOfTwoValues(list);

        Dictionary<string, object> sortedHeroDictionary = GenericHelper.GetValue<string, object>(rarityHeroesDictionary, "sortedHeroDictionary") as Dictionary<string, object>;
        foreach (mHero hero in list)
        {
            // The key joins HeroID, Exp and Evolution with underscores; for example, hero 12 with
            // 340 XP at evolution 1 gives "12_340_1". Heroes matching on all three share one list
            // and become one card with a count.
            string key = hero.HeroID.ToString() + "_" + hero.Exp.ToString() + "_" + hero.Evolution.ToString();
            List<mHero> sortedHeroList = GenericHelper.GetValue<string, object>(sortedHeroDictionary, key) as List<mHero>;
            // When the lookup gives no list, a new group is started with this hero.
            if (sortedHeroList != null)
            {
                sortedHeroList.Add(hero);
            }
            else
            {
                sortedHeroList = new List<mHero>();
                sortedHeroList.Add(hero);
                sortedHeroDictionary.Add(key, sortedHeroList);
            }
        }
    }

    /// <summary>
    /// Sorts in place, highest Attack plus Defense first, because b is compared to a. Example: sums
    /// 50, 80 and 65 become 80, 65, 50. List.Sort is not stable, so heroes with equal sums can come
    /// out in any order.
    /// </summary>
    private void GetSortedListOnSumOfTwoValues(List<mHero> list)
    {
        list.Sort((mHero a, mHero b) => (b.Attack + b.Defense).CompareTo(a.Attack + a.Defense));
    }

    /// <summary>
    /// Passes the choice to the evolve panel before closing, so the panel already has the feeder
    /// when its paused animation resumes.
    /// </summary>
    public void HeroSelected(mHero hero)
    {
        cEvolvePanel.Instance.FeederForEvolutionSelected(hero);
        Close();
    }

    /// <summary>
    /// Also registered as the picker's view-stack close callback, so both back navigation and a
    /// selection resume the evolve panel and tear down the screen.
    /// </summary>
    public void Close()
    {                     
        cEvolvePanel.Instance.StartAgainPausedAnimation();      
        ClearLocalObjects();
    }
    
    private void ClearLocalObjects()
    {
        // The data is dropped before the view is closed and destroyed.
        rarityHeroesDictionary = null;
        cEvolutionFeederSelectorScreenView.Instance.Close();        
    }

    public Dictionary<string, object> RarityHeroesDictionary
    {
        get { return rarityHeroesDictionary; }
    }
} // End of class

/// <summary>
/// Builds and tears down the feeder picker's UI from the data prepared by
/// cEvolutionFeederSelectorScreen.
/// </summary>
public class cEvolutionFeederSelectorScreenView : Singleton<cEvolutionFeederSelectorScreenView>
{
    public rEvolutionFeederSelectorScreen evoFeederSelectorRef = null;
    /// <summary>
    /// Prefab handles loaded on first use by the two Cached...Object methods.
    /// </summary>
    UnityEngine.Object heroCellObject = null;
    UnityEngine.Object defaultHeroCellObject = null;
    GameObject evoFeederSelector = null;

    private cEvolutionFeederSelectorScreenView()
    {
    }

    /// <summary>
    /// Instantiates the picker and registers the logic singleton's Close as its close callback. It
    /// then centres the picker under the HUD camera and fills it.
    /// </summary>
    public void Open()
    {
        this.evoFeederSelector = UnityEngine.Object.Instantiate(Resources.Load("EvolutionFeederSelectorScreen")) as GameObject;
        cViewStack.Instance.PushView(evoFeederSelector, cEvolutionFeederSelectorScreen.Instance.Close, ViewScreen.Dialog);
        this.evoFeederSelector.transform.parent = cHUD.Instance.hudRefs.camera.transform;
        this.evoFeederSelector.transform.localPosition = Vector3.zero;
        this.evoFeederSelector.transform.localScale = Vector3.one;
        this.evoFeederSelectorRef = this.evoFeederSelector.GetComponent<rEvolutionFeederSelectorScreen>();
        Init();
    }

    public void Init()
    {
        PopulateHeroesScrollView();
        ShowTips();
        cLocale.Instance.SetLabelString("KEY_SELECT_FEEDER", evoFeederSelectorRef.titleLabel);
    }

    /// <summary>
    /// Each group becomes one card that shows the group's first hero and a count badge. Cards form
    /// one column at x=-307, starting at y=260 and stepping down by 85, and a default card follows
    /// the last one. Example: three groups give cards at y=260, 175 and 90, and the default card at
    /// y=5.
    /// </summary>
    public void PopulateHeroesScrollView()
    {        
        string rarityName = GenericHelper.GetString("name", cEvolutionFeederSelectorScreen.Instance.RarityHeroesDictionary);
        rViewHeroesRarityCell viewHeroesRarityCell = evoFeederSelectorRef.Cell.GetComponent<rViewHeroesRarityCell>();
        string localizedRarityName = cLocale.Instance.GetString(rarityName);
        evoFeederSelectorRef.rarityNameLabel.text = localizedRarityName;
        // Header colours follow the grade of the hero being evolved, with the same 1-based lookup
        // as elsewhere.
        evoFeederSelectorRef.rarityBackground.color = kAltarOfHeroes.GLOW_COLORS[cEvolvePanel.Instance.PreEvolutionHero.Grade - 1];
        evoFeederSelectorRef.rarityHeader.color = kAltarOfHeroes.GLOW_COLORS[cEvolvePanel.Instance.PreEvolutionHero.Grade - 1];
        Dictionary<string, object> sortedHeroDictionary = GenericHelper.GetValue<string, object>(cEvolutionFeederSelectorScreen.Instance.RarityHeroesDictionary, "sortedHeroDictionary") as Dictionary<string, object>;
        int heroCount = 0;
        int cardsToBeLoaded = 0;
        int initialPositionX = -307;
        int cellHeight = 85;        
        int initialCellYPosition = 260;
        int cellPositionY = 0;
        int cardCount = 0;

        // Counts groups, not heroes: five identical copies make one group.
        heroCount = sortedHeroDictionary.Count;

        // With no groups, the empty-state background and message are shown and the scroll view is
        // hidden. With groups, only the message label is hidden. The default card is still
        // created, in the first slot.
        if (heroCount == 0)
        {
            NGUITools.SetActive(evoFeederSelectorRef.noRarityHeroesBackground.gameObject, true);
            evoFeederSelectorRef.noRarityHeroesLabel.text = cLocale.Instance.GetString("KEY_NO_FEEDERS_AVAILABLE");
            NGUITools.SetActive(evoFeederSelectorRef.scrollView.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(evoFeederSelectorRef.noRarityHeroesLabel.gameObject, false);
        }

        foreach (KeyValuePair<string, object> kvp in sortedHeroDictionary)
        {            
            List<mHero> heroList = kvp.Value as List<mHero>;
            // Empty lists are skipped and take no slot.
            if (heroList != null && heroList.Count > 0)
            {
                mHero hero = heroList[0];
                LoadHeroCard(viewHeroesRarityCell, hero, initialPositionX, initialCellYPosition, cellPositionY, cellHeight, cardCount, heroList.Count, cardsToBeLoaded);
                cardsToBeLoaded++;
                cardCount++;               
            }            
        }

        // cardsToBeLoaded now equals the number of hero cards placed, which puts the default card
        // one row below them.
        LoadDefaultHeroCard(initialPositionX, initialCellYPosition, cellHeight, cardsToBeLoaded);
    }
    

    private void ShowTips()
    {
        cLocale.Instance.SetLabelString("KEY_TIPS", evoFeederSelectorRef.tipHeaderLabel);

        // Random.Range with int arguments excludes the maximum, so the index stays inside
        // KEY_EVOLUTION_TIP. A different tip may appear on each opening.
        int tipNumber = Random.Range(0, gLocale.KEY_EVOLUTION_TIP.Length);
        string key = gLocale.KEY_EVOLUTION_TIP[tipNumber];
        cLocale.Instance.SetLabelString(key, evoFeederSelectorRef.tipLabel);
    }

    private void LoadDefaultHeroCard(int initialCellPositionX, int initialCellPositionY, int cellHeight, int cardCount)
    {
        // Same row formula as hero cards: row cardCount sits cardCount * cellHeight below the
        // first row.
        float cellPositionY = initialCellPositionY - (cardCount * cellHeight);

        GameObject heroSelectorScreenDefaultCard = UnityEngine.Object.Instantiate(CachedDefaultHeroCellObject()) as GameObject;
        heroSelectorScreenDefaultCard.transform.parent = this.evoFeederSelectorRef.scrollView.gameObject.transform;
        heroSelectorScreenDefaultCard.transform.localPosition = new Vector3(initialCellPositionX, cellPositionY, 0f);
        heroSelectorScreenDefaultCard.transform.localScale = Vector3.one;
    }

    private void LoadHeroCard(rViewHeroesRarityCell viewHeroesRarityCell, mHero hero, int initialCellPositionX, int initialCellPositionY, int cellPositionY, int cellHeight, int cardNumber, int similarHeroCount, int cardCount)
    {
        int wrapIndex = cardCount % 1;
        int yPositionForThisCell = cardCount;

        // The row comes from cardCount, which overrides the passed cellPositionY; row 2 lands at
        // 260 - 2 * 85 = 90.
        cellPositionY = initialCellPositionY - (yPositionForThisCell * cellHeight);
        GameObject heroSelectorScreenCard = UnityEngine.Object.Instantiate(CachedHeroCellObject()) as GameObject;
        heroSelectorScreenCard.transform.parent = this.evoFeederSelectorRef.scrollView.gameObject.transform;
        heroSelectorScreenCard.transform.localPosition = new Vector3(initialCellPositionX + (wrapIndex * 205f), cellPositionY, 0f);
        heroSelectorScreenCard.transform.localScale = Vector3.one;

        rHeroSelectorScreenCard heroSelectorCardRef = heroSelectorScreenCard.GetComponent<rHeroSelectorScreenCard>();

        // similarHeroCount is the group's size and becomes the count badge.
        FillHeroCardData(heroSelectorCardRef, hero, similarHeroCount);
    }

    /// <summary>
    /// Here cardCount is the group size. The badge appears only for 2 or more; a group of 3 shows
    /// "x3".
    /// </summary>
    private void FillHeroCardData(rHeroSelectorScreenCard heroSelectorCardRef, mHero hero, int cardCount)
    {
        if (hero.IsChampion)
        {
            NGUITools.SetActive(heroSelectorCardRef.championSlot.gameObject, true);
            heroSelectorCardRef.championSlotBackground.color = kAltarOfHeroes.GLOW_COLORS[hero.Grade - 1];
            heroSelectorCardRef.championTypeLabel.text = hero.GetChampionName();
        }       
        
        if (cardCount > 1)
        {
            NGUITools.SetActive(heroSelectorCardRef.heroCountSlot.gameObject, true);
            heroSelectorCardRef.countLabel.text = "x" + cardCount.ToString();
        }

        heroSelectorCardRef.rarityBackground.color = kAltarOfHeroes.GLOW_COLORS[hero.Grade - 1];
        heroSelectorCardRef.orderIcon.spriteName = kHero.ORDER_ICONS[hero.Order - 1];
        
        heroSelectorCardRef.heroImage.mainTexture = hero.GetImageNameAccToEvolution();
        heroSelectorCardRef.heroAttack.text = hero.Attack.ToString();
        heroSelectorCardRef.heroDefense.text = hero.Defense.ToString();
        // The card keeps its hero and a selector type string naming this picker.
        heroSelectorCardRef.hero = hero;
        heroSelectorCardRef.selectorType = "HERO_SELECTOR_FOR_EVOLUTION_FEEDER";

        // Heroes at their max level get a MAX tag.
        if (hero.Level == hero.GetMaxLevel())
        {
            NGUITools.SetActive(heroSelectorCardRef.maxEnhancedTag.gameObject, true);
            cLocale.Instance.SetLabelString("KEY_MAX", heroSelectorCardRef.maxEnhancedLabel);
        }

        // Same star rule as the detail popup: the first Evolution stars are switched on.
        for (int i = 0; i < hero.Evolution; i++)
        {
            NGUITools.SetActive(heroSelectorCardRef.evolutionStarList[i].gameObject, true);
        }
    }

    /// <summary>
    /// Loads the prefab on first use and reuses it for every card in that opening. Close clears the
    /// handle, so the next opening loads it again.
    /// </summary>
    public UnityEngine.Object CachedHeroCellObject()
    {
        if (heroCellObject == null)
        {
            heroCellObject = Resources.Load("HeroSelectorScreenCard");
        }

        return heroCellObject;
    }

    /// <summary>
    /// Same lazy load for the default card. Close does not clear this handle, so it is kept across
    /// openings.
    /// </summary>
    public UnityEngine.Object CachedDefaultHeroCellObject()
    {
        if (defaultHeroCellObject == null)
        {
            defaultHeroCellObject = Resources.Load("DefaultSelectorScreenCard");
        }

        return defaultHeroCellObject;
    }

    /// <summary>
    /// Reached through cEvolutionFeederSelectorScreen.Close, which resumes the evolve panel first.
    /// It then pops the picker from the view stack, destroys the instance, drops the hero-cell
    /// prefab handle and calls GenericHelper.FreeMemory.
    /// </summary>
    public void Close()
    {
        cViewStack.Instance.PopView(this.evoFeederSelector);
        
        this.evoFeederSelector = null;

        UnityEngine.Object.Destroy(evoFeederSelectorRef.gameObject);

        evoFeederSelectorRef = null;
        heroCellObject = null;
        GenericHelper.FreeMemory(0f);
    }
} // End of class
