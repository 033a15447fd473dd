/*
 * Keeps its own copy of the alliance's description, sigil and status, seeded on Open from the info
 * cMyAllianceUpdated last fetched, or from the player's data when that info is missing or belongs
 * to another alliance. The description submit, the sigil picker and the status toggles each
 * compare their new value with that copy. On a change, all three values are posted together. Only
 * an accepted answer writes them back into the copy, into cMyAllianceUpdated's info and into the
 * player's sigil, then redraws. Open sets manageRef and Close clears it; the input handlers do
 * nothing while it is null.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The leader's options tab: the description (saved when the input is submitted), the sigil and
/// the membership status each go to the server as they change; Disband ends the alliance after a
/// confirmation and raises OnDisbandAlliance.
/// </summary>
public class cManageAllianceUpdated : Singleton<cManageAllianceUpdated>
{
	private const string UPDATE_URL_STRING = "guild/update/";
	private const string DISBAND_URL_STRING = "guild/disband/";

	public UnityEvent OnDisbandAlliance = new UnityEvent();

	private rManageAllianceUpdated manageRef;
	/// <summary>
	/// The last accepted (or seeded) values; every update request sends all three, so an unchanged
	/// one is resent as it stands.
	/// </summary>
	private string description = string.Empty;
	private int sigilId;
	private string status = kServer.GUILD_STATUS_OPEN;

	protected cManageAllianceUpdated()
	{
	}

	public void Open(rManageAllianceUpdated refs)
	{
		manageRef = refs;
		mAllianceInfo info = Singleton<cMyAllianceUpdated>.Instance.AllianceInfo;
		mAlliance ownAlliance = Singleton<cData>.Instance.PlayerData.AllianceInfo;
		// The fetched info outlives its tab and may be stale, for instance from an alliance the
		// player has since left; a mismatched id falls back to an empty description, the player's
		// own sigil and open status.
		if (info != null && info.AllianceID != ownAlliance.AllianceId)
		{
			info = null;
		}
		description = info != null ? info.Description : string.Empty;
		sigilId = info != null ? info.SigilID : ownAlliance.AllianceSigil;
		status = info != null ? info.Status : kServer.GUILD_STATUS_OPEN;

		Singleton<cLocale>.Instance.SetLabelString("KEY_ALLIANCE_DESCRIPTION", manageRef.allianceDescTextLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_TAP_TO_EDIT", manageRef.tapToEditLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_SELECT_SIGIL", manageRef.selectSigilLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_DISBAND", manageRef.disbandBtnLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_STATUS", manageRef.statusLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_ALLIANCE_OPEN", manageRef.openLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_CLOSED", manageRef.closeLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_JOIN_BY_REQUEST", manageRef.joinByRequestLbl);
		manageRef.minimumDescLengthLbl.text = cCreateAllianceUpdated.FormatMinimum(Singleton<cData>.Instance.GameData.AllianceSettings.AllianceDescMinLength);
		manageRef.titleLbl.text = ownAlliance.AllianceName;
		manageRef.selectSigilGrp.gameObject.SetActive(false);

		// Open can run again on the same refs; adding the delegate only when the list is empty
		// keeps one submit from posting once per Open.
		if (manageRef.descInput.onSubmit.Count == 0)
		{
			manageRef.descInput.onSubmit.Add(new EventDelegate(SaveDescription));
		}
		Show();
	}

	private void Show()
	{
		string sigilName = Singleton<cAllianceUtills>.Instance.GetAllianceSigilName(sigilId);
		manageRef.titleSigilIcon.spriteName = sigilName;
		manageRef.sigilIcon.spriteName = sigilName;
		manageRef.descInput.value = description;
		// Shows, say, "42/200" for a 42-character description when the maximum is 200.
		manageRef.descCountLbl.text = description.Length + "/" + Singleton<cData>.Instance.GameData.AllianceSettings.AllianceDescLength;
		cCreateAllianceUpdated.ShowStatus(status, manageRef.open, manageRef.close, manageRef.byRequest);
	}

	/// <summary>
	/// The description input's submit.
	/// </summary>
	public void SaveDescription()
	{
		if (manageRef == null)
		{
			return;
		}
		mAllianceSettings settings = Singleton<cData>.Instance.GameData.AllianceSettings;
		// The text is trimmed before comparing, so adding only spaces around the saved text sends
		// nothing.
		string newDescription = manageRef.descInput.value.Trim();
		if (newDescription == description)
		{
			return;
		}
		// The upper bound applies only when AllianceDescLength is above zero. With a minimum of
		// 10, "  Hello  " trims to 5 characters: the input reverts to the saved text and the error
		// shows.
		if (newDescription.Length < settings.AllianceDescMinLength || (settings.AllianceDescLength > 0 && newDescription.Length > settings.AllianceDescLength))
		{
			manageRef.descInput.value = description;
			Singleton<cCommonDialog>.Instance.Show("KEY_ERROR", "KEY_ALLIANCE_DESC_INVALID", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}
		UpdateAlliance(newDescription, sigilId, status);
	}

	public void SelectSigil()
	{
		if (manageRef != null)
		{
			// The picker reports the chosen id through SigilSelected, which posts only when it
			// differs from the current one.
			Singleton<cSelectSigil>.Instance.Open(manageRef.selectSigilGrp, sigilId, SigilSelected);
		}
	}

	private void SigilSelected(int id)
	{
		if (id != sigilId)
		{
			UpdateAlliance(description, id, status);
		}
	}

	public void SelectAllianceStatus()
	{
		if (manageRef == null)
		{
			return;
		}
		// The status is read back from the three toggles, so it is posted only when the toggle
		// actually changed.
		string newStatus = cCreateAllianceUpdated.ReadStatus(manageRef.open, manageRef.close, manageRef.byRequest);
		if (newStatus != status)
		{
			UpdateAlliance(description, sigilId, newStatus);
		}
	}

	/// <summary>
	/// Sends the alliance's settings; they are kept (and shown) once the server takes them.
	/// </summary>
	private void UpdateAlliance(string newDescription, int newSigilId, string newStatus)
	{
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("desc", newDescription);
		parameters.Add("sigil", newSigilId.ToString());
		parameters.Add("status", newStatus);
		// Checks run in order: not in the alliance, no permission, then a profane or invalid
		// description; any of them leaves the stored values as they were.
		Singleton<cAllianceManager>.Instance.SendPost(UPDATE_URL_STRING, parameters, delegate(Dictionary<string, object> responseDict) {
			if (Singleton<cAllianceManager>.Instance.CheckNotInAlliance(responseDict))
			{
				return;
			}
			if (Singleton<cAllianceUtills>.Instance.IsTrue(kServer.GSI_GUILD_PERMISSION_FAIL, responseDict))
			{
				Singleton<cCommonDialog>.Instance.Show("KEY_SORRY", "KEY_NO_PERMISSION", cCommonDialog.dialogButtonType.Ok, null);
				return;
			}
			if (Singleton<cAllianceUtills>.Instance.IsTrue(kServer.GSI_GUILD_DESC_PROFANE, responseDict) || Singleton<cAllianceUtills>.Instance.IsTrue(kServer.GSI_GUILD_INVALID_DESC, responseDict))
			{
				Singleton<cCommonDialog>.Instance.Show("KEY_ERROR", "KEY_ALLIANCE_DESC_INVALID", cCommonDialog.dialogButtonType.Ok, null);
				return;
			}
			description = newDescription;
			sigilId = newSigilId;
			status = newStatus;
			mAllianceInfo info = Singleton<cMyAllianceUpdated>.Instance.AllianceInfo;
			if (info != null)
			{
				info.Description = description;
				info.SigilID = sigilId;
				info.Status = status;
			}
			// The player's own sigil is updated too, so the HUD refresh that follows shows the new
			// one.
			Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceSigil = sigilId;
			Singleton<cHUD>.Instance.RefreshHudLabels();
			// The tab may have closed while the request was pending; the values are still kept,
			// but nothing is drawn.
			if (manageRef != null)
			{
				Show();
			}
		});
	}

	public void DisbandAlliance()
	{
		Singleton<cYesNoDialog>.Instance.Show("KEY_CONFIRMATION", "KEY_DISBAND_ALLIANCE_CONFIRMATION", "KEY_YES", "KEY_NO", Disband, null, false, 0);
	}

	private void Disband()
	{
		Singleton<cAllianceManager>.Instance.SendPost(DISBAND_URL_STRING, new Dictionary<string, string>(), DisbandComplete);
	}

	public void DisbandComplete(Dictionary<string, object> responseDict)
	{
		// A permission failure leaves the player's alliance data untouched; otherwise it is
		// replaced by an empty mAlliance before listeners hear of the disband.
		if (Singleton<cAllianceUtills>.Instance.IsTrue(kServer.GSI_GUILD_PERMISSION_FAIL, responseDict))
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_SORRY", "KEY_NO_PERMISSION", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}
		Singleton<cData>.Instance.PlayerData.AllianceInfo = new mAlliance();
		OnDisbandAlliance.Invoke();
		Singleton<cAllianceManager>.Instance.OnMembershipChanged();
	}

	public void Close()
	{
		// Closing also closes the sigil picker, and clearing manageRef turns the input handlers
		// into no-ops.
		Singleton<cSelectSigil>.Instance.Close();
		manageRef = null;
	}
}
