/*
 * Routes the armour tab of the army market to the shared equipment view. Open waits one frame,
 * then shows the Armors list and hides the loader. Close clears that view. After a trade,
 * ArmoursPurchasedOrSold refreshes the VIP market if it is open, and otherwise refreshes the army
 * market and the item counts.
 */
using UnityEngine;
using System.Collections;

public class cArmours : Singleton<cArmours>
{
    protected cArmours()
    {
       
    }

    public void Open()
    {
        StartCoroutine(OpenCoroutine());       
    }

    IEnumerator OpenCoroutine()
    {
        yield return null;
        Singleton<cArmyEquipmentView>.Instance.Open(cArmyEquipmentView.armyTabs.Armors);
        Singleton<SNSLoader>.Instance.Hide();
    }

    public void ArmoursPurchasedOrSold(int itemId, int count, int maxCount)
    {
        if (Singleton<cVip>.Instance.isOpen)
        {
            Singleton<cVip>.Instance.ReOpenVipMarket();
            Singleton<cVip>.Instance.RefreshLabels();
        }
        else
        {
            Singleton<cArmyMarket>.Instance.RefreshLabels();
            // The count is stored before the view updates, so cards built later read the new value
            // from ItemCounterDic.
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
