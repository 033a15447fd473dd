/*
 * Runs the create-alliance form: Open fills the bound rCreateAlliance from the alliance settings
 * and resets the sigil to 0 and the status to open. CreateAlliance checks the trimmed name and
 * description, the player's level and gems, reads the status toggles and posts name, desc, sigil
 * and status. CreateComplete reads the server's flags, stores the player as owner of the new
 * alliance and notifies listeners, the HUD, cAllianceManager and the welcome panel. createRef is
 * shared state: Open sets it, Close clears it, and while it is null the create, sigil and status
 * actions do nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The create tab: name, description, sigil and membership status. Create checks the form and
/// the player's level and gems, then asks the server; on its answer the player leads the new
/// alliance, OnCreateAlliance is raised and the welcome shows.
/// </summary>
public class cCreateAllianceUpdated : Singleton<cCreateAllianceUpdated>
{
	private const string CREATE_URL_STRING = "guild/create/";

	/// <summary>
	/// Raised only after PlayerData.AllianceInfo holds the new alliance, so listeners already see
	/// the new membership.
	/// </summary>
	public UnityEvent OnCreateAlliance = new UnityEvent();

	private rCreateAlliance createRef;
	private int sigilId;
	/// <summary>
	/// Reset to open by Open and overwritten from the toggles just before the request, so the
	/// toggles decide what is sent.
	/// </summary>
	private string status = kServer.GUILD_STATUS_OPEN;

	protected cCreateAllianceUpdated()
	{
	}

	public int SigilId
	{
		get { return sigilId; }
	}

	public string Status
	{
		get { return status; }
	}

	public void Open(rCreateAlliance refs)
	{
		createRef = refs;
		mAllianceSettings settings = Singleton<cData>.Instance.GameData.AllianceSettings;
		LocalizeLabels();
		createRef.creationCostLbl.text = settings.AllianceCreateCost.ToString();
		createRef.nameInput.value = string.Empty;
		createRef.descInput.value = string.Empty;
		// The counter starts empty against the configured maximum, e.g. "0/200" when
		// AllianceDescLength is 200.
		createRef.descCountLbl.text = "0/" + settings.AllianceDescLength;
		createRef.manageAllianceBtnsGrp.SetActive(false);
		createRef.selectSigilGrp.gameObject.SetActive(false);

		// Each Open restarts at sigil 0, so a choice from an earlier visit is not kept.
		sigilId = 0;
		createRef.sigilIcon.spriteName = Singleton<cAllianceUtills>.Instance.GetAllianceSigilName(sigilId);
		status = kServer.GUILD_STATUS_OPEN;
		ShowStatus(status, createRef.open, createRef.close, createRef.byRequest);
	}

	private void LocalizeLabels()
	{
		mAllianceSettings settings = Singleton<cData>.Instance.GameData.AllianceSettings;
		Singleton<cLocale>.Instance.SetLabelString("KEY_ALLIANCE_NAME", createRef.allianceNameTextLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_ALLIANCE_DESCRIPTION", createRef.allianceDescTextLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_SELECT_SIGIL", createRef.selectSigilLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_CREATE", createRef.createBtnLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_CREATION_COST", createRef.gemsLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_STATUS", createRef.statusLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_ALLIANCE_OPEN", createRef.openLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_CLOSED", createRef.closeLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_JOIN_BY_REQUEST", createRef.joinByRequestLbl);
		// The name minimum shown is the clamped MinNameLength; the description minimum is the raw
		// setting.
		createRef.minimumNameLengthLbl.text = FormatMinimum(MinNameLength);
		createRef.minimumDescLengthLbl.text = FormatMinimum(settings.AllianceDescMinLength);
	}

	public static string FormatMinimum(int length)
	{
		Dictionary<string, string> args = new Dictionary<string, string>();
		args.Add("FMT_LENGTH", length.ToString());
		return Singleton<cLocale>.Instance.GetStringWithFormat("KEY_MINIMUM_CHARACTERS", args);
	}

	/// <summary>
	/// A name needs at least one character, or the settings' minimum when that is larger.
	/// </summary>
	private int MinNameLength
	{
		get { return Mathf.Max(1, Singleton<cData>.Instance.GameData.AllianceSettings.AllianceNameMinLength); }
	}

	public void CreateAlliance()
	{
		// Leaves without any dialog when the form is not open or the player already has an
		// alliance.
		if (createRef == null || Singleton<cAllianceManager>.Instance.IsInAlliance)
		{
			return;
		}
		mAllianceSettings settings = Singleton<cData>.Instance.GameData.AllianceSettings;
		// Length checks run on trimmed text, so "  ab " counts as 2 characters.
		string allianceName = createRef.nameInput.value.Trim();
		string description = createRef.descInput.value.Trim();

		if (allianceName.Length < MinNameLength)
		{
			Singleton<cCommonDialog>.Instance.ShowText(Singleton<cLocale>.Instance.GetString("KEY_ERROR"), FormatMinimum(MinNameLength), cCommonDialog.dialogButtonType.Ok, null);
			return;
		}
		// A maximum of 0 or less turns the upper limit off; with 20, a 21-character name is
		// refused.
		if (settings.AllianceNameLength > 0 && allianceName.Length > settings.AllianceNameLength)
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_ERROR", "KEY_ALLIANCE_NAME_TOO_LONG", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}
		// With AllianceDescMinLength 0 an empty description passes; the upper limit is skipped
		// when AllianceDescLength is 0 or less.
		if (description.Length < settings.AllianceDescMinLength || (settings.AllianceDescLength > 0 && description.Length > settings.AllianceDescLength))
		{
			Singleton<cCommonDialog>.Instance.ShowText(Singleton<cLocale>.Instance.GetString("KEY_ERROR"), FormatMinimum(settings.AllianceDescMinLength), cCommonDialog.dialogButtonType.Ok, null);
			return;
		}
		if (Singleton<cData>.Instance.PlayerData.Level < settings.AllianceMinCreateLevel)
		{
			Dictionary<string, string> args = new Dictionary<string, string>();
			args.Add("FMT_LEVEL", settings.AllianceMinCreateLevel.ToString());
			Singleton<cCommonDialog>.Instance.ShowText(Singleton<cLocale>.Instance.GetString("KEY_SORRY"), Singleton<cLocale>.Instance.GetStringWithFormat("KEY_ALLIANCE_CREATE_LEVEL", args), cCommonDialog.dialogButtonType.Ok, null);
			return;
		}
		// Gems are only compared here, not deducted; the new balance can arrive with the user data
		// in the response.
		if (Singleton<cData>.Instance.PlayerData.Gems < settings.AllianceCreateCost)
		{
			Singleton<cNeedCurrency>.Instance.ShowNeedDiamondsDlg(false);
			return;
		}

		// The status is read from the toggles right before posting, so later toggle changes do not
		// affect this request.
		SelectAllianceStatus();
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("name", allianceName);
		parameters.Add("desc", description);
		parameters.Add("sigil", sigilId.ToString());
		parameters.Add("status", status);
		// The handler gets the name and description as sent, not the current input values.
		Singleton<cAllianceManager>.Instance.SendPost(CREATE_URL_STRING, parameters, delegate(Dictionary<string, object> responseDict) {
			CreateComplete(responseDict, allianceName, description);
		});
	}

	private void CreateComplete(Dictionary<string, object> responseDict, string allianceName, string description)
	{
		cAllianceUtills utills = Singleton<cAllianceUtills>.Instance;
		// Flags are checked in order; the first true one shows its dialog and stops, leaving the
		// player's data untouched.
		if (utills.IsTrue(kServer.GSI_GUILD_NAME_TAKEN, responseDict))
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_ERROR", "KEY_ALLIANCE_NAME_TAKEN", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}
		if (utills.IsTrue(kServer.GSI_GUILD_NAME_PROFANE, responseDict) || utills.IsTrue(kServer.GSI_GUILD_INVALID_NAME, responseDict))
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_ERROR", "KEY_ALLIANCE_NAME_INVALID", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}
		if (utills.IsTrue(kServer.GSI_GUILD_DESC_PROFANE, responseDict) || utills.IsTrue(kServer.GSI_GUILD_INVALID_DESC, responseDict))
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_ERROR", "KEY_ALLIANCE_DESC_INVALID", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}

		// User data is optional in the response and applied only when present.
		Dictionary<string, object> userData = GenericHelper.GetDictionary(kServer.GSI_USER_DATA, responseDict);
		if (userData != null)
		{
			Singleton<cData>.Instance.UpdateUserData(userData, true);
		}

		// What the server does not send back is taken from the form.
		Dictionary<string, object> infoDict = GenericHelper.GetDictionary(kServer.GSI_GUILD_INFO, responseDict) ?? new Dictionary<string, object>();
		// Fallbacks go into a copy, so the response's own dictionary is not changed.
		Dictionary<string, object> created = new Dictionary<string, object>(infoDict);
		SetIfMissing(created, kServer.GSI_GUILD_ID, GenericHelper.GetString(kServer.GSI_GUILD_ID, responseDict));
		SetIfMissing(created, kServer.GSI_GUILD_NAME, allianceName);
		SetIfMissing(created, kServer.GSI_GUILD_DESC, description);
		SetIfMissing(created, kServer.GSI_GUILD_SIGIL_ID, (long)sigilId);
		SetIfMissing(created, kServer.GSI_GUILD_STATUS, status);
		SetIfMissing(created, kServer.GSI_GUILD_MEMBER_COUNT, 1L);
		SetIfMissing(created, kServer.GSI_GUILD_LEADER_NAME, Singleton<cData>.Instance.PlayerData.PlayerName);
		mAllianceInfo info = new mAllianceInfo(created);
		// The player is stored with the owner rank, since the creator leads the new alliance.
		Singleton<cData>.Instance.PlayerData.AllianceInfo = new mAlliance(info, kServer.GSV_GUILD_RANK_OWNER);

		OnCreateAlliance.Invoke();
		Singleton<cHUD>.Instance.RefreshHudLabels();
		Singleton<cAllianceManager>.Instance.OnMembershipChanged();
		Singleton<cWelcomeToAlliance>.Instance.Open(info);
	}

	private static void SetIfMissing(Dictionary<string, object> dict, string key, object value)
	{
		// Server values win; a null fallback is skipped, so a response without a guild id leaves
		// that key absent.
		if (!dict.ContainsKey(key) && value != null)
		{
			dict[key] = value;
		}
	}

	public void SelectSigil()
	{
		if (createRef != null)
		{
			// The picker opens on the current sigil and reports the choice through SigilSelected.
			Singleton<cSelectSigil>.Instance.Open(createRef.selectSigilGrp, sigilId, SigilSelected);
		}
	}

	private void SigilSelected(int id)
	{
		// The id is kept even after Close, though the icon is only updated while the form is open.
		sigilId = id;
		if (createRef != null)
		{
			createRef.sigilIcon.spriteName = Singleton<cAllianceUtills>.Instance.GetAllianceSigilName(sigilId);
		}
	}

	public void CloseSigilSelection()
	{
		Singleton<cSelectSigil>.Instance.Close();
	}

	/// <summary>
	/// Reads the status toggles (one of them is on).
	/// </summary>
	public void SelectAllianceStatus()
	{
		if (createRef == null)
		{
			return;
		}
		status = ReadStatus(createRef.open, createRef.close, createRef.byRequest);
	}

	public static string ReadStatus(UIToggle open, UIToggle close, UIToggle byRequest)
	{
		// byRequest outranks closed, which outranks open; if no toggle is on, open is returned.
		if (byRequest.value)
		{
			return kServer.GUILD_STATUS_BY_REQUEST;
		}
		if (close.value)
		{
			return kServer.GUILD_STATUS_CLOSE;
		}
		return kServer.GUILD_STATUS_OPEN;
	}

	public static void ShowStatus(string status, UIToggle open, UIToggle close, UIToggle byRequest)
	{
		// A known status turns exactly one toggle on; any other string turns all three off.
		open.value = status == kServer.GUILD_STATUS_OPEN;
		close.value = status == kServer.GUILD_STATUS_CLOSE;
		byRequest.value = status == kServer.GUILD_STATUS_BY_REQUEST;
	}

	public void Close()
	{
		// The sigil picker is closed too; sigilId and status stay until the next Open resets them.
		Singleton<cSelectSigil>.Instance.Close();
		createRef = null;
	}
}
