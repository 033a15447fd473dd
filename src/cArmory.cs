/*
 * Builds the armory's equipment lists and works out how much of each item the army uses.
 * PopulateAllItemsLists fills allWeapons, allArmors and spareVehicles from the inventory
 * dictionaries, and fills allVehicles from placed objects. SortItems orders a list by attack or
 * defence, and GetSelectedItems walks that order, taking counts until they reach ArmyCount. Spare
 * items are what remains after subtracting, per ItemID, the larger of the attack and defence
 * selections. Open, ChangeView and the sell callbacks rebuild the selected lists before calling
 * cArmoryView, because the view draws straight from those lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class cArmory : Singleton<cArmory> {

    /// <summary>
    /// Current view mode. Open and ChangeView pick the selection rule from it, and
    /// ReloadOnSellComplete rebuilds with it after a sale.
    /// </summary>
    public cArmory.SortType sortType;
    /// <summary>
    /// Set by the first Open. After that, Open keeps the existing selected lists unless refreshList
    /// is true.
    /// </summary>
    public bool ListsInitialized;     
    /// <summary>
    /// Per-category entries shown in the view. They are built from CopyList results, so trimming
    /// their counts never changes the all lists.
    /// </summary>
    public List<mInventoryItem> selectedWeapons = new List<mInventoryItem>();
    public List<mInventoryItem> selectedArmors = new List<mInventoryItem>();
    public List<mInventoryItem> selectedVehicles = new List<mInventoryItem>();

    /// <summary>
    /// Full owned lists rebuilt from inventory. The sort methods reorder them in place, so their
    /// order is whatever the last sort left.
    /// </summary>
    public List<mInventoryItem> allWeapons = new List<mInventoryItem>();
    public List<mInventoryItem> allArmors = new List<mInventoryItem>();
    public List<mInventoryItem> allVehicles = new List<mInventoryItem>();
    /// <summary>
    /// ItemType 20 entries from the inventory dictionaries. They never enter allVehicles and join
    /// only the spare vehicle selection, through AddStoredSpareVehicles.
    /// </summary>
    public List<mInventoryItem> spareVehicles = new List<mInventoryItem>();
    
    public enum SortType {
        attack = 0,
        defence = 1,
        spare = 2

    }
    
    protected cArmory() // guarantee this will be always a singleton only - can't use the constructor!
    {
          
    }

    /// <summary>
    /// Repopulates the all lists on every call. Selections are recomputed only with a positive
    /// ArmyCount, and only on the first open or when refreshList is set; otherwise the previous
    /// selected lists stay as they were.
    /// </summary>
    public void Open(bool refreshList = false)
    {
        PopulateAllItemsLists();

        if(Singleton<cData>.Instance.PlayerData.ArmyCount > 0) {
            // Spare mode rebuilds through SetSpareItems; attack and defence sort the all lists and
            // cap them by ArmyCount.
            if((!ListsInitialized || refreshList) && this.sortType == SortType.spare) {
                this.SetSpareItems();
            }
            else if(!ListsInitialized || refreshList) {
                SortAllItems(sortType);
                this.selectedWeapons = GetSelectedItems(this.CopyList(this.allWeapons), this.sortType);
                this.selectedArmors = GetSelectedItems(this.CopyList(this.allArmors), this.sortType);
                this.selectedVehicles = GetSelectedItems(this.CopyList(this.allVehicles), this.sortType);                
            }
        }

        // cArmoryView.Open assigns refs, which the three calls after it read, so it has to come
        // first.
        Singleton<cArmoryView>.Instance.Open();
        Singleton<cArmoryView>.Instance.SetButtonsState(this.sortType);
        Singleton<cArmoryView>.Instance.SetEquipmentTitle(this.sortType);
        Singleton<cArmoryView>.Instance.SetNoItemsLbl();
        // Set even when ArmyCount is zero. A later Open without refreshList then computes no
        // selections, even once the army has grown.
        this.ListsInitialized = true;
    }

    /// <summary>
    /// Choosing the current mode does nothing. Unlike Open, this path has no ArmyCount check. It
    /// finishes by updating labels and calling RenderLists, which restarts all three list renders.
    /// </summary>
    public void ChangeView(cArmory.SortType type) {

        if(type == this.sortType) {
            return;
        }

        if(type == SortType.attack || type == SortType.defence) {
            this.sortType = type;
            this.ClearSelectedItemsLists();
            this.SortAllItems(this.sortType);
            this.selectedWeapons = GetSelectedItems(this.CopyList(this.allWeapons), this.sortType);
            this.selectedArmors = GetSelectedItems(this.CopyList(this.allArmors), this.sortType);
            this.selectedVehicles = GetSelectedItems(this.CopyList(this.allVehicles), this.sortType);
        }
        else {
            this.sortType = type;
            this.ClearSelectedItemsLists();
            this.SetSpareItems();
        }

        // The count inside SetUsedItemsCount goes through GetUsedEquipmentCount, which sorts the
        // all lists again as a side effect.
        Singleton<cArmoryView>.Instance.SetUsedItemsCount(type);
        Singleton<cArmoryView>.Instance.SetButtonsState(type);
        Singleton<cArmoryView>.Instance.SetEquipmentTitle(type);
        Singleton<cArmoryView>.Instance.RenderLists();
        Singleton<cArmoryView>.Instance.SetNoItemsLbl();
    }

    /// <summary>
    /// Computes the attack selection and the defence selection, then keeps for each ItemID whatever
    /// exceeds the larger of the two. Each selection depends on the all lists' order, hence the
    /// SortAllItems call before each group. The all lists are left sorted by defence.
    /// </summary>
    public void SetSpareItems() {
        SortAllItems(SortType.attack);
        List<mInventoryItem> attackListWeapons = GetSelectedItems(CopyList(allWeapons), SortType.attack);
        List<mInventoryItem> attackListArmors = GetSelectedItems(CopyList(allArmors), SortType.attack);
        List<mInventoryItem> attackListVehicles = GetSelectedItems(CopyList(allVehicles), SortType.attack);
        SortAllItems(SortType.defence);
        List<mInventoryItem> defListWeapons = GetSelectedItems(CopyList(allWeapons), SortType.defence);
        List<mInventoryItem> defListArmors = GetSelectedItems(CopyList(allArmors), SortType.defence);
        List<mInventoryItem> defListVehicles = GetSelectedItems(CopyList(allVehicles), SortType.defence);

        ClearSelectedItemsLists();
        selectedWeapons = GetSpareList(CopyList(allWeapons), attackListWeapons, defListWeapons);
        selectedArmors = GetSpareList(CopyList(allArmors), attackListArmors, defListArmors);
        selectedVehicles = GetSpareList(CopyList(allVehicles), attackListVehicles, defListVehicles);
        // Spare vehicles from the inventory are added after the subtraction, so none of their
        // count is treated as used.
        AddStoredSpareVehicles();
    }

    /// <summary>
    /// Mutates and returns allItems, so callers pass a copy. Example: 7 owned, with 5 in the attack
    /// selection and 3 in the defence selection: the larger is 5, leaving 2 spare. An ItemID
    /// missing from both selections keeps its full count, and an entry reaching zero or below is
    /// removed.
    /// </summary>
    private List<mInventoryItem> GetSpareList(List<mInventoryItem> allItems, List<mInventoryItem> attackItems, List<mInventoryItem> defenceItem) {
        int attackOwned = 0;
        int defenceOwned = 0;
        int usedCount = 0;
        for(int i=0; i < allItems.Count;i++) {
            mInventoryItem item = allItems[i];
            mInventoryItem tempItem = attackItems.Find(x => x.ItemID == item.ItemID);
            if(tempItem != null) {
                attackOwned = tempItem.OwnedCount;
            }
            tempItem = defenceItem.Find(x => x.ItemID == item.ItemID);
            if(tempItem != null) {
                defenceOwned = tempItem.OwnedCount;
            }
            // The larger of the two counts is the number needed to cover both modes at once.
            usedCount = Mathf.Max(defenceOwned, attackOwned);
            item.OwnedCount -= usedCount;

            if(item.OwnedCount <= 0) {
                allItems.Remove(item);
                // Step back so the element that moved into slot i is not skipped.
                i--;
            }
            else {
                allItems[i].OwnedCount = item.OwnedCount;
            }

            // Reset so an ItemID missing from a selection doesn't inherit the previous item's
            // count.
            attackOwned = 0;
            defenceOwned = 0;
            usedCount = 0;
        }

        return allItems;
    }

    /// <summary>
    /// Walks allItems in their current order, adding counts until ArmyCount is reached. The item
    /// that crosses the cap is cut to the remainder and the walk stops. Example with ArmyCount 10
    /// and counts 4, 5, 3: 4 and 5 are taken whole, making 9, and the third is trimmed to 1. Only
    /// items with positive Attack (attack mode) or Defense (defence mode) are added, but every
    /// visited item counts toward the cap. Spare mode adds nothing.
    /// </summary>
    private List<mInventoryItem> GetSelectedItems(List<mInventoryItem> allItems, cArmory.SortType type) {
        int currCount = 0;

        List<mInventoryItem> selected = new List<mInventoryItem>();
        foreach(mInventoryItem item in allItems) {
            // Strict less-than sends an item that exactly fills the cap to the else branch, where
            // it is taken whole and the walk ends.
            if((item.OwnedCount + currCount) < Singleton<cData>.Instance.PlayerData.ArmyCount) {
                currCount += item.OwnedCount;
                if(type == SortType.attack) {
                    if(item.Attack > 0)
                        selected.Add(item);
                }

                if(type == SortType.defence) {
                    if(item.Defense > 0)
                        selected.Add(item);
                }
            }
            else {                
                int itemCount = Singleton<cData>.Instance.PlayerData.ArmyCount - currCount;
                currCount += itemCount;    
                // This is the same object as in allItems, so its OwnedCount is overwritten. That
                // is why callers pass a CopyList result.
                mInventoryItem itemCopy = item;
                itemCopy.OwnedCount = itemCount;
                // With ArmyCount at zero, itemCount is zero on the first item and nothing is
                // added.
                if(itemCopy.OwnedCount > 0) {
                    if(type == SortType.attack) {
                        if(item.Attack > 0)
                            selected.Add(itemCopy);
                    }

                    if(type == SortType.defence) {
                        if(item.Defense > 0)
                            selected.Add(itemCopy);
                    }
                }
                break;
            }
        }

        return selected;
    }

    /// <summary>
    /// Clears and refills the four all lists. inventoryObjectsDictionary is read as a dictionary of
    /// dictionaries whose values are mIsoObjectExt. Each value becomes a new mInventoryItem filed
    /// by ItemType 6, 7 or 20; other types are dropped.
    /// </summary>
    private void PopulateAllItemsLists() {
        this.allWeapons.Clear();
        this.allArmors.Clear();
        this.allVehicles.Clear();
        this.spareVehicles.Clear();
        foreach(KeyValuePair<string, object> outerKvp in Singleton<cInventory>.Instance.inventoryObjectsDictionary) {
            foreach(KeyValuePair<string, object> innerKvp in (Dictionary<string, object>)outerKvp.Value) {
                mIsoObjectExt item = (mIsoObjectExt)innerKvp.Value;
                mInventoryItem  inventoryItem= new mInventoryItem(item);

                if(item.ItemType == 6) {
                    this.allWeapons.Add(inventoryItem);
                }
                else if(item.ItemType == 7) {
                    this.allArmors.Add(inventoryItem);
                }
                else if(item.ItemType == 20) {
                    this.spareVehicles.Add(inventoryItem);
                }
            }
        }

        foreach(object obj in Singleton<cIso>.Instance.objectsArray) {
            mIsoObjectExt item = (mIsoObjectExt)obj;
            if(item.ItemType == 20) {
                // Placed objects sharing an ItemID are summed into one entry, so counts 2 and 3
                // give a single entry of 5.
                mInventoryItem inventoryItem = this.allVehicles.Find(x => x.ItemID == item.ItemID);
                if(inventoryItem != null) {
                    inventoryItem.OwnedCount += item.OwnedCount;
                }
                else {
                    inventoryItem = new mInventoryItem(item);
                    this.allVehicles.Add(inventoryItem);
                }
                
            }
        }
    }

    /// <summary>
    /// Refills only allWeapons, for the non-spare path after selling an ItemType 6 item. The other
    /// all lists keep their contents and order.
    /// </summary>
    private void PopulateWeaponsList() {
        this.allWeapons.Clear();
        foreach(KeyValuePair<string, object> outerKvp in Singleton<cInventory>.Instance.inventoryObjectsDictionary) {
            foreach(KeyValuePair<string, object> innerKvp in (Dictionary<string, object>)outerKvp.Value) {
                mIsoObjectExt item = (mIsoObjectExt)innerKvp.Value;
                mInventoryItem inventoryItem = new mInventoryItem(item);

                if(item.ItemType == 6) {
                    this.allWeapons.Add(inventoryItem);
                }
            }
        }
    }

    /// <summary>
    /// Same as PopulateWeaponsList, for ItemType 7 into allArmors.
    /// </summary>
    private void PopulateArmorsList() {
        this.allArmors.Clear();
        foreach(KeyValuePair<string,object> outerKvp in Singleton<cInventory>.Instance.inventoryObjectsDictionary) {
            foreach(KeyValuePair<string, object> innerKvp in (Dictionary<string, object>)outerKvp.Value) {
                mIsoObjectExt item = (mIsoObjectExt)innerKvp.Value;
                mInventoryItem inventoryItem = new mInventoryItem(item);

                if(item.ItemType == 7) {
                    this.allArmors.Add(inventoryItem);
                }
            }
        }
    }

    /// <summary>
    /// Sorts the given list in place, descending by the chosen stat with the other stat as tie
    /// breaker, and returns the same list. In attack mode, two items with equal Attack are ordered
    /// by Defense, higher first. List.Sort is not stable, so items equal on both stats can change
    /// order between calls. Spare leaves the list untouched.
    /// </summary>
    private List<mInventoryItem> SortItems(SortType type, List<mInventoryItem> list) {
        if(type == SortType.attack) {
            list.Sort((a, b) => {
                int num = b.Attack.CompareTo(a.Attack);
                if(num == 0) {
                    return b.Defense.CompareTo(a.Defense);
                }
                return num;
            });
        }
        else if(type == SortType.defence) {
            list.Sort((a, b) => {
                int num = b.Defense.CompareTo(a.Defense);
                if(num == 0) {
                    return b.Attack.CompareTo(a.Attack);
                }
                return num;
            });
        }
        else {
            // keep the same order for spare
        }

        return list;
    }

    private void ClearSelectedItemsLists() {
        this.selectedWeapons.Clear();
        this.selectedArmors.Clear();
        this.selectedVehicles.Clear();
    }

    /// <summary>
    /// Reorders all three all lists in place. Every GetSelectedItems call that follows depends on
    /// this order.
    /// </summary>
    private void SortAllItems(SortType type) {
        allWeapons = SortItems(type, allWeapons);
        allArmors = SortItems(type, allArmors);
        allVehicles = SortItems(type, allVehicles);
    }

    /// <summary>
    /// Each entry is a new mInventoryItem built from the source item, so GetSelectedItems and
    /// GetSpareList can change counts without touching the source list.
    /// </summary>
    private List<mInventoryItem> CopyList(List<mInventoryItem> list) {
        List<mInventoryItem> result = new List<mInventoryItem>(list.Count);
        foreach(mInventoryItem item in list) {
            mInventoryItem newItem = new mInventoryItem(item);
            result.Add(newItem);
        }

        return result;
    }

    /// <summary>
    /// Merges spareVehicles into selectedVehicles by ItemID. Counts are added to a matching entry;
    /// otherwise a new copy is appended, so spareVehicles objects are not shared with the
    /// selection.
    /// </summary>
    private void AddStoredSpareVehicles() {
        foreach(mInventoryItem item in spareVehicles) {
            mInventoryItem tempItem = selectedVehicles.Find(x => x.ItemID == item.ItemID);
            if(tempItem != null) {
                tempItem.OwnedCount += item.OwnedCount;
            }
            else {
                mInventoryItem spareVehicle = new mInventoryItem(item);
                selectedVehicles.Add(spareVehicle);
            }
        }
    }

    /// <summary>
    /// Opens the sell dialog with SellConfirmed as the callback that receives the chosen count.
    /// </summary>
    public void SellItem(mIsoObjectExt item) {
        Singleton<cMultiSellDlg>.Instance.ShowInventorySellDialog(item, this.SellConfirmed);
    }

    /// <summary>
    /// Forwards the sale to cInventoryServer. The local lists change only in SellComplete.
    /// </summary>
    public void SellConfirmed(mIsoObjectExt item, int count) {
        Singleton<cInventoryServer>.Instance.SellItem(item, count);
    }

    /// <summary>
    /// Takes the new owned count from the response under key i67 and records it in ItemCounterDic.
    /// At zero or below the item is removed from the inventory dictionary; otherwise its count is
    /// updated. This must happen before ReloadOnSellComplete, which rebuilds from that dictionary.
    /// </summary>
    public void SellComplete(mIsoObjectExt obj, Dictionary<string, object> responseDict, bool reloadInventory = false) {
        obj.OwnedCount = GenericHelper.GetInt("i67", responseDict);
        Singleton<cData>.Instance.PlayerData.ItemCounterDic.Create(obj.ItemID, obj.OwnedCount);
        if(obj.OwnedCount <= 0) {
            Singleton<cInventory>.Instance.RemoveItemFromInventoryObjectsDict(obj);
        }
        else {
            Singleton<cInventory>.Instance.UpdateInventoryItemCount(obj);
        }

        ReloadOnSellComplete(obj);
        Singleton<cArmoryView>.Instance.RefreshLabels();
    }

    /// <summary>
    /// Rebuilds only the sold item's category. In spare mode every all list is repopulated and both
    /// selections are recomputed on a copy, so allWeapons and allArmors keep their order; there,
    /// any ItemType other than 6 is handled as armor. Otherwise ItemType 6 and 7 rebuild their list
    /// with the current sortType, and any other type only updates the empty-list labels.
    /// </summary>
    private void ReloadOnSellComplete(mIsoObjectExt item) {
        if(this.sortType == SortType.spare) {
            PopulateAllItemsLists();
            
            List<mInventoryItem>  tempAllItems = item.ItemType == 6 ? CopyList(this.allWeapons) : CopyList(this.allArmors);
            tempAllItems = SortItems(SortType.attack, tempAllItems);
            List<mInventoryItem> attackList = GetSelectedItems(CopyList(tempAllItems), SortType.attack);

            // The attack selection above was made from a copy, so re-sorting tempAllItems by
            // defence doesn't change it.
            tempAllItems = SortItems(SortType.defence, tempAllItems);
            List<mInventoryItem> defenceList = GetSelectedItems(CopyList(tempAllItems), SortType.defence);

            if(item.ItemType == 6) {
                this.selectedWeapons.Clear();
                this.selectedWeapons = GetSpareList(CopyList(tempAllItems), attackList, defenceList);
                Singleton<cArmoryView>.Instance.RenderWespons();
            }
            else {
                this.selectedArmors.Clear();
                this.selectedArmors = GetSpareList(CopyList(tempAllItems), attackList, defenceList);
                Singleton<cArmoryView>.Instance.RenderArmors();
            }

        }
        else if(item.ItemType == 6) {
            PopulateWeaponsList();
            SortItems(this.sortType, this.allWeapons);
            this.selectedWeapons = GetSelectedItems(CopyList(this.allWeapons), this.sortType);
            Singleton<cArmoryView>.Instance.RenderWespons();
        }
        else if(item.ItemType == 7) {
            PopulateArmorsList();
            SortItems(this.sortType, this.allArmors);
            this.selectedArmors = GetSelectedItems(CopyList(this.allArmors), this.sortType);
            Singleton<cArmoryView>.Instance.RenderArmors();
        }
        
        Singleton<cArmoryView>.Instance.SetNoItemsLbl();
    }

    /// <summary>
    /// For each ItemID, takes the larger of its attack and defence selected counts and sums these
    /// across all three categories. Example: a weapon used 4 times by attack and 6 by defence adds
    /// 6. The all lists are left sorted by defence.
    /// </summary>
    public int GetUsedEquipmentCount() {
        SortAllItems(SortType.attack);
        List<mInventoryItem> listWeapons = GetSelectedItems(CopyList(allWeapons), SortType.attack);
        List<mInventoryItem> listArmors = GetSelectedItems(CopyList(allArmors), SortType.attack);
        List<mInventoryItem> listVehicles = GetSelectedItems(CopyList(allVehicles), SortType.attack);


        SortAllItems(SortType.defence);
        List<mInventoryItem> defListWeapons = GetSelectedItems(CopyList(allWeapons), SortType.defence);
        List<mInventoryItem> defListArmors = GetSelectedItems(CopyList(allArmors), SortType.defence);
        List<mInventoryItem> defListVehicles = GetSelectedItems(CopyList(allVehicles), SortType.defence);

        int usedWeapons = GetUsedEquipmentCountInList(CopyList(allWeapons), listWeapons, defListWeapons);
        int usedArmors = GetUsedEquipmentCountInList(CopyList(allArmors), listArmors, defListArmors);
        int usedVehicles = GetUsedEquipmentCountInList(CopyList(allVehicles), listVehicles, defListVehicles);

        return usedWeapons + usedArmors + usedVehicles;

    }

    /// <summary>
    /// For spare, returns total owned minus the used count above, so 20 owned and 12 used gives 8.
    /// For attack or defence, sorts the all lists by that mode and sums the selected counts.
    /// </summary>
    public int GetUsedEquipmentCount(SortType type) {
        if(type == SortType.spare) {
            int ownedItems = GetItemsCountInList(allWeapons) + GetItemsCountInList(allArmors) + GetItemsCountInList(allVehicles);
            int usedItems = GetUsedEquipmentCount();

            return ownedItems - usedItems;
        }

        SortAllItems(type);
        List<mInventoryItem> listWeapons = GetSelectedItems(CopyList(allWeapons), type);
        List<mInventoryItem> listArmors = GetSelectedItems(CopyList(allArmors), type);
        List<mInventoryItem> listVehicles = GetSelectedItems(CopyList(allVehicles), type);

        int usedWeapons = GetItemsCountInList(listWeapons);
        int usedArmors = GetItemsCountInList(listArmors);
        int usedVehicles = GetItemsCountInList(listVehicles);

        return usedWeapons + usedArmors + usedVehicles;

    }

    /// <summary>
    /// These three counters apply the attack rule to the all lists in whatever order the last sort
    /// left them, without sorting first. Their result can therefore change after a defence sort.
    /// </summary>
    public int GetUsedWeaponCount() {
        SortType type = SortType.attack;
        List<mInventoryItem> listWeapons = GetSelectedItems(CopyList(allWeapons), type);
        return GetItemsCountInList(listWeapons);
    }

    public int GetUsedArmorsCount() {
        SortType type = SortType.attack;
        List<mInventoryItem> listArmors = GetSelectedItems(CopyList(allArmors), type);
        return GetItemsCountInList(listArmors);
    }

    public int GetUsedVehicleCount() {
        SortType type = SortType.attack;
        List<mInventoryItem> listVehicles = GetSelectedItems(CopyList(allVehicles), type);
        return GetItemsCountInList(listVehicles);
    }

    /// <summary>
    /// Sums OwnedCount; an empty list gives 0.
    /// </summary>
    private int GetItemsCountInList(List<mInventoryItem> list) {
        int result = 0;

        foreach(mInventoryItem item in list) {
            result += item.OwnedCount;
        }

        return result;
    }

    /// <summary>
    /// Uses the same ItemID matching as GetSpareList but only totals the larger count per item,
    /// leaving allItems unchanged. The counters are reset each pass so a missing ID adds nothing.
    /// </summary>
    private int GetUsedEquipmentCountInList(List<mInventoryItem> allItems, List<mInventoryItem> attackItems, List<mInventoryItem> defenceItem) {
        int attackOwned = 0;
        int defenceOwned = 0;
        int usedEquipment = 0;

        for(int i = 0; i < allItems.Count; i++) {

            mInventoryItem item = allItems[i];
            mInventoryItem tempItem = attackItems.Find(x => x.ItemID == item.ItemID);
            if(tempItem != null) {
                attackOwned = tempItem.OwnedCount;
            }

            tempItem = defenceItem.Find(x => x.ItemID == item.ItemID);
            if(tempItem != null) {
                defenceOwned = tempItem.OwnedCount;
            }

            usedEquipment += Mathf.Max(defenceOwned, attackOwned);
            attackOwned = 0;
            defenceOwned = 0;
        }

        return usedEquipment;
    }
}
