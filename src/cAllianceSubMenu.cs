/*
 * Runs the menu that opens on a member's row. Open stores the member, fills the labels and shows
 * only the actions the player's rank allows over that member. Message and scout hand the member's
 * name to other screens. Kick and leader first ask for confirmation, while demote and war chief do
 * not. Each of these posts to the server and, unless CheckRefused reports a refusal, closes the
 * menu and updates cMyAllianceUpdated's list locally. The panel belongs to cAllianceManager's
 * view, so Open needs that screen open.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The menu of a member's row in the my-alliance tab: message and scout for everyone; the leader
/// may also kick, demote, make war chief or hand over the leadership, a war chief may kick members.
/// </summary>
public class cAllianceSubMenu : Singleton<cAllianceSubMenu>
{
	/// <summary>
	/// Post endpoints; SendPost adds the player's uid to the parameters.
	/// </summary>
	private const string KICK_URL_STRING = "guild/kick/";
	private const string CHANGE_RANK_URL_STRING = "guild/change_rank/";

	private rAllianceSubMenu subMenuRef;
	/// <summary>
	/// The row's member while the menu is shown; Close nulls it, which turns the click handlers
	/// into no-ops.
	/// </summary>
	private mAllianceMemberInfo member;

	protected cAllianceSubMenu()
	{
	}

	public mAllianceMemberInfo Member
	{
		get { return member; }
	}

	public void Open(mAllianceMemberInfo member)
	{
		if (!Singleton<cAllianceManager>.Instance.IsOpen || member == null)
		{
			return;
		}
		this.member = member;
		subMenuRef = Singleton<cAllianceManager>.Instance.ManagerRef.allianceSubMenu;
		subMenuRef.nameLabel.text = member.PlayerName;
		Singleton<cLocale>.Instance.SetLabelString("KEY_MESSAGE", subMenuRef.messageLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_SCOUT", subMenuRef.scoutLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_KICK", subMenuRef.kickLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_DEMOTE", subMenuRef.demoteLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_WAR_CHIEF", subMenuRef.warCheifLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_LEADER", subMenuRef.leaderLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_PROMOTE", subMenuRef.promotionLabel);

		int ownRank = Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceRank;
		// Leader actions need the player to lead and the row to be someone else.
		bool isLeader = ownRank == kServer.GSV_GUILD_RANK_OWNER && !member.IsSelf;
		// A smaller rank value outranks a larger one here, so equal ranks, such as two war chiefs,
		// hide Kick, and a plain member never gets it.
		bool canKick = !member.IsSelf && ownRank < member.Rank && ownRank != kServer.GSV_GUILD_RANK_DYNAMIC;
		subMenuRef.kickGo.SetActive(canKick);
		// Demote is offered only for war chiefs and war chief only for plain members, while
		// handing over the leadership is offered for any other member.
		subMenuRef.demoteGo.SetActive(isLeader && member.Rank == kServer.GSV_GUILD_RANK_VP);
		subMenuRef.warCheifGo.SetActive(isLeader && member.Rank == kServer.GSV_GUILD_RANK_DYNAMIC);
		subMenuRef.leaderGo.SetActive(isLeader);
		// The divider shows whenever Kick or any leader action is shown.
		subMenuRef.dividerGo.SetActive(canKick || isLeader);
		// The grid is laid out again so its layout follows the buttons just shown or hidden.
		UIGrid grid = subMenuRef.gridTran.GetComponent<UIGrid>();
		if (grid != null)
		{
			grid.Reposition();
		}
		subMenuRef.gameObject.SetActive(true);
	}

	public void MessageClicked()
	{
		if (member == null)
		{
			return;
		}
		// Copied before Close, which nulls member.
		string playerName = member.PlayerName;
		Close();
		Singleton<cSendAllianceMessage>.Instance.Open(playerName, false);
	}

	public void ScoutClicked()
	{
		if (member == null)
		{
			return;
		}
		string playerName = member.PlayerName;
		Close();
		Singleton<cAllianceManager>.Instance.Close();
		Singleton<cIso>.Instance.GetUserInventory(playerName);
	}

	public void KickClicked()
	{
		if (member != null)
		{
			Singleton<cYesNoDialog>.Instance.Show("KEY_CONFIRMATION", "KEY_KICK_MEMBER_CONFIRMATION", "KEY_YES", "KEY_NO", Kick, null, false, 0);
		}
	}

	private void Kick()
	{
		// Taken now because the answer arrives later, when member may be null or another row.
		string playerName = member.PlayerName;
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("player_name", playerName);
		Singleton<cAllianceManager>.Instance.SendPost(KICK_URL_STRING, parameters, delegate(Dictionary<string, object> responseDict) {
			if (CheckRefused(responseDict))
			{
				return;
			}
			Close();
			// On success the local member list drops the player without reloading.
			Singleton<cMyAllianceUpdated>.Instance.RemoveMember(playerName);
		});
	}

	public void DemoteClicked()
	{
		// Drops to the plain member rank with no confirmation, unlike kick and leader.
		ChangeRank(kServer.GSV_GUILD_RANK_DYNAMIC);
	}

	public void WarCheifClicked()
	{
		ChangeRank(kServer.GSV_GUILD_RANK_VP);
	}

	public void LeaderClicked()
	{
		if (member != null)
		{
			Singleton<cYesNoDialog>.Instance.Show("KEY_CONFIRMATION", "KEY_NEW_LEADER_CONFIRMATION", "KEY_YES", "KEY_NO", MakeLeader, null, false, 0);
		}
	}

	private void MakeLeader()
	{
		ChangeRank(kServer.GSV_GUILD_RANK_OWNER);
	}

	private void ChangeRank(int rank)
	{
		if (member == null)
		{
			return;
		}
		string playerName = member.PlayerName;
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("player_name", playerName);
		parameters.Add("rank", rank.ToString());
		Singleton<cAllianceManager>.Instance.SendPost(CHANGE_RANK_URL_STRING, parameters, delegate(Dictionary<string, object> responseDict) {
			if (CheckRefused(responseDict))
			{
				return;
			}
			Close();
			// Same local update as after a kick, carrying the new rank.
			Singleton<cMyAllianceUpdated>.Instance.SetMemberRank(playerName, rank);
		});
	}

	/// <summary>
	/// True, after telling the player, when the server refused the change.
	/// </summary>
	private bool CheckRefused(Dictionary<string, object> responseDict)
	{
		cAllianceUtills utills = Singleton<cAllianceUtills>.Instance;
		// CheckNotInAlliance shows its own dialog, once while its flag is set, so only the menu is
		// closed here.
		if (Singleton<cAllianceManager>.Instance.CheckNotInAlliance(responseDict))
		{
			Close();
			return true;
		}
		string messageKey = null;
		if (utills.IsTrue(kServer.GSI_GUILD_NOT_VALID_MEMBER, responseDict))
		{
			messageKey = "KEY_MEMBER_NOT_IN_ALLIANCE";
		}
		else if (utills.IsTrue(kServer.GSI_GUILD_PERMISSION_FAIL, responseDict))
		{
			messageKey = "KEY_NO_PERMISSION";
		}
		else if (utills.IsTrue(kServer.GSI_GUILD_VPS_FULL, responseDict) || utills.IsTrue(kServer.GSI_GUILD_MAX_VPS, responseDict))
		{
			// Both server flags for a full set of war chiefs give one message.
			messageKey = "KEY_WAR_CHIEFS_FULL";
		}
		// No known refusal flag was set, so the caller goes on and applies the change.
		if (messageKey == null)
		{
			return false;
		}
		// The menu closes before the dialog shows.
		Close();
		Singleton<cCommonDialog>.Instance.Show("KEY_SORRY", messageKey, cCommonDialog.dialogButtonType.Ok, null);
		return true;
	}

	public void Close()
	{
		if (subMenuRef != null)
		{
			subMenuRef.gameObject.SetActive(false);
		}
		// Calling Close when the menu is already closed changes nothing.
		subMenuRef = null;
		member = null;
	}
}
