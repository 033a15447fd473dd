/*
 * Builds and maintains the base market panel. Open or OpenBaseDlg picks a category, sorts its
 * catalog list with GenericHelper.SortOnLevelsDiamondsCoins and starts one coroutine that
 * instantiates a card for each visible item. Buildings and defence items go in a single row; decor
 * and floors are split across two stacked grids. Each card is then filled by a per-kind method
 * that either applies the level-locked look through SetLockState or shows stats, price, owned
 * count and sold-out state. One static handle tracks the load coroutine, so Open and CloseTab stop
 * the previous load before cards are rebuilt or destroyed. RefreshLabels updates the header values
 * and recolors prices when balances move.
 */
using System.Collections.Generic;
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class cBaseMarketView : Singleton<cBaseMarketView> {
    /// <summary>
    /// Tab selector for Open. None, or any value not listed in the switch, reaches the error log
    /// and loads nothing.
    /// </summary>
    public enum baseTabs{
        None,
        Buildings,
        DefenceBuilding,
        DecorItems,
        FloorsItems
    }
    public GameObject scroll;
    /// <summary>
    /// Most recently instantiated card. The load coroutines reuse it and set it to null when they
    /// finish, and CloseBaseDlg clears it too.
    /// </summary>
    GameObject baseCell;
    GameObject decoreCell;

    /// <summary>
    /// Handle of the running load coroutine. It is static, so there is a single shared handle, and
    /// each loader overwrites it when it starts.
    /// </summary>
    private static Coroutine loadBaseMarketViewCoroutine;
    /// <summary>
    /// Gems and gold snapshot, taken in Open and updated in RefreshItemsCosts, used to skip
    /// recoloring prices when neither balance changed.
    /// </summary>
    int previousCoins;
    int previousGems;
    /// <summary>
    /// Target sizes passed to GenericHelper.GetImageScale: the 200x190 box for single-row cards and
    /// the 110x110 box for the smaller two-row decor and floor cards.
    /// </summary>
    float boxX = 200f, boxY = 190f, smallBoxX = 110f, smallBoxY = 110f;
    protected cBaseMarketView() {
    }
    /// <summary>
    /// Takes the currency snapshot first so a later RefreshLabels can tell whether balances moved.
    /// It then stops any load still running so two coroutines never fill the same grids. The handle
    /// is not cleared here because each loader below overwrites it.
    /// </summary>
    public void Open(baseTabs currentTab) {
        previousGems = Singleton<cData>.Instance.PlayerData.Gems;
        previousCoins = Singleton<cData>.Instance.PlayerData.Gold;
        if (loadBaseMarketViewCoroutine!=null) {
            StopCoroutine(loadBaseMarketViewCoroutine);
        }
        switch (currentTab) {
            case baseTabs.Buildings:LoadBaseBuildings();break;
            case baseTabs.DefenceBuilding:LoadDefenceBuilding();break;
            case baseTabs.DecorItems:LoadDecorItems();break;
            case baseTabs.FloorsItems: LoadFloorsItems();break;
            default:
                Debug.LogError("Invalid Tab Select");
                break;
        }
    }

    /// <summary>
    /// Decor and floor items use the two-row coroutine; buildings and defence items use the
    /// single-row one.
    /// </summary>
    void LoadDecorItems() {
        List<mIsoObjectExt> myMorphedList = GenericHelper.SortOnLevelsDiamondsCoins(Singleton<cData>.Instance.GameData.DecorItems);
        loadBaseMarketViewCoroutine = StartCoroutine(LoadMultipleLinesBaseCoroutine(myMorphedList));
    }
    void LoadFloorsItems() {
        List<mIsoObjectExt> myMorphedList = GenericHelper.SortOnLevelsDiamondsCoins(Singleton<cData>.Instance.GameData.GroundsItems);
        loadBaseMarketViewCoroutine = StartCoroutine(LoadMultipleLinesBaseCoroutine(myMorphedList));
    }

    void LoadBaseBuildings() {
        List<mIsoObjectExt> myMorphedList = GenericHelper.SortOnLevelsDiamondsCoins(Singleton<cData>.Instance.GameData.RealEstateItems);
        loadBaseMarketViewCoroutine = StartCoroutine(LoadSingleLineBaseCoroutine(myMorphedList));
    }

    /// <summary>
    /// Fills a building card with one of three outcomes. A type 19 item is locked once its owned
    /// count reaches GameData.FarmPlotLimit. Any other type is locked while the player level is
    /// below UnlockLevel. Everything else gets the unlocked layout. This method never level-locks a
    /// type 19 item.
    /// </summary>
    void AddBuildingBaseItemData(rBuildingMarketItem itemRefs, mIsoObjectExt item) {
        SetSharedBuildingData(itemRefs, item);
        // Example: with a limit of 3 and 3 owned, 3 <= 3 so the card locks and shows
        // FarmPlotNextLevel as the required level; with 2 owned it falls through to the unlocked
        // branch.
        if(item.ItemType == 19 && Singleton<cData>.Instance.GameData.FarmPlotLimit <= Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(item.ItemID)){
                itemRefs.isLocked = true;
                NGUITools.SetActive(itemRefs.unlockedState, false);
                NGUITools.SetActive(itemRefs.lockedState, true);
                Singleton<cLocale>.Instance.SetLabelString("KEY_REQUIRES", itemRefs.unlockLevelRequiresLabel);
                Singleton<cLocale>.Instance.SetLabelString("KEY_LEVEL", itemRefs.unlockLevel);
                itemRefs.unlockLevelCount.text = Singleton<cData>.Instance.GameData.FarmPlotNextLevel.ToString();
                itemRefs.image.alpha = 0.6f;
        }
        else if (item.ItemType != 19 && Singleton<cData>.Instance.PlayerData.Level < item.UnlockLevel) {
            SetLockState(itemRefs, item);
        }else{
            // The unlocked branch first hides every stat, price and description widget so that
            // only the ones matched below end up visible.
            SetUnlockedItemBG(itemRefs, item);
            itemRefs.image.alpha = 1f;
            NGUITools.SetActive(itemRefs.unlockedState, true);
            NGUITools.SetActive(itemRefs.lockedState, false);
            NGUITools.SetActive(itemRefs.army, false);
            NGUITools.SetActive(itemRefs.energy, false);
            NGUITools.SetActive(itemRefs.income, false);
            NGUITools.SetActive(itemRefs.reputation, false);
            NGUITools.SetActive(itemRefs.stamina, false);
            NGUITools.SetActive(itemRefs.defence, false);
            NGUITools.SetActive(itemRefs.coins, false);
            NGUITools.SetActive(itemRefs.diamonds, false);
            NGUITools.SetActive(itemRefs.description.gameObject, false);
            itemRefs.isLocked = false;
            Singleton<cLocale>.Instance.SetLabelString("KEY_OWNED", itemRefs.ownedText);
            itemRefs.ownedCount.text = Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(item.ItemID).ToString();
            // Only the first positive stat in this chain is shown: income beats army capacity,
            // then energy, then stamina. Defence and reputation below are independent and can
            // appear alongside it.
            if (item.Income>0) {
                NGUITools.SetActive(itemRefs.income, true);
                itemRefs.incomeCount.text = item.Income.ToString();
                itemRefs.incomeTime.text = GenericHelper.GetTimeFormat(item.MaturityTime);
            }
            else if (item.ArmyCapacity>0) {
                NGUITools.SetActive(itemRefs.army, true);
                itemRefs.armyCount.text = Singleton<cLocale>.Instance.GetString("KEY_MAX")+ " " + Singleton<cLocale>.Instance.GetString("KEY_ARMY") +" +"+ item.ArmyCapacity;
            }
            else if (item.BuildingEnergy>0) {
                NGUITools.SetActive(itemRefs.energy, true);
                itemRefs.energyCount.text = Singleton<cLocale>.Instance.GetString("KEY_MAX") + " " + Singleton<cLocale>.Instance.GetString("KEY_ENERGY") + " +" + item.BuildingEnergy;
            }
            else if (item.BuildingStamina > 0) {
                NGUITools.SetActive(itemRefs.stamina, true);
                itemRefs.staminaCount.text = Singleton<cLocale>.Instance.GetString("KEY_MAX") + " " + Singleton<cLocale>.Instance.GetString("KEY_STAMINA") + " +" + item.BuildingStamina;
            }
            if (item.Defense>0) {
                NGUITools.SetActive(itemRefs.defence, true);
                NGUITools.SetActive(itemRefs.armyDefence, false);
                NGUITools.SetActive(itemRefs.buildingDefence, true);
                itemRefs.defenceCount.text = item.Defense.ToString();
            }
            if (item.Reputation>0) {
                NGUITools.SetActive(itemRefs.reputation, true);
                itemRefs.reputationCount.text = ((item.Reputation>0) ? item.Reputation : 0).ToString();
            }

            // An income-only card (no reputation, no defence) moves its price widget to (-44,
            // -23.6). The move happens here, before the widget is activated below.
            if (item.Income>0 && item.Reputation<1 && item.Defense<1) {
                Vector2 incomeVector2Position = new Vector2(-44f, -23.6f);
                if (item.Coins>0) {
                    itemRefs.coins.transform.localPosition = incomeVector2Position;
                }
                else if (item.Diamonds>0) {
                    itemRefs.diamonds.transform.localPosition = incomeVector2Position;
                }
            }
            // Coins take precedence over diamonds. The coin price gets the short-currency color
            // only when it exceeds both Gold and BankCoins; for example, a 500 coin price with 300
            // gold and 600 in the bank stays white.
            if (item.Coins>0) {
                NGUITools.SetActive(itemRefs.coins, true);
                itemRefs.coinsCount.text = item.Coins.ToString();
                if (item.Coins > Singleton<cData>.Instance.PlayerData.Gold && item.Coins > Singleton<cData>.Instance.PlayerData.BankCoins) {
                    GenericHelper.SetLessCurrencyTextColor(itemRefs.coinsCount);
                } else {
                    itemRefs.coinsCount.color = Color.white;
                }
            }
            else if (item.Diamonds>0) {
                NGUITools.SetActive(itemRefs.diamonds, true);
                itemRefs.diamondsCount.text = item.Diamonds.ToString();
                if (item.Diamonds > Singleton<cData>.Instance.PlayerData.Gems) {
                    GenericHelper.SetLessCurrencyTextColor(itemRefs.diamondsCount);
                } else {
                    itemRefs.diamondsCount.color = Color.white;
                }
            }
            // Type 19 cards hide reputation and show the description label. Its text is set from
            // LongDesc and then passed to SetLabelString with the KEY_FARM_PLOT_DESC key.
            if (item.ItemType == 19) {
                NGUITools.SetActive(itemRefs.reputation, false);
                NGUITools.SetActive(itemRefs.description.gameObject, true);
                itemRefs.description.text = item.LongDesc;
                Singleton<cLocale>.Instance.SetLabelString("KEY_FARM_PLOT_DESC", itemRefs.description);
            }
            
            // A card is sold out when MaxCount is positive and already reached, so a MaxCount of 0
            // never sells out. Type 19 is excluded because its count cap is handled by the lock
            // above. isLocked is set while the card keeps its unlocked look.
            if(item.MaxCount > 0 && item.MaxCount <= Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(item.ItemID) && item.ItemType != 19){
                NGUITools.SetActive(itemRefs.sold, true);
                Singleton<cLocale>.Instance.SetLabelString("KEY_SOLD_OUT", itemRefs.soldLbl);
                itemRefs.isLocked = true;
            }
            // The owned badge appears only when at least one is owned.
            if (Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(item.ItemID) > 0) {
                NGUITools.SetActive(itemRefs.ownedItems, true);
                itemRefs.ownedCount.text = Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(item.ItemID).ToString();
            }
            else {
                NGUITools.SetActive(itemRefs.ownedItems, false);
            }
            // Only unlocked cards receive the press-scale component; locked cards from the other
            // branches get none.
            itemRefs.gameObject.AddComponent<SNSUIButtonScale>();
        }

    }

    void LoadDefenceBuilding() {
        List<mIsoObjectExt> myMorphedList = GenericHelper.SortOnLevelsDiamondsCoins(Singleton<cData>.Instance.GameData.DefenseItems);
        loadBaseMarketViewCoroutine = StartCoroutine(LoadSingleLineBaseCoroutine(myMorphedList));
    }

    /// <summary>
    /// Fills a defence card. The type 2 layout changes run before the lock check, so locked type 2
    /// cards also show health and get the moved price, health and defence widgets.
    /// </summary>
    void AddDefenceItem(rDefenceMarketItem itemRefs, mIsoObjectExt item) {
        SetSharedBuildingData(itemRefs, item);
        if (item.ItemType == 2) {
            Vector2 statsPosition=new Vector2(-44f,-25f);
            if (item.Coins>0) {
                itemRefs.coins.transform.localPosition = statsPosition;
            }
            else if (item.Diamonds>0) {
                itemRefs.diamonds.transform.localPosition = statsPosition;
            }
            itemRefs.healthCount.text = item.Health.ToString();
            itemRefs.healthItem.SetActive(true);
            itemRefs.healthItem.transform.localPosition = new Vector2(0, -22f);
            itemRefs.defence.transform.localPosition=new Vector2(-120, -22f);
        }
        // Defence items lock purely on player level; there is no count-based lock here.
        if (Singleton<cData>.Instance.PlayerData.Level < item.UnlockLevel) {
            SetLockState(itemRefs, item);
        }else {
            SetUnlockedItemBG(itemRefs, item);
            itemRefs.image.alpha = 1f;
            NGUITools.SetActive(itemRefs.unlockedState, true);
            NGUITools.SetActive(itemRefs.lockedState, false);
            NGUITools.SetActive(itemRefs.defence, false);
            NGUITools.SetActive(itemRefs.coins, false);
            NGUITools.SetActive(itemRefs.diamonds, false);
            itemRefs.isLocked = false;
            Singleton<cLocale>.Instance.SetLabelString("KEY_OWNED", itemRefs.ownedText);
            itemRefs.ownedCount.text = Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(item.ItemID).ToString();
            if (item.Defense>0) {
                NGUITools.SetActive(itemRefs.defence, true);
                NGUITools.SetActive(itemRefs.buildingDefence, true);
                itemRefs.defenceCount.text = item.Defense.ToString();
            }
            if (item.Coins>0) {
                NGUITools.SetActive(itemRefs.coins, true);
                itemRefs.coinsCount.text = item.Coins.ToString();
                if (item.Coins > Singleton<cData>.Instance.PlayerData.Gold&& item.Coins > Singleton<cData>.Instance.PlayerData.BankCoins) {
                    GenericHelper.SetLessCurrencyTextColor(itemRefs.coinsCount);
                } else {
                    itemRefs.coinsCount.color = Color.white;
                }
            }
            else if (item.Diamonds>0) {
                NGUITools.SetActive(itemRefs.diamonds, true);
                itemRefs.diamondsCount.text = item.Diamonds.ToString();
                if (item.Diamonds > Singleton<cData>.Instance.PlayerData.Gems) {
                    GenericHelper.SetLessCurrencyTextColor(itemRefs.diamondsCount);
                } else {
                    itemRefs.diamondsCount.color = Color.white;
                }
            }
            // Same sold-out rule as the building cards: a positive MaxCount that has been reached
            // shows the sold label and marks the card locked.
            if (item.MaxCount > 0 && item.MaxCount <= Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(item.ItemID)) {
                NGUITools.SetActive(itemRefs.sold, true);
                Singleton<cLocale>.Instance.SetLabelString("KEY_SOLD_OUT", itemRefs.soldLbl);
                itemRefs.isLocked = true;
            }
            if (Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(item.ItemID) > 0) {
                NGUITools.SetActive(itemRefs.ownedItems, true);
                itemRefs.ownedCount.text = Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(item.ItemID).ToString();
            } else {
                NGUITools.SetActive(itemRefs.ownedItems, false);
            }
            itemRefs.gameObject.AddComponent<SNSUIButtonScale>();
        }
    }
    

    /// <summary>
    /// Clears both decor/floor grids, then places visible items alternately in the upper and lower
    /// grid. posX advances by 250 after each lower placement, so pairs form columns. With four
    /// visible items: item 0 goes to grid1 at x 0, item 1 to grid2 at x 0, item 2 to grid1 at x 250
    /// and item 3 to grid2 at x 250.
    /// </summary>
    IEnumerator LoadMultipleLinesBaseCoroutine(List<mIsoObjectExt> myList) {
        DeleteAllFloorDecoreChilds();
        float posX = 0;
        bool isUperGridItem = true;
        for (int i = 0; i < myList.Count; i++) {
            mIsoObjectExt item = myList[i];
            rFloorDecorMarketItem itemRefs = null;
            // The scroll view is reset while the first five entries are processed, so it stays at
            // its start while the first cards appear.
            if (i <= 4) {
                ResetMulipleLinesScroll();
            }

            // The first eight iterations run in one frame. From index 8 on, each iteration waits
            // one frame, including iterations for items that are then skipped.
            if (i >= 8) {
                yield return null;
            }

            // VIP and invisible items are skipped before the grid toggle or posX change, so the
            // remaining cards stay packed with no gaps.
            if (item.IsVip || item.IsVisible == 0) {
                continue;
            }
            decoreCell = Instantiate(Singleton<cMarket>.Instance.marketRef.marketDecoreFloorItem) as GameObject;
            // The name uses the list index, so skipped items leave gaps in the numbering.
            decoreCell.name = "item" + i;
            itemRefs = decoreCell.GetComponent<rFloorDecorMarketItem>();
            // Fixed offsets for the reputation, price and image widgets of the decor/floor prefab.
            itemRefs.reputation.transform.localPosition = new Vector2(-107f, 109f);
            itemRefs.coins.transform.localPosition = new Vector2(-88.5f, 98f);
            itemRefs.diamonds.transform.localPosition = new Vector2(-90f, 98f);
            itemRefs.image.transform.localPosition = new Vector2(50, -19);
            if (isUperGridItem) {
                decoreCell.transform.parent = Singleton<cBase>.Instance.baseMarketRef.decoreFloorGrid1.transform;
                decoreCell.transform.localPosition = new Vector3(posX, 0, 0);
                isUperGridItem = false;
            } else {
                decoreCell.transform.parent = Singleton<cBase>.Instance.baseMarketRef.decoreFloorGrid2.transform;
                decoreCell.transform.localPosition = new Vector3(posX, 0, 0);
                posX += 250;
                isUperGridItem = true;
            }
            decoreCell.transform.localScale = Vector3.one;
            itemRefs.image.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(item, itemRefs.image);
            // Multiplies the prefab's image scale by the factor that fits the texture into the
            // 110x110 box.
            itemRefs.image.transform.localScale *= GenericHelper.GetImageScale(smallBoxX, smallBoxY, itemRefs.image.width, itemRefs.image.height, true);
            AddMultipleLinesBaseItem(itemRefs, item);
        }
        decoreCell = null;
    }
    private void DeleteAllFloorDecoreChilds() {
        NGUITools.DestroyChildren(Singleton<cBase>.Instance.baseMarketRef.decoreFloorGrid1);
        NGUITools.DestroyChildren(Singleton<cBase>.Instance.baseMarketRef.decoreFloorGrid2);
    }

    /// <summary>
    /// Fills a decor or floor card. A level lock goes through SetLockState. Otherwise all optional
    /// widgets, including sold and owned, are reset first, and then owned count, reputation, coin
    /// or diamond price and sold-out state are shown with the same rules as the building cards.
    /// </summary>
    void AddMultipleLinesBaseItem (rFloorDecorMarketItem itemRefs, mIsoObjectExt item) {
        itemRefs.name.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(item.MultiLingualItemName,item.ItemName);
        itemRefs.ItemId = item.ItemID;
        itemRefs.ItemType= item.ItemType;
        if (Singleton<cData>.Instance.PlayerData.Level < item.UnlockLevel) {
            SetLockState(itemRefs, item);
        }else {
            SetUnlockedItemBG(itemRefs, item);
            itemRefs.image.alpha = 1f;
            NGUITools.SetActive(itemRefs.unlockedState, true);
            NGUITools.SetActive(itemRefs.lockedState, false);
            NGUITools.SetActive(itemRefs.reputation, false);
            NGUITools.SetActive(itemRefs.coins, false);
            NGUITools.SetActive(itemRefs.diamonds, false);
            NGUITools.SetActive(itemRefs.ownedItems, false);
            NGUITools.SetActive(itemRefs.sold, false);
            itemRefs.isLocked = false;
            Singleton<cLocale>.Instance.SetLabelString("KEY_OWNED", itemRefs.ownedText);
            if (Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(item.ItemID) > 0) {
                NGUITools.SetActive(itemRefs.ownedItems, true);
                itemRefs.ownedCount.text = Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(item.ItemID).ToString();
            }
            if (item.Reputation>0) {
                NGUITools.SetActive(itemRefs.reputation, true);
                itemRefs.reputationCount.text = item.Reputation.ToString();
            }
            if (item.Coins>0) {
                NGUITools.SetActive(itemRefs.coins, true);
                itemRefs.coinsCount.text = item.Coins.ToString();
                if (item.Coins > Singleton<cData>.Instance.PlayerData.Gold&& item.Coins > Singleton<cData>.Instance.PlayerData.BankCoins) {
                    GenericHelper.SetLessCurrencyTextColor(itemRefs.coinsCount);
                } else {
                    itemRefs.coinsCount.color = Color.white;
                }
            }else if (item.Diamonds>0) {
                NGUITools.SetActive(itemRefs.diamonds, true);
                itemRefs.diamondsCount.text = item.Diamonds.ToString();
                if (item.Diamonds > Singleton<cData>.Instance.PlayerData.Gems) {
                    GenericHelper.SetLessCurrencyTextColor(itemRefs.diamondsCount);
                } else {
                    itemRefs.diamondsCount.color = Color.white;
                }
            }
            if (item.MaxCount > 0 && item.MaxCount <= Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(item.ItemID)) {
                NGUITools.SetActive(itemRefs.sold, true);
                Singleton<cLocale>.Instance.SetLabelString("KEY_SOLD_OUT", itemRefs.soldLbl);
                itemRefs.isLocked = true;
            }
            itemRefs.gameObject.AddComponent<SNSUIButtonScale>();
        }
    }
    void ResetMulipleLinesScroll() {
        Singleton<cBase>.Instance.baseMarketRef.decoreFloorScroll.GetComponent<UIScrollView>().ResetPosition();
    }
    /// <summary>
    /// Clears the single-row grid and lays out visible items left to right, 260 units apart;
    /// skipped items do not advance posX. Type 2 items use the defence prefab and AddDefenceItem;
    /// all others use the building prefab and AddBuildingBaseItemData.
    /// </summary>
    public IEnumerator LoadSingleLineBaseCoroutine(List<mIsoObjectExt> myList) {
        NGUITools.DestroyChildren(Singleton<cBase>.Instance.baseMarketRef.grid);
        float posX = 0;
        for (int i = 0; i < myList.Count; i++) {
            mIsoObjectExt item = myList[i];
            rBaseMarketItem itemRefs = null;
            // The scroll view is reset for the first eight entries. From index 4 on, each
            // iteration yields once here and once more after the image is set, so each later card
            // takes two frames.
            if (i <= 7) {
                ResetItemListScrollPosition();
            }

            if (i >= 4) {
                yield return null;
            }
            if (item.IsVip || item.IsVisible == 0) {
                continue;
            }

            if (item.ItemType == 2) {
                baseCell = Instantiate(Singleton<cMarket>.Instance.marketRef.marketBaseDefenceItem) as GameObject;
            }
            else{
                baseCell = Instantiate(Singleton<cMarket>.Instance.marketRef.marketBuildingBaseItem) as GameObject;
            }
            baseCell.name = "item";
            itemRefs = baseCell.GetComponent<rBaseMarketItem>();
            baseCell.transform.parent = Singleton<cBase>.Instance.baseMarketRef.grid.transform;
            baseCell.transform.localPosition = new Vector3(posX, 0, 0);
            baseCell.transform.localScale = Vector3.one;
            itemRefs.image.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(item, itemRefs.image);
            itemRefs.image.transform.localScale *= GenericHelper.GetImageScale(boxX, boxY, itemRefs.image.width, itemRefs.image.height, true);
            // Second wait: the card is parented and textured one frame before its data is filled.
            if (i >= 4) {
                yield return null;
            }
            if (item.ItemType == 2) {
                rDefenceMarketItem defRefs = baseCell.GetComponent<rDefenceMarketItem>();
                AddDefenceItem(defRefs, item);
            }
            else {
                // During the tutorial, every building card that is unlocked by level and priced in
                // coins is passed to SelectInfantryTent. The check runs per card, so several cards
                // can match.
                if (Singleton<cTutorialNew>.Instance.IsTutorialMode() && item.UnlockLevel <= Singleton<cData>.Instance.PlayerData.Level && item.Coins > 0) {
                    Singleton<cTutorialNew>.Instance.SelectInfantryTent(baseCell.transform);
                }
                rBuildingMarketItem defRefs = baseCell.GetComponent<rBuildingMarketItem>();
                AddBuildingBaseItemData(defRefs, item);
            }
            posX += 260;
        }
        baseCell = null;
    }
    void ResetItemListScrollPosition() {
        Singleton<cBase>.Instance.baseMarketRef.itemsListScroll.GetComponent<UIScrollView>().ResetPosition();
    }
    /// <summary>
    /// Common fields, written before the lock decision so locked and unlocked cards both carry
    /// them.
    /// </summary>
    void SetSharedBuildingData(rBaseMarketItem itemRefs, mIsoObjectExt item) {
        itemRefs.name.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(item.MultiLingualItemName, item.ItemName);
        itemRefs.ItemId = item.ItemID;
        itemRefs.ItemType = item.ItemType;
    }
    /// <summary>
    /// Repeats the level check itself, so calling it for an unlocked item changes nothing. A locked
    /// card gets the frame sprite chosen by price (dark gray for diamond items, gray otherwise),
    /// the requires-level text with UnlockLevel, isLocked set and the image dimmed to 0.6 alpha.
    /// </summary>
    void SetLockState(rBaseMarketItem itemRefs, mIsoObjectExt item) {
        if (Singleton<cData>.Instance.PlayerData.Level < item.UnlockLevel) {
            if (item.Diamonds>0) {
                itemRefs.itemBgLockedFrame.spriteName = "marketCardDarkGray";
            }
            else if(item.IsThemed) {
                itemRefs.itemBgLockedFrame.spriteName = "marketCardGray";
            }
            else {
                itemRefs.itemBgLockedFrame.spriteName = "marketCardGray";
            }
            NGUITools.SetActive(itemRefs.unlockedState, false);
            NGUITools.SetActive(itemRefs.lockedState, true);
            Singleton<cLocale>.Instance.SetLabelString("KEY_REQUIRES", itemRefs.unlockLevelRequiresLabel);
            Singleton<cLocale>.Instance.SetLabelString("KEY_LEVEL", itemRefs.unlockLevel);
            itemRefs.unlockLevelCount.text = item.UnlockLevel.ToString();
            itemRefs.isLocked = true;
            itemRefs.image.alpha = 0.6f;
        }
    }
    /// <summary>
    /// Frame sprite for unlocked cards, chosen the same way as in SetLockState: dark gray when the
    /// item costs diamonds, gray otherwise.
    /// </summary>
    void SetUnlockedItemBG(rBaseMarketItem itemRefs, mIsoObjectExt item) {
        if (item.Diamonds>0) {
            itemRefs.itemBgLockedFrame.spriteName = "marketCardDarkGray";
        }
        else if(item.IsThemed) {
            itemRefs.itemBgLockedFrame.spriteName = "marketCardGray";
        }
        else {
            itemRefs.itemBgLockedFrame.spriteName = "marketCardGray";
        }
    }
    /// <summary>
    /// Writes the header labels from PlayerData, then recolors prices, which happens only if gems
    /// or gold changed since the last snapshot.
    /// </summary>
    public void RefreshLabels() {
        Singleton<cBase>.Instance.baseMarketRef.coinsLabel.text = Singleton<cData>.Instance.PlayerData.Gold.ToString();
        Singleton<cBase>.Instance.baseMarketRef.diamondsLabel.text = Singleton<cData>.Instance.PlayerData.Gems.ToString();
        Singleton<cBase>.Instance.baseMarketRef.armyLabel.text = Singleton<cData>.Instance.PlayerData.ArmyCount.ToString();
        Singleton<cBase>.Instance.baseMarketRef.attackLabel.text = Singleton<cData>.Instance.PlayerData.AttackScore.ToString();
        Singleton<cBase>.Instance.baseMarketRef.defenseLabel.text = Singleton<cData>.Instance.PlayerData.DefenseScore.ToString();
        RefreshItemsCosts();
    }
    /// <summary>
    /// Parses each price back from its label text and recolors it against current balances. Only
    /// cards under the single-row grid are visited, so decor and floor cards keep their colors. The
    /// early return compares only Gems and Gold, not BankCoins.
    /// </summary>
    void RefreshItemsCosts() {
        if (previousGems == Singleton<cData>.Instance.PlayerData.Gems&& previousCoins == Singleton<cData>.Instance.PlayerData.Gold) {
            return;
        }
        int currentCost = 0;
        int currentDiamondCost = 0;
        previousGems = Singleton<cData>.Instance.PlayerData.Gems;
        previousCoins = Singleton<cData>.Instance.PlayerData.Gold;
        foreach (rMarketItem itemRef in Singleton<cBase>.Instance.baseMarketRef.grid.GetComponentsInChildren<rMarketItem>()) {
            currentCost = GenericHelper.IntValue(itemRef.coinsCount.text);
            currentDiamondCost = GenericHelper.IntValue(itemRef.diamondsCount.text);
            // Zero prices stay white. A coin price gets the short-currency color only when it
            // exceeds both Gold and BankCoins, matching the card fill methods.
            if (currentCost > 0 && currentCost > Singleton<cData>.Instance.PlayerData.Gold && currentCost > Singleton<cData>.Instance.PlayerData.BankCoins) {
                GenericHelper.SetLessCurrencyTextColor(itemRef.coinsCount);
            } else {
                itemRef.coinsCount.color = Color.white;
            }

            if (currentDiamondCost > 0 && currentDiamondCost > Singleton<cData>.Instance.PlayerData.Gems) {
                GenericHelper.SetLessCurrencyTextColor(itemRef.diamondsCount);
            } else {
                itemRef.diamondsCount.color = Color.white;
            }
        }
    }
    /// <summary>
    /// Shows the blocker and base menu, localizes the tab labels, refreshes header values and
    /// always starts on the buildings tab. Unlike Open, it neither stops a running load nor takes a
    /// new currency snapshot.
    /// </summary>
    public void OpenBaseDlg() {
        NGUITools.SetActive(Singleton<cHUD>.Instance.hudRefs.menuBlocker, true);
        NGUITools.SetActive(Singleton<cMarket>.Instance.marketRef.baseMenu, true);
        Singleton<cBase>.Instance.SelectTab();
        Initialize();
        RefreshLabels();
        LoadBaseBuildings();
    }
    void Initialize() {
        Singleton<cLocale>.Instance.SetLabelString("KEY_BUILDINGS", Singleton<cBase>.Instance.baseMarketRef.baseBuildingTabLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_DEFENSE", Singleton<cBase>.Instance.baseMarketRef.baseDefenceTabLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_DECORE", Singleton<cBase>.Instance.baseMarketRef.baseDecoreTabLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_FLOORS", Singleton<cBase>.Instance.baseMarketRef.baseFloorsTabLabel);

    }
    /// <summary>
    /// CloseTab runs first so the coroutine stops before its cards are destroyed. The blocker is
    /// turned off a frame later through DisableMenuBlockerNextFrame.
    /// </summary>
    public void CloseBaseDlg() {
        CloseTab();
        scroll = null;
        baseCell = null;
        decoreCell = null;
        Singleton<cHUD>.Instance.hudRefs.DisableMenuBlockerNextFrame();
        Singleton<cMarket>.Instance.CloseMarketMainDialog();
    }
    /// <summary>
    /// Clears the handle so a later Open does not stop a finished coroutine, destroys the cards in
    /// all three grids and resets cBase's current tab to None.
    /// </summary>
    public void CloseTab() {
        if (loadBaseMarketViewCoroutine!=null) {
            StopCoroutine(loadBaseMarketViewCoroutine);
            loadBaseMarketViewCoroutine = null;
        }
        DestroyCells();
        Singleton<cBase>.Instance.currentTab = cBase.CurrentTab.None;
    }
    /// <summary>
    /// Each grid is emptied only when it has children.
    /// </summary>
    void DestroyCells() {
        if (Singleton<cBase>.Instance.baseMarketRef.grid.transform.childCount>0) {
            NGUITools.DestroyChildren(Singleton<cBase>.Instance.baseMarketRef.grid.transform);
        }
        if (Singleton<cBase>.Instance.baseMarketRef.decoreFloorGrid1.transform.childCount > 0) {
            NGUITools.DestroyChildren(Singleton<cBase>.Instance.baseMarketRef.decoreFloorGrid1.transform);
        }
        if (Singleton<cBase>.Instance.baseMarketRef.decoreFloorGrid2.transform.childCount > 0) {
            NGUITools.DestroyChildren(Singleton<cBase>.Instance.baseMarketRef.decoreFloorGrid2.transform);
        }
    }
}
