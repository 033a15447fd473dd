/*
 * Opens a dialog on the HUD camera for drinking owned energy or stamina potions. Open builds it,
 * registers Close with the view stack, and fills it from the boost object GameData holds for the
 * chosen type. SliderValueUpdate turns the slider position into a potion count. Drink passes that
 * count and the owned count to cRefillDialogServer. BuyMore swaps this dialog for the purchase
 * dialog, keeping the type and retry flag. The isOpen flag makes Close run only once per opened
 * dialog.
 */
using UnityEngine;

/// <summary>
/// Offers to drink owned energy or stamina potions: the slider picks how many, Drink sends them to
/// the server, Buy More opens the potion purchase dialog.
/// </summary>
public class cRefillDialogView : Singleton<cRefillDialogView>
{
	public enum BoostType
	{
		Energy,
		Stamina
	}

	private GameObject dialog;
	private rRefillDialog refs;
	private BoostType boostType;
	private bool isRetryRequest;
	private bool isOpen;
	/// <summary>
	/// Potions chosen to drink: 0 when none are owned, otherwise 1 to OwnedCount; Drink does
	/// nothing at 0.
	/// </summary>
	private int selectedCount = 1;

	protected cRefillDialogView()
	{
	}

	public void Open(BoostType type, bool isRetryRequest = false)
	{
		// Opening again while open replaces the old dialog, so there is only ever one instance and
		// one view-stack entry.
		if (isOpen)
		{
			Close(false);
		}

		boostType = type;
		this.isRetryRequest = isRetryRequest;
		dialog = Instantiate(Resources.Load("RefillDialog")) as GameObject;
		Singleton<cViewStack>.Instance.PushView(dialog, Close, ViewScreen.Dialog);
		dialog.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		dialog.transform.localPosition = Vector3.zero;
		dialog.transform.localScale = Vector3.one;
		refs = dialog.GetComponent<rRefillDialog>();
		isOpen = true;

		mIsoObjectExt boost = GetBoost();
		bool isEnergy = boostType == BoostType.Energy;
		NGUITools.SetActive(refs.energyIcon.gameObject, isEnergy);
		NGUITools.SetActive(refs.staminaIcon.gameObject, !isEnergy);
		// Auto-drink refills energy on its own during quests, so it is offered for energy only.
		NGUITools.SetActive(refs.autoDrinkToggle.gameObject, isEnergy);
		refs.autoDrinkToggle.value = Singleton<cData>.Instance.GameData.IsAutoDrinkEnable;

		Singleton<cLocale>.Instance.SetLabelString(isEnergy ? "KEY_REFILL_ENERGY" : "KEY_REFILL_STAMINA", refs.titleLabel);
		Singleton<cLocale>.Instance.SetLabelString(isEnergy ? "KEY_REFILL_ENERGY_MESSAGE" : "KEY_REFILL_STAMINA_MESSAGE", refs.messageLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_DRINK", refs.drinkButtonLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_BUY_MORE", refs.buyMoreButtonLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_AUTO_DRINK", refs.autoDrinkLabel);
		refs.boostImage.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(boost, refs.boostImage);
		refs.ownedCountLabel.text = boost.OwnedCount.ToString();

		// One step per owned potion; with none owned only Buy More is left.
		refs.slider.numberOfSteps = Mathf.Max(1, boost.OwnedCount);
		refs.slider.value = 0f;
		selectedCount = boost.OwnedCount > 0 ? 1 : 0;
		refs.quantityLabel.text = selectedCount.ToString();
		refs.drinkButton.isEnabled = boost.OwnedCount > 0;
	}

	private mIsoObjectExt GetBoost()
	{
		if (boostType == BoostType.Energy)
		{
			return Singleton<cData>.Instance.GameData.BoostEnergyObject;
		}
		return Singleton<cData>.Instance.GameData.BoostStaminaObject;
	}

	public void SliderValueUpdate()
	{
		mIsoObjectExt boost = GetBoost();
		if (boost.OwnedCount <= 0)
		{
			return;
		}
		// Maps slider positions 0..1 onto counts 1..OwnedCount. With 5 owned there are 5 steps,
		// and 0.5 gives RoundToInt(0.5 * 4) + 1 = 3; with 1 owned any value gives 1. The clamp
		// keeps the count in range if OwnedCount changed after Open set the step count.
		selectedCount = Mathf.Clamp(Mathf.RoundToInt(refs.slider.value * (refs.slider.numberOfSteps - 1)) + 1, 1, boost.OwnedCount);
		refs.quantityLabel.text = selectedCount.ToString();
	}

	/// <summary>
	/// The server request closes this dialog; the answer refills the bar.
	/// </summary>
	public void Drink()
	{
		mIsoObjectExt boost = GetBoost();
		if (selectedCount <= 0 || boost.OwnedCount <= 0)
		{
			return;
		}
		if (boostType == BoostType.Energy)
		{
			Singleton<cRefillDialogServer>.Instance.DrinkEnergyPotion(selectedCount, boost.OwnedCount);
		}
		else
		{
			Singleton<cRefillDialogServer>.Instance.DrinkStaminaPotion(selectedCount, boost.OwnedCount, isRetryRequest);
		}
	}

	public void BuyMore()
	{
		BoostType type = boostType;
		bool retry = isRetryRequest;
		// Passing false skips re-enabling the hub map's 2D camera events, since the purchase
		// dialog opens right away.
		Close(false);
		if (type == BoostType.Energy)
		{
			Singleton<cBoostPurchaseDialog>.Instance.Open(cBoostPurchaseDialog.BoostType.Energy, retry);
		}
		else
		{
			Singleton<cBoostPurchaseDialog>.Instance.Open(cBoostPurchaseDialog.BoostType.Stamina, retry);
		}
	}

	/// <summary>
	/// The choice is kept in the prefs so it lasts across sessions; the switch follows the setting.
	/// </summary>
	public void AutoDrinkToggled()
	{
		// Flips the stored flag instead of reading the toggle, then sets the toggle to match, so
		// the setting and the switch cannot disagree.
		bool isOn = !Singleton<cData>.Instance.GameData.IsAutoDrinkEnable;
		Singleton<cData>.Instance.GameData.IsAutoDrinkEnable = isOn;
		refs.autoDrinkToggle.value = isOn;
		Singleton<cPlayerPrefs>.Instance.IsAutoDrinkEnable = isOn;
		Singleton<cPlayerPrefs>.Instance.SavePrefs();
		ShowAutoDrinkBottleInHubHUD();
	}

	public void ShowAutoDrinkBottleInHubHUD()
	{
		if (Singleton<cHubMapPanel>.Instance.IsQuestOpen)
		{
			Singleton<cHubHUD>.Instance.ShowAutoDrinkBottle();
		}
	}

	/// <summary>
	/// This overload is the back handler registered with the view stack in Open; it gives camera
	/// events back to the hub map.
	/// </summary>
	public void Close()
	{
		Close(true);
	}

	public void Close(bool shouldEnable2DEvents)
	{
		// Guards against a second Close, for example from both the view stack and
		// CheckIfOpenThenClose, popping or destroying twice.
		if (!isOpen)
		{
			return;
		}
		isOpen = false;
		Singleton<cViewStack>.Instance.PopView(dialog);
		if (shouldEnable2DEvents)
		{
			Singleton<cHubMapPanel>.Instance.CheckForHubMapOpenedAndEnable2DCameraEventType(true);
		}
		Destroy(dialog);
		dialog = null;
		refs = null;
	}

	public void CheckIfOpenThenClose()
	{
		if (isOpen)
		{
			Close(false);
		}
	}
}
