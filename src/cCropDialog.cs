/*
 * Builds the crop selection dialog and applies a chosen crop's timing and sprite data to farm
 * plots. LoadCropItems remembers the currently selected plot, instantiates the dialog under the UI
 * camera and fills two grids with one entry per visible crop, sorted by level and coins.
 * InitializeCropItem shows either an entry's stats or its unlock level, depending on the player's
 * level. PlantCrops and PlantCropsInBulk destroy the planting object held in cropPlantRef, then
 * copy the crop's data onto the remembered plot or onto each plot in a list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Utils;

public class cCropDialog : Singleton<cCropDialog>
{
    public rCropDialog cropRef;
	public rCropPlant cropPlantRef;

    public int plantedCropsvalue;

    /// <summary>
    /// Set by LoadCropItems from the iso library's current selection and later written to by
    /// PlantCrops, so planting a single crop depends on an earlier load.
    /// </summary>
    private mIsoObjectExt selectedFormPlot;

    /// <summary>
    /// The first entry is loaded from resources and later entries are cloned from it; because this
    /// is a field, a later LoadCropItems call clones the earlier entry for as long as that object
    /// still exists.
    /// </summary>
    private GameObject newCropItem;

    protected cCropDialog()
    {
    }

    public void LoadCropItems(mIsoObjectExt obj)
    {
        Singleton<SNSLoader>.Instance.Show(false);
        selectedFormPlot = (mIsoObjectExt)Singleton<cIso>.Instance.isoLib.getSelectedObject();
        GameObject tempObj = Instantiate(Resources.Load("CropsDialog")) as GameObject;
        tempObj.transform.parent = UICamera.currentCamera.gameObject.transform;
        tempObj.transform.localScale = Vector3.one;
        tempObj.transform.localPosition = Vector3.zero;
        cropRef = tempObj.GetComponent<rCropDialog>();
        List<mIsoObjectExt> tmpCropItem = GenericHelper.SortOnLevelsCoins(Singleton<cData>.Instance.GameData.CropItems);
        foreach (mIsoObjectExt item in tmpCropItem)
        {
            mIsoObjectExt tempCropItemObject = item;
            if (tempCropItemObject.IsVisible == 1)
            {
                if (newCropItem == null)
                {
                    newCropItem = (GameObject)Instantiate(Resources.Load("CropItem") as GameObject);
                    rCropItem itemRefs = newCropItem.GetComponent<rCropItem>();
                    // Entries alternate between grids: each goes to the top grid while it holds no
                    // more children than the bottom, so with five visible crops the top gets the
                    // 1st, 3rd and 5th and the bottom the 2nd and 4th.
                    if (cropRef.topGrid.GetChildList().Count <= cropRef.bottomGrid.GetChildList().Count)
                    {
                        newCropItem.transform.parent = cropRef.topGrid.transform;
                    }
                    else
                    {
                        newCropItem.transform.parent = cropRef.bottomGrid.transform;
                    }
                    newCropItem.transform.localScale = Vector3.one;
                    // Only z is forced to 0; x and y are left for the grids' Reposition calls
                    // after the loop.
                    newCropItem.transform.localPosition = new Vector3(newCropItem.transform.localPosition.x, newCropItem.transform.localPosition.y, 0);
                    InitializeCropItem(itemRefs, tempCropItemObject);
                }
                else
                {
                    GameObject instance = (GameObject)Instantiate(newCropItem);
                    rCropItem itemRefs = instance.GetComponent<rCropItem>();
                    if (cropRef.topGrid.GetChildList().Count <= cropRef.bottomGrid.GetChildList().Count)
                    {
                        instance.transform.parent = cropRef.topGrid.transform;
                    }
                    else
                    {
                        instance.transform.parent = cropRef.bottomGrid.transform;
                    }
                    instance.transform.localScale = Vector3.one;
                    instance.transform.localPosition = new Vector3(instance.transform.localPosition.x, instance.transform.localPosition.y, 0);
                    InitializeCropItem(itemRefs, tempCropItemObject);
                }
            }
        }
        // Both grids are laid out once, after every entry has been parented, rather than once per
        // item.
        cropRef.topGrid.Reposition();
        cropRef.bottomGrid.Reposition();
        Singleton<SNSLoader>.Instance.Hide();
    }

    public void InitializeCropItem(rCropItem itemRefs, mIsoObjectExt item)
    {
        itemRefs.cropImage.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(item, itemRefs.cropImage);
        itemRefs.cropName.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(item.MultiLingualItemName, item.ItemName);
        // An item counts as unlocked when the player's level equals or exceeds UnlockLevel, so a
        // level 5 player sees the stats of an item with UnlockLevel 5.
        if (Singleton<cData>.Instance.PlayerData.Level >= item.UnlockLevel)
        {
            itemRefs.lockedItems.SetActive(false);
            itemRefs.unlockedItems.SetActive(true);
            itemRefs.costCoins.text = item.Coins.ToString();
            itemRefs.sellCoins.text = item.Income.ToString();
            itemRefs.xp.text = item.Experience.ToString();
            itemRefs.title.text = Singleton<cLocale>.Instance.GetString("KEY_TIME") + ":" + GenericHelper.ConvertAndLocalizedSecondsToMinute(item.MaturityTime);
            itemRefs.count.text = item.OwnedCount.ToString() + "/" + item.MaxCount.ToString();
        }
        else
        {
            itemRefs.unlockedItems.SetActive(false);
            itemRefs.lockedItems.SetActive(true);
            Singleton<cLocale>.Instance.SetLabelString("KEY_OPEN", itemRefs.unlockedLevels);
            // SetLabelString fills the label with the localized text first, and the level number
            // is then appended after a space.
            itemRefs.unlockedLevels.text = itemRefs.unlockedLevels.text + " " + item.UnlockLevel;
        }
    }

    public void SelectedCropItem(mIsoObjectExt isoObject)
    {
        InitializeCropPlantDialog();
    }

    public void InitializeCropPlantDialog()
    {
    }

    public void CalculateCropsPlant()
    {

    }

    public void PlantCropRequest()
    {
    }

    /// <summary>
    /// Function to plant a single crop
    /// </summary>
    /// <param name="selectedCropFromTranc"></param>
    public void PlantCrops(mIsoObjectExt selectedCropFromTranc)
    {
        Destroy(cropPlantRef.cropPlant.gameObject);
        mIsoObjectExt CropPlant = selectedFormPlot;
        CropPlant.SpriteOffsetX = selectedCropFromTranc.SpriteOffsetX;
        CropPlant.SpriteOffsetY = selectedCropFromTranc.SpriteOffsetY;
        // TimeStamp records the game timer at the moment of planting, alongside the copied
        // MaturityTime and WiltTime.
        CropPlant.TimeStamp = Singleton<cData>.Instance.GameData.GameTimer;
        CropPlant.MaturityTime = selectedCropFromTranc.MaturityTime;
        CropPlant.MaxCount = selectedCropFromTranc.MaxCount;
        CropPlant.WiltTime = selectedCropFromTranc.WiltTime;
        CropPlant.CropItemID = selectedCropFromTranc.ItemID;
    }

    /// <summary>
    /// Bulk function to plant multple corps based on the dominion selection
    /// </summary>
    /// <param name="selectedCropFromTranc"></param>
    /// <param name="fromPlotLstFromTranc"></param>
    public void PlantCropsInBulk(mIsoObjectExt selectedCropFromTranc, System.Collections.ArrayList fromPlotLstFromTranc)
    {
        Destroy(cropPlantRef.cropPlant.gameObject);
        // Every plot in the list receives the same crop data and the same timer value; each
        // element is cast to mIsoObjectExt, so an element of any other type throws
        // InvalidCastException.
        foreach (mIsoObjectExt item in fromPlotLstFromTranc)
        {
            mIsoObjectExt IsoObject = item;
            IsoObject.SpriteOffsetX = selectedCropFromTranc.SpriteOffsetX;
            IsoObject.SpriteOffsetY = selectedCropFromTranc.SpriteOffsetY;
            IsoObject.TimeStamp = Singleton<cData>.Instance.GameData.GameTimer;
            IsoObject.MaturityTime = selectedCropFromTranc.MaturityTime;
            IsoObject.MaxCount = selectedCropFromTranc.MaxCount;
            IsoObject.WiltTime = selectedCropFromTranc.WiltTime;
            IsoObject.CropItemID = selectedCropFromTranc.ItemID;
        }
    }
}
