/*
 * Sends a join request for an alliance after checking locally that the player is in no alliance
 * and meets the minimum level. Joining is rejected without a dialog if the player is already a
 * member, and with a level dialog if too low. The server reply goes to JoinComplete, which shows a
 * dialog for each refusal or pending-request flag. Otherwise it records the membership, raises
 * OnAllianceJoined, notifies the alliance manager and opens the welcome screen.
 */
using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// Joining an alliance from its info screen. An open alliance takes the player at once (the
/// welcome shows and OnAllianceJoined is raised); one that takes members by request gets the
/// request.
/// </summary>
public class cJoinAlliance : Singleton<cJoinAlliance>
{
	private const string JOIN_URL_STRING = "guild/join/";

	public UnityEvent OnAllianceJoined = new UnityEvent();

	private mAllianceInfo joiningAlliance;

	protected cJoinAlliance()
	{
	}

	public void Join(mAllianceInfo allianceInfo)
	{
		if (Singleton<cAllianceManager>.Instance.IsInAlliance)
		{
			return;
		}
		// Example: at level 4 with a minimum of 5, the dialog is filled with FMT_LEVEL = "5" and
		// no request is sent.
		if (Singleton<cData>.Instance.PlayerData.Level < Singleton<cData>.Instance.GameData.AllianceSettings.AllianceMinJoinLevel)
		{
			Dictionary<string, string> args = new Dictionary<string, string>();
			args.Add("FMT_LEVEL", Singleton<cData>.Instance.GameData.AllianceSettings.AllianceMinJoinLevel.ToString());
			Singleton<cCommonDialog>.Instance.ShowText(Singleton<cLocale>.Instance.GetString("KEY_SORRY"), Singleton<cLocale>.Instance.GetStringWithFormat("KEY_ALLIANCE_JOIN_LEVEL", args),
				cCommonDialog.dialogButtonType.Ok, null);
			return;
		}
		// Kept so JoinComplete can fall back on it when the reply carries no guild info.
		joiningAlliance = allianceInfo;
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("guild_id", allianceInfo.AllianceID);
		Singleton<cAllianceManager>.Instance.SendPost(JOIN_URL_STRING, parameters, JoinComplete);
	}

	public void JoinComplete(Dictionary<string, object> responseDict)
	{
		cAllianceUtills utills = Singleton<cAllianceUtills>.Instance;
		// The flags are tested in this order and the first true one ends handling. An application
		// flag means the request is only pending, so no membership is recorded.
		if (utills.IsTrue(kServer.GSI_GUILD_IS_FULL, responseDict))
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_SORRY", "KEY_ALLIANCE_IS_FULL", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}
		if (utills.IsTrue(kServer.GSI_GUILD_ALREADY_MEMBER, responseDict))
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_SORRY", "KEY_ALREADY_ALLIANCE_MEMBER", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}
		if (utills.IsTrue(kServer.GSI_GUILD_DUPLICATE_APPLICATION, responseDict))
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_SORRY", "KEY_ALLIANCE_REQUEST_ALREADY_SENT", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}
		if (utills.IsTrue(kServer.GSI_GUILD_APPLICATION, responseDict))
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_SUCCESS", "KEY_ALLIANCE_REQUEST_SENT", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}

		Dictionary<string, object> userData = GenericHelper.GetDictionary(kServer.GSI_USER_DATA, responseDict);
		if (userData != null)
		{
			Singleton<cData>.Instance.UpdateUserData(userData, true);
		}
		Dictionary<string, object> infoDict = GenericHelper.GetDictionary(kServer.GSI_GUILD_INFO, responseDict);
		mAllianceInfo joined = infoDict != null ? new mAllianceInfo(infoDict) : joiningAlliance;
		// The new membership is stored with the rank constant kServer.GSV_GUILD_RANK_DYNAMIC.
		Singleton<cData>.Instance.PlayerData.AllianceInfo = new mAlliance(joined, kServer.GSV_GUILD_RANK_DYNAMIC);
		joiningAlliance = null;

		// Listeners and the manager run after PlayerData already holds the new alliance.
		OnAllianceJoined.Invoke();
		Singleton<cAllianceManager>.Instance.OnMembershipChanged();
		Singleton<cWelcomeToAlliance>.Instance.Open(joined);
	}
}
