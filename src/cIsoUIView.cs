/*
 * Runs the overlay for the isometric map: two dialogs slide up from the HUD, and progress bars, an
 * income timer and a defence level label float over map items. Awake caches every widget reference
 * from the dialogs' rIsoDlgBtn components and fills their localized labels, so it must run before
 * any Show, Hide or button call. Both dialogs rest at local y -245 and slide to -120. They share
 * one tween field, so starting a slide kills any slide still playing, whichever dialog it was
 * moving. Progress bars form a queue in allProgressBars: StartProgressBar appends to it and
 * StopProgressBar releases the oldest.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class cIsoUIView : Singleton<cIsoUIView>
{
	//UI elements
	Transform isoUITransform;
	Transform isoUIDlgPrepurchase;
	List<UISprite> prepurchaseBtnBgs;
	UILabel prepurchaseCaption;
	Transform isoUIDlgObjTapped;
	List<UISprite> objTappedBtnBgs;
	UILabel objTappedCaption;
	GameObject lastIncomeBar;
	GameObject defenceUpgradeLevel;
	GameObject infoBtn;
	GameObject sellBtn;
	GameObject plantBtn;
	GameObject upgradeBtn;
	TweenScale plantBtnTweenScale;
	UIButton rotatePurchaseDlgBtn;
	UIButton placePurchaseDlgBtn;

	UISprite plantBtnSprite;
	UIButton plantBtnUIButton;
	UISprite storeBtnSprite;
	UIButton storeBtnUIButton;
	UISprite sellBtnSprite;
	UIButton sellBtnUIButton;
	UISprite rotateBtnSprite;
	UISprite infoBtnSprite;
	UISprite placeBtnSprite;
	UIButton rotateBtnUIButton;
	UIButton infoBtnUIButton;
	UIButton placeBtnUIButton;
	UIButton upgradeBtnUIButton;
	UISprite upgradeBtnSprite;
	UIButton cancelBtnUIButton;
	UISprite cancelBtnSprite;
	Tweener moveTransfromTween;

	//State variables
	Vector3 objTappedCaptionPosition;
	/// <summary>
	/// Bars that have been started and not yet stopped, oldest first. Index 0 is the bar
	/// StopProgressBar releases next and the template StartProgressBar clones.
	/// </summary>
	List<GameObject> allProgressBars = new List<GameObject>();
	UILabel placeLbl;
	/// <summary>
	/// True while the tutorial layout is applied to the prepurchase dialog, so the layout is
	/// swapped only when tutorial mode differs from the last showing.
	/// </summary>
	bool isPurchaseBtnHideForTutorial;

	void Awake()
	{
		//Prepurchase dialog references
		isoUITransform = gState.world.isoUI.transform;
		isoUIDlgPrepurchase = cHUD.Instance.hudRefs.isoDlgPrePurchase.transform;
		rIsoDlgBtn prepurchaseScript = isoUIDlgPrepurchase.GetComponent<rIsoDlgBtn>();
		prepurchaseBtnBgs = prepurchaseScript.buttonBgs;
		prepurchaseCaption = prepurchaseScript.caption;
		placeLbl = prepurchaseScript.placeLbl;
		prepurchaseScript.rotateLbl.text = cLocale.Instance.GetString ("KEY_ISO_ROTATE");
		prepurchaseScript.cancelLbl.text = cLocale.Instance.GetString ("KEY_ISO_CANCEL");
		placeLbl.text = cLocale.Instance.GetString ("KEY_BUY");
		cancelBtnUIButton = prepurchaseScript.cancelBtnUIButton;
		cancelBtnSprite = prepurchaseScript.cancelBtnSprite;

		//Rotate/Place buttons in prepurchase dialog
		rotatePurchaseDlgBtn = prepurchaseScript.rotateBtnUIButton;
		placePurchaseDlgBtn = prepurchaseScript.placeBtnUIButton;

		// -245 is the hidden position, the same value the Hide methods test to decide whether the
		// dialog is already down.
		GenericHelper.SetLocalPositionY(isoUIDlgPrepurchase, -245);

		//Object tapped dialog references
		isoUIDlgObjTapped = cHUD.Instance.hudRefs.isoDlgObjTapped.transform;
		rIsoDlgBtn objTappedScript = isoUIDlgObjTapped.GetComponent<rIsoDlgBtn>();
		objTappedBtnBgs = objTappedScript.buttonBgs;
		objTappedCaption = objTappedScript.caption;
		// Saved so ShowObjTappedDlg can restore the caption's x after the farm-plot or defence
		// layout moves it to -88.
		objTappedCaptionPosition = objTappedCaption.transform.localPosition;
		objTappedScript.rotateLbl.text = cLocale.Instance.GetString ("KEY_ISO_ROTATE");
		objTappedScript.infoLbl.text = cLocale.Instance.GetString ("KEY_ISO_INFO");
		objTappedScript.storeLbl.text = cLocale.Instance.GetString ("KEY_VAULT");
		objTappedScript.sellLbl.text = cLocale.Instance.GetString ("KEY_ISO_SELL");
		objTappedScript.plantLbl.text = cLocale.Instance.GetString ("KEY_ISO_PLANT");
		objTappedScript.upgradeLbl.text = cLocale.Instance.GetString ("KEY_UPGRADE");

		GenericHelper.SetLocalPositionY(isoUIDlgObjTapped, -245);

		infoBtn = objTappedScript.infoBtn;
		plantBtn = objTappedScript.plantBtn;
		sellBtn = objTappedScript.sellBtn;
		upgradeBtn = objTappedScript.upgradeBtn;
		plantBtnSprite = objTappedScript.plantBtnSprite;
		plantBtnTweenScale = objTappedScript.plantBtnTweenScale;
		plantBtnUIButton = objTappedScript.plantBtnUIButton;

		storeBtnSprite = objTappedScript.storeBtnSprite;
		storeBtnUIButton = objTappedScript.storeBtnUIButton;

		sellBtnSprite = objTappedScript.sellBtnSprite;
		sellBtnUIButton = objTappedScript.sellBtnUIButton;

		rotateBtnSprite = objTappedScript.rotateBtnSprite;
		infoBtnSprite = objTappedScript.infoBtnSprite;
		placeBtnSprite = objTappedScript.placeBtnSprite;
		rotateBtnUIButton = objTappedScript.rotateBtnUIButton;
		infoBtnUIButton = objTappedScript.infoBtnUIButton;
		placeBtnUIButton = objTappedScript.placeBtnUIButton;

		upgradeBtnUIButton = objTappedScript.upgradeBtnUIButton;
		upgradeBtnSprite = objTappedScript.upgradeBtnSprite;
	}

	/// <summary>
	/// Only the latest slide keeps running: a playing tween is killed first, even when it belongs
	/// to the other dialog.
	/// </summary>
	private void LocalPositionTween(Transform transform, Vector3 pos,float time,DG.Tweening.Ease easeType)
	{
		if (moveTransfromTween != null && moveTransfromTween.IsPlaying() == true) {
			moveTransfromTween.Kill ();
		}

		// The getter and setter close over the transform, so the tween writes localPosition
		// directly each frame until it reaches pos after time seconds.
		moveTransfromTween = DOTween.To (() => transform.localPosition, x => transform.localPosition = x, pos, time)
			.SetEase (easeType);
	}

	public void ShowPrepurchaseDialog(string caption)
	{
		// The layout changes only on a transition between tutorial and normal mode; repeated calls
		// in the same mode leave the buttons alone.
		if (cTutorialNew.Instance.IsTutorialMode() == true && isPurchaseBtnHideForTutorial == false) {
			SetPurchaseDialogButtonsForTutotial ();
			isPurchaseBtnHideForTutorial = true;
		} else if(cTutorialNew.Instance.IsTutorialMode() == false && isPurchaseBtnHideForTutorial == true) {
			ResetPurchaseDialogButtonsAfterTutotial ();
			isPurchaseBtnHideForTutorial = false;
		}

		// While an item is being restored the confirm button reads as place rather than buy.
		if (Singleton<cIso>.Instance.GetRestoringItemStatus ()) {
			placeLbl.text = cLocale.Instance.GetString ("KEY_ISO_PLACE");
		} else {
			placeLbl.text = cLocale.Instance.GetString ("KEY_BUY");
		}

		//Bring up the off-screen dlg (shifted by ypos etc.)
		GenericHelper.SetLocalPositionY(isoUIDlgPrepurchase, -245);
		LocalPositionTween(isoUIDlgPrepurchase, new Vector3(0, -120), 0.5f, Ease.OutQuint);

		Color btnColor = Color.white;
		btnColor.a = 0;
		// The loop stops at Count - 1, so the last background in the list is left out of the fade.
		for (int i = 0; i < prepurchaseBtnBgs.Count - 1; i++)
		{
			UISprite prepurchaseBtnBg = prepurchaseBtnBgs[i];
			prepurchaseBtnBg.color = btnColor;
			// Each background goes from alpha 0 to 1 over 0.5 s, the same length as the slide.
			DOTween.ToAlpha(()=>prepurchaseBtnBg.color,x=>prepurchaseBtnBg.color = x,1,(float)0.5);
		}

		//Set the item caption
		prepurchaseCaption.text = caption;
	}

	/// <summary>
	/// Rebuilds the tapped-object dialog for one object. It resets the default layout and then
	/// applies type rules: type 19 hides sell, and an empty plot gets a pulsing plant button with
	/// the dialog shifted to x 85. A planted plot instead has sell and store disabled. Type 2 shows
	/// the upgrade button and the level label, with upgrade disabled at max level.
	/// </summary>
	public void ShowObjTappedDlg(string caption, mIsoObjectExt selectedObject)
	{
		//Reseting all buttons
		infoBtn.SetActive(true);
		sellBtn.SetActive(true);
		plantBtn.SetActive(false);
		ResetStoreButton();
		// Both resets act only if the button was left disabled by a previous object.
		ResetSellButton();

		GenericHelper.SetLocalPositionX(objTappedCaption.transform, objTappedCaptionPosition.x);
		// Default x is 40; the farm-plot and type 2 branches below override it to 85.
		GenericHelper.SetLocalPositionX(isoUIDlgObjTapped, 40);

		bool isDisableSellAndStore = false;
		bool isDisableUpgrade = false;
		if (selectedObject.ItemType == 19)
		{
			sellBtn.SetActive(false); //Just to make sure, regardless of the below setting
			if (cFarming.Instance.IsFarmPlotEmpty(selectedObject))
			{
				GenericHelper.SetLocalPositionX(isoUIDlgObjTapped, 85);
				GenericHelper.SetLocalPositionX(objTappedCaption.transform, -88);

				//Farm plot buttons are slightly different
				plantBtn.SetActive(true);
				plantBtnTweenScale.enabled = true;
			}
			else
			{
				isDisableSellAndStore = true;
			}
		}

		if (selectedObject.ItemType == 2)
		{
			GenericHelper.SetLocalPositionX(isoUIDlgObjTapped, 85);
			GenericHelper.SetLocalPositionX(objTappedCaption.transform, -88);

			// Example: CurrentUpgradeLevel 3 with MaxUpgradeLevel 3 disables upgrade; level 2 of 3
			// leaves it enabled.
			if (selectedObject.CurrentUpgradeLevel >= selectedObject.MaxUpgradeLevel) {
				isDisableUpgrade = true;
			}

			upgradeBtn.SetActive (true);

			//Create the updated defence level
			ShowDefenceUpgradeLevel (selectedObject);
		} else {
			upgradeBtn.SetActive (false);
		}

		// The eIsoDlgTaps component on the dialog receives the object these buttons act on.
		isoUIDlgObjTapped.GetComponent<eIsoDlgTaps>().selectedItem = selectedObject;

		GenericHelper.SetLocalPositionY(isoUIDlgObjTapped, -245);
		// Only y is tweened; x keeps the 40 or 85 set above and z is unchanged.
		LocalPositionTween(isoUIDlgObjTapped, new Vector3(isoUIDlgObjTapped.transform.localPosition.x, -120, isoUIDlgObjTapped.transform.localPosition.z), 0.5f, Ease.OutQuint);

		Color btnColor = Color.white;
		btnColor.a = 0;
		for (int i = 0; i < objTappedBtnBgs.Count - 1; i++)
		{
			UISprite objTappedBtnBg = objTappedBtnBgs[i];

			// Only enabled backgrounds are faded in.
			if (objTappedBtnBg.enabled) {
				objTappedBtnBg.color = btnColor;
				DOTween.ToAlpha(()=>objTappedBtnBg.color,x=>objTappedBtnBg.color = x,1,(float)0.5);
			}
		}

		objTappedCaption.text = caption;

		// Disabling happens after the fade and caption are set, and ResetUpgradeButton below
		// re-enables upgrade left disabled by an earlier max-level object.
		if (isDisableSellAndStore == true) {
			DisableStoreButton ();
			DisableSellButton ();
		}
		if (isDisableUpgrade == true) {
			DisableUpgradeButton ();
		} else {
			ResetUpgradeButton ();
		}
	}

	public void HideObjTappedDlg()
	{
		// An exact -245 means already hidden. A dialog caught mid-slide is first snapped to -120
		// and then slides down over 0.1 s.
		if (isoUIDlgObjTapped.localPosition.y != -245)
		{
			GenericHelper.SetLocalPositionY(isoUIDlgObjTapped, -120);

			LocalPositionTween(isoUIDlgObjTapped, new Vector3(isoUIDlgObjTapped.transform.localPosition.x, -245, isoUIDlgObjTapped.transform.localPosition.z), 0.1f, Ease.Linear);

			// Stops the plant button's pulse, which ShowObjTappedDlg turns on for empty plots.
			plantBtnTweenScale.enabled = false;
		}
	}

	public void HidePrepurchaseDlg()
	{
		if (isoUIDlgPrepurchase.localPosition.y != -245)
		{
			GenericHelper.SetLocalPositionY(isoUIDlgPrepurchase, -120);

			LocalPositionTween(isoUIDlgPrepurchase, new Vector3(0,-245,0), 0.1f, Ease.Linear);
		}
	}

	/// <summary>
	/// The first bar comes from the IsoUIProgressBar resource; later ones clone the oldest active
	/// bar. Each bar sits at uiPivot with its background one depth below. At most two bonus icons
	/// are animated, chosen in order: attack, defense, then army, energy, stamina, reputation,
	/// income, experience and health, each only while fewer than two are taken.
	/// </summary>
	public void StartProgressBar(mIsoUIItemData targetItem, string caption, string customIcon, string customValue, bool attributeBasedIcon = true, bool skipAnimation = false)
	{
		GameObject newBar = allProgressBars.Count > 0 ? allProgressBars[0] : null;
		GameObject progBar = null;
		if (newBar == null)
		{
			progBar = CreateGameObjectFromPrefab("IsoUIProgressBar", isoUITransform);
		}
		else
		{
			progBar = CreateGameObjectAsClone(newBar, isoUITransform);
		}

		eProgressBar barScript = progBar.GetComponent<eProgressBar>();

		//Initialise the progress bar
		progBar.transform.localPosition = targetItem.uiPivot;
		barScript.barWidget.depth = targetItem.zDepth;
		barScript.barBgWidget.depth = targetItem.zDepth - 1;
		barScript.caption.text = caption;

		allProgressBars.Add(progBar);

		//Show any plus values in the progress bar (attack, defense, etc.)
		int plusCount = 0;
		// Two slots suffice: attack and defense fill at most two, and every later stat checks
		// plusCount < 2.
		string[] plusIcons = {string.Empty, string.Empty};
		string[] plusValues = {string.Empty, string.Empty};
		// Type 19 with a custom icon forces skipAnimation on, whatever the caller passed.
		if (targetItem.itemType == 19 && attributeBasedIcon == false) {
			skipAnimation = true; //Stop farm plots from showing the animation with generic icons
		}
		if (!skipAnimation)
		{
			if (attributeBasedIcon)
			{
				if (targetItem.attack > 0)
				{
					plusIcons[plusCount] = "jump_attack";
					// Attack is scaled by ownedCount when more than one is owned; attack 5 with 3
					// owned shows "15". Defense is scaled the same way.
					plusValues[plusCount] = ((targetItem.ownedCount > 1 ? (targetItem.attack*targetItem.ownedCount) : targetItem.attack).ToString());
					plusCount++;
				}
				if (targetItem.defense > 0)
				{
					// Types 20, 7 and 6 use the jump_defense icon; every other type uses
					// jump_base_defense.
					if (targetItem.itemType == 20 || targetItem.itemType == 7 || targetItem.itemType == 6)
					{
						plusIcons[plusCount] = "jump_defense";
					}
					else
					{
						plusIcons[plusCount] = "jump_base_defense";
					}
					plusValues[plusCount] =  ((targetItem.ownedCount > 1 ? (targetItem.defense*targetItem.ownedCount) : targetItem.defense).ToString());
					plusCount++;
				}
				if (targetItem.army > 0 && plusCount < 2)
				{
					plusIcons[plusCount] = "jump_army";
					plusValues[plusCount] = targetItem.army.ToString();
					plusCount++;
				}
				if (targetItem.energy > 0 && plusCount < 2)
				{
					plusIcons[plusCount] = "jump_energy";
					plusValues[plusCount] = targetItem.energy.ToString();
					plusCount++;
				}
				if (targetItem.stamina > 0 && plusCount < 2)
				{
					plusIcons[plusCount] = "jump_stamina";
					plusValues[plusCount] = targetItem.stamina.ToString();
					plusCount++;
				}
				if (targetItem.reputation > 0 && plusCount < 2)
				{
					plusIcons[plusCount] = "jump_rep";
					plusValues[plusCount] = targetItem.reputation.ToString();
					plusCount++;
				}
				if (targetItem.income > 0 && plusCount < 2)
				{
					plusIcons[plusCount] = "jump_coins";
					plusValues[plusCount] = targetItem.income.ToString();
					plusCount++;
				}
				if (targetItem.experience > 0 && plusCount < 2)
				{
					plusIcons[plusCount] = "jump_xp";
					plusValues[plusCount] = targetItem.experience.ToString();
					plusCount++;
				}
				if (targetItem.health > 0 && plusCount < 2)
				{
					plusIcons[plusCount] = "jump_health";
					plusValues[plusCount] = targetItem.health.ToString();
					plusCount++;
				}
			}
			else
			{
				// The custom path fills one slot only; the second pair stays empty strings.
				plusIcons[plusCount] = customIcon;
				plusValues[plusCount] = customValue;
				plusCount++;
			}

			// If no stat is positive, no animation is set up. The animation plays at uiCenter, one
			// depth above the bar.
			if (plusCount > 0)
			{
				barScript.SetupAnimation(plusCount, targetItem.uiCenter, targetItem.zDepth+1, plusIcons[0], plusValues[0], plusIcons[1], plusValues[1]);
			}
		}
	}
	
	/// <summary>
	/// Releases the oldest bar and does nothing when none are active. The bar is only flagged
	/// readyForDestroy and is not destroyed here.
	/// </summary>
	public void StopProgressBar(int coinsEarned = 0, bool cancelAnimation = false)
	{
		if (allProgressBars.Count > 0)
		{
			GameObject bar = allProgressBars[0];
			allProgressBars.RemoveAt(0);
			eProgressBar barScript = bar.GetComponent<eProgressBar>();
			// A positive coinsEarned replaces the coin value the bar shows.
			if (coinsEarned > 0)
			{
				barScript.CoinsValueOverride(coinsEarned.ToString());
			}
			if (cancelAnimation)
			{
				barScript.CancelAnimation();
			}
			barScript.readyForDestroy = true;
		}
	}

	public void DestroyAllProgressBars()
	{
		// Ends because every StopProgressBar call removes one entry; each bar's animation is
		// cancelled.
		while (allProgressBars.Count > 0)
		{
			StopProgressBar(0, true);
		}
	}

	/// <summary>
	/// Crop items read maturity from the crop market entry and the start from the object's
	/// CropTimeStamp; other items use their own maturityTime and startTime. Only the newest timer
	/// is kept in lastIncomeBar.
	/// </summary>
	public void ShowIncomeTimer(mIsoUIItemData targetItem)
	{
		GameObject progBar = CreateGameObjectFromPrefab("TimeBar", isoUITransform);

		int incomeTimer = 0;
		int startTimer = 0;
		if(targetItem.cropMarketItem != null)
		{
			incomeTimer = targetItem.cropMarketItem.maturityTime;
			startTimer = targetItem.isoObject.CropTimeStamp;
		}else{
			incomeTimer = targetItem.maturityTime;
			startTimer = targetItem.startTime;
		}
		eIncomeBar barScript = progBar.GetComponent<eIncomeBar>();
		barScript.Initialize(incomeTimer, startTimer, true);

		//Initialise the progress bar
		progBar.transform.localPosition = targetItem.uiPivot;
		barScript.barWidget.depth = targetItem.zDepth;
		barScript.barBgWidget.depth = targetItem.zDepth - 1;
		// The icon goes one depth above the bar and the label shares its depth, keeping both over
		// the fill.
		barScript.barIconWidget.depth = targetItem.zDepth+1;
		barScript.barLblWidget.depth = barScript.barIconWidget.depth;

		lastIncomeBar = progBar;
		progBar.SetActive(true);
	}

	public void HideIncomeTimer()
	{
		if (lastIncomeBar != null)
		{
			// Clearing the field after destroying it makes repeated Hide and visibility calls do
			// nothing.
			Object.DestroyObject(lastIncomeBar);
			lastIncomeBar = null;
		}
	}

	public void SetIncomeTimerVisibility(bool visibility)
	{
		if (lastIncomeBar != null)
		{
			lastIncomeBar.SetActive(visibility);
		}
	}

	/// <summary>
	/// Acts only for type 2 items. The pivot is taken from a new mIsoUIItemData, so all of that
	/// class's projection and stat copying runs here. Level 2 of 5 shows the level key plus " 2",
	/// and level 5 of 5 also appends the max key in parentheses.
	/// </summary>
	public void ShowDefenceUpgradeLevel(mIsoObjectExt selectedObject)
	{
		//Create the defence level text!
		if (selectedObject.ItemType == 2)
		{
			defenceUpgradeLevel = CreateGameObjectFromPrefab("DefenceUpgradeLevel", isoUITransform);

			//Initialise the level text
			defenceUpgradeLevel.transform.localPosition = new mIsoUIItemData(selectedObject).uiPivot;
			rDefenceUpgradeLevel script = defenceUpgradeLevel.GetComponent<rDefenceUpgradeLevel>();
			if (selectedObject.CurrentUpgradeLevel < selectedObject.MaxUpgradeLevel) {
				script.level.text = cLocale.Instance.GetString ("KEY_LEVEL") + " " + selectedObject.CurrentUpgradeLevel.ToString ();
			} else {
				script.level.text = cLocale.Instance.GetString ("KEY_LEVEL") + " " + selectedObject.CurrentUpgradeLevel.ToString () + " (" + cLocale.Instance.GetString ("KEY_MAX") + ")";
			}
		}
	}

	public void HideDefenceUpgradeLevel()
	{
		if (defenceUpgradeLevel != null) {
			Object.DestroyObject (defenceUpgradeLevel);
			defenceUpgradeLevel = null;
		}
	}

	public GameObject AddPrefabToIsoUI(string prefabName, Vector3 position)
	{
		GameObject loadableObject = CreateGameObjectFromPrefab(prefabName, isoUITransform);

		// Viewport coordinates are shared by both cameras, so the world point is projected by the
		// iso camera and unprojected by the UI camera. The result is then converted into isoUI
		// local space with z flattened.
		Vector3 initialWorldPos = gState.world.isoCamera.ScreenCamera.WorldToViewportPoint(position);
		Vector3 uiWorldPos = gState.world.uiCamera.GetComponent<Camera>().ViewportToWorldPoint(initialWorldPos);

		Vector3 localUiPos = gState.world.isoUI.transform.InverseTransformPoint(uiWorldPos);
		localUiPos.z = 0;

		loadableObject.transform.localPosition = localUiPos;
		return loadableObject;
	}

	#region Reusable utility functions
	
	/// <summary>
	/// Loads the prefab by resource name and parents it; the caller then sets the final
	/// localPosition.
	/// </summary>
	private GameObject CreateGameObjectFromPrefab(string prefabName, Transform parentContainer)
	{
		GameObject go = Object.Instantiate(Resources.Load(prefabName)) as GameObject;
		AddToParent(go, parentContainer);
		return go;
	}

	private GameObject CreateGameObjectAsClone(GameObject originalObject, Transform parentContainer)
	{
		GameObject go = (GameObject)Object.Instantiate(originalObject);
		AddToParent(go, parentContainer);
		return go;
	}

	private void AddToParent(GameObject go, Transform parentContainer)
	{
		//Set the parent container
		go.transform.parent = parentContainer;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
	}
	#endregion

	/// <summary>
	/// This bar is not stored anywhere, so StopProgressBar and DestroyAllProgressBars never touch
	/// it.
	/// </summary>
	public void ShowGeneralProgressBar(mIsoUIItemData targetItem, float time, string caption)
	{
		GameObject progBar = CreateGameObjectFromPrefab("IsoUIGeneralProgressBar", isoUITransform);
		eGeneralProgressBar barScript = progBar.GetComponent<eGeneralProgressBar>();
		barScript.Initialize(time, caption, targetItem.isoObject);

		//Initialise the progress bar
		progBar.transform.localPosition = targetItem.uiPivot;
		barScript.barWidget.depth = targetItem.zDepth;
		barScript.barBgWidget.depth = targetItem.zDepth - 1;
	}

	#region Button Control Methods
	/// <summary>
	/// Disable methods turn off the UIButton and paint its sprite with disabledColor; the plant
	/// version also stops the pulse.
	/// </summary>
	public void DisablePlantButton()
	{
		plantBtnUIButton.enabled = false;
		plantBtnSprite.color = plantBtnUIButton.disabledColor;
		plantBtnTweenScale.enabled = false;
	}

	public void ResetPlantButton()
	{
		// Unlike the store, sell and place resets, this one runs unconditionally and turns the
		// pulse back on.
		plantBtnUIButton.ResetDefaultColor();
		plantBtnUIButton.enabled = true;
		plantBtnTweenScale.enabled = true;
	}

	public void DisableStoreButton()
	{
		storeBtnUIButton.enabled = false;
		storeBtnSprite.color = storeBtnUIButton.disabledColor;
	}

	public void ResetStoreButton()
	{
		// Acting only when disabled avoids resetting the color of a button already in its normal
		// state.
		if (storeBtnUIButton.enabled == false)
		{
			storeBtnUIButton.ResetDefaultColor();
			storeBtnUIButton.enabled = true;
		}
	}

	public void DisableSellButton()
	{
		sellBtnUIButton.enabled = false;
		sellBtnSprite.color = sellBtnUIButton.disabledColor;
	}

	public void ResetSellButton()
	{
		if (sellBtnUIButton.enabled == false)
		{
			sellBtnUIButton.ResetDefaultColor();
			sellBtnUIButton.enabled = true;
		}
	}

	public void DisableRotateButton()
	{
		rotateBtnUIButton.enabled = false;
		rotateBtnSprite.color = rotateBtnUIButton.disabledColor;
	}
	public void ResetRotateButton()
	{
		rotateBtnUIButton.ResetDefaultColor();
		rotateBtnUIButton.enabled = true;
	}
	public void DisableInfoButton()
	{
		infoBtnUIButton.enabled = false;
		infoBtnSprite.color = infoBtnUIButton.disabledColor;
	}
	public void ResetInfoButton()
	{
		infoBtnUIButton.ResetDefaultColor();
		infoBtnUIButton.enabled = true;
	}
	public void DisablePlaceButton()
	{
		if (placeBtnUIButton.enabled != false)
		{
			placeBtnUIButton.enabled = false;
			placeBtnSprite.color = placeBtnUIButton.disabledColor;
		}
	}

	public void ResetPlaceButton()
	{
		if (placeBtnUIButton.enabled == false)
		{
			placeBtnUIButton.ResetDefaultColor();
			placeBtnUIButton.enabled = true;
		}
	}

	/// <summary>
	/// The second check repaints the sprite even when the button was already disabled, in case
	/// something else changed its color.
	/// </summary>
	public void DisableUpgradeButton()
	{
		if (upgradeBtnUIButton.enabled != false)
		{
			upgradeBtnSprite.color = upgradeBtnUIButton.disabledColor;
			upgradeBtnUIButton.enabled = false;
		}

		if (upgradeBtnSprite.color != upgradeBtnUIButton.disabledColor)
		{
			upgradeBtnSprite.color = upgradeBtnUIButton.disabledColor;
		}
	}

	public void ResetUpgradeButton()
	{
		if (upgradeBtnUIButton.enabled == false)
		{
			// Upgrade and cancel restore the sprite to defaultColor directly instead of calling
			// ResetDefaultColor.
			upgradeBtnSprite.color = upgradeBtnUIButton.defaultColor;
			upgradeBtnUIButton.enabled = true;
		}
	}

	public void DisableCancelButton()
	{
		cancelBtnUIButton.enabled = false;
		cancelBtnSprite.color = cancelBtnUIButton.disabledColor;
	}

	public void ResetCancelButton()
	{
		if (cancelBtnUIButton.enabled == false) {
			cancelBtnSprite.color = cancelBtnUIButton.defaultColor;
			cancelBtnUIButton.enabled = true;
		}
	}

	#endregion

	/// <summary>
	/// The tutorial layout hides rotate and cancel and moves the place button to x 96; the reset
	/// method shows them again and returns it to x 0.
	/// </summary>
	private void SetPurchaseDialogButtonsForTutotial()
	{
		rotatePurchaseDlgBtn.gameObject.SetActive (false);
		cancelBtnUIButton.gameObject.SetActive (false);
		GenericHelper.SetLocalPositionX(placePurchaseDlgBtn.transform, 96);
	}
	private void ResetPurchaseDialogButtonsAfterTutotial()
	{
		rotatePurchaseDlgBtn.gameObject.SetActive (true);
		cancelBtnUIButton.gameObject.SetActive (true);
		GenericHelper.SetLocalPositionX(placePurchaseDlgBtn.transform, 0);
	}
}
