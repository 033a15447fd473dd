using System.Collections.Generic;
using fastJSON;
using UnityEngine;

/// <summary>
/// The town map: builds it from the player's inventory (or, in spy mode, from the scouted player's),
/// keeps the objects on it, follows the selection made by the gestures and runs the object actions
/// (placing a purchase, moving, rotating, selling, storing, upgrading, collecting income), the
/// hovering icons and the pending position edits sent to the server.
/// </summary>
public class cIso : Singleton<cIso>
{
	/// <summary>
	/// Market item types; the values are the catalog's item type codes.
	/// </summary>
	public enum ItemType
	{
		DECORS = kServer.TYPE_DECOR,
		DEFENSE_BUILDINGS = kServer.TYPE_DEFENSE,
		GROUNDS = kServer.TYPE_GROUNDS,
		BASE_BUILDINGS = kServer.TYPE_REAL_ESTATE,
		WEAPONS = kServer.TYPE_WEAPONS,
		ARMORS = kServer.TYPE_ARMOR,
		EXPANSIONS = kServer.TYPE_EXPAND,
		BOOSTS = kServer.TYPE_BOOSTS,
		FARM_PLOT = kServer.TYPE_FARM_PLOTS,
		MOUNT = kServer.TYPE_VEHICLE,
		SOLDIERS = kServer.TYPE_THUG_UNIT,
		HEROES = kServer.TYPE_HERO
	}

	/// <summary>
	/// Catalog ids the game handles by id.
	/// </summary>
	public enum ItemIDs
	{
		SUPERBOOST = 5095
	}

	/// <summary>
	/// Boost codes of the boost items (mIsoObjectExt.BoostCode).
	/// </summary>
	public enum BoostType
	{
		REGROWTH_BOOST = kServer.GSV_BOOST_RE_GROW,
		ENERGY_BOOST = kServer.GSV_BOOST_ENERGY,
		STAMINA_BOOST = kServer.GSV_BOOST_STAMINA
	}

	private const string EDIT_URL_STRING = "de/f/";
	private const string UPGRADE_URL_STRING = "du/f/";
	private const string COLLECT_URL_STRING = "dc/f/";
	private const string USER_INVENTORY_URL_STRING = "gui/f/";

	public IsoLib isoLib;

	private bool isInitialized;

	/// <summary>
	/// Set while a full-screen view is open over the map.
	/// </summary>
	public bool isUIOpen;

	/// <summary>
	/// Objects moved, rotated or stored since the last edit request, keyed by instance id
	/// (mIsoObjectExt values); EditPlistWithObject sends them.
	/// </summary>
	public Dictionary<string, object> updateObjectsDictionary = new Dictionary<string, object> ();

	/// <summary>
	/// The objects on the map now (mIsoObjectExt).
	/// </summary>
	public List<mIsoObjectExt> objectsArray = new List<mIsoObjectExt> ();

	/// <summary>
	/// The scouted player's data (user data dictionary) while in spy mode.
	/// </summary>
	public Dictionary<string, object> spyState;

	private List<mIsoObjectExt> playerObjects;
	private List<mIsoObjectExt> spyObjects = new List<mIsoObjectExt> ();
	private List<mIsoIcon> notificationIcons = new List<mIsoIcon> ();
	private mIsoIcon giftIcon;
	private bool isGiftIconShown;
	private bool isNotificationIconsHidden;

	private mIsoObjectExt pendingObject;
	private bool isRestoringItem;
	private IsoObject lastSelectedObject;
	private Vector3 lastSelectedLocation;
	private bool lastSelectedFlip;
	private List<mIsoObjectExt> collectingObjects = new List<mIsoObjectExt> ();
	private mIsoObjectExt upgradingObject;

	protected cIso ()
	{
	}

	#region WORLD

	/// <summary>
	/// Readies the gestures of the map camera; the map itself is made by CreateIsoWorld, which
	/// calls this the first time when nothing did before.
	/// </summary>
	public void Initialize ()
	{
		if (gState.world.gestureController != null) {
			gState.world.gestureController.Initialize ();
		}
		isInitialized = true;
	}

	/// <summary>
	/// Builds the map: own town from the player's inventory, or the scouted town in spy mode; then
	/// the icons and the denizens.
	/// </summary>
	public void CreateIsoWorld ()
	{
		if (!isInitialized) {
			Initialize ();
		}
		if (isoLib != null) {
			DestroyIsoWorld ();
		}
		GameObject libObject = new GameObject ("IsoLib");
		libObject.transform.parent = gState.world.isoLayer.transform;
		isoLib = libObject.AddComponent<IsoLib> ();
		IsoView isoView = libObject.AddComponent<IsoView> ();
		isoView.theIsoLib = isoLib;
		isoView.theIsoMap = new IsoMap (kIso.MAP_COLUMNS, kIso.MAP_ROWS);
		isoLib.theIsoView = isoView;
		isoLib.setIsoLibStatus (kIso._ISO_LIB_STATUS_.ISO_STATUS_IDLE);

		bool spyMode = Singleton<cData>.Instance.GameData.IsSpyMode;
		List<mIsoObjectExt> objects = spyMode ? spyObjects : PlayerObjects;
		if (!spyMode) {
			ApplyEditedObjects (objects);
		}
		foreach (mIsoObjectExt item in objects) {
			if (!item.IsStored) {
				AddObjectToMap (item);
			}
		}

		lastSelectedObject = null;
		IsoGestureController.isoViewReloaded = true;
		if (!spyMode) {
			if (isGiftIconShown) {
				CreateGiftIcon ();
			}
			UpdateNotificationIcons ();
		}
		Singleton<cDenizenMap>.Instance.CreateDenizens ();
		Singleton<SNSLoader>.Instance.Hide ();
	}

	/// <summary>
	/// Removes the map, its objects and icons. The player's objects are kept for the next build.
	/// </summary>
	public void DestroyIsoWorld ()
	{
		ResetModes ();
		RemoveAllIcons ();
		foreach (mIsoObjectExt item in objectsArray) {
			IsoObject isoObject = item.IsoUserData as IsoObject;
			if (isoObject != null && isoObject.sprite != null) {
				Object.Destroy (isoObject.sprite.gameObject);
			}
			item.IsoUserData = null;
		}
		objectsArray.Clear ();
		if (isoLib != null) {
			Object.Destroy (isoLib.gameObject);
		}
		isoLib = null;
		lastSelectedObject = null;
	}

	/// <summary>
	/// Ends any map mode: a purchase being placed is cancelled, the selection is dropped and the
	/// object dialogs are hidden.
	/// </summary>
	public void ResetModes ()
	{
		if (pendingObject != null) {
			CancelPendingObject ();
		}
		if (isoLib == null || isoLib.theIsoView == null) {
			return;
		}
		IsoView isoView = isoLib.theIsoView;
		if (isoView.selectedObject != null) {
			if (isoView.ghostBox != null && !isoView.ghostBox.isValid) {
				isoView.cancelObjectAdding ();
			}
			isoView.RemoveSelectedObjectGhost ();
			isoView.selectedObject = null;
		}
		if (lastSelectedObject != null) {
			ObjectDeselected ();
		}
		isoLib.setIsoLibStatus (kIso._ISO_LIB_STATUS_.ISO_STATUS_IDLE);
	}

	/// <summary>
	/// Once a second while no view is open: farm plots and income buildings update their state and
	/// their notification icons.
	/// </summary>
	public void Tick ()
	{
		if (isoLib == null) {
			return;
		}
		Singleton<cFarming>.Instance.Tick ();
		UpdateNotificationIcons ();
	}

	/// <summary>
	/// Follows the selection the gestures make: a newly selected object opens its dialog, a dropped
	/// selection closes it and keeps a move or rotation for the next edit request.
	/// </summary>
	void Update ()
	{
		if (isoLib == null || isoLib.theIsoView == null) {
			return;
		}
		IsoView isoView = isoLib.theIsoView;
		if (pendingObject != null) {
			IsoObject pendingIso = pendingObject.IsoUserData as IsoObject;
			if (isoView.selectedObject != pendingIso) {
				isoView.selectedObject = pendingIso;
				isoView.CreateSelectedObjectGhost ();
			}
			UpdatePendingPlaceButton ();
		}

		if (isoView.selectedObject != lastSelectedObject) {
			if (lastSelectedObject != null) {
				ObjectDeselected ();
			}
			if (isoView.selectedObject != null) {
				ObjectSelected (isoView.selectedObject);
			}
		}
		if (lastSelectedObject != null) {
			PlaceSprite (lastSelectedObject);
		}
	}

	/// <summary>
	/// A tap on an object: the selection moves to it, with a ghost for moving it outside spy mode,
	/// as IsoGestureController.processClick does for a touch. Ignored while a purchase is placed.
	/// </summary>
	public void ObjectClicked (IsoObject isoObject)
	{
		if (isoLib == null || isoObject == null || pendingObject != null || !isoLib.theIsoView.isoObjects.Contains (isoObject)) {
			return;
		}
		IsoView isoView = isoLib.theIsoView;
		if (isoView.selectedObject == isoObject) {
			return;
		}
		if (isoView.selectedObject != null) {
			if (isoView.ghostBox != null && !isoView.ghostBox.isValid) {
				isoView.cancelObjectAdding ();
			}
			isoView.RemoveSelectedObjectGhost ();
			isoView.selectedObject = null;
		}
		isoView.selectedObject = isoObject;
		isoObject.iAmTouched = true;
		if (!Singleton<cData>.Instance.GameData.IsSpyMode) {
			isoView.CreateSelectedObjectGhost ();
			isoView.selectedObjectOriginalPos = isoObject.locationOnMap;
			isoLib.setIsoLibStatus (kIso._ISO_LIB_STATUS_.ISO_STATUS_OBJ_SELECTED);
		}
	}

	private void ObjectSelected (IsoObject isoObject)
	{
		lastSelectedObject = isoObject;
		lastSelectedLocation = isoObject.locationOnMap;
		lastSelectedFlip = isoObject.flipped;
		mIsoObjectExt item = isoObject.userData as mIsoObjectExt;
		if (item == null || item == pendingObject) {
			return;
		}
		if (Singleton<cData>.Instance.GameData.IsSpyMode) {
			Singleton<cIsoUI>.Instance.ScoutInfoTapped (item);
		} else {
			Singleton<cIsoUI>.Instance.ObjectTapped (item);
		}
	}

	private void ObjectDeselected ()
	{
		IsoObject isoObject = lastSelectedObject;
		lastSelectedObject = null;
		mIsoObjectExt item = isoObject.userData as mIsoObjectExt;
		if (item == null || item == pendingObject) {
			return;
		}
		// The info view is closed here: cIsoUI would show the level of the selected object again,
		// and there is none any more.
		if (Singleton<cIsoUI>.Instance.lastInfoView != null) {
			Singleton<cIsoUI>.Instance.lastInfoView.Close ();
		}
		Singleton<cIsoUI>.Instance.ObjectUnselected ();
		if (Singleton<cData>.Instance.GameData.IsSpyMode || item.IsoUserData == null) {
			return;
		}
		if (isoObject.locationOnMap != lastSelectedLocation || isoObject.flipped != lastSelectedFlip) {
			ObjectEdited (item);
		}
	}

	/// <summary>
	/// Keeps a moved or rotated object for the next edit request and redraws it.
	/// </summary>
	private void ObjectEdited (mIsoObjectExt item)
	{
		IsoObject isoObject = item.IsoUserData as IsoObject;
		item.LocationX = (int)isoObject.locationOnMap.x;
		item.LocationY = (int)isoObject.locationOnMap.y;
		item.Flipped = isoObject.flipped;
		isoObject.locationOnMap = new Vector3 (isoObject.locationOnMap.x, isoObject.locationOnMap.y, isoLib.theIsoView.theIsoMap.getZOrderForLoc (isoObject.locationOnMap.x, isoObject.locationOnMap.y));
		PlaceSprite (isoObject);
		if (!string.IsNullOrEmpty (item.InstanceId)) {
			updateObjectsDictionary [item.InstanceId] = item;
		}
		Singleton<cDenizenMap>.Instance.CreateDenizens ();
	}

	/// <summary>
	/// Sends the pending position edits (this session's and those saved from earlier ones); on
	/// success they are forgotten.
	/// </summary>
	public void EditPlistWithObject ()
	{
		Dictionary<string, object> edits = Singleton<cGame>.Instance.EditedObjectsToDictionary (updateObjectsDictionary);
		if (edits == null || edits.Count == 0) {
			return;
		}
		Dictionary<string, string> postValueDict = new Dictionary<string, string> ();
		postValueDict.Add ("uid", Singleton<cData>.Instance.GameData.UniqueId);
		postValueDict.Add ("objects", JSON.ToJSON (edits));
		List<string> sentIds = new List<string> (updateObjectsDictionary.Keys);
		Singleton<cServer>.Instance.SendPostRequest (EDIT_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId, postValueDict, (Dictionary<string, object> responseDict) => {
			foreach (string id in sentIds) {
				updateObjectsDictionary.Remove (id);
			}
			Singleton<cGame>.Instance.ClearIsoEditedObjects ();
		}, EditFailed, kServer.REQUEST_TYPE.None, false);
	}

	private void EditFailed ()
	{
	}

	#endregion

	#region OBJECTS

	/// <summary>
	/// The player's own objects, read from the inventory of the start answer (or of its user data)
	/// the first time.
	/// </summary>
	private List<mIsoObjectExt> PlayerObjects {
		get {
			if (playerObjects == null) {
				Dictionary<string, object> inventory = null;
				Dictionary<string, object> startAnswer = Singleton<cLoading>.Instance.ecResponseDict;
				if (startAnswer != null) {
					inventory = GenericHelper.GetDictionary (kServer.GSI_INVENTORY_DATA, startAnswer) ?? GenericHelper.GetDictionary (kServer.GSI_INVENTORY_DATA, GenericHelper.GetDictionary (kServer.GSI_USER_DATA, startAnswer));
				}
				playerObjects = ReadInventory (inventory);
				foreach (mIsoObjectExt item in playerObjects) {
					Singleton<cData>.Instance.PlayerData.ItemCounterDic.Increment (item.ItemID, 1);
				}
			}
			return playerObjects;
		}
	}

	/// <summary>
	/// Inventory entries are keyed by instance id; each names its catalog item (i57) and holds its
	/// instance values. Items missing from the catalog and stackable items are skipped.
	/// </summary>
	private List<mIsoObjectExt> ReadInventory (Dictionary<string, object> inventory)
	{
		List<mIsoObjectExt> items = new List<mIsoObjectExt> ();
		if (inventory == null) {
			return items;
		}
		foreach (KeyValuePair<string, object> pair in inventory) {
			Dictionary<string, object> instance = pair.Value as Dictionary<string, object>;
			int itemID = GenericHelper.GetInt (kServer.GSI_ITEM_ID, instance);
			Dictionary<string, object> catalogItem = GenericHelper.GetValue<string, object> (Singleton<cData>.Instance.GameData.LiveCatalogDictionary, itemID.ToString ()) as Dictionary<string, object>;
			if (catalogItem == null) {
				continue;
			}
			mIsoObjectExt item = new mIsoObjectExt (catalogItem, itemID);
			item.SetInstanceData (pair.Key, instance);
			// Stackable items (weapons, armour, boosts ...) are counted, not placed.
			if (GenericHelper.IsStackableobject (item)) {
				continue;
			}
			if (item.CropItemID != kIso.NO_CROP_ITEM_ID) {
				mIsoObjectExt crop = GenericHelper.GetValue<string, object> (Singleton<cData>.Instance.GameData.CropItems, item.CropItemID.ToString ()) as mIsoObjectExt;
				if (crop == null) {
					item.CropItemID = kIso.NO_CROP_ITEM_ID;
				} else {
					item.MaturityTime = crop.MaturityTime;
					item.WiltTime = crop.WiltTime;
				}
			}
			items.Add (item);
		}
		return items;
	}

	/// <summary>
	/// Positions and stores saved from an earlier session (GameData.IsoEditedObjects) win over the
	/// inventory's.
	/// </summary>
	private void ApplyEditedObjects (List<mIsoObjectExt> objects)
	{
		Dictionary<string, object> edited = Singleton<cData>.Instance.GameData.IsoEditedObjects;
		if (edited == null || edited.Count == 0) {
			return;
		}
		foreach (mIsoObjectExt item in objects) {
			Dictionary<string, object> edit = GenericHelper.GetValue<string, object> (edited, item.InstanceId) as Dictionary<string, object>;
			if (edit != null) {
				item.LocationX = GenericHelper.GetInt ("x", edit);
				item.LocationY = GenericHelper.GetInt ("y", edit);
				item.Flipped = GenericHelper.GetValue<string, object> (edit, "flipped") is bool ? (bool)edit ["flipped"] : GenericHelper.GetInt ("flipped", edit) == 1;
				item.IsStored = GenericHelper.GetInt (kServer.CW_IS_STORED, edit) == 1;
			}
		}
	}

	/// <summary>
	/// Puts an item on the map at its location, with its sprite in the map layer.
	/// </summary>
	private IsoObject AddObjectToMap (mIsoObjectExt item)
	{
		IsoView isoView = isoLib.theIsoView;
		IsoObject isoObject = new IsoObject ();
		isoObject.itemID = item.ItemID;
		isoObject.userData = item;
		isoObject.size = new Vector2 (item.SizeX, item.SizeY);
		isoObject.flipped = item.Flipped;
		isoObject.isDownloadedImage = item.IsDownloadedImage;
		isoObject.spriteOffset = new Vector2 (item.SpriteOffsetX, item.SpriteOffsetY);
		isoObject.locationOnMap = new Vector3 (item.LocationX, item.LocationY, isoView.theIsoMap.getZOrderForLoc (item.LocationX, item.LocationY));
		if (item.DisplayImage != null && item.DisplayImage.ContainsKey (kServer.CW_PREFAB_NAME)) {
			isoObject.spriteFileName = item.DisplayImage;
		} else {
			isoObject.spriteFileName = new Dictionary<string, object> () { { kServer.CW_PREFAB_NAME, "imageNotFoundImage" }, { kServer.CW_BUNDLE_NAME, string.Empty } };
		}
		item.IsoUserData = isoObject;
		SetObjectSprite (isoObject);
		isoView.addIsoObject (isoObject);
		if (!objectsArray.Contains (item)) {
			objectsArray.Add (item);
		}
		return isoObject;
	}

	private void RemoveObjectFromMap (mIsoObjectExt item)
	{
		IsoObject isoObject = item.IsoUserData as IsoObject;
		RemoveIconsOf (item);
		objectsArray.Remove (item);
		item.IsoUserData = null;
		if (isoObject == null) {
			return;
		}
		if (lastSelectedObject == isoObject) {
			lastSelectedObject = null;
		}
		if (isoLib != null) {
			if (isoLib.theIsoView.selectedObject == isoObject) {
				isoLib.theIsoView.RemoveSelectedObjectGhost ();
			}
			isoLib.theIsoView.removeIsoObject (isoObject);
		}
		if (isoObject.sprite != null) {
			Object.Destroy (isoObject.sprite.gameObject);
		}
	}

	/// <summary>
	/// (Re)makes the sprite of a map object: a planted farm plot shows its crop.
	/// </summary>
	public void SetObjectSprite (IsoObject isoObject)
	{
		if (isoObject.sprite != null) {
			Object.Destroy (isoObject.sprite.gameObject);
		}
		mIsoObjectExt item = isoObject.userData as mIsoObjectExt;
		if (item != null && item.CropItemID != kIso.NO_CROP_ITEM_ID) {
			isoObject.sprite = Singleton<cCatalog>.Instance.GetCropIsoImage (isoObject);
		} else {
			isoObject.sprite = Singleton<cCatalog>.Instance.GetWorldImage (isoObject);
		}
		if (isoObject.sprite == null) {
			return;
		}
		isoObject.sprite.transform.parent = gState.world.isoLayer.transform;
		isoObject.sprite.transform.localScale = Vector3.one;
		isoObject.sprite.FlipX = isoObject.flipped;
		isoObject.sprite.gameObject.AddComponent<eIsoObject> ().isoObject = isoObject;
		// Named after the instance too, so objects of one kind can be told apart.
		if (item != null && !string.IsNullOrEmpty (item.InstanceId)) {
			isoObject.sprite.gameObject.name = isoObject.sprite.spriteName + "_" + item.InstanceId;
		}
		if (item != null && Singleton<cData>.Instance.GameData.LiveCatalogDictionary != null && Singleton<cData>.Instance.GameData.LiveCatalogDictionary.ContainsKey (item.ItemID.ToString ())) {
			Singleton<cHUD>.Instance.CheckScale (isoObject);
		}
		PlaceSprite (isoObject);
	}

	/// <summary>
	/// Puts the sprite on the tile of the object's location, plus the sprite offset.
	/// </summary>
	private void PlaceSprite (IsoObject isoObject)
	{
		if (isoObject.sprite == null || isoLib == null) {
			return;
		}
		IsoMap isoMap = isoLib.theIsoView.theIsoMap;
		IsoTile tile = isoMap.getTileAt ((int)isoObject.locationOnMap.x, (int)isoObject.locationOnMap.y);
		if (tile == null) {
			return;
		}
		isoObject.sprite.FlipX = isoObject.flipped;
		isoObject.sprite.setX (tile.position.x + isoObject.spriteOffset.x);
		isoObject.sprite.setY (tile.position.y + isoObject.spriteOffset.y);
		isoObject.sprite.setZOrder (isoMap.getZOrderForLoc (tile.position.x, tile.position.y));
	}

	/// <summary>
	/// The first free place for an object of the given size, searched outwards from the map centre;
	/// the centre when the map is full.
	/// </summary>
	private Vector2 FindFreeLocation (int sizeX, int sizeY)
	{
		IsoMap isoMap = isoLib.theIsoView.theIsoMap;
		int centreX = (isoMap.columns - sizeX) / 2;
		int centreY = (isoMap.rows - sizeY) / 2;
		int maxRadius = Mathf.Max (isoMap.columns, isoMap.rows);
		for (int radius = 0; radius < maxRadius; radius++) {
			for (int x = centreX - radius; x <= centreX + radius; x++) {
				for (int y = centreY - radius; y <= centreY + radius; y++) {
					if (Mathf.Max (Mathf.Abs (x - centreX), Mathf.Abs (y - centreY)) != radius) {
						continue;
					}
					if (IsFree (x, y, sizeX, sizeY, null)) {
						return new Vector2 (x, y);
					}
				}
			}
		}
		return new Vector2 (centreX, centreY);
	}

	private bool IsFree (int x, int y, int sizeX, int sizeY, IsoObject ignore)
	{
		IsoMap isoMap = isoLib.theIsoView.theIsoMap;
		if (x < 0 || y < 0 || x + sizeX > isoMap.columns || y + sizeY > isoMap.rows) {
			return false;
		}
		foreach (IsoObject other in isoLib.theIsoView.isoObjects) {
			if (other == ignore) {
				continue;
			}
			bool apartX = x + sizeX <= other.locationOnMap.x || other.locationOnMap.x + other.size.x <= x;
			bool apartY = y + sizeY <= other.locationOnMap.y || other.locationOnMap.y + other.size.y <= y;
			if (!apartX && !apartY) {
				return false;
			}
		}
		return true;
	}

	public mIsoObjectExt SelectedItem {
		get {
			if (isoLib == null) {
				return null;
			}
			return isoLib.getSelectedObject () as mIsoObjectExt;
		}
	}

	#endregion

	#region PURCHASE

	/// <summary>
	/// A bought building, decor or plot is put on the map at a free place, selected, and the buy
	/// dialog shows; it is bought when placed (PlacePendingObject) and removed when cancelled.
	/// </summary>
	public void addIsoObject (mIsoObjectExt item)
	{
		if (isoLib == null) {
			return;
		}
		ResetModes ();
		isRestoringItem = item.IsStored;
		Vector2 location = FindFreeLocation (item.SizeX, item.SizeY);
		item.LocationX = (int)location.x;
		item.LocationY = (int)location.y;
		pendingObject = item;
		IsoObject isoObject = AddObjectToMap (item);
		isoLib.theIsoView.selectedObject = isoObject;
		isoLib.theIsoView.selectedObjectOriginalPos = isoObject.locationOnMap;
		isoLib.theIsoView.CreateSelectedObjectGhost ();
		isoLib.setIsoLibStatus (kIso._ISO_LIB_STATUS_.ISO_STATUS_OBJ_SELECTED);
		Singleton<cIsoUI>.Instance.PrePurchase (item);
	}

	/// <summary>
	/// The buy dialog's place button: a free place buys the object (or puts a stored one back).
	/// </summary>
	public void PlacePendingObject ()
	{
		if (pendingObject == null) {
			return;
		}
		IsoView isoView = isoLib.theIsoView;
		IsoObject isoObject = pendingObject.IsoUserData as IsoObject;
		int x = (int)isoObject.locationOnMap.x;
		int y = (int)isoObject.locationOnMap.y;
		if (!IsFree (x, y, (int)isoObject.size.x, (int)isoObject.size.y, isoObject)) {
			return;
		}
		mIsoObjectExt item = pendingObject;
		pendingObject = null;
		item.LocationX = x;
		item.LocationY = y;
		item.Flipped = isoObject.flipped;
		isoObject.locationOnMap = new Vector3 (x, y, isoView.theIsoMap.getZOrderForLoc (x, y));
		PlaceSprite (isoObject);
		isoView.RemoveSelectedObjectGhost ();
		isoView.selectedObject = null;
		lastSelectedObject = null;
		isoLib.setIsoLibStatus (kIso._ISO_LIB_STATUS_.ISO_STATUS_IDLE);

		if (isRestoringItem) {
			Singleton<cIsoUI>.Instance.UnstoreStart (item);
			item.IsStored = false;
			if (!string.IsNullOrEmpty (item.InstanceId)) {
				updateObjectsDictionary [item.InstanceId] = item;
			}
			isRestoringItem = false;
			Singleton<cIsoUI>.Instance.UnstoreComplete (item);
			Singleton<cHUD>.Instance.EnableHud ();
			return;
		}
		if (Singleton<cTutorialNew>.Instance.IsTutorialMode ()) {
			Singleton<cTutorialNew>.Instance.ObjectPlacedOnIso ();
		}
		Singleton<cIsoUI>.Instance.PurchaseStart (item);
		Singleton<SNSLoader>.Instance.Show (false);
		Singleton<cMarketServer>.Instance.DoPurchase (item, Singleton<cData>.Instance.GameData.PurchaseFromVault, Mathf.Max (1, item.OwnedCount));
	}

	/// <summary>
	/// The buy dialog's cancel button: the object leaves the map.
	/// </summary>
	public void CancelPendingObject ()
	{
		if (pendingObject == null) {
			return;
		}
		mIsoObjectExt item = pendingObject;
		pendingObject = null;
		isRestoringItem = false;
		RemoveObjectFromMap (item);
		Singleton<cIsoUI>.Instance.PurchaseCancel ();
	}

	public void PurchaseCompleteOnServer (mIsoObjectExt item)
	{
		Singleton<cIsoUI>.Instance.PurchaseComplete (item);
		if (!PlayerObjects.Contains (item)) {
			PlayerObjects.Add (item);
		}
		Singleton<cData>.Instance.PlayerData.ItemCounterDic.Increment (item.ItemID, 1);
		IsoObject isoObject = item.IsoUserData as IsoObject;
		if (isoObject != null) {
			SetObjectSprite (isoObject);
		}
		Singleton<cDenizenMap>.Instance.CreateDenizens ();
		Singleton<cHUD>.Instance.EnableHud ();
		Singleton<cHUD>.Instance.RefreshHudLabels ();
	}

	/// <summary>
	/// The server refused the purchase: the placed object is taken off the map again.
	/// </summary>
	public void PurchaseCanceled (mIsoObjectExt item, int count)
	{
		RemoveObjectFromMap (item);
		PlayerObjects.Remove (item);
		Singleton<cIsoUI>.Instance.DestroyPurchaseProgressBar (item);
		Singleton<cHUD>.Instance.EnableHud ();
	}

	public bool GetRestoringItemStatus ()
	{
		return isRestoringItem;
	}

	/// <summary>
	/// An item won or bought into storage: it belongs to the player but is not on the map.
	/// </summary>
	public void addToCurrentPlayerInventory (mIsoObjectExt item)
	{
		item.IsStored = true;
		if (!PlayerObjects.Contains (item)) {
			PlayerObjects.Add (item);
		}
	}

	public List<mIsoObjectExt> GetStoredObjects ()
	{
		return PlayerObjects.FindAll (x => x.IsStored);
	}

	private void UpdatePendingPlaceButton ()
	{
		IsoObject isoObject = pendingObject.IsoUserData as IsoObject;
		if (isoObject == null) {
			return;
		}
		if (IsFree ((int)isoObject.locationOnMap.x, (int)isoObject.locationOnMap.y, (int)isoObject.size.x, (int)isoObject.size.y, isoObject)) {
			Singleton<cIsoUIView>.Instance.ResetPlaceButton ();
		} else {
			Singleton<cIsoUIView>.Instance.DisablePlaceButton ();
		}
	}

	#endregion

	#region OBJECT ACTIONS

	/// <summary>
	/// Mirrors the selected object (or the purchase being placed).
	/// </summary>
	public void RotateObject ()
	{
		if (isoLib == null || isoLib.theIsoView.selectedObject == null) {
			return;
		}
		IsoObject isoObject = isoLib.theIsoView.selectedObject;
		isoObject.flipped = !isoObject.flipped;
		PlaceSprite (isoObject);
	}

	/// <summary>
	/// Raises the selected defence one level on the server.
	/// </summary>
	public void UpgradeObject ()
	{
		mIsoObjectExt item = SelectedItem;
		if (item == null || item.ItemType != (int)ItemType.DEFENSE_BUILDINGS || item.CurrentUpgradeLevel >= item.MaxUpgradeLevel || upgradingObject != null) {
			return;
		}
		if (Singleton<cMarketPurchase>.Instance.CanPurchase (item) != 0) {
			return;
		}
		upgradingObject = item;
		Singleton<cIsoUI>.Instance.UpgradeStart (item);
		string url = UPGRADE_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId + "/" + item.InstanceId;
		Singleton<cServer>.Instance.SendGetRequest (url, UpgradeComplete, UpgradeFailed, kServer.REQUEST_TYPE.None, false);
	}

	public void UpgradeComplete (Dictionary<string, object> responseDict)
	{
		mIsoObjectExt item = upgradingObject;
		upgradingObject = null;
		if (item == null) {
			return;
		}
		item.CurrentUpgradeLevel = GenericHelper.GetInt ("i3437", responseDict);
		Dictionary<string, object> userDataDict = GenericHelper.GetDictionary (kServer.GSI_USER_MARKET_DATA, responseDict);
		if (userDataDict != null) {
			Singleton<cData>.Instance.UpdateUserData (userDataDict);
		}
		Singleton<cIsoUI>.Instance.UpgradeComplete (item);
		Singleton<cHUD>.Instance.RefreshHudLabels ();
	}

	public void UpgradeFailed ()
	{
		if (upgradingObject != null) {
			Singleton<cIsoUI>.Instance.UpgradeComplete (upgradingObject);
		}
		upgradingObject = null;
	}

	/// <summary>
	/// Sells the object: it leaves the map and the server pays its sell price.
	/// </summary>
	public void SellObject (mIsoObjectExt item)
	{
		if (item == null || Singleton<cIsoUI>.Instance.IsBusy (item.InstanceId)) {
			return;
		}
		Singleton<cIsoUI>.Instance.SellStart (item);
		ResetModes ();
		RemoveObjectFromMap (item);
		PlayerObjects.Remove (item);
		updateObjectsDictionary.Remove (item.InstanceId ?? string.Empty);
		Singleton<cData>.Instance.PlayerData.ItemCounterDic.Increment (item.ItemID, -1);
		Singleton<cMarketServer>.Instance.SellItem (item, 1);
		Singleton<cIsoUI>.Instance.SellComplete (item);
		Singleton<cDenizenMap>.Instance.CreateDenizens ();
	}

	/// <summary>
	/// Puts the object into storage: it leaves the map but stays the player's.
	/// </summary>
	public void StoreObject (mIsoObjectExt item)
	{
		if (item == null || Singleton<cIsoUI>.Instance.IsBusy (item.InstanceId)) {
			return;
		}
		Singleton<cIsoUI>.Instance.StoreStart (item);
		ResetModes ();
		RemoveObjectFromMap (item);
		item.IsStored = true;
		if (!string.IsNullOrEmpty (item.InstanceId)) {
			updateObjectsDictionary [item.InstanceId] = item;
		}
		Singleton<cIsoUI>.Instance.StoreComplete (item);
		Singleton<cDenizenMap>.Instance.CreateDenizens ();
	}

	/// <summary>
	/// Harvest, clean, revive and plant start with this: the plot is deselected and loses its
	/// notification icon.
	/// </summary>
	public void PrepareFarmPlotForAction (mIsoObjectExt farmPlot)
	{
		RemoveIconsOf (farmPlot);
		if (SelectedItem == farmPlot) {
			ResetModes ();
		}
	}

	/// <summary>
	/// Collects the income of a building whose income time has passed.
	/// </summary>
	private void CollectIncome (mIsoObjectExt item)
	{
		if (item == null || collectingObjects.Contains (item) || !IsIncomeReady (item)) {
			return;
		}
		collectingObjects.Add (item);
		RemoveIconsOf (item);
		Singleton<cIsoUI>.Instance.IncomeCollectStart (item);
		string url = COLLECT_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId + "/" + item.InstanceId;
		Singleton<cServer>.Instance.SendGetRequest (url, (Dictionary<string, object> responseDict) => {
			collectingObjects.Remove (item);
			// The next income is counted from the server's time stamp, or from now when it sends none.
			int timeStamp = GenericHelper.GetInt (kServer.GSI_TIME_STAMP, responseDict);
			item.TimeStamp = timeStamp > 0 ? timeStamp : Singleton<cData>.Instance.GameData.GameTimer;
			Dictionary<string, object> userDataDict = GenericHelper.GetDictionary (kServer.GSI_USER_MARKET_DATA, responseDict);
			if (userDataDict != null) {
				Singleton<cData>.Instance.UpdateUserData (userDataDict);
			}
			Singleton<cIsoUI>.Instance.IncomeCollectComplete (item, GenericHelper.GetInt (kServer.GSI_REWARD_COINS, responseDict));
			Singleton<cHUD>.Instance.RefreshHudLabels ();
		}, () => {
			collectingObjects.Remove (item);
			Singleton<cIsoUI>.Instance.IncomeCollectComplete (item, 0);
		}, kServer.REQUEST_TYPE.None, false);
	}

	/// <summary>
	/// A building with income that has stood its income time since the last collection.
	/// </summary>
	private bool IsIncomeReady (mIsoObjectExt item)
	{
		return item.ItemType == (int)mIsoObjectExt.ItemTypes.Trap && item.Income > 0 && item.MaturityTime > 0
			&& Singleton<cData>.Instance.GameData.GameTimer >= item.TimeStamp + item.MaturityTime;
	}

	#endregion

	#region SPY

	/// <summary>
	/// Scouts a player: the server sends that player's data and town, which is then shown in spy
	/// mode.
	/// </summary>
	public void GetUserInventory (string userName)
	{
		Singleton<SNSLoader>.Instance.Show (false);
		string url = USER_INVENTORY_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId + "/" + WWW.EscapeURL (userName);
		Singleton<cServer>.Instance.SendGetRequest (url, GetUserInventoryComplete, GetUserInventoryFailed, kServer.REQUEST_TYPE.None, false);
	}

	public void GetUserInventoryComplete (Dictionary<string, object> responseDict)
	{
		Singleton<SNSLoader>.Instance.Hide ();
		spyState = GenericHelper.GetDictionary (kServer.GSI_USER_DATA, responseDict);
		if (spyState == null) {
			return;
		}
		ResetModes ();
		spyObjects = ReadInventory (GenericHelper.GetDictionary (kServer.GSI_INVENTORY_DATA, responseDict));
		Singleton<cData>.Instance.GameData.IsSpyMode = true;
		Singleton<cGame>.Instance.CreateAndDestroyIsoWorld ();
	}

	public void GetUserInventoryFailed ()
	{
		Singleton<SNSLoader>.Instance.Hide ();
	}

	/// <summary>
	/// Back from spy mode to the player's own town.
	/// </summary>
	public void LeaveSpyMode ()
	{
		spyState = null;
		spyObjects = new List<mIsoObjectExt> ();
		Singleton<cData>.Instance.GameData.IsSpyMode = false;
		Singleton<cGame>.Instance.CreateAndDestroyIsoWorld ();
	}

	#endregion

	#region ICONS

	public void ShowGiftIcon ()
	{
		isGiftIconShown = true;
		if (giftIcon == null && isoLib != null && !Singleton<cData>.Instance.GameData.IsSpyMode) {
			CreateGiftIcon ();
		}
	}

	public void HideGiftIcon ()
	{
		isGiftIconShown = false;
		if (giftIcon != null) {
			DestroyIcon (giftIcon);
			giftIcon = null;
		}
	}

	/// <summary>
	/// Notification icons hide while a purchase is placed or an object is edited (cIsoUI decides)
	/// and show again afterwards.
	/// </summary>
	public void DisableNotificationIcons ()
	{
		isNotificationIconsHidden = Singleton<cIsoUI>.Instance.DisableNotificationIcons ();
		foreach (mIsoIcon icon in notificationIcons) {
			if (icon.IconSprite != null) {
				icon.IconSprite.gameObject.SetActive (!isNotificationIconsHidden);
			}
		}
	}

	/// <summary>
	/// A tap on a hovering icon: the gift icon opens the gift shop, an income icon collects, a
	/// grown-crop icon harvests.
	/// </summary>
	public void HoveringIconClicked (mIsoIcon icon)
	{
		if (icon == null) {
			return;
		}
		switch (icon.Type) {
		case mIsoIcon.IconType.Gift:
			Singleton<cGifts>.Instance.OpenGiftShop ();
			break;
		case mIsoIcon.IconType.Income:
			CollectIncome (icon.Target);
			break;
		case mIsoIcon.IconType.CropGrown:
			Singleton<cFarming>.Instance.Harvest (icon.Target);
			break;
		}
	}

	/// <summary>
	/// Grown plots and buildings with income waiting get an icon; the others lose theirs.
	/// </summary>
	private void UpdateNotificationIcons ()
	{
		if (isoLib == null || Singleton<cData>.Instance.GameData.IsSpyMode) {
			return;
		}
		foreach (mIsoObjectExt item in objectsArray) {
			if (Singleton<cIsoUI>.Instance.IsBusy (item.InstanceId) || item == pendingObject) {
				continue;
			}
			mIsoIcon icon = notificationIcons.Find (x => x.Target == item);
			mIsoIcon.IconType type;
			bool needed;
			if (item.ItemType == (int)mIsoObjectExt.ItemTypes.Plot) {
				type = mIsoIcon.IconType.CropGrown;
				needed = Singleton<cFarming>.Instance.IsFarmPlotGrown (item);
			} else {
				type = mIsoIcon.IconType.Income;
				needed = IsIncomeReady (item);
			}
			if (needed && icon == null) {
				notificationIcons.Add (CreateIcon (type, item, type == mIsoIcon.IconType.Income ? kIso.INCOME_ICON_NAME : kIso.INCOME_ICON_NAME + "Crop"));
			} else if (!needed && icon != null) {
				notificationIcons.Remove (icon);
				DestroyIcon (icon);
			}
		}
	}

	private void CreateGiftIcon ()
	{
		giftIcon = CreateIcon (mIsoIcon.IconType.Gift, null, kIso.GIFT_ICON_NAME);
	}

	/// <summary>
	/// An icon sprite above its object (the gift icon above the map centre), bobbing; a collider
	/// lets a tap reach eHoveringIcon.
	/// </summary>
	private mIsoIcon CreateIcon (mIsoIcon.IconType type, mIsoObjectExt target, string name)
	{
		CCSprite sprite = CCSprite.spriteWithCollectionData ("General", name, false);
		sprite.gameObject.name = name;
		sprite.transform.parent = gState.world.isoLayer.transform;
		sprite.transform.localScale = Vector3.one;
		Vector3 position = Vector3.zero;
		IsoObject isoObject = target != null ? target.IsoUserData as IsoObject : null;
		IsoMap isoMap = isoLib.theIsoView.theIsoMap;
		IsoTile tile = isoObject != null ? isoMap.getTileAt ((int)isoObject.locationOnMap.x, (int)isoObject.locationOnMap.y) : isoMap.getTileAt (isoMap.columns / 2, isoMap.rows / 2);
		if (tile != null) {
			float height = isoObject != null && isoObject.sprite != null ? isoObject.sprite.contentSize.height : 0f;
			position = new Vector3 (tile.position.x, tile.position.y + height, isoMap.getZOrderForLoc (tile.position.x, tile.position.y) - 1f);
		}
		sprite.transform.localPosition = position;
		sprite.gameObject.AddComponent<BoxCollider> ();
		mIsoIcon icon = new mIsoIcon (type, sprite, target);
		sprite.gameObject.AddComponent<eHoveringIcon> ().icon = icon;
		if (type != mIsoIcon.IconType.Gift && isNotificationIconsHidden) {
			sprite.gameObject.SetActive (false);
		}
		new IconAnimator ().StartAnimation (kIso.ICON_ANIMATION_DELAY, icon);
		return icon;
	}

	private void DestroyIcon (mIsoIcon icon)
	{
		new IconAnimator ().StopAnimation (icon.AnimationSequence);
		icon.AnimationSequence = null;
		if (icon.IconSprite != null) {
			Object.Destroy (icon.IconSprite.gameObject);
		}
	}

	private void RemoveIconsOf (mIsoObjectExt item)
	{
		foreach (mIsoIcon icon in notificationIcons.FindAll (x => x.Target == item)) {
			notificationIcons.Remove (icon);
			DestroyIcon (icon);
		}
	}

	private void RemoveAllIcons ()
	{
		foreach (mIsoIcon icon in notificationIcons) {
			DestroyIcon (icon);
		}
		notificationIcons.Clear ();
		if (giftIcon != null) {
			DestroyIcon (giftIcon);
			giftIcon = null;
		}
	}

	#endregion
}
