using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What the player holds off the map: equipment, boosts and stored objects. inventoryObjectsDictionary
/// maps an item id to a dictionary of its instances (instance id to mIsoObjectExt); a stackable
/// item has one instance whose OwnedCount is the whole stack.
/// </summary>
public class cInventory : Singleton<cInventory>
{
	public Dictionary<string, object> inventoryObjectsDictionary = new Dictionary<string, object>();

	private GameObject inventoryView;
	private rInventory refs;

	protected cInventory()
	{
	}

	/// <summary>
	/// Fills the inventory from the player's inventory data: instance id to a dictionary holding
	/// the item id ("i57"), time stamp ("i59"), owned count ("i67") and stored flag ("i61").
	/// Stackable items and stored objects are held; objects placed on the map are the world's.
	/// </summary>
	public void LoadInventory(Dictionary<string, object> inventoryDict)
	{
		inventoryObjectsDictionary.Clear();
		if (inventoryDict == null)
		{
			return;
		}

		foreach (KeyValuePair<string, object> kvp in inventoryDict)
		{
			Dictionary<string, object> itemDict = kvp.Value as Dictionary<string, object>;
			int typeId = GenericHelper.GetInt(kServer.GSI_ITEM_ID, itemDict);
			Dictionary<string, object> catalogDict = GenericHelper.GetValue<string, object>(Singleton<cData>.Instance.GameData.LiveCatalogDictionary, typeId.ToString()) as Dictionary<string, object>;
			if (catalogDict == null)
			{
				continue;
			}

			// The energy, stamina and regrowth potions are the game data's own boost objects.
			mIsoObjectExt item = GetBoostObject(typeId) ?? new mIsoObjectExt(catalogDict, typeId);
			bool isStored = GenericHelper.GetInt(kServer.GSI_STORED, itemDict) == 1;
			bool isPlaced = !isStored && GenericHelper.GetDictionary(kServer.GSI_DISPLAY_INFO, itemDict) != null;
			if (isPlaced || (!isStored && !GenericHelper.IsStackableobject(item)))
			{
				continue;
			}

			item.InstanceId = kvp.Key;
			item.TimeStamp = GenericHelper.GetInt(kServer.GSI_TIME_STAMP, itemDict);
			item.OwnedCount = GenericHelper.GetInt(kServer.GSI_ITEM_COUNT, itemDict);
			if (isStored)
			{
				item.IsStored = true;
				AddItemToInventoryObjectsDict(item);
			}
			else
			{
				AddItemToInventory(item);
				Singleton<cData>.Instance.PlayerData.ItemCounterDic.Create(item.ItemID, item.OwnedCount);
			}
		}
	}

	/// <summary>
	/// A stackable item keeps one entry per item id: the new instance replaces the old one, since
	/// the server's owned count is the whole stack.
	/// </summary>
	public void AddItemToInventory(mIsoObjectExt item)
	{
		Dictionary<string, object> instances = GetInstances(item.ItemID, true);
		if (GenericHelper.IsStackableobject(item))
		{
			instances.Clear();
		}
		instances[InstanceKey(item)] = item;
	}

	/// <summary>
	/// Stored (non-stackable) objects are kept one entry per instance.
	/// </summary>
	public void AddItemToInventoryObjectsDict(mIsoObjectExt item)
	{
		GetInstances(item.ItemID, true)[InstanceKey(item)] = item;
	}

	public void RemoveItemFromInventoryObjectsDict(mIsoObjectExt item)
	{
		Dictionary<string, object> instances = GetInstances(item.ItemID, false);
		if (instances == null)
		{
			return;
		}

		if (!instances.Remove(InstanceKey(item)) && GenericHelper.IsStackableobject(item))
		{
			instances.Clear();
		}
		if (instances.Count == 0)
		{
			inventoryObjectsDictionary.Remove(item.ItemID.ToString());
		}
	}

	/// <summary>
	/// Writes the item's owned count onto the held instance; an item not held yet is added, and a
	/// count of zero or less removes it.
	/// </summary>
	public void UpdateInventoryItemCount(mIsoObjectExt item)
	{
		if (item.OwnedCount <= 0)
		{
			RemoveItemFromInventoryObjectsDict(item);
			return;
		}

		mIsoObjectExt heldItem = GetNonIsoItemFromInventoryObjectsDict(item.ItemID, item.InstanceId);
		if (heldItem == null)
		{
			AddItemToInventory(item);
		}
		else
		{
			heldItem.OwnedCount = item.OwnedCount;
		}
	}

	/// <summary>
	/// The instance with this id, or else the first held instance of the item; null when the item
	/// is not held.
	/// </summary>
	public mIsoObjectExt GetNonIsoItemFromInventoryObjectsDict(int itemId, string instanceId)
	{
		Dictionary<string, object> instances = GetInstances(itemId, false);
		if (instances == null || instances.Count == 0)
		{
			return null;
		}

		if (instanceId != null && instances.ContainsKey(instanceId))
		{
			return (mIsoObjectExt)instances[instanceId];
		}

		foreach (KeyValuePair<string, object> kvp in instances)
		{
			return (mIsoObjectExt)kvp.Value;
		}
		return null;
	}

	/// <summary>
	/// How many of the item the player holds, over all its instances.
	/// </summary>
	public int GetInventorytemCount(int itemId, int itemType, string instanceId)
	{
		Dictionary<string, object> instances = GetInstances(itemId, false);
		if (instances == null)
		{
			return 0;
		}

		int count = 0;
		foreach (KeyValuePair<string, object> kvp in instances)
		{
			mIsoObjectExt item = (mIsoObjectExt)kvp.Value;
			if (item.ItemType == itemType)
			{
				count += item.OwnedCount;
			}
		}
		return count;
	}

	public void Open()
	{
		if (inventoryView != null)
		{
			return;
		}

		inventoryView = Object.Instantiate(Resources.Load("Inventory")) as GameObject;
		Singleton<cViewStack>.Instance.PushView(inventoryView, Close, ViewScreen.FullScreenBlurr);
		inventoryView.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		inventoryView.transform.localPosition = Vector3.zero;
		inventoryView.transform.localScale = Vector3.one;
		refs = inventoryView.GetComponent<rInventory>();
		Singleton<cIso>.Instance.isUIOpen = true;
		Singleton<cHUD>.Instance.DisableHud();

		Singleton<cLocale>.Instance.SetLabelString("KEY_INVENTORY", refs.titleLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_INVENTORY_EMPTY", refs.emptyLabel);
		refs.coinsLabel.text = Singleton<cData>.Instance.PlayerData.Gold.ToString();
		refs.diamondsLabel.text = Singleton<cData>.Instance.PlayerData.Gems.ToString();

		List<mIsoObjectExt> heldItems = new List<mIsoObjectExt>();
		foreach (KeyValuePair<string, object> outerKvp in inventoryObjectsDictionary)
		{
			foreach (KeyValuePair<string, object> innerKvp in (Dictionary<string, object>)outerKvp.Value)
			{
				mIsoObjectExt item = (mIsoObjectExt)innerKvp.Value;
				if (item.OwnedCount > 0)
				{
					heldItems.Add(item);
				}
			}
		}
		// Energy and stamina potions are kept in the game data rather than here.
		AddHeldBoost(heldItems, Singleton<cData>.Instance.GameData.BoostEnergyObject);
		AddHeldBoost(heldItems, Singleton<cData>.Instance.GameData.BoostStaminaObject);

		for (int i = 0; i < heldItems.Count; i++)
		{
			mIsoObjectExt item = heldItems[i];
			GameObject cell = Object.Instantiate(Resources.Load("InventoryItem")) as GameObject;
			cell.name = "item" + i;
			cell.transform.parent = refs.grid.transform;
			cell.transform.localScale = Vector3.one;
			rInventoryItem itemRef = cell.GetComponent<rInventoryItem>();
			itemRef.nameLabel.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(item.MultiLingualItemName, item.ItemName);
			itemRef.attack.text = item.Attack.ToString();
			itemRef.defence.text = item.Defense.ToString();
			itemRef.count.text = "x" + item.OwnedCount;
			itemRef.image.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(item, itemRef.image);
		}
		refs.grid.Reposition();
		refs.scroll.ResetPosition();
		NGUITools.SetActive(refs.emptyLabel.gameObject, heldItems.Count == 0);
	}

	public void Close()
	{
		if (inventoryView == null)
		{
			return;
		}

		Singleton<cViewStack>.Instance.PopView(inventoryView);
		Destroy(inventoryView);
		inventoryView = null;
		refs = null;
		Singleton<cIso>.Instance.isUIOpen = false;
		Singleton<cHUD>.Instance.EnableHud();
	}

	private void AddHeldBoost(List<mIsoObjectExt> heldItems, mIsoObjectExt boost)
	{
		if (boost == null || boost.OwnedCount <= 0)
		{
			return;
		}
		if (heldItems.Exists(x => x.ItemID == boost.ItemID))
		{
			return;
		}
		heldItems.Add(boost);
	}

	private mIsoObjectExt GetBoostObject(int itemId)
	{
		mGameData gameData = Singleton<cData>.Instance.GameData;
		mIsoObjectExt[] boosts = { gameData.BoostEnergyObject, gameData.BoostStaminaObject, gameData.ReGrowthBoostObject };
		foreach (mIsoObjectExt boost in boosts)
		{
			if (boost != null && boost.ItemID == itemId)
			{
				return boost;
			}
		}
		return null;
	}

	private Dictionary<string, object> GetInstances(int itemId, bool create)
	{
		object instances;
		if (inventoryObjectsDictionary.TryGetValue(itemId.ToString(), out instances))
		{
			return (Dictionary<string, object>)instances;
		}
		if (!create)
		{
			return null;
		}

		Dictionary<string, object> newInstances = new Dictionary<string, object>();
		inventoryObjectsDictionary[itemId.ToString()] = newInstances;
		return newInstances;
	}

	private string InstanceKey(mIsoObjectExt item)
	{
		return item.InstanceId ?? item.ItemID.ToString();
	}
}
