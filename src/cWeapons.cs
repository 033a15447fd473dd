using UnityEngine;
using System.Collections;

/// <summary>
/// Entry point for the weapons tab; opening and closing are delegated to the shared equipment view
/// with the Weapons tab.
/// </summary>
public class cWeapons : Singleton<cWeapons>
{
    protected cWeapons()
    {

    }

    public void Open()
    {
        StartCoroutine(OpenCoroutine());
    }

    /// <summary>
    /// Yields one frame so the tab switch shows before the item cells are created.
    /// </summary>
    IEnumerator OpenCoroutine()
    {
        yield return null;
        Singleton<cArmyEquipmentView>.Instance.Open(cArmyEquipmentView.armyTabs.Weapons);
        Singleton<SNSLoader>.Instance.Hide();
    }

    /// <summary>
    /// With the VIP screen open only the VIP market is redrawn; otherwise the owned count and the
    /// weapon cells are updated.
    /// </summary>
    public void WeaponsPurchasedOrSold(int itemId, int count, int maxCount)
    {
        if (Singleton<cVip>.Instance.isOpen)
        {
            Singleton<cVip>.Instance.ReOpenVipMarket();
            Singleton<cVip>.Instance.RefreshLabels();
        }
        else
        {
            Singleton<cArmyMarket>.Instance.RefreshLabels();
            Singleton<cData>.Instance.PlayerData.ItemCounterDic.Create(itemId, count);
            Singleton<cArmyEquipmentView>.Instance.UpdateItemCount(itemId, count, maxCount);
            Singleton<cArmyEquipmentView>.Instance.RefreshItemsCosts(true);
        }
    }

    public void Close()
    {
        Singleton<cArmyEquipmentView>.Instance.Close();
    }
}
