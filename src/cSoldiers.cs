using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The soldiers tab of the army market: one cell that recruits soldiers for gold.
/// </summary>
public class cSoldiers : Singleton<cSoldiers>
{
    protected cSoldiers()
    {

    }

    public void Open()
    {
        LoadSoldierUnit();
        Singleton<cSoldiersView>.Instance.Open();
    }

    /// <summary>
    /// The soldier bought here is the catalog's soldier unit (type 21); the player data starts
    /// with a blank one.
    /// </summary>
    private void LoadSoldierUnit()
    {
        if (Singleton<cData>.Instance.PlayerData.SoldierUnit.ItemType == kServer.TYPE_THUG_UNIT)
        {
            return;
        }
        foreach (KeyValuePair<string, object> kvp in Singleton<cData>.Instance.GameData.LiveCatalogDictionary)
        {
            Dictionary<string, object> catalogDict = kvp.Value as Dictionary<string, object>;
            if (catalogDict != null && GenericHelper.GetInt(kServer.CW_ITEM_TYPE, catalogDict) == kServer.TYPE_THUG_UNIT)
            {
                mIsoObjectExt soldierUnit = new mIsoObjectExt(catalogDict, GenericHelper.IntValue(kvp.Key));
                soldierUnit.OwnedCount = Singleton<cData>.Instance.PlayerData.ArmyCount;
                Singleton<cData>.Instance.PlayerData.SoldierUnit = soldierUnit;
                return;
            }
        }
    }

    public void Close()
    {
        Singleton<cSoldiersView>.Instance.Close();
    }

    /// <summary>
    /// howMany is the server's new army size minus the old one; the cell shows the new size.
    /// </summary>
    public void PurchaseComplete(int howMany)
    {
        Singleton<cSoldiersView>.Instance.RefreshLabels();
    }
}
