/*
 * Shows a dialog where the player picks how many energy or stamina boost packs to buy with gems,
 * then hands the purchase to the server class. Open instantiates the prefab, pushes it on the view
 * stack with Close, parents it under the HUD camera and calls Init. Init picks the boost object
 * from game data, sets labels and icon, and sizes the slider to how many more the player may own.
 * The slider callback maps its position to a count from a fixed table and shows the gem cost and
 * total quantity, and PurchaseBoost checks gems before starting the server call. Close pops and
 * destroys the dialog, and isOpen lets CheckIfOpenThenClose be called when nothing is shown.
 */
using UnityEngine;
using SmartLocalization;

public class cBoostPurchaseDialog : Singleton<cBoostPurchaseDialog>
{
    /// <summary>
    /// Only Energy and Stamina have branches in Init, PurchaseBoost and ShowRefillDialog.
    /// </summary>
    public enum BoostType
    {
        None = 1,
        Stamina = 2,
        Energy = 3
    }

    GameObject boostPurchaseDialog;
    rBoostPurchaseDialog boostPurchaseDialogRef;

    /// <summary>
    /// Kept from Open and passed on only for stamina purchases and the stamina refill dialog.
    /// </summary>
    bool isRetryRequest;

    /// <summary>
    /// Purchase counts for each slider step, where step i buys sliderValues[i] packs, capped by
    /// sliderLimit. The largest entry, 200, matches the cap used in Init.
    /// </summary>
    int[] sliderValues = new int[] { 1, 2, 3, 4, 5, 10, 25, 50, 100, 150, 200 };
    int selectedCount = 1;
    int sliderLimit = 200;

    /// <summary>
    /// Set true by Init and false by Close, and read only by CheckIfOpenThenClose.
    /// </summary>
    bool isOpen;

    /// <summary>
    /// Game-data object for the chosen boost, read for the price per pack (Diamonds), pack size
    /// (BoostCount), MaxCount and OwnedCount.
    /// </summary>
    mIsoObjectExt boostItem;
    BoostType boostType;

    public void Open(BoostType boostPotionType, bool isRetryRequest = false)
    {
        boostPurchaseDialog = MonoBehaviour.Instantiate(Resources.Load("BoostPurchaseDialog")) as GameObject;
        Singleton<cViewStack>.Instance.PushView(boostPurchaseDialog, Close, ViewScreen.Dialog);
        // Assigning transform.parent keeps the world position and scale, so the next two lines
        // reset them to the camera's origin and unit scale.
        boostPurchaseDialog.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
        boostPurchaseDialog.transform.localPosition = Vector3.zero;
        boostPurchaseDialog.transform.localScale = Vector3.one;
        boostPurchaseDialogRef = boostPurchaseDialog.GetComponent<rBoostPurchaseDialog>();

        boostType = boostPotionType;
        // "this." is needed because the parameter has the same name as the field.
        this.isRetryRequest = isRetryRequest;
        // Init reads boostType and boostPurchaseDialogRef, so both must be set before this call.
        Init();
    }

    //Start long form data init
    void Init()
    {
        LocalizeAllLabels();
        isOpen = true;

        if (boostType == BoostType.Energy)
        {
            boostItem = Singleton<cData>.Instance.GameData.BoostEnergyObject;

            NGUITools.SetActive(boostPurchaseDialogRef.energyIcon.gameObject, true);

            boostPurchaseDialogRef.boostImage.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(boostItem, boostPurchaseDialogRef.boostImage);

            Singleton<cLocale>.Instance.SetLabelString("KEY_GET_MORE_ENERGY", boostPurchaseDialogRef.titleLabel);
        }
        else if (boostType == BoostType.Stamina)
        {
            boostItem = Singleton<cData>.Instance.GameData.BoostStaminaObject;

            NGUITools.SetActive(boostPurchaseDialogRef.staminaIcon.gameObject, true);

            boostPurchaseDialogRef.boostImage.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(boostItem, boostPurchaseDialogRef.boostImage);

            Singleton<cLocale>.Instance.SetLabelString("KEY_GET_MORE_STAMINA", boostPurchaseDialogRef.titleLabel);
        }

        boostPurchaseDialogRef.boostImage.width = 156;
        boostPurchaseDialogRef.boostImage.height = 156;

        // Each opening starts at the first step, buying one pack.
        boostPurchaseDialogRef.slider.value = 0f;
        selectedCount = 1;
        // A MaxCount of 0 or less means no cap beyond 200; otherwise only the room left may be
        // bought, for example MaxCount 30 with 12 owned gives 18.
        int maxCanBuy = 200;
        if (boostItem.MaxCount > 0)
        {
            maxCanBuy = (boostItem.MaxCount - boostItem.OwnedCount);
        }
        // At least 1, so a full stock still gives one step of 1 and never a count of 0 or less.
        int sendLimit = Mathf.Clamp(maxCanBuy, 1, 200);
        // With 18: 25 is the first entry that reaches 18, at index 6, so the slider gets 7 steps
        // and sliderLimit becomes 18.
        SetSliderStepsAndLimit(sendLimit);

        // The price shown matches the starting count of one pack.
        boostPurchaseDialogRef.gemsValueLabel.text = boostItem.Diamonds.ToString();
        boostPurchaseDialogRef.ownedCountValueLabel.text = boostItem.OwnedCount.ToString();
    }

    void LocalizeAllLabels()
    {
        boostPurchaseDialogRef.quantityLabel.text = Singleton<cLocale>.Instance.GetString("KEY_QUANTITY") + ":";
        boostPurchaseDialogRef.ownedCountLabel.text = Singleton<cLocale>.Instance.GetString("KEY_CONTAINS") + ":";
        Singleton<cLocale>.Instance.SetLabelString("KEY_BUY", boostPurchaseDialogRef.buyButtonLabel);
    }

    //Set the slider limits
    void SetSliderStepsAndLimit(int limit)
    {
        // Uses the fewest steps whose top value reaches limit. For limit 7, 10 is at index 5, so
        // there are 6 steps and sliderLimit is 7.
        int i = 0;
        for (i = 0; i < sliderValues.Length; i++)
        {
            if (limit <= sliderValues[i])
            {
                sliderLimit = limit;
                boostPurchaseDialogRef.slider.numberOfSteps = i + 1;
                return;
            }
        }

        // This is reached only when limit is above 200. The loop then ends with i equal to the
        // table length, giving all 11 steps. Init clamps to 200, so its calls never get here.
        sliderLimit = 200;
        boostPurchaseDialogRef.slider.numberOfSteps = i;
    }

    //UI Callbacks
    public void SliderValueUpdate()
    {
        // The slider value runs from 0 to 1. With 7 steps and value 0.5, (int)3.5 + 1 gives 4,
        // which maps to sliderValues[3] = 4.
        selectedCount = (int)(boostPurchaseDialogRef.slider.value * boostPurchaseDialogRef.slider.numberOfSteps) + 1;

        // At the far end the product equals numberOfSteps, one past the last step, so the count is
        // pulled back. With 7 steps: 8 becomes 7, which gives sliderValues[6] = 25.
        if (boostPurchaseDialogRef.slider.value == 1)
        {
            selectedCount--;
        }

        // The cap makes the last step buy exactly the room left: with sliderLimit 18, the 25 from
        // the last step becomes 18.
        selectedCount = Mathf.Min(sliderLimit, sliderValues[selectedCount - 1]);
        boostPurchaseDialogRef.gemsValueLabel.text = (selectedCount * boostItem.Diamonds).ToString();

        // This only colors the cost label; the actual gem check is in PurchaseBoost.
        if (Singleton<cData>.Instance.PlayerData.Gems < (selectedCount * boostItem.Diamonds))
        {
            GenericHelper.SetLessCurrencyTextColor(boostPurchaseDialogRef.gemsValueLabel);
        }
        else
        {
            //Nothing to do
        }

        // The quantity shown is packs times the potions in each pack.
        boostPurchaseDialogRef.quantityValueLabel.text = (selectedCount * boostItem.BoostCount).ToString();
    }

    public void PurchaseBoost()
    {
        //Check for gems only
        if (boostItem.Diamonds * selectedCount > Singleton<cData>.Instance.PlayerData.Gems)
        {
            // The loader is not shown on this path, and no request is sent.
            Singleton<cNeedCurrency>.Instance.ShowNeedDiamondsDlg(false);
            return;
        }

        // The server class hides this loader in both its completion and failure callbacks.
        Singleton<SNSLoader>.Instance.Show(false);

        // The 0 passed below is the vault flag, so game data records PurchaseFromVault as 0. Only
        // the stamina call passes isRetryRequest; energy uses the default.
        if (boostType == BoostType.Energy)
        {
            Singleton<cBoostPurchaseDialogServer>.Instance.DoPurchase(boostItem, 0, selectedCount);
        }
        else if( boostType == BoostType.Stamina )
        {
            Singleton<cBoostPurchaseDialogServer>.Instance.DoPurchase(boostItem, 0, selectedCount, isRetryRequest);
        }
    }

    public void ShowRefillDialog()
    {
        // Called by the server class after a successful purchase. Closing first re-enables 2D
        // camera events; then the refill dialog for the same boost is opened. Energy opens it only
        // while auto-drink is off.
        Close();
        if (boostType == BoostType.Energy)
        {
            if (!Singleton<cData>.Instance.GameData.IsAutoDrinkEnable)
            {
                Singleton<cRefillDialogView>.Instance.Open(cRefillDialogView.BoostType.Energy);
            }
        }
        else if( boostType == BoostType.Stamina )
        {
            Singleton<cRefillDialogView>.Instance.Open(cRefillDialogView.BoostType.Stamina,isRetryRequest);
        }
    }

    public void Close()
    {
        Close(true);
    }
    //Close Button Event
    public void Close(bool shouldEnable2DEvents)
    {
        // The dialog is taken off the view stack before it is destroyed.
        Singleton<cViewStack>.Instance.PopView(boostPurchaseDialog);
        if (shouldEnable2DEvents)
        {
           Singleton<cHubMapPanel>.Instance.CheckForHubMapOpenedAndEnable2DCameraEventType(true);
        }
        isOpen = false;
        // boostPurchaseDialogRef was read from the instantiated root, so this destroys the whole
        // dialog. Both references are then cleared.
        GameObject.Destroy(boostPurchaseDialogRef.gameObject);
        boostPurchaseDialogRef = null;
        boostPurchaseDialog = null;
    }

    /// <summary>
    /// Unlike the no-argument Close, this path leaves 2D camera events as they are.
    /// </summary>
    public void CheckIfOpenThenClose()
    {
        if (isOpen)
        {
            Close(false);
        }
    }
}
