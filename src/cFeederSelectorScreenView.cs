/*
 * Builds and drives the Unity UI for the feeder selector. Open instantiates the screen prefab,
 * pushes it on the view stack with cFeederSelectorScreen.Close as its back action, and parents it
 * to the HUD camera; Init then fills it. Cards are laid out two per row, each filled from a bucket
 * of identical heroes, and kept in feederCardList so their ticks can be set or cleared later.
 * Selection state lives in cFeederSelectorScreen; this class reads it through that singleton and
 * mirrors it in labels, ticks and buttons. Close stops the populating coroutine and destroys the
 * screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class cFeederSelectorScreenView : Singleton<cFeederSelectorScreenView>
{
    /// <summary>
    /// Component on the instantiated screen that gives access to its labels, buttons and scroll
    /// view; it is null between Close and the next Open.
    /// </summary>
    rFeederSelectorScreen feederSelectorRef;
    /// <summary>
    /// GameObjects of the hero cards made by LoadFeederCard; it is set to null on each Init and
    /// walked to restore or clear selections.
    /// </summary>
    List<GameObject> feederCardList;

    GameObject feederSelector;
    /// <summary>
    /// Prefabs are loaded once from Resources and reused for every card; see the Cached methods
    /// below.
    /// </summary>
    UnityEngine.Object feederCellObject;
    UnityEngine.Object defaultHeroCellObject;
    /// <summary>
    /// The handle is kept so Close can stop population of a screen that is being torn down.
    /// </summary>
    Coroutine populateHeroesCoroutine;

    protected cFeederSelectorScreenView()
    {
    }
    
    /* Opening methods */
    public void Open()
    {
        feederSelector = GameObject.Instantiate(Resources.Load("FeederSelectorScreen")) as GameObject;
        Singleton<cViewStack>.Instance.PushView(feederSelector, Singleton<cFeederSelectorScreen>.Instance.Close, ViewScreen.Dialog);
        // Local position and scale are reset after parenting, so the screen sits at the camera's
        // origin at unit scale.
        feederSelector.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
        feederSelector.transform.localPosition = Vector3.zero;
        feederSelector.transform.localScale = Vector3.one;

        feederSelectorRef = feederSelector.GetComponent<rFeederSelectorScreen>();

        Init();
    }

    public void Init()
    {
        // Dropped before population starts, so cards from an earlier screen are not reused.
        feederCardList = null;
        populateHeroesCoroutine = StartCoroutine(PopulateHeroesScrollView());
        ShowTips();
        SelectAlreadySelectedCards();
        UpdateFeederSelectionView();
        Singleton<cLocale>.Instance.SetLabelString(gLocale.KEY_SELECT_FEEDERS, feederSelectorRef.titleLabel);
    }

    private void ShowTips()
    {
        Singleton<cLocale>.Instance.SetLabelString(gLocale.KEY_TIPS, feederSelectorRef.tipHeaderLabel);
        // Random.Range with int arguments excludes the upper bound, so index is always a valid
        // position in the tip key array.
        int index = UnityEngine.Random.Range(0, gLocale.KEY_ENHANCEMENT_TIP.Length);
        string tipKey = gLocale.KEY_ENHANCEMENT_TIP[index];
        // If setting the chosen tip throws, the first enhancement tip is shown instead.
        try
        {
            Singleton<cLocale>.Instance.SetLabelString(tipKey, feederSelectorRef.tipLabel);
        }
        catch
        {
            Singleton<cLocale>.Instance.SetLabelString(gLocale.KEY_ENHANCEMENT_TIP_1, feederSelectorRef.tipLabel);
        }
    }

    /// <summary>
    /// Places a placeholder card in the grid slot for cardCount. Even counts go to the left column
    /// and odd counts go right, 205 units over; each pair of cards moves one row down. Example:
    /// cardCount 5 gives slot 1 and row 2, so x = initial + 205 and y = initial − 2 × cellHeight.
    /// </summary>
    void LoadDefaultHeroCard(int initialCellPositionX, int initialCellPositionY, int cellHeight, int cardCount)
    {
        int slotCount = cardCount % 2;//Left:0 and right:1
        int row = cardCount / 2;

        float cellPositionY = initialCellPositionY - (row * cellHeight);

        //Default Hero
        GameObject displayCellDefaultHeroesObject = GameObject.Instantiate(CachedDefaultHeroCellObject()) as GameObject;
        displayCellDefaultHeroesObject.transform.parent  = feederSelectorRef.scrollView.gameObject.transform;
        displayCellDefaultHeroesObject.transform.localPosition = new Vector3(initialCellPositionX + (slotCount * 205), cellPositionY, 0);
        displayCellDefaultHeroesObject.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Uses the same grid placement from cardCount as LoadDefaultHeroCard, so both kinds of card
    /// share one layout. It then fills the card and records it in feederCardList so later selection
    /// passes can find it.
    /// </summary>
    void LoadFeederCard(rViewHeroesRarityCell viewHeroesRarityCell, List<mHero> feederList, int initialCellPositionX, int initialCellPositionY, int cellPositionY, int cellHeight, int cardNumber, int similarHeroCount, int cardCount)
    {
        int slotCount = cardCount % 2;//Left:0 and right:1
        int row = cardCount / 2;

        cellPositionY = initialCellPositionY - (row * cellHeight);

        //Hero
        GameObject displayFeederCell = GameObject.Instantiate(CachedHeroCellObject()) as GameObject;
        displayFeederCell.transform.parent  = feederSelectorRef.scrollView.gameObject.transform;
        displayFeederCell.transform.localPosition = new Vector3(initialCellPositionX + (slotCount * 205), cellPositionY, 0);
        displayFeederCell.transform.localScale = Vector3.one;
        
        rFeederSelectorScreenCard feederCard = displayFeederCell.GetComponent<rFeederSelectorScreenCard>();
        FillFeederCardData(feederCard, feederList, similarHeroCount);
        feederCardList.Add(displayFeederCell);
    }

    /// <summary>
    /// Fills one card from the first hero of its bucket; cardCount here is the number of identical
    /// heroes, shown as "x3" only when above one. The colour and icon tables are indexed by grade −
    /// 1 and order − 1, so both values are taken to start at 1.
    /// </summary>
    private void FillFeederCardData(rFeederSelectorScreenCard feederSelectorCardRef, List<mHero> feederList, int cardCount)
    {
        mHero hero = feederList[0];

        if(hero.IsChampion)
        {
            NGUITools.SetActive(feederSelectorCardRef.championSlot.gameObject, true);
            feederSelectorCardRef.championSlotBackground.color = kAltarOfHeroes.BASE_COLORS[hero.Grade-1];
            feederSelectorCardRef.championTypeLabel.text = hero.GetChampionName();
        }

        if(cardCount>1)
        {
            NGUITools.SetActive(feederSelectorCardRef.feederCountSlot.gameObject, true);
            feederSelectorCardRef.countLabel.text = "x"+cardCount.ToString();
        }

        feederSelectorCardRef.rarityBackground.color = kAltarOfHeroes.GLOW_COLORS[hero.Grade-1];
        feederSelectorCardRef.orderIcon.spriteName = kHero.ORDER_ICONS[hero.Order-1];
        feederSelectorCardRef.feederImage.mainTexture = hero.GetImageNameAccToEvolution();
        feederSelectorCardRef.feederAttack.text = hero.Attack.ToString();
        feederSelectorCardRef.feederDefense.text = hero.Defense.ToString();
        // The whole bucket is stored on the card; FeederSelected and SelectCard read its size to
        // tell single-hero cards from multi-hero cards.
        feederSelectorCardRef.feeders = feederList;

        if(hero.GetHeroSkillType() == kHero.HeroSkillType.Pure)
        {
            NGUITools.SetActive(feederSelectorCardRef.pureTag.gameObject, true);
            Singleton<cLocale>.Instance.SetLabelString(gLocale.KEY_PURE, feederSelectorCardRef.pureTagLabel);
        }

        if(hero.Level == hero.GetMaxLevel())
        {
            NGUITools.SetActive(feederSelectorCardRef.maxEnhancedTag.gameObject, true);
            Singleton<cLocale>.Instance.SetLabelString(gLocale.KEY_MAX, feederSelectorCardRef.maxEnhancedTagLabel);
        }
        
        // One star is turned on per evolution level, so Evolution must not exceed the number of
        // entries in evolutionStarList.
        for(int i = 0; i < hero.Evolution; i++)
        {
            NGUITools.SetActive(feederSelectorCardRef.evolutionStarList[i].gameObject, true);
        }
    }
    
    /// <summary>
    /// The card prefab is loaded only on first use; later calls return the cached object.
    /// </summary>
    public UnityEngine.Object CachedHeroCellObject()
    {
        if(feederCellObject == null)
        {
            feederCellObject = Resources.Load("FeederSelectorScreenCard");
        }
        return feederCellObject;
    }
    
    public UnityEngine.Object CachedDefaultHeroCellObject()
    {
        if(defaultHeroCellObject == null)
        {
            defaultHeroCellObject = Resources.Load("DefaultSelectorScreenCard");
        }
        return defaultHeroCellObject;
    }

    /// <summary>
    /// The count holder is touched only on multi-hero cards; on deselect it is hidden, but its text
    /// is left as it was.
    /// </summary>
    public void SelectCard(rFeederSelectorScreenCard feederCard, bool shouldSelect, string selectedCountText = null)
    {
        feederCard.isSelected = shouldSelect;
        NGUITools.SetActive(feederCard.selectionTick.gameObject, shouldSelect);
        if(feederCard.feeders.Count > 1)
        {
            NGUITools.SetActive(feederCard.selectedCountHolder.gameObject, shouldSelect);
            if(shouldSelect)
            {
                feederCard.selectedCountLabel.text = selectedCountText;
            }
        }
    }

    /// <summary>
    /// With nothing selected, the cost shows 0 and Done and Reset are disabled. Otherwise the cost
    /// comes from GetEnhancementCostValue and the count shows as total/10, such as "4/10".
    /// </summary>
    public void UpdateFeederSelectionView()
    {
        if(Singleton<cFeederSelectorScreen>.Instance.TotalSelectedCount < 1)
        {
            feederSelectorRef.enhancementCostValueLabel.text = "0";
            feederSelectorRef.feederCountLabel.text = "0/10";
            feederSelectorRef.doneButton.enabled = false;
            feederSelectorRef.resetButton.enabled = false;
        }
        else
        {
            feederSelectorRef.enhancementCostValueLabel.text = Singleton<cFeederSelectorScreen>.Instance.GetEnhancementCostValue().ToString();
            feederSelectorRef.feederCountLabel.text = Singleton<cFeederSelectorScreen>.Instance.TotalSelectedCount.ToString()+"/10";
            feederSelectorRef.doneButton.enabled = true;
            feederSelectorRef.resetButton.enabled = true;
        }
    }

    /// <summary>
    /// Marks each card whose key already has a non-empty list in the selection and shows
    /// chosen/available, such as "2/3"; the key must be built the same way as in
    /// cFeederSelectorScreen.
    /// </summary>
    public void SelectAlreadySelectedCards()
    {
        if(Singleton<cFeederSelectorScreen>.Instance.SelectedFeederDictionary.Count > 0)
        {
            foreach(GameObject feeder in feederCardList)
            {
                rFeederSelectorScreenCard feederCard = feeder.GetComponent<rFeederSelectorScreenCard>();
                mHero hero = feederCard.feeders[0];
                string key = hero.HeroID.ToString() +"_" + hero.Exp.ToString() + "_" + hero.Evolution.ToString();
                List<mHero> existingList = GenericHelper.GetValue<string, object>(Singleton<cFeederSelectorScreen>.Instance.SelectedFeederDictionary, key) as List<mHero>;
                if(existingList != null && existingList.Count >0)
                {
                    string countText = existingList.Count.ToString() + "/" + feederCard.feeders.Count.ToString() ;
                    Singleton<cFeederSelectorScreenView>.Instance.SelectCard(feederCard, true, countText);
                }
            }
        }
    }

    /// <summary>
    /// Only cards marked selected are cleared; the label refresh runs even when there are no cards.
    /// </summary>
    public void ResetAllFeederCardSelection()
    {
        if(feederCardList != null)
        {
            for(int i = 0;i < feederCardList.Count; i++)
            {
                GameObject feeder = feederCardList[i];
                rFeederSelectorScreenCard feederCard = feeder.GetComponent<rFeederSelectorScreenCard>();
                if(feederCard.isSelected)
                {
                    SelectCard(feederCard, false);
                }
            }
        }
        UpdateFeederSelectionView();
    }

    /// <summary>
    /// The coroutine is stopped before the screen is destroyed, so it adds no more cards to it.
    /// </summary>
    public void Close()
    {
        if(populateHeroesCoroutine != null)
        {
            StopCoroutine(populateHeroesCoroutine);
            populateHeroesCoroutine = null;
        }
        Singleton<cViewStack>.Instance.PopView(feederSelector);
        feederSelector = null;
        
        // feederSelectorRef was taken from feederSelector, so this destroys the same screen object
        // that was instantiated in Open.
        UnityEngine.Object.Destroy(feederSelectorRef.gameObject);
        feederSelectorRef = null;
    }
}
