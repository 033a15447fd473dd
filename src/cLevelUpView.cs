/*
 * Builds, fills and tears down the level-up dialog from an mLevelUpViewData. Open instantiates the
 * dialog prefab under the HUD camera and registers it on the view stack with cLevelUp.Close as its
 * close action. It then fills the labels, either lays out unlocked items or shrinks the frame, and
 * starts an endless glow spin. Every created object is tracked in instantiatedObjects so Close can
 * destroy them all.
 */
using UnityEngine;
using System.Text;
using DG.Tweening;
using System.Collections.Generic;

public class cLevelUpView : Singleton<cLevelUpView>
{
	private const string PREFAB_LEVEL_UP = "LevelUp";
	private const string PREFAB_UNLOCKED_ITEM = "UnlockedItem";
	
	public rLevelUp levelUpRefs;
	
	/// <summary>
	/// Template for unlocked-item cells: the first is loaded from the prefab and the rest are
	/// cloned from it. Close resets it so the next Open loads a fresh one instead of cloning a
	/// destroyed object.
	/// </summary>
	private GameObject firstUnlockedItemContainer = null;
	private List<GameObject> instantiatedObjects = new List<GameObject>();
	private mLevelUpViewData viewData = null;
	private GameObject levelUpDialog;
	
	public void Open(mLevelUpViewData viewData)
	{
		Singleton<cAudioUtilities>.Instance.PlaySfxUserLevelUp();
		this.viewData = viewData;
		
		levelUpDialog = CreateGameObjectFromPrefab(PREFAB_LEVEL_UP, Singleton<cHUD>.Instance.hudRefs.camera.transform);
		Singleton<cViewStack>.Instance.PushView(levelUpDialog, Singleton<cLevelUp>.Instance.Close, ViewScreen.Dialog);
		levelUpRefs = levelUpDialog.GetComponent<rLevelUp>();
		// The blocker's -71 counters the dialog's +71. The blocker starts inactive and is switched
		// on only through EnableBlocker.
		GenericHelper.SetLocalPositionY(levelUpDialog.transform, 71f);
		GenericHelper.SetLocalPositionY(levelUpRefs.blocker.transform, -71f);
		NGUITools.SetActive(levelUpRefs.blocker, false);
		
		UpdateLocalisedImages();
		UpdateLocalisedLabels();
		
		if (viewData.unlockedItems.Count > 0)
		{ LoadUnlockedItemsScroll(); }
		else
		{ ResizeForNoUnlockedItems();}

        Sequence bgSpinSequence = DOTween.Sequence();
        // Adds -360 degrees on Z to the local rotation over 25 seconds with linear ease.
        // SetLoops(-1) repeats it endlessly, giving a constant slow spin.
        bgSpinSequence.Append(levelUpRefs.bgGlowTransform.DORotate(new Vector3(0, 0, -360), 25, RotateMode.LocalAxisAdd).SetEase(Ease.Linear));
        bgSpinSequence.SetLoops(-1);
        bgSpinSequence.Play();
	}

	private void UpdateLocalisedImages()
	{
		Singleton<cLocale>.Instance.SetLocalTexture("KEY_IMG_LEVELUP_TITLE", levelUpRefs.title, true);
	}
	
	private void UpdateLocalisedLabels()
	{
		levelUpRefs.lblLevelCount.text = viewData.playerLevel.ToString();
		levelUpRefs.lblGemCount.text = "+" + viewData.gemsCount.ToString();		
		Dictionary<string, string> fmtParams;
		fmtParams = new Dictionary<string, string>(){{"FMT_SKILL_POINTS", viewData.skillPointsCount.ToString()}};
		levelUpRefs.lblGained.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_GAINED_SKILL_POINTS", fmtParams);
		fmtParams = new Dictionary<string, string>(){{"FMT_ITEM_COUNT", viewData.unlockedItems.Count.ToString()}};
		levelUpRefs.lblUnlocked.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_NEW_ITEMS_UNLOCKED", fmtParams);
		
		levelUpRefs.lblCongrats.text = Singleton<cLocale>.Instance.GetString("KEY_CONGRATS_LEVEL_UP");
		levelUpRefs.lblCongrats2.text = Singleton<cLocale>.Instance.GetString("KEY_CONGRATS_LEVEL_UP2");
		levelUpRefs.lblGems.text = Singleton<cLocale>.Instance.GetString("KEY_GEMS");
		levelUpRefs.lblEnergy.text = Singleton<cLocale>.Instance.GetString("KEY_ENERGY_REFILLED");
		levelUpRefs.lblStamina.text = Singleton<cLocale>.Instance.GetString("KEY_STAMINA_REFILLED");
		levelUpRefs.lblSpend.text = Singleton<cLocale>.Instance.GetString("KEY_SKILLS");
		levelUpRefs.lblAdvice.text = Singleton<cLocale>.Instance.GetString("KEY_SKILL_POINTS_ADVICE");
	}
	
	private void LoadUnlockedItemsScroll()
	{
		float currentX = 0;
		int itemIconWidth = 0, itemIconHeight = 0;
		
		foreach(mIsoObjectExt itemData in viewData.unlockedItems)
		{
			GameObject unlockedItemContainer;
			if (firstUnlockedItemContainer == null)
			{
				firstUnlockedItemContainer = CreateGameObjectFromPrefab(PREFAB_UNLOCKED_ITEM, levelUpRefs.unlockedItemsScroll.transform);
				unlockedItemContainer = firstUnlockedItemContainer;
				rUnlockedItem firstContainerRef = unlockedItemContainer.GetComponent<rUnlockedItem>();
				// The first cell's prefab icon size is captured before any texture is set, and it
				// serves as the reference box for every icon.
				itemIconWidth = firstContainerRef.itemIcon.width;
				itemIconHeight = firstContainerRef.itemIcon.height;
			}
			else
			{
				unlockedItemContainer = CreateGameObjectAsClone(firstUnlockedItemContainer, levelUpRefs.unlockedItemsScroll.transform);
			}
			
			rUnlockedItem unlockedItemRefs = unlockedItemContainer.GetComponent<rUnlockedItem>();
			unlockedItemRefs.itemIcon.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(itemData, unlockedItemRefs.itemIcon);
			unlockedItemRefs.itemIcon.MakePixelPerfect();
			// MakePixelPerfect sizes the widget to its texture. GetImageScale then scales it
			// against the reference box, so all icons are fitted to the same box.
			unlockedItemRefs.itemIcon.transform.localScale *= GenericHelper.GetImageScale(itemIconWidth, itemIconHeight, unlockedItemRefs.itemIcon.width, unlockedItemRefs.itemIcon.height, true);
			Vector3 originalPos = unlockedItemContainer.transform.localPosition;
			// AddToParent zeroed the position, so cells sit at x = 0, 130, 260 and so on, 130
			// apart.
			Vector3 newPos = new Vector3(originalPos.x + currentX, originalPos.y, originalPos.z);
			unlockedItemContainer.transform.localPosition = newPos;
			currentX += 130.0f;
			unlockedItemRefs.itemName.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(itemData.MultiLingualItemName, itemData.ItemName);
		}
		
		// More than four cells scroll from the left, while four or fewer are centred with dragging
		// switched off.
		if (viewData.unlockedItems.Count > 4)
		{
			levelUpRefs.unlockedItemsScroll.contentPivot = UIWidget.Pivot.Left;
		}
		else
		{
			levelUpRefs.unlockedItemsScroll.contentPivot = UIWidget.Pivot.Center;
			NGUITools.SetActive(levelUpRefs.dragScrollArea, false);
		}
		
		// Run after layout so the scroll view starts at the pivot chosen above.
		levelUpRefs.unlockedItemsScroll.ResetPosition();
	}
	
	private void ResizeForNoUnlockedItems()
	{
		levelUpRefs.imgBackground.height = 232;
		levelUpRefs.paperBackground.height = 210;
		NGUITools.SetActive(levelUpRefs.dividerLine, false);
		NGUITools.SetActive(levelUpRefs.unlockedCount, false);
	}
	
	private GameObject CreateGameObjectFromPrefab(string prefabName, Transform parentContainer)
	{
		// Loaded from Resources by name and tracked so that Close destroys it.
		GameObject go = Instantiate(Resources.Load(prefabName)) as GameObject;
		AddToParent(go, parentContainer);
		instantiatedObjects.Add(go);
		return go;
	}
	
	private GameObject CreateGameObjectAsClone(GameObject originalObject, Transform parentContainer)
	{
		GameObject go = Instantiate(originalObject) as GameObject;
		AddToParent(go, parentContainer);
		instantiatedObjects.Add(go);
		return go;
	}
	
	private void AddToParent(GameObject go, Transform parentContainer)
	{
		// Zeroes local position and sets unit scale after parenting, so placement is relative to
		// the container.
		go.transform.parent = parentContainer;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
	}
	
	public void EnableBlocker()
	{
		NGUITools.SetActive(levelUpRefs.blocker, true);
	}
	
	public void Close()
	{
		Singleton<cViewStack>.Instance.PopView(levelUpDialog);
		// Destroys the dialog and every cell, since all of them went through the two create
		// helpers.
		foreach(GameObject go in instantiatedObjects)
		{
			Destroy(go);
		}
		
		levelUpRefs = null;
		firstUnlockedItemContainer = null;
		viewData = null;
		GenericHelper.FreeMemory(0.0f);
	}
}
