/*
 * Draws the armory screen from the lists and counts kept by cArmory. Open takes the label and list
 * references from cStats and must run before the other methods, because they all read refs. The
 * Render methods clear a scroll view and start RenderItemsList as a coroutine that creates one
 * cell per item, spreading cells past the sixth over later frames. Close and RenderLists stop
 * those coroutines. The label methods turn cArmory's counts and cData's player values into
 * localized text.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class cArmoryView : Singleton<cArmoryView> {

    /// <summary>
    /// Assigned only in Open, so it is null until Open has run.
    /// </summary>
    public rArmory refs;
    /// <summary>
    /// Holds only the most recently started render coroutine.
    /// </summary>
    private static Coroutine loadEquipmentCoroutine;

	protected cArmoryView() // guarantee this will be always a singleton only - can't use the constructor!
    {
        
    }

    /// <summary>
    /// Lists, per-category counts and empty labels are drawn only with a positive ArmyCount; the
    /// localized labels are set regardless.
    /// </summary>
    public void Open() {
        refs = Singleton<cStats>.Instance.statsRef.armoryViewRef;
        
        if(Singleton<cData>.Instance.PlayerData.ArmyCount > 0) {
            RenderLists();
            SetSoliderUnequipedData();
            SetNoItemsLbl();
        }
        LocalizeAndSetData();

    }

    public void Close() {
        // Every list coroutine started by this view is stopped here.
        if(loadEquipmentCoroutine != null) {
            StopCoroutine(loadEquipmentCoroutine);
        }        
        StopAllCoroutines();
    }

    /// <summary>
    /// Updates the score labels and counts after a sale. SetUsedItemsCount re-sorts cArmory's all
    /// lists through GetUsedEquipmentCount.
    /// </summary>
    public void RefreshLabels() {
            refs.attackCountLbl.text = "[00FF00]" + Singleton<cData>.Instance.PlayerData.AttackScore;
            refs.defenceCountLbl.text = "[00FF00]" + Singleton<cData>.Instance.PlayerData.DefenseScore;
            SetUsedItemsCount(Singleton<cArmory>.Instance.sortType);
            SetSoliderUnequipedData();
    }

    /// <summary>
    /// Chooses the locale key by mode, defaulting to the attack key. The key is formatted with
    /// cArmory's used count and a color tag.
    /// </summary>
    public void SetUsedItemsCount(cArmory.SortType type) {
        string localKey = "KEY_ATTACK_EQ";
        if(type == cArmory.SortType.defence) {
            localKey = "KEY_DEFENSE_EQ";
        }
        else if(type == cArmory.SortType.spare) {
            localKey = "KEY_SPARE_EQ";
        }

        Dictionary<string, string> dict = new Dictionary<string, string>(2);
        dict.Add("FMT_NUMBER", Singleton<cArmory>.Instance.GetUsedEquipmentCount(type).ToString());
        dict.Add("FMT_COLOR", "[00FF00]");
        refs.equipmentsUsedLbl.text = Singleton<cLocale>.Instance.GetStringWithFormat(localKey, dict);
    }

    private void LocalizeAndSetData() {
        Singleton<cLocale>.Instance.SetLabelString("KEY_STATS", refs.statsLbl);
        Singleton<cLocale>.Instance.SetLabelString("KEY_ATTACK", refs.attackLbl);
        Singleton<cLocale>.Instance.SetLabelString("KEY_DEFENSE", refs.defenceLbl);
        Singleton<cLocale>.Instance.SetLabelString("KEY_BASE_BONUS", refs.baseLbl);
        Singleton<cLocale>.Instance.SetLabelString("KEY_VIEW_EQUIPMENT_BY", refs.sortByLbl);
        Singleton<cLocale>.Instance.SetLabelString("KEY_ATTACK", refs.attackBtnLbl);
        Singleton<cLocale>.Instance.SetLabelString("KEY_DEFENSE", refs.defenceBtnLbl);
        Singleton<cLocale>.Instance.SetLabelString("KEY_SPARE", refs.spareBtnLbl);
        Singleton<cLocale>.Instance.SetLabelString("KEY_EQUIPMENT_USED_DURING_ATTACK", refs.equipmentsTitleLbl);
        Singleton<cLocale>.Instance.SetLabelString("KEY_WEAPONS", refs.weaponsLbl);
        Singleton<cLocale>.Instance.SetLabelString("KEY_ARMOURS", refs.armorsLbl);
        Singleton<cLocale>.Instance.SetLabelString("KEY_MOUNTS", refs.mountsLbl);
        Singleton<cLocale>.Instance.SetLabelString("KEY_ARMORY_BOTTOM_DESC", refs.bottomDescLbl);
        Singleton<cLocale>.Instance.SetLabelString("KEY_NO_WEAPON", refs.noWeaponsLbl);
        Singleton<cLocale>.Instance.SetLabelString("KEY_NO_ARMOR", refs.noArmorsLbl);
        Singleton<cLocale>.Instance.SetLabelString("KEY_NO_MOUNT", refs.noVehiclesLbl);
        Singleton<cLocale>.Instance.SetLabelString("KEY_EQUIPPED", refs.weaponsUnequipedLbl);
        Singleton<cLocale>.Instance.SetLabelString("KEY_EQUIPPED", refs.armorsUnequipedLbl);
        Singleton<cLocale>.Instance.SetLabelString("KEY_EQUIPPED", refs.mountsUnequipedLbl);
        Singleton<cLocale>.Instance.SetLabelString("KEY_EQUIPMENT_BOTTOM_DESC", refs.sortEquipmentTipLbl);

        refs.attackCountLbl.text = "[00FF00]" + Singleton<cData>.Instance.PlayerData.AttackScore;
        refs.defenceCountLbl.text = "[00FF00]" + Singleton<cData>.Instance.PlayerData.DefenseScore;

        // One dictionary is reused for each formatted string and cleared before the next, because
        // Dictionary.Add throws on an existing key.
        Dictionary<string, string> dict = new Dictionary<string, string>(2);
        dict.Add("FMT_NUMBER", Singleton<cData>.Instance.PlayerData.ArmyCount.ToString());
        dict.Add("FMT_COLOR", "[00FF00]");
        refs.armyLbl.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_ARMY_SIZE_COUNT", dict);
        
        SetUsedItemsCount(Singleton<cArmory>.Instance.sortType);

        dict.Clear();
        dict.Add("FMT_REP_GRADE", GenericHelper.GetUserReputationGrade());
        dict.Add("FMT_COLOR", "[00FF00]");
        refs.reputationLbl.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_REPUTATION_GRADE", dict);

        dict.Clear();
        dict.Add("FMT_AMOUNT", Singleton<cData>.Instance.PlayerData.ReputationPercentage.ToString());
        dict.Add("FMT_COLOR", "[00FF00]");
        refs.reputationDescLbl.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_REPUTATION_DESC", dict);

        dict.Clear();
        dict.Add("FMT_NUMBER", "+" + Singleton<cData>.Instance.PlayerData.BaseDefense);
        dict.Add("FMT_COLOR", "[00FF00]");
        refs.baseDescLbl.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_BASE_BONUS_DESC", dict);

        refs.attackBtn.disabledColor = Singleton<cStats>.Instance.disableStateColor;
        refs.defenceBtn.disabledColor = Singleton<cStats>.Instance.disableStateColor;
        refs.spareBtn.disabledColor = Singleton<cStats>.Instance.disableStateColor;
    }

    /// <summary>
    /// Coroutine that builds one EquipmentItem cell per list entry, placed left to right 160 units
    /// apart, so the cell at index 3 sits at x 480. With fewer than six items it waits one frame
    /// and then builds them all. Otherwise the first six are built in the starting frame, and each
    /// later cell waits one frame before it is set up.
    /// </summary>
    public IEnumerator RenderItemsList(List<mInventoryItem> list, UIScrollView scroll) {
        if(list.Count < 6) {
            yield return null;
        }
        
        GameObject cell = null;
        int cellWidth = 160;
        float posX = 0;

        for(int i = 0; i < list.Count; i++) {
            mInventoryItem item = list[i];
            // Each cell comes from the prefab.
            cell = Instantiate(Resources.Load("EquipmentItem")) as GameObject;

            if(i >= 6) {
                yield return null;
            }
            rEquipmentItem itemRef = cell.GetComponent<rEquipmentItem>();            
            cell.name = "item" + i;
            // The scroll view can be destroyed during the yields, so it is checked after them, and
            // the render stops if it is gone.
            if(scroll == null) {
                yield break;
            }
            cell.transform.parent = scroll.transform;
            cell.transform.localScale = Vector3.one;
            cell.transform.localPosition = new Vector3(posX, 0, 0);
            itemRef.dragScroll.scrollView = scroll;
            itemRef.attack.text = item.Attack.ToString();
            itemRef.defence.text = item.Defense.ToString();
            itemRef.count.text = "x" + item.OwnedCount;
            itemRef.item = item;
            itemRef.image.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(item.ToMisoObjectExt(), itemRef.image);
            itemRef.image.transform.localScale *= GenericHelper.GetImageScale(80, 60, itemRef.image.width, itemRef.image.height, false);
            posX+= cellWidth;
        }

        // Turning the object off and on makes its components run OnDisable and OnEnable with the
        // new cells in place.
        if(scroll != null) {
            scroll.ResetPosition();
            scroll.gameObject.SetActive(false);
            scroll.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Stops unfinished renders before the three lists are cleared and restarted.
    /// </summary>
    public void RenderLists() {
        StopAllCoroutines();
        RenderWespons();
        RenderArmors();
        RenderVehicles();
    }

    public void RenderArmors() {

        DeleteAllChildern(refs.armorsList.transform);
        // Each render replaces loadEquipmentCoroutine; Close stops all three lists.
        loadEquipmentCoroutine = StartCoroutine(RenderItemsList(Singleton<cArmory>.Instance.selectedArmors, refs.armorsList));

    }

    public void RenderWespons() {
        DeleteAllChildern(refs.weaponsList.transform);
        loadEquipmentCoroutine = StartCoroutine(RenderItemsList(Singleton<cArmory>.Instance.selectedWeapons, refs.weaponsList));
    }

    public void RenderVehicles() {
        DeleteAllChildern(refs.vehiclesList.transform);
        loadEquipmentCoroutine = StartCoroutine(RenderItemsList(Singleton<cArmory>.Instance.selectedVehicles, refs.vehiclesList));
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so childCount and the indices stay fixed
    /// during the loop and every child is visited. The old cells still exist until then.
    /// </summary>
    private void DeleteAllChildern(Transform parent) {
        for(int i = 0; i < parent.childCount; i++) {
            Destroy(parent.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// The current mode's button is disabled and the other two are enabled.
    /// </summary>
    public void SetButtonsState(cArmory.SortType type) {
        if(type == cArmory.SortType.attack) {
            refs.attackBtn.isEnabled = false;
            refs.spareBtn.isEnabled = true;
            refs.defenceBtn.isEnabled = true;
        }
        else if(type == cArmory.SortType.defence) {
            refs.attackBtn.isEnabled = true;
            refs.spareBtn.isEnabled = true;
            refs.defenceBtn.isEnabled = false;
        }
        else {
            refs.attackBtn.isEnabled = true;
            refs.spareBtn.isEnabled = false;
            refs.defenceBtn.isEnabled = true;
        }
    }

    /// <summary>
    /// Anything other than attack or defence gets the spare title.
    /// </summary>
    public void SetEquipmentTitle(cArmory.SortType type) {
        if(type == cArmory.SortType.attack) {
            Singleton<cLocale>.Instance.SetLabelString("KEY_EQUIPMENT_USED_DURING_ATTACK", refs.equipmentsTitleLbl);
        }
        else if(type == cArmory.SortType.defence) {
            Singleton<cLocale>.Instance.SetLabelString("KEY_EQUIPMENT_USED_DURING_DEFENCE", refs.equipmentsTitleLbl);
        }
        else {
            Singleton<cLocale>.Instance.SetLabelString("KEY_SPARE_EQUIPMENT", refs.equipmentsTitleLbl);
        }
    }

    /// <summary>
    /// Each category's empty label is shown only when its selected list has no entries.
    /// </summary>
    public void SetNoItemsLbl() {
        if(Singleton<cArmory>.Instance.selectedWeapons.Count < 1) {
            NGUITools.SetActive(refs.noWeaponsLbl.gameObject, true);
        }
        else {
            NGUITools.SetActive(refs.noWeaponsLbl.gameObject, false);
        }
        if(Singleton<cArmory>.Instance.selectedArmors.Count < 1) {
            NGUITools.SetActive(refs.noArmorsLbl.gameObject, true);
        }
        else {
            NGUITools.SetActive(refs.noArmorsLbl.gameObject, false);
        }
        if(Singleton<cArmory>.Instance.selectedVehicles.Count < 1) {
            NGUITools.SetActive(refs.noVehiclesLbl.gameObject, true);
        }
        else {
            NGUITools.SetActive(refs.noVehiclesLbl.gameObject, false);
        }
    }
    
    /// <summary>
    /// Shows each category as used/army, for example 7/10, using cArmory's attack-rule counters.
    /// </summary>
    private void SetSoliderUnequipedData() {
        cArmory armory = Singleton<cArmory>.Instance;
        int army = Singleton<cData>.Instance.PlayerData.ArmyCount;
        int usedWeapons = armory.GetUsedWeaponCount();
        int usedArmors = armory.GetUsedArmorsCount();
        int usedVehicles = armory.GetUsedVehicleCount();

        refs.weaponsUnequipedLblCount.text = usedWeapons + "/" + army;
        refs.armorsUnequipedLblCount.text = usedArmors + "/" + army;
        refs.mountsUnequipedLblCount.text = usedVehicles + "/" + army;
    }
}
