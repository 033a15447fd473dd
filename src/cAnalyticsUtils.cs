using System;
using System.Collections.Generic;

public static class cAnalyticsUtils
{
    public static int DollarToCents(float dollars)
    {
        // Truncates rather than rounds, so float error can drop a cent: 4.99f * 100 may give 498.
        return (int) (dollars * 100.0f);
    }

    public static float GetDollarPrice(string productId)
    {
        float dollarPrice = 0.0f;
        List<mStoreItem> listItems = null;

        // A sale with time remaining switches the lookup to the sale price list.
        if (Singleton<cData>.Instance.GameData.SalesItem != null
            && Singleton<cData>.Instance.GameData.SalesItem.RemainingTime > 0)
        {
            listItems = GenericHelper.GetValue<string, object>
                (Singleton<cData>.Instance.GameData.StoreItemDictionary, "SALES_INAPP_ITEM_LIST") as List<mStoreItem>;
        }
        else
        {
            listItems = GenericHelper.GetValue<string, object>
                (Singleton<cData>.Instance.GameData.StoreItemDictionary, "REGULAR_INAPP_ITEM_LIST") as List<mStoreItem>;
        }

        // The first item whose product id matches sets the price.
        foreach (mStoreItem item in listItems)
        {
            if (productId.Equals(item.ProductID))
            {
                dollarPrice = item.InAppPrice;
                break;
            }
        }

        return dollarPrice;
    }

    /// <summary>
    /// Returns the equivalent string tag for a level up event.
    /// </summary>
    /// <returns>The level up event.</returns>
    /// <param name="timeElapsed">Time elapsed.</param>
    public static string GetLevelUpEvent(float timeElapsed)
    {
        // Stops at the first entry whose limit is at least the elapsed time;
        // the first key is kept only for NaN.
        KeyValuePair<string, float>[] mapping = kAnalytics.LEVEL_EVENTS;
        string longestEvent = mapping[0].Key;
        for (int i = 0; i < mapping.Length; i++)
        {
            if (mapping[i].Value >= timeElapsed)
            {
                longestEvent = mapping[i].Key;
                break;
            }
        }

        return longestEvent;
    }
}
