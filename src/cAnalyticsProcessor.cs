/*
 * Sends each analytics call to three backends: GameAnalytics, Unity Analytics and Adjust. Plain
 * events go to GameAnalytics and Unity. Adjust gets only names that have a token in
 * kAnalytics.ADJUST_TOKENS, and the gem purchase success name is left for LogTransaction, which
 * sends it with revenue. A transaction looks up the product's dollar price once, then reports it
 * in cents to GameAnalytics, in dollars to Unity and as revenue to Adjust.
 */
using System.Collections.Generic;
using GameAnalyticsSDK;
using com.adjust.sdk;

using UnityEngine.Analytics;

public class cAnalyticsProcessor : Singleton<cAnalyticsProcessor>
{
    public void LogEvent(string eventName)
    {
        // Log GA
        // Just call the non annotated api. using the Tag name.
        GameAnalytics.NewDesignEvent(eventName);

        // Log UA
        Analytics.CustomEvent(eventName, (IDictionary<string, object>)null);

        // do the adjust stuff.
        if (kAnalytics.ADJUST_TOKENS.ContainsKey(eventName) &&
            eventName != kAnalytics.GEM_PURCHASE_SUCCESS)
        {
            AdjustEvent adjustEvent = new AdjustEvent(kAnalytics.ADJUST_TOKENS[eventName]);
            Adjust.trackEvent(adjustEvent);
        }
    }

    public void LogTransaction(string productId, string recipt = null, string signature = null)
    {
        float dollarPrice = cAnalyticsUtils.GetDollarPrice(productId);

        // A price of 4.99 becomes about 499 cents here. A product missing from the current store
        // list prices at 0, so every backend records a zero amount.
        int cents = cAnalyticsUtils.DollarToCents(dollarPrice);

        // Log GA transactions.
        GameAnalytics.NewBusinessEventGooglePlay(
            kAnalytics.CURRENCY_USD,
            cents,
            kAnalytics.PRODUCT_TYPE_STANDARD,
            productId,
            kAnalytics.CART_STANDARD,
            recipt,
            signature
        );

        // Log UA transactions
        Analytics.Transaction(
            productId,
            (decimal)dollarPrice,
            kAnalytics.CURRENCY_USD,
            recipt,
            signature);

        // Adjust tracking
        AdjustEvent adjustEvent = new AdjustEvent(kAnalytics.ADJUST_TOKENS[kAnalytics.GEM_PURCHASE_SUCCESS]);
        adjustEvent.setRevenue(dollarPrice, kAnalytics.CURRENCY_USD);
        Adjust.trackEvent(adjustEvent);
    }
}
