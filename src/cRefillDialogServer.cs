/*
 * Sends requests to drink stamina or energy potions and applies the server's reply to the matching
 * boost object in game data. Each call shows the loading overlay, closes the refill dialog and
 * sends a GET path built from the user id, potion item id, quantity and client total. On success,
 * the owned count in the reply decides whether the potion stays in the player inventory or is
 * removed, and the balance in the reply is applied. The energy reply must also carry a result code
 * before anything changes, and then the hub refill animation runs. The failure handlers are empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class cRefillDialogServer : Singleton<cRefillDialogServer>
{

    private const string STAMINA_REFILL_URL = "drink_potion/stamina";
    private const string ENERGY_REFILL_URL = "drink_potion/energy";

    //Stamina Potion call
    public void DrinkStaminaPotion(int drinkQuantity, int clientBoostTotal,bool isRetryRequest = false)
    {
        // The overlay is shown and the refill dialog closed before the request is sent.
        Singleton<SNSLoader>.Instance.Show(false);
        Singleton<cRefillDialogView>.Instance.Close();

        // Path: prefix, user id, stamina item id, quantity, then the client's boost total.
        string urlString = STAMINA_REFILL_URL + "/" + Singleton<cData>.Instance.GameData.UniqueId + "/" + Singleton<cData>.Instance.GameData.BoostStaminaObject.ItemID + "/" + drinkQuantity + "/" + clientBoostTotal;
        // Only the stamina request takes a retry flag.
        Singleton<cServer>.Instance.SendGetRequest(urlString, DrinkStaminaPotionComplete, DrinkStaminaPotionFailed,kServer.REQUEST_TYPE.None,isRetryRequest);
    }

    //Stamina Potion Completed
    public void DrinkStaminaPotionComplete(Dictionary<string, object> responseDict)
    {
        // The sound and the overlay hide run before the reply is checked, so they happen even when
        // the balance is missing.
        Singleton<cAudioUtilities>.Instance.PlaySfxPotionDrink();
        Singleton<SNSLoader>.Instance.Hide();

        Dictionary<string, object> userBalanceObject = GenericHelper.GetDictionary("i4", responseDict);

        // Without a balance dictionary under "i4", no counts or inventory entries change.
        if (userBalanceObject != null)
        {
            Singleton<cData>.Instance.GameData.BoostStaminaObject.OwnedCount = GenericHelper.GetInt("i67", responseDict);

            // A positive count from "i67" keeps the potion in the inventory. A count of zero or
            // less removes it and clears its InstanceId.
            if (Singleton<cData>.Instance.GameData.BoostStaminaObject.OwnedCount > 0)
            {
                Singleton<cData>.Instance.GameData.AddItemToPlayerInventory(Singleton<cData>.Instance.GameData.BoostStaminaObject);
            }
            else
            {
                Singleton<cData>.Instance.GameData.RemoveItemFromPlayerInventory(Singleton<cData>.Instance.GameData.BoostStaminaObject);
                Singleton<cData>.Instance.GameData.BoostStaminaObject.InstanceId = null;
            }

            Singleton<cData>.Instance.UpdateUserData(userBalanceObject, true);

        }
    }

    //Stamina Potion Failed
    public void DrinkStaminaPotionFailed()
    {
    }


    //Energy Potion call
    public void DrinkEnergyPotion(int drinkQuantity, int clientBoostTotal)
    {
        Singleton<SNSLoader>.Instance.Show(false);
        // The energy path passes false to Close, while the stamina path calls Close with no
        // argument.
        Singleton<cRefillDialogView>.Instance.Close(false);

        string urlString = ENERGY_REFILL_URL + "/" + Singleton<cData>.Instance.GameData.UniqueId + "/" + Singleton<cData>.Instance.GameData.BoostEnergyObject.ItemID + "/" + drinkQuantity + "/" + clientBoostTotal;
        // Sent with the default request type and retry setting.
        Singleton<cServer>.Instance.SendGetRequest(urlString, DrinkEnergyPotionComplete, DrinkEnergyPotionFailed);
    }

    //Energy Potion Completed
    public void DrinkEnergyPotionComplete(Dictionary<string, object> responseDict)
    {
        Singleton<cAudioUtilities>.Instance.PlaySfxPotionDrink();
        string comment = GenericHelper.GetString("i8",responseDict);
        // Only the "5005" code under "i8" goes on to hide the overlay and update data; any other
        // reply only plays the sound.
        if( comment != null && comment.Equals("5005")) {
            Singleton<SNSLoader>.Instance.Hide();
            Dictionary<string, object> userBalanceObject = GenericHelper.GetDictionary("i4", responseDict);

            if (userBalanceObject != null)
            {
                // The refill animation starts before the counts and balance are updated.
                Singleton<cHubMapPanel>.Instance.RunRefillEnergyAnimationAndCheckEventType(true);
                Singleton<cData>.Instance.GameData.BoostEnergyObject.OwnedCount = GenericHelper.GetInt("i67", responseDict);
                if (Singleton<cData>.Instance.GameData.BoostEnergyObject.OwnedCount > 0)
                {
                    Singleton<cData>.Instance.GameData.AddItemToPlayerInventory(Singleton<cData>.Instance.GameData.BoostEnergyObject);
                }
                else
                {
                    Singleton<cData>.Instance.GameData.RemoveItemFromPlayerInventory(Singleton<cData>.Instance.GameData.BoostEnergyObject);
                    Singleton<cData>.Instance.GameData.BoostEnergyObject.InstanceId = null;
                }

                Singleton<cData>.Instance.UpdateUserData(userBalanceObject, true);

                // Runs after the balance update, and only on this success path.
                Singleton<cRefillDialogView>.Instance.ShowAutoDrinkBottleInHubHUD();

            }
        }
    }

    //Energy Potion Failed
    public void DrinkEnergyPotionFailed()
    {
    }

}
