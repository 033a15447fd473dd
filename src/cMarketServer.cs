/*
 * Sends sell and purchase requests for market items to the server and applies the server's replies
 * to local game state. SellItem and DoPurchase each build an mTransaction, write its fields into a
 * slash-separated GET path and give cServer the matching complete and failed callbacks. The
 * complete handlers find the item by looking up the id the reply carries under "i55" in
 * GameData.TransactionDict. They then copy counts, ids and user data from the reply into cData and
 * the inventory, weapon, armour, boost and soldier singletons. Both complete handlers and both
 * failed handlers end by hiding the SNSLoader.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class cMarketServer : Singleton<cMarketServer>
{
							
	protected cMarketServer()
	{
						
	}
	
	public const int PURCHASE = 0;
	public const int VAULT_PURCHASE = 1;
	/// <summary>
	/// The segments after these prefixes are positional, so reordering the concatenations below
	/// changes which value lands in which slot of the path.
	/// </summary>
	private const string PURCHASE_URL_STRING = "dp/f/";
	private const string SELL_URL_STRING = "ds/f/";

	/// <summary>
	/// Shows the loader that SellComplete and SellFailed hide. Example path:
	/// ds/f/{UniqueId}/{InstanceId}/{TransactionID}/{CountNumber}/{StackInfo}, with every segment
	/// after UniqueId taken from the new transaction.
	/// </summary>
	public void SellItem(mIsoObjectExt item, int count)
	{
		Singleton<SNSLoader>.Instance.Show(false); 

		mTransaction transaction = new mTransaction();
		transaction = transaction.Init(item, count);

		string urlString = SELL_URL_STRING+Singleton<cData>.Instance.GameData.UniqueId+"/"+transaction.IsoObject.InstanceId+"/"+transaction.TransactionID+"/"+transaction.CountNumber+"/"+transaction.StackInfo;

		Singleton<cServer>.Instance.SendGetRequest(urlString, SellComplete, SellFailed);
	}

	
	public void SellComplete(Dictionary<string, object> responseDict)
	{
		Singleton<cAudioUtilities>.Instance.PlaySfxCoins();
		// Get Transaction from the transaction dictionary
		mTransaction transaction = new mTransaction();
		// The item comes from the transaction stored under the reply's "i55" id. Its OwnedCount is
		// then set from "i67" rather than reduced locally, and user data is replaced from "i66".
		int transactionId = GenericHelper.GetInt("i55", responseDict);
		transaction = (mTransaction)GenericHelper.GetValue(Singleton <cData>.Instance.GameData.TransactionDict, transactionId);

		mIsoObjectExt item = transaction.IsoObject;

		item.OwnedCount = GenericHelper.GetInt("i67", responseDict);
		
		Dictionary<string, object> userDataDict = GenericHelper.GetDictionary("i66", responseDict);
		Singleton<cData>.Instance.UpdateUserData(userDataDict);

		
		// Updates the counter.
		string noticationStr = GenericHelper.GetString("i8", responseDict);
		// Inventory and the weapon or armour trackers are refreshed only when "i8" equals "5005".
		// Type 6 goes to cWeapons and type 7 to cArmours; other types get nothing beyond the
		// updates above.
		if (noticationStr != null && noticationStr.Equals("5005"))
		{
			// Update Weapon and Armor Diaries
			if (item.ItemType == 6)
			{
				Singleton<cInventory>.Instance.UpdateInventoryItemCount(item);	
				Singleton<cWeapons>.Instance.WeaponsPurchasedOrSold(item.ItemID, item.OwnedCount, item.MaxCount);
			}
			else if (item.ItemType == 7)
			{
				Singleton<cInventory>.Instance.UpdateInventoryItemCount(item);
				Singleton<cArmours>.Instance.ArmoursPurchasedOrSold(item.ItemID, item.OwnedCount, item.MaxCount);
			}
		}
		Singleton<SNSLoader>.Instance.Hide();
	}

	public void SellFailed()
	{
		Singleton<SNSLoader>.Instance.Hide();
	}




	public void DoPurchase(mIsoObjectExt item, int purchaseFromVault, int itemsCount = 1)
	{
		// if the dicionary has some value load the plist with dictionary values using EditPlistWithObject()
		if((Singleton<cIso>.Instance.updateObjectsDictionary != null && Singleton<cIso>.Instance.updateObjectsDictionary.Count > 0) || (Singleton<cData>.Instance.GameData.IsoEditedObjects != null && Singleton<cData>.Instance.GameData.IsoEditedObjects.Count > 0))
		{
			// Runs before the transaction is built and the request sent, whenever either edit
			// collection holds entries; each collection is null-checked first, so a missing one
			// just skips this step.
			Singleton<cIso>.Instance.EditPlistWithObject();
		}
		mTransaction transaction = new mTransaction();
		transaction = transaction.Init(item, itemsCount);



		string urlString;
		// Only an argument of exactly 1 stores 1; any other value stores 0, while the URL below
		// still carries the argument as passed.
		if(purchaseFromVault == 1)
		{
			Singleton<cData>.Instance.GameData.PurchaseFromVault = 1;
		}
		else
		{
			Singleton<cData>.Instance.GameData.PurchaseFromVault = 0;
		}

		// A null StackingVehicleInstanceId is sent as the literal "5010", so the final path
		// segment is never left empty.
		string stackingInstanceId=null;
		if(item.StackingVehicleInstanceId == null)
		{
			stackingInstanceId="5010";
		}
		else
		{
			stackingInstanceId = item.StackingVehicleInstanceId;
		}
		// Unlike SellItem, the item id comes from item and the transaction id from
		// GameData.TransactionId rather than from the new transaction.
		urlString = PURCHASE_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId + "/" + item.ItemID + "/" + transaction.Location.x + "/" + transaction.Location.y + "/" + transaction.FlipInfo + "/" + Singleton<cData>.Instance.GameData.TransactionId + "/" + transaction.CountNumber + "/" + transaction.StackInfo + "/" + transaction.RegionID + "/" + purchaseFromVault + "/" + stackingInstanceId;
		Singleton<cServer>.Instance.SendGetRequest(urlString, PurchaseComplete, PurchaseFailed);
	}
	
	public void PurchaseComplete(Dictionary<string, object> responseDict)
	{
		// Get Transaction from the transaction dictionary
		mTransaction transaction = new mTransaction();
		int transactionId = GenericHelper.GetInt("i55", responseDict);
		transaction = (mTransaction)GenericHelper.GetValue(Singleton <cData>.Instance.GameData.TransactionDict, transactionId);

		mIsoObjectExt item = transaction.IsoObject;

		string notificationStr = GenericHelper.GetString("i161", responseDict);
		// A "i161" value of "5002" takes the rejection branch; any other value, null included, is
		// handled as success.
		if ( notificationStr != null && notificationStr.Equals("5002"))
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_OOPS","KEY_LOST_COINS", cCommonDialog.dialogButtonType.Ok, null);

			// Only non-stackable items whose type is not 11 are passed to cIso.PurchaseCanceled
			// with the transaction's count.
			if(!GenericHelper.IsStackableobject(transaction.IsoObject) && item.ItemType != 11)
			{
				Singleton<cIso>.Instance.PurchaseCanceled(transaction.IsoObject, transaction.CountNumber);
			}
			if(Singleton<cMarket>.Instance.currentMarket == cMarket.MarketType.baseMarket)
			{
				Singleton<cBase>.Instance.RefreshLabels();
			}
			else if(Singleton<cMarket>.Instance.currentMarket == cMarket.MarketType.armyMarket)
			{
				Singleton<cArmyMarket>.Instance.RefreshLabels();
			}
			else if(Singleton<cMarket>.Instance.currentMarket == cMarket.MarketType.expansionMarket)
			{
				Singleton<cExpansions>.Instance.RefreshLabels();
			}
		}
		else // transaction was success
		{
			if(Singleton<cTutorialNew>.Instance.IsTutorialMode())
			{
				Singleton<cTutorialNew>.Instance.ObjectPurchased();
			}
			if(GenericHelper.IsStackableobject(item))
			{
				Singleton<cAudioUtilities>.Instance.PlaySfxCoins();

				Dictionary<string, object> userDataDict = GenericHelper.GetDictionary("i66", responseDict);
				// Set other data needed
				item.InstanceId = GenericHelper.GetString("i58", responseDict);
				item.TimeStamp = GenericHelper.GetInt("i59", responseDict);
				item.OwnedCount = GenericHelper.GetInt("i67", responseDict);
				if(item.ItemType == 6 || item.ItemType == 7)
				{
					// Add item to temp inventory
					Singleton<cInventory>.Instance.AddItemToInventory(item);
					// Update User Data
					Singleton<cData>.Instance.UpdateUserData(userDataDict);

					if(item.ItemType == 6)
					{
						Singleton<cWeapons>.Instance.WeaponsPurchasedOrSold(item.ItemID, item.OwnedCount, item.MaxCount);
					}
					else
					{
						Singleton<cArmours>.Instance.ArmoursPurchasedOrSold(item.ItemID, item.OwnedCount, item.MaxCount);
					}
				}
				else if (item.ItemType == 12)
				{
					// BoostCode 2, 3 and 4 copy the reply's count, instance id and timestamp onto
					// the matching shared boost object in GameData. Code 2 adds that shared object
					// to cInventory, while 3 and 4 add the purchased item to the player inventory.
					// Any other code goes straight to the user-data update and boost reload.
					if (item.BoostCode == 2) 
					{
						Singleton<cData>.Instance.GameData.ReGrowthBoostObject.OwnedCount = item.OwnedCount;
						Singleton<cData>.Instance.GameData.ReGrowthBoostObject.InstanceId = item.InstanceId;
						Singleton<cData>.Instance.GameData.ReGrowthBoostObject.TimeStamp = item.TimeStamp;
						Singleton<cInventory>.Instance.AddItemToInventory(Singleton<cData>.Instance.GameData.ReGrowthBoostObject);
					} 
					else if (item.BoostCode == 3) 
					{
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
					Singleton<cData>.Instance.UpdateUserData(userDataDict);
					Singleton<cExpansions>.Instance.RefreshLabels();
					Singleton<cExpansions>.Instance.ReloadBoosts();
				}
				else if (item.ItemType == 21)
				{
					Singleton<cAudioUtilities>.Instance.PlaySfxBuySoldier();

					// Must be computed before ArmyCount is overwritten on the next line. With
					// ArmyCount 10 and a reply OwnedCount of 15, howMany is 5, and that is the
					// value cSoldiers.PurchaseComplete receives.
					int howMany = item.OwnedCount - Singleton<cData>.Instance.PlayerData.ArmyCount;
					// Now we have updated army count what we need to do 
					Singleton<cData>.Instance.PlayerData.ArmyCount = item.OwnedCount;
					// To be sure update the full userdata each time
					Singleton<cData>.Instance.UpdateUserData(userDataDict);
					
					Singleton<cArmyMarket>.Instance.RefreshLabels();

					Singleton<cSoldiers>.Instance.PurchaseComplete(howMany);
				}
			}
			else
			{
				Singleton<cAudioUtilities>.Instance.PlaySfxCoins();

				// Cleared so that a later DoPurchase with this item sends "5010" as its final
				// segment unless the field is set again.
				item.StackingVehicleInstanceId = null;
				// Set other data needed
				item.InstanceId = GenericHelper.GetString("i58", responseDict);
				item.TimeStamp = GenericHelper.GetInt("i59", responseDict);
				item.OwnedCount = GenericHelper.GetInt("i67", responseDict);
				if (item.ItemType == 2)
				{
					item.CurrentUpgradeLevel = GenericHelper.GetInt("i3437", responseDict);
				}
				Dictionary<string, object> userDataDict = GenericHelper.GetDictionary("i66", responseDict);
				Singleton<cData>.Instance.UpdateUserData(userDataDict);
				// Updates the cIso and instantiates the asset.
				Singleton<cIso>.Instance.PurchaseCompleteOnServer(item);
			}

			// Goal progress is updated for every successful purchase, stackable or not, after the
			// item fields have been filled from the reply.
			Singleton<cGoalsUpdate>.Instance.Update_GOAL_BUY_MKT(item);
			Singleton<cGoalsUpdate>.Instance.Update_GOAL_BUY_MKT_BY_RANGE(item.ItemID, item.Reputation);
			Singleton<cGoalsUpdate>.Instance.Update_GOAL_BUY_MKT_BY_TYPE (item.ItemID, item.ItemType);
		}
		if(Singleton<cDominion>.Instance.isOpen)
		{
			Singleton<cDominion>.Instance.CancelDialogClicked();
			Singleton<cDominion>.Instance.Open();
		}
		Singleton<SNSLoader>.Instance.Hide();

	}
	
	public void PurchaseFailed()
	{
		Singleton<SNSLoader>.Instance.Hide();
	}
}
