/*
 * Shows one info popup next to a HUD stat (level, reputation, energy, stamina, or the raid
 * screen's level and stamina) and fills it with localized text built from player and game data.
 * Open reuses the dialog if isOpen is set, otherwise it loads the "hudInfoDialog" resource and
 * caches its rHudInfo. It then reparents and places the dialog, fills the labels through
 * SetDialogData, sizes the background from the label heights and plays a bounce scale-in. The
 * fields isOpen, dialogType and hudInfoRefs are shared state: the two timer updaters rewrite the
 * short description only when dialogType matches, and Close destroys the dialog and clears isOpen.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// C hud info.
/// </summary>
public class cHudInfo : Singleton<cHudInfo>
{
    /// <summary>
    /// The type of the dialog.
    /// </summary>
    public enum DialogType
    {
        /// <summary>
        /// SetDialogData gives level and raidsLevel, and also stamina and raidsStamina, the same
        /// text. The raids members differ only in their anchor from GetParent and in Open's y of
        /// -14 instead of -15. reputation has no case in GetParent, so it uses the HUD root
        /// transform.
        /// </summary>
        level,
        reputation,
        energy,
        stamina,
        raidsLevel,
        raidsStamina,
    }

    /// <summary>
    /// Is the pop-up open
    /// </summary>
    public bool isOpen;

    /// <summary>
    /// Type of the dialog.
    /// </summary>
    public DialogType dialogType;

    /// <summary>
    /// Set only when Open instantiates a new dialog. While isOpen is true it points at the live
    /// dialog, which later Open calls reuse.
    /// </summary>
    public rHudInfo hudInfoRefs;

    /// <summary>
    /// Protected, so code outside the class and its subclasses cannot create instances with new.
    /// </summary>
    protected cHudInfo()
    {

    }

    /// <summary>
    /// Open the specified type.
    /// </summary>
    /// <param name="type">Type.</param>
    public void Open(DialogType type)
    {
        GameObject dialog;
        if (isOpen)
        {
            // A second Open while the popup is showing moves and refills the same object rather
            // than creating another. The scale reset below makes the animation replay.
            dialog = hudInfoRefs.gameObject;
        }
        else
        {
            dialog = UnityEngine.Object.Instantiate(Resources.Load("hudInfoDialog")) as GameObject;
            hudInfoRefs = dialog.GetComponent<rHudInfo>();
        }

        isOpen = true;
        dialogType = type;
        // The parent must be set before localPosition, because the local offset is measured from
        // this new parent.
        dialog.transform.parent = GetParent(type);
        float x = 40;
        float y = -15;
        if(type == DialogType.raidsLevel || type == DialogType.raidsStamina)
        {
            y = -14;
        }
		dialog.transform.localPosition = new Vector3(x, y, 0);
        // Starts the dialog at half size, so the tween below grows it to full size.
        dialog.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
        SetDialogData(type);
        // Reads the label heights after SetDialogData has set the text, so the sum reflects the
        // new content.
        int height = hudInfoRefs.title.height + hudInfoRefs.longDesc.height + hudInfoRefs.shorDesc.height;     // set the bg height the bases on the text height
        // Adds 60% padding, truncated to an int. For example, heights of 30, 60 and 25 give 115,
        // and 115 + 69 gives 184.
        hudInfoRefs.bgImage.height = height + (int)(height * 0.6);
        Sequence mySequence = DOTween.Sequence (); 
        // Scales to 1 over 0.5 seconds with a bounce ease and starts playing at once.
        mySequence.Append (dialog.transform.DOScale (Vector3.one, 0.5f)).SetEase (Ease.OutBounce).Play();
    }

    /// <summary>
    /// Sets the dialog data.
    /// </summary>
    private void SetDialogData(DialogType type)
    {
        if(type == DialogType.level || type == DialogType.raidsLevel)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("FMT_LEVEL", Singleton<cData>.Instance.PlayerData.Level.ToString());
            hudInfoRefs.title.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_LEVEL_INFO_TITLE", dict);
            // Shows progress inside the current level. For example, Experience 1250,
            // ExpCurrentLevel 1000 and ExpToNextLevel 1500 give "250/500".
            string progress = (Singleton<cData>.Instance.PlayerData.Experience - Singleton<cData>.Instance.GameData.ExpCurrentLevel) + "/" + (Singleton<cData>.Instance.GameData.ExpToNextLevel - Singleton<cData>.Instance.GameData.ExpCurrentLevel);
            // The dictionary is reused, so FMT_LEVEL from the title is cleared before the short
            // description is formatted.
            dict.Clear ();
            dict.Add ("FMT_QUANTITY", progress);
            hudInfoRefs.shorDesc.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_LEVEL_INFO_SHORT_DESC", dict);
            Singleton<cLocale>.Instance.SetLabelString ("KEY_LEVEL_INFO_LONG_DESC", hudInfoRefs.longDesc);
        }
        if(type == DialogType.reputation)
        {
            Singleton<cLocale>.Instance.SetLabelString ("KEY_REP_INFO_TITLE", hudInfoRefs.title);
            Singleton<cLocale>.Instance.SetLabelString ("KEY_REP_INFO_LONG_DESC", hudInfoRefs.longDesc);
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add ("FMT_REP_GRADE", GenericHelper.GetUserReputationGrade ());
            dict.Add ("FMT_CURRENT_REP", Singleton<cData>.Instance.PlayerData.Reputation.ToString());
            dict.Add ("FMT_REP_CAP", Singleton<cData>.Instance.PlayerData.ReputationCap.ToString());
            hudInfoRefs.shorDesc.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_REP_INFO_SHORT_DESC", dict);
        }
        if (type == DialogType.energy)
        {
            Singleton<cLocale>.Instance.SetLabelString ("KEY_ENERGY_INFO_TITLE", hudInfoRefs.title);
            Singleton<cLocale>.Instance.SetLabelString ("KEY_ENERGY_INFO_LONG_DESC", hudInfoRefs.longDesc);
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add ("FMT_TIMER", GenericHelper.getTimerStringValue(Singleton<cData>.Instance.GameData.NextEnergySec));
            hudInfoRefs.shorDesc.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_ENERGY_INFO_SHORT_DESC", dict);
        }
        if(type == DialogType.stamina || type == DialogType.raidsStamina)
        {
            Singleton<cLocale>.Instance.SetLabelString ("KEY_STAMINA_INFO_TITLE", hudInfoRefs.title);
            Singleton<cLocale>.Instance.SetLabelString ("KEY_STAMINA_INFO_LONG_DESC", hudInfoRefs.longDesc);
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add ("FMT_TIMER", GenericHelper.getTimerStringValue(Singleton<cData>.Instance.GameData.NextStaminaSec));
            hudInfoRefs.shorDesc.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_STAMINA_INFO_SHORT_DESC", dict);
        }
    }

    /// <summary>
    /// Gets the parent.
    /// </summary>
    /// <returns>The parent.</returns>
    private Transform GetParent(DialogType type)
    {
        if(type == DialogType.level)
        {
            return Singleton<cHUD>.Instance.hudRefs.level.transform.parent.parent;
        }
        if(type == DialogType.energy)
        {
            return Singleton<cHUD>.Instance.hudRefs.energy.transform.parent.parent;
        }
        if(type == DialogType.stamina)
        {
            return Singleton<cHUD>.Instance.hudRefs.stamina.transform.parent.parent;
        }
        if(type == DialogType.raidsLevel)
        {
            return Singleton<cRaidsView>.Instance.rRaidsView.levelLbl.transform.parent.parent;
        }
        if(type == DialogType.raidsStamina)
        {
            return Singleton<cRaidsView>.Instance.rRaidsView.staminaLbl.transform.parent.parent;
        }
        // Reached for reputation, which has no case above.
        return Singleton<cHUD>.Instance.hudRefs.transform;
    }

    /// <summary>
    /// Updates the stamina timer.
    /// </summary>
    /// <param name="time">Time.</param>
    public void UpdateStaminaTimer(string time)
    {
        // Only a plain stamina dialog is refreshed; a raidsStamina dialog keeps the timer text it
        // got when it was opened.
        if(dialogType != DialogType.stamina)
        {
            return;
        }
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add ("FMT_TIMER", time);
        hudInfoRefs.shorDesc.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_STAMINA_INFO_SHORT_DESC", dict);
    }

    /// <summary>
    /// Updates the energy timer.
    /// </summary>
    /// <param name="time">Time.</param>
    public void UpdateEnergyTimer(string time)
    {
        if(dialogType != DialogType.energy)
        {
            return;
        }
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add ("FMT_TIMER", time);
        hudInfoRefs.shorDesc.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_ENERGY_INFO_SHORT_DESC", dict);
    }

    /// <summary>
    /// Close this instance.
    /// </summary>
    public void Close()
    {
        isOpen = false;
        // Destroys only the instance; dialogType keeps its last value.
        UnityEngine.Object.Destroy(hudInfoRefs.gameObject);
    }
}
