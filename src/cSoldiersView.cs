/*
 * Fills the market's shared soldier cell with the soldier price and army size. Open must run
 * first: it enables the cell, caches its rBaseMarketItem in cellRefs and sets the coin-price
 * display before calling RefreshLabels. RefreshLabels and Close do nothing while cellRefs is null,
 * so after Close, refreshes are skipped until the next Open.
 */
using UnityEngine;

/// <summary>
/// Shows the soldier cell of the army market: the price of one soldier and the army size.
/// </summary>
public class cSoldiersView : Singleton<cSoldiersView>
{
    private rBaseMarketItem cellRefs;

    protected cSoldiersView()
    {

    }

    public void Open()
    {
        GameObject soldierCell = Singleton<cMarket>.Instance.marketRef.SoldierCell;
        NGUITools.SetActive(soldierCell, true);
        cellRefs = soldierCell.GetComponent<rBaseMarketItem>();

        // The cell's click handler starts the purchase from these two fields.
        cellRefs.ItemId = Singleton<cData>.Instance.PlayerData.SoldierUnit.ItemID;
        cellRefs.ItemType = (int)cIso.ItemType.SOLDIERS;
        // The soldier cell is never locked and is always priced in coins, so the locked state and
        // the diamond price are hidden.
        cellRefs.isLocked = false;

        Singleton<cLocale>.Instance.SetLabelString("KEY_SOLDIERS", cellRefs.name);
        Singleton<cLocale>.Instance.SetLabelString("KEY_OWNED", cellRefs.ownedText);
        NGUITools.SetActive(cellRefs.unlockedState, true);
        NGUITools.SetActive(cellRefs.lockedState, false);
        NGUITools.SetActive(cellRefs.coins, true);
        NGUITools.SetActive(cellRefs.diamonds, false);
        RefreshLabels();
    }

    public void RefreshLabels()
    {
        if (cellRefs == null)
        {
            return;
        }

        int price = Singleton<cData>.Instance.GameData.SoldierPrice;
        cellRefs.coinsCount.text = price.ToString();
        // Gold and vault coins are each compared with the price on their own: with price 500, gold
        // 300 and vault 600 the label stays white, while gold 300 and vault 300 mark it short.
        if (price > Singleton<cData>.Instance.PlayerData.Gold && price > Singleton<cData>.Instance.PlayerData.BankCoins)
        {
            GenericHelper.SetLessCurrencyTextColor(cellRefs.coinsCount);
        }
        else
        {
            cellRefs.coinsCount.color = Color.white;
        }

        int armyCount = Singleton<cData>.Instance.PlayerData.ArmyCount;
        cellRefs.ownedCount.text = armyCount.ToString();
        // The owned badge is hidden when the army is empty.
        NGUITools.SetActive(cellRefs.ownedItems, armyCount > 0);
        Singleton<cArmyMarketView>.Instance.RefreshLabels();
    }

    public void Close()
    {
        if (cellRefs == null)
        {
            return;
        }
        NGUITools.SetActive(cellRefs.gameObject, false);
        cellRefs = null;
    }
}
