/*
 * Builds and maintains the card list for weapons, armours or mounts in the army market grid. Open
 * stores the tab and starts LoadArmyEquipments on a sorted catalogue list. That coroutine creates
 * one card for each non-VIP visible item, spreading the work over frames after the first five. It
 * registers each card in itemsRefDict by item id and fills it through SetArmyEquipmentData.
 * UpdateItemCount later changes a card through itemsRefDict. RefreshItemsCosts walks the grid's
 * children to recolour prices against the player's balances. Close stops the loader and destroys
 * the cards, and the next Open rebuilds them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class cArmyEquipmentView : Singleton<cArmyEquipmentView>
{
    /// <summary>
    /// boxX and boxY give the target box that GetImageScale fits each item image into.
    /// </summary>
    private float boxX = 200f;
    private float boxY = 190f;

    /// <summary>
    /// None has no load path; Open and ValidateTutorial log an error for it.
    /// </summary>
    public enum armyTabs
    {
        None,
        Weapons,
        Armors,
        Mounts
    }

    private armyTabs currentArmyTab;

    protected cArmyEquipmentView()
    {
       
    }

    /// <summary>
    /// Holds the handle of the running loader so Close can stop it. Each Load method overwrites it,
    /// and Close stops only the coroutine whose handle is held here.
    /// </summary>
    static Coroutine loadEquipmentCoroutine = null;
    private void LoadWeapons()
    {
        // Weapons and armours use the levels-diamonds-coins ordering. Mounts use
        // levels-coins-diamonds.
        List<mIsoObjectExt> allIsoObjWeapons = GenericHelper.SortOnLevelsDiamondsCoins(Singleton<cData>.Instance.GameData.WeaponItems);
        loadEquipmentCoroutine = StartCoroutine(LoadArmyEquipments(allIsoObjWeapons));
    }

    private void LoadArmor()
    {
        List<mIsoObjectExt> allIsoObjArmors = GenericHelper.SortOnLevelsDiamondsCoins(Singleton<cData>.Instance.GameData.ArmorItems);
        loadEquipmentCoroutine = StartCoroutine(LoadArmyEquipments(allIsoObjArmors));
    }

    /// <summary>
    /// Updates the owned badge of a card that is already built. It depends on itemsRefDict from the
    /// last LoadArmyEquipments run.
    /// </summary>
    public void UpdateItemCount(int itemId, int count, int MaxCount)
    {
        rArmyMarketItem itemRefs = (rArmyMarketItem)GenericHelper.GetObject(itemId.ToString(), itemsRefDict);

        // No card exists for items skipped as VIP or hidden, or for items not loaded yet. In that
        // case nothing changes.
        if (itemRefs==null)
        {
            return;
        }

        itemRefs.ownedCount.text = count.ToString();

        // Zero or a negative count hides the badge, but the label text is still set to that count.
        if (count > 0)
        {
            NGUITools.SetActive(itemRefs.ownedItems, true);
        }
        else
        {
            NGUITools.SetActive(itemRefs.ownedItems, false);
        }
    }

    private void LoadMounts()
    {
        List<mIsoObjectExt> allVehicleItems = GenericHelper.SortOnLevelsCoinsDiamonds(Singleton<cData>.Instance.GameData.VehicleItems);
        loadEquipmentCoroutine = StartCoroutine(LoadArmyEquipments(allVehicleItems));
    }

    /// <summary>
    /// The stored tab tells ValidateTutorial which tutorial step to point at while cards load.
    /// </summary>
    public void Open(armyTabs currentTab)
    {
        currentArmyTab = currentTab;

        switch (currentTab)
        {
            case armyTabs.Weapons:
                LoadWeapons();
                break;

            case armyTabs.Armors:
                LoadArmor();
                break;

			case armyTabs.Mounts:
				LoadMounts();
				break;

            default:
                Debug.LogError("Invalid Tab Select");
                break;
		}   
    }

    /// <summary>
    /// The tutorial is only pointed at the first coin-priced unlocked item; the loader records
    /// that it was pointed so later items do not trigger it again.
    /// </summary>
    void ValidateTutorial(int itemId, Transform baseCell)
    {
        switch (currentArmyTab)
        {
            // Weapons and mounts give the item id to cTutorialNew before selecting the card.
            // Armours pass only the card transform.
            case armyTabs.Weapons:
                Singleton<cTutorialNew>.Instance.weaponItemId = itemId;
                Singleton<cTutorialNew>.Instance.SelectWeapon(baseCell.transform);
                break;

            case armyTabs.Armors:
                Singleton<cTutorialNew>.Instance.SelectArmour(baseCell.transform);
                break;

            case armyTabs.Mounts:
                Singleton<cTutorialNew>.Instance.vehicleItemId = itemId;
                Singleton<cTutorialNew>.Instance.SelectMount(baseCell.transform);
                break;

            default:
                Debug.LogError("Invalid Tab Select");
                break;
        }
    }

    /// <summary>
    /// Holds the card currently being built. It is cleared after the tutorial points at a card and
    /// when loading ends or Close runs. The card itself stays in the grid.
    /// </summary>
    GameObject baseCell;
    Dictionary<string, object> itemsRefDict;
    /// <summary>
    /// previousCoins and previousGems are the balances at the last pricing. RefreshItemsCosts skips
    /// recolouring while gold and gems still match them.
    /// </summary>
    int previousCoins;
    int previousGems;
    /// <summary>
    /// Starts from an empty itemsRefDict. The running loop places built cards side by side at
    /// 260-unit steps in the grid.
    /// </summary>
    IEnumerator LoadArmyEquipments(List<mIsoObjectExt> myList)
    {
        previousGems = Singleton<cData>.Instance.PlayerData.Gems;
        previousCoins = Singleton<cData>.Instance.PlayerData.Gold;
        itemsRefDict = new Dictionary<string, object>();
        float posX = 0f;
        UIScrollView scrollView = Singleton<cArmyMarket>.Instance.armyMarketRef.itemsList.GetComponent<UIScrollView>();
        // The single local position given to whichever price widget a card shows.
        Vector2 currencyPos = new Vector2(-44f, -23.6f);
        bool tutorialPointed = false;
        int i = 0;
        for (; i < myList.Count; i++)
        {
            // Iterations 0 to 4 reset the scroll and run without yielding, so the first five items
            // are handled in the first frame. From iteration 5 on, each item waits one frame,
            // including items that are then skipped.
            if (i <= 4)
            {
                ResetItemListScrollPoisition();
            }
            else if (i >= 4)
            {
                // In tutorial mode, scrolling is switched off once the sixth iteration is reached.
                if (Singleton<cTutorialNew>.Instance.IsTutorialMode() && scrollView.enabled)
                {
                    scrollView.enabled = false;
                }

                yield return null;
            }
            
            mIsoObjectExt item = myList[i];
            rArmyMarketItem itemRefs = null;

            // Skipped items still use an index, so card names such as "item7" can have gaps. posX
            // does not advance for them.
            if (item.IsVip || item.IsVisible == 0)
            {
                continue;
            }

            // Without the card prefab, building stops. The loader is still hidden after the loop.
            if (Singleton<cMarket>.Instance.marketRef.armyMarketBaseItem == null)
            {
                break;
            }

            baseCell = Instantiate(Singleton<cMarket>.Instance.marketRef.armyMarketBaseItem) as GameObject;
            baseCell.name = "item"+i;
            itemRefs = baseCell.GetComponent<rArmyMarketItem>();
            // Parenting comes first, so the scale and position below are relative to the grid.
            baseCell.transform.parent = Singleton<cArmyMarket>.Instance.armyMarketRef.grid.transform;
            baseCell.transform.localScale = Vector3.one;
            baseCell.transform.localPosition = new Vector3(posX, 0, 0);
            itemRefs.image.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(item, itemRefs.image);
            itemRefs.image.transform.localScale *= GenericHelper.GetImageScale(boxX, boxY, itemRefs.image.width, itemRefs.image.height);
            // Item ids must be unique in the list. Dictionary.Add throws on a duplicate, and the
            // exception ends this coroutine.
            itemsRefDict.Add(item.ItemID.ToString(), itemRefs);        

            // Only unlocked items are affected in tutorial mode. Coin-priced cards may receive the
            // pointer. Diamond-priced cards lose their collider and cannot be tapped.
            if (Singleton<cTutorialNew>.Instance.IsTutorialMode())
            {
                if(item.UnlockLevel <= Singleton<cData>.Instance.PlayerData.Level)
                {
                    if (item.Coins > 0)
                    {
                        if (!tutorialPointed)
                        {
                            ValidateTutorial(item.ItemID, baseCell.transform);
                            tutorialPointed = true;
                        }
                        baseCell = null;
                    }
                    else if (item.Diamonds > 0)
                    {
                        baseCell.GetComponent<BoxCollider>().enabled = false;
                    }
                }  
            }

            // This only sets the position of the price widget. SetArmyEquipmentData decides
            // whether the widget is active, and it does so only for unlocked items.
            if (item.Coins > 0)
            {
                itemRefs.coins.transform.localPosition = currencyPos;
            }
            else if (item.Diamonds >0)
            {
                itemRefs.diamonds.transform.localPosition = currencyPos;
            }

            SetArmyEquipmentData(itemRefs, item);
            // Example: the third built card sits at posX 520, and the next one at 780.
            posX += 260f;
        }

        baseCell = null;
        // This is not reached if Close stops the coroutine first.
        Singleton<SNSLoader>.Instance.Hide();
    }

    /// <summary>
    /// An item is locked when the player's level is below UnlockLevel. At level 5, an item with
    /// UnlockLevel 5 counts as unlocked.
    /// </summary>
    void SetArmyEquipmentData(rArmyMarketItem itemRefs, mIsoObjectExt item)
    {
        itemRefs.name.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(item.MultiLingualItemName, item.ItemName);
        itemRefs.ItemId = item.ItemID;
        itemRefs.ItemType = item.ItemType;

        if (Singleton<cData>.Instance.PlayerData.Level < item.UnlockLevel)
        {
            // On locked cards, diamond items get the dark gray frame. Themed and plain items both
            // get gray.
            if (item.Diamonds > 0)
            {
                itemRefs.itemBgLockedFrame.spriteName = "marketCardDarkGray";
            }
            else if (item.IsThemed)
            {
                itemRefs.itemBgLockedFrame.spriteName = "marketCardGray";
            }
            else
            {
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
        else
        {
            // On unlocked cards, diamond pricing takes precedence over themed: purple for
            // diamonds, orange for themed, green otherwise.
            if (item.Diamonds > 0)
            {
                itemRefs.itemBgUnlockedFrame.spriteName = "marketCardPurple";
            }
            else if (item.IsThemed)
            {
                itemRefs.itemBgUnlockedFrame.spriteName = "marketCardOrange";
            }
            else
            {
                itemRefs.itemBgUnlockedFrame.spriteName = "marketCardGreen";
            }

            itemRefs.image.alpha = 1f;
            NGUITools.SetActive(itemRefs.unlockedState, true);
            NGUITools.SetActive(itemRefs.lockedState, false);

            // Both price widgets are hidden first, and then the one that applies is shown. An item
            // with neither coins nor diamonds shows no price.
            NGUITools.SetActive(itemRefs.coins, false);
            NGUITools.SetActive(itemRefs.diamonds, false);

            NGUITools.SetActive(itemRefs.attack.gameObject, true);
            itemRefs.isLocked = false;
            itemRefs.attack.transform.localPosition = new Vector3(-122.9f, -21.54f, 0);
            itemRefs.defence.transform.localPosition = new Vector3(2.86f, -21.54f, 0);

            Singleton<cLocale>.Instance.SetLabelString("KEY_OWNED", itemRefs.ownedText);
            NGUITools.SetActive(itemRefs.defence, true);
            itemRefs.defenceCount.text = item.Defense.ToString();
            NGUITools.SetActive(itemRefs.armyDefence, true);
            itemRefs.attackCount.text = item.Attack.ToString();

            if (item.Coins > 0)
            {
                NGUITools.SetActive(itemRefs.coins, true);
                itemRefs.coinsCount.text = item.Coins.ToString();

                // The shortage colour is used only when the price exceeds both gold and bank
                // coins. With a price of 500, gold of 300 and bank coins of 600, the label stays
                // white.
                if (item.Coins > Singleton<cData>.Instance.PlayerData.Gold && item.Coins > Singleton<cData>.Instance.PlayerData.BankCoins)
                {
                    GenericHelper.SetLessCurrencyTextColor(itemRefs.coinsCount);
                }
                else
                {
                    itemRefs.coinsCount.color = Color.white;
                }
            }
            else if (item.Diamonds >0)
            {
                NGUITools.SetActive(itemRefs.diamonds, true);
                itemRefs.diamondsCount.text = item.Diamonds.ToString();

                if (item.Diamonds > Singleton<cData>.Instance.PlayerData.Gems)
                {
                    GenericHelper.SetLessCurrencyTextColor(itemRefs.diamondsCount);
                }
                else
                {
                    itemRefs.diamondsCount.color = Color.white;
                }
            }

            // The owned badge comes from the player's item counter rather than from the catalogue
            // item.
            if (Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(item.ItemID) > 0)
            {
                NGUITools.SetActive(itemRefs.ownedItems, true);
                itemRefs.ownedCount.text = Singleton<cData>.Instance.PlayerData.ItemCounterDic.GetValue(item.ItemID).ToString();
            }
            else
            {
                NGUITools.SetActive(itemRefs.ownedItems, false);
            }

            // Only unlocked cards receive the button scale component.
            itemRefs.gameObject.AddComponent<SNSUIButtonScale>();
        }
	}

    public void RefreshLabels()
    {
        RefreshItemsCosts();
    }

    /// <summary>
    /// BankCoins is not part of the snapshot, so a change in bank coins alone triggers no recolour
    /// unless forceUpdate is true. The snapshot is updated even when the grid check below returns
    /// early.
    /// </summary>
    public void RefreshItemsCosts(bool forceUpdate = false)
    {
        if (previousGems == Singleton<cData>.Instance.PlayerData.Gems && previousCoins == Singleton<cData>.Instance.PlayerData.Gold && !forceUpdate)
        {
            return;
        }

        int itemCoins = 0;
        int itemDiamonds = 0;
        previousGems = Singleton<cData>.Instance.PlayerData.Gems;
        previousCoins = Singleton<cData>.Instance.PlayerData.Gold;

        if (Singleton<cArmyMarket>.Instance.armyMarketRef.grid == null)
        {
            return;
        }

        // Prices are read back from the label text with IntValue instead of from the item data.
        // The same rules as SetArmyEquipmentData are then applied, with an extra check that the
        // price is above zero.
        foreach (rArmyMarketItem itemRefs in Singleton<cArmyMarket>.Instance.armyMarketRef.grid.GetComponentsInChildren<rArmyMarketItem>())
        {
            itemCoins = GenericHelper.IntValue(itemRefs.coinsCount.text);
            itemDiamonds = GenericHelper.IntValue(itemRefs.diamondsCount.text);

            if (itemCoins > 0 && itemCoins > Singleton<cData>.Instance.PlayerData.Gold && itemCoins > Singleton<cData>.Instance.PlayerData.BankCoins)
            {
                GenericHelper.SetLessCurrencyTextColor(itemRefs.coinsCount);
            }
            else
            {
                itemRefs.coinsCount.color = Color.white;
            }

            if (itemDiamonds > 0 && itemDiamonds > Singleton<cData>.Instance.PlayerData.Gems)
            {
                GenericHelper.SetLessCurrencyTextColor(itemRefs.diamondsCount);
            }
            else
            {
                itemRefs.diamondsCount.color = Color.white;
            }
        }
    }

    public void ResetItemListScrollPoisition()
    {
        Singleton<cArmyMarket>.Instance.armyMarketRef.itemsList.GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// Unity's Destroy takes effect at the end of the frame. Iterating the grid while destroying
    /// its children therefore works, but childCount does not drop until then.
    /// </summary>
    public void Close()
    {
        if (loadEquipmentCoroutine != null)
        {
            StopCoroutine(loadEquipmentCoroutine);
            loadEquipmentCoroutine = null;
        }

        if (Singleton<cArmyMarket>.Instance.armyMarketRef.grid.transform.childCount > 0)
        {
            foreach (Transform child in Singleton<cArmyMarket>.Instance.armyMarketRef.grid.transform)
            {
                Destroy(child.gameObject);
            }
        }

        baseCell = null;
    }
}
