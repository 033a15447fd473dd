/*
 * Singleton that declares a bulk-purchase call taking three item ID, count and stack-flag triples
 * plus a vault flag, with completion and failure handlers.
 */
using System.Collections.Generic;

public class cRequiredItemViewServer : Singleton<cRequiredItemViewServer>
{
    private cRequiredItemViewServer() { }

    private const string DO_BULK_PURCHASE_URL_STRING = "dpb/f/";

    public void DoBulkPurchase(int item1ID, int item1Count, string stackFlag1,
        int item2ID, int item2Count, string stackFlag2,
        int item3ID, int item3Count, string stackFlag3, int vaultFlag)
    {
    }

    public void DoBulkPurchaseComplete(Dictionary<string, object> responseDict)
    {

    }

    public void DoBulkPurchaseFailed()
    {

    }
}
