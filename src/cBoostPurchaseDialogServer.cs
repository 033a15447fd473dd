/*
 * Sends a boost purchase to the game server as a slash-separated GET path and applies the reply to
 * game data. DoPurchase first hands off pending map object edits. It then builds a transaction for
 * the item and count, records the vault flag and joins the transaction fields into the path. On
 * success, PurchaseComplete finds the stored transaction by the id in the reply, updates the
 * matching energy or stamina object and the player's balance, then has the purchase dialog move on
 * to the refill dialog. Both callbacks hide the loading overlay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class cBoostPurchaseDialogServer : Singleton<cBoostPurchaseDialogServer>
{
    /// <summary>
    /// Path prefix for the purchase request.
    /// </summary>
    const string DO_PURCHASE = "dp/f/";

    //Step #2: Communicate with server for the purchase to happen.
    public void DoPurchase(mIsoObjectExt item, int purchaseFromVault, int itemsCount = 1, bool isRetryRequest = false)
    {

        // If there are objects updated, post them to plist
        if ((Singleton<cIso>.Instance.updateObjectsDictionary != null && Singleton<cIso>.Instance.updateObjectsDictionary.Count > 0)
            || (Singleton<cData>.Instance.GameData.IsoEditedObjects != null && Singleton<cData>.Instance.GameData.IsoEditedObjects.Count > 0)) {
            // Pending object changes from either collection are handed off before the purchase
            // request is built.
            Singleton<cIso>.Instance.EditPlistWithObject();
        }
        mTransaction transaction = new mTransaction();

        // The freshly created object is replaced by whatever Init returns.
        transaction = transaction.Init(item, itemsCount);

        // Any value other than 1 is stored as 0 here, while the path below sends purchaseFromVault
        // exactly as given.
        if (purchaseFromVault == 1) {
            Singleton<cData>.Instance.GameData.PurchaseFromVault = 1;
        } else {
            Singleton<cData>.Instance.GameData.PurchaseFromVault = 0;
        }

        // Segment order: prefix, user id, item id, location x, location y, flip info, transaction
        // id, count, stack info, region id, vault flag, then a fixed last segment.
        String urlString = DO_PURCHASE +
            Singleton<cData>.Instance.GameData.UniqueId + "/" +
                               item.ItemID + "/" +
                               transaction.Location.x + "/" +
                               transaction.Location.y + "/" +
                               transaction.FlipInfo + "/" +
                               Singleton<cData>.Instance.GameData.TransactionId + "/" +	// we send the transaction id too now, server wants it!
                               transaction.CountNumber + "/" +
                               transaction.StackInfo + "/" +
                               transaction.RegionID + "/" +
                               purchaseFromVault + "/5010";

        // PurchaseComplete or PurchaseFailed is called with the reply; isRetryRequest is passed
        // through unchanged.
        Singleton<cServer>.Instance.SendGetRequest(urlString, PurchaseComplete, PurchaseFailed, kServer.REQUEST_TYPE.None, isRetryRequest);
    }

    //Step 3. Response call back from server

    public void PurchaseComplete(Dictionary<string, object> responseDict)
    {

        mTransaction transaction = new mTransaction();
        // The transaction id in the reply selects the transaction stored in TransactionDict, and
        // that transaction's IsoObject is the purchased item.
        int transactionId = GenericHelper.GetInt("i55", responseDict);
        transaction = (mTransaction)GenericHelper.GetValue(Singleton<cData>.Instance.GameData.TransactionDict, transactionId);
        mIsoObjectExt item = (mIsoObjectExt)transaction.IsoObject;

        string comment = GenericHelper.GetString("i161", responseDict);
        // The "5002" reply code shows an error dialog and returns before any data changes and
        // without calling ShowRefillDialog, so the purchase dialog stays open.
        if (comment != null && comment.Equals("5002"))
        {
            Singleton<cCommonDialog>.Instance.Show("KEY_OOPS", "KEY_LOST_COINS", cCommonDialog.dialogButtonType.Ok, null);
            Singleton<SNSLoader>.Instance.Hide();
            return;
        }

        Singleton<cAudioUtilities>.Instance.PlaySfxCoins();

        Dictionary<string, object> userBalanceObject = GenericHelper.GetDictionary("i66", responseDict);

        // The new instance id, timestamp and owned count all come from the reply.
        item.InstanceId = GenericHelper.GetString("i58", responseDict);
        item.TimeStamp = GenericHelper.GetInt("i59", responseDict);
        item.OwnedCount = GenericHelper.GetInt("i67", responseDict);

        // BoostCode 3 updates the energy object and 4 the stamina object. Any other code skips
        // both, but the balance update and the refill dialog below still run.
        if (item.BoostCode == 3)
        {
            // The values are copied onto the game-data boost object, which the purchase and refill
            // dialogs read.
            Singleton<cData>.Instance.GameData.BoostEnergyObject.OwnedCount = item.OwnedCount;
            Singleton<cData>.Instance.GameData.BoostEnergyObject.InstanceId = item.InstanceId;
            Singleton<cData>.Instance.GameData.BoostEnergyObject.TimeStamp = item.TimeStamp;
            Singleton<cData>.Instance.GameData.AddItemToPlayerInventory(item);
        }
        else if (item.BoostCode == 4)
        {
            Singleton<cData>.Instance.GameData.BoostStaminaObject.OwnedCount = item.OwnedCount;
            Singleton<cData>.Instance.GameData.BoostStaminaObject.InstanceId = item.InstanceId;
            Singleton<cData>.Instance.GameData.BoostStaminaObject.TimeStamp = item.TimeStamp;
            Singleton<cData>.Instance.GameData.AddItemToPlayerInventory(item);
        }


        // Applies the user balance from the reply's "i66" dictionary.
        Singleton<cData>.Instance.UpdateUserData(userBalanceObject,true);
        // Closes the purchase dialog and opens the refill dialog for the same boost type.
        Singleton<cBoostPurchaseDialog>.Instance.ShowRefillDialog();
        Singleton<SNSLoader>.Instance.Hide();
    }

    public void PurchaseFailed()
    {
        // Only the overlay is hidden; the purchase dialog stays open with its count.
        Singleton<SNSLoader>.Instance.Hide();
    }

}
