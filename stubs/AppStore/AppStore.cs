// Stand-in for the device's app store (in-app purchases for real money): no payment is ever taken here;
// every purchase is answered unpaid unless a test has called SetPaid(true) itself.
using System;

public static class AppStore
{
    private static bool paid;
    private static int receiptCount;

    /// <summary>The answer the next purchases get; only a test sets it.</summary>
    public static void SetPaid(bool isPaid)
    {
        paid = isPaid;
    }

    /// <summary>Asks the store to sell a product: onPaid(productId, receipt) or onUnpaid(productId).</summary>
    public static void Purchase(string productId, Action<string, string> onPaid, Action<string> onUnpaid)
    {
        if (paid)
        {
            receiptCount++;
            onPaid(productId, "receipt-" + productId + "-" + receiptCount);
        }
        else
        {
            onUnpaid(productId);
        }
    }
}
