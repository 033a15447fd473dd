/*
 * Open localizes the labels and asks the server for the alliance; AllianceComplete stores the
 * answer, copies the name, sigil and own rank into the player's data and draws the tab. Changes
 * made from the member menu go through RemoveMember and SetMemberRank, which edit the local member
 * list and redraw without fetching again. Close clears only the view refs, so AllianceInfo and
 * Members stay readable by other tabs until the player leaves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The my-alliance tab: the player's alliance and its members, fetched from the server on open.
/// Leave, announce and help; a member's row sends supplies or opens the member menu.
/// </summary>
public class cMyAllianceUpdated : Singleton<cMyAllianceUpdated>
{
	private const string MY_ALLIANCE_URL_STRING = "guild/get_my_guild/";
	private const string LEAVE_URL_STRING = "guild/leave/";
	private const string CELL_LAYOUT = "MyAllianceMemberCell";

	public UnityEvent OnAllianceLeave = new UnityEvent();

	/// <summary>
	/// Null while the tab is closed; Populate and UpdateSupplyCount check it.
	/// </summary>
	private rMyAlliance myAllianceRef;
	private mAllianceInfo allianceInfo;
	private List<mAllianceMemberInfo> members = new List<mAllianceMemberInfo>();

	protected cMyAllianceUpdated()
	{
	}

	/// <summary>
	/// The player's alliance as last fetched, or null.
	/// </summary>
	public mAllianceInfo AllianceInfo
	{
		get { return allianceInfo; }
	}

	public List<mAllianceMemberInfo> Members
	{
		get { return members; }
	}

	public void Open(rMyAlliance refs)
	{
		myAllianceRef = refs;
		LocalizeLabels();
		Refresh();
	}

	/// <summary>
	/// Fetches the alliance again; the tab shows it when the answer comes.
	/// </summary>
	public void Refresh()
	{
		// With no alliance id no request is made and the tab keeps whatever it showed before.
		string allianceId = Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceId;
		if (string.IsNullOrEmpty(allianceId))
		{
			return;
		}
		// The request path is the player's unique id and the alliance id, joined by "/".
		Singleton<cAllianceManager>.Instance.SendGet(MY_ALLIANCE_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId + "/" + allianceId, AllianceComplete);
	}

	private void LocalizeLabels()
	{
		Singleton<cLocale>.Instance.SetLabelString("KEY_LEADER", myAllianceRef.leaderTextLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_MEMBERS", myAllianceRef.membersLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_HONOR", myAllianceRef.honorTextLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_STATUS", myAllianceRef.statusTextLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_ABOUT", myAllianceRef.aboutLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_TITLE", myAllianceRef.titleTextLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_MEMBERS", myAllianceRef.membersHeadingLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_LEVEL", myAllianceRef.levelTextLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_HONOR", myAllianceRef.honorHeadingLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_YOUR_TITLE", myAllianceRef.yourTitleLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_SUPPLIES_SENT", myAllianceRef.supplyLimitTextLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_MANAGE", myAllianceRef.manageBtnLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_ANNOUNCE", myAllianceRef.announcementBtnLbl);
	}

	public void AllianceComplete(Dictionary<string, object> responseDict)
	{
		if (Singleton<cAllianceManager>.Instance.CheckNotInAlliance(responseDict))
		{
			return;
		}
		// An answer without the info dictionary keeps the previously fetched data.
		Dictionary<string, object> infoDict = GenericHelper.GetDictionary(kServer.GSI_GUILD_INFO, responseDict);
		if (infoDict == null)
		{
			return;
		}
		allianceInfo = new mAllianceInfo(infoDict);
		members = cAllianceInfoUpdated.ReadMembers(responseDict);

		// The answer is newer than what the player's data says about the alliance.
		mAlliance ownAlliance = Singleton<cData>.Instance.PlayerData.AllianceInfo;
		if (allianceInfo.AllianceID == ownAlliance.AllianceId)
		{
			ownAlliance.AllianceName = allianceInfo.AllianceName;
			ownAlliance.AllianceSigil = allianceInfo.SigilID;
		}
		// The player's rank comes from the own member row; Populate uses it to choose which
		// buttons show.
		foreach (mAllianceMemberInfo member in members)
		{
			if (member.IsSelf)
			{
				ownAlliance.AllianceRank = member.Rank;
			}
		}
		// ShowTabs is called only after the player's rank has been updated from the answer.
		Singleton<cAllianceManager>.Instance.ShowTabs();
		Populate();
	}

	private void Populate()
	{
		// Also reached from the member menu while the tab is closed; the data is still updated but
		// nothing is drawn.
		if (myAllianceRef == null || allianceInfo == null)
		{
			return;
		}
		mPlayer player = Singleton<cData>.Instance.PlayerData;
		int ownRank = player.AllianceInfo.AllianceRank;
		int maxMembers = Singleton<cData>.Instance.GameData.AllianceSettings.AllianceMaxMembers;

		myAllianceRef.sigilIcon.spriteName = Singleton<cAllianceUtills>.Instance.GetAllianceSigilName(allianceInfo.SigilID);
		myAllianceRef.allianceNameLbl.text = allianceInfo.AllianceName;
		myAllianceRef.leaderNameLbl.text = allianceInfo.LeaderName;
		// With 12 members and a maximum of 30 this shows "12/30"; with no maximum (0) it shows
		// just "12".
		myAllianceRef.membersCountLbl.text = maxMembers > 0 ? members.Count + "/" + maxMembers : members.Count.ToString();
		myAllianceRef.honorCountLbl.text = allianceInfo.HonorPoints.ToString();
		myAllianceRef.statusLbl.text = cSearchAllianceUpdated.GetStatusText(allianceInfo.Status);
		myAllianceRef.descriptionLbl.text = allianceInfo.Description;
		myAllianceRef.myRankLbl.text = Singleton<cAllianceUtills>.Instance.GetRankTitle(ownRank, player.HonourPts);
		// The badge sprite is named by the rank number, e.g. "alliance_rank_2".
		myAllianceRef.rankBadge.spriteName = "alliance_rank_" + ownRank;
		UpdateSupplyCount();
		// Only the leader sees Manage; the leader and vice-leaders see Announce.
		myAllianceRef.manageBtn.SetActive(ownRank == kServer.GSV_GUILD_RANK_OWNER);
		myAllianceRef.announcementBtn.SetActive(ownRank == kServer.GSV_GUILD_RANK_OWNER || ownRank == kServer.GSV_GUILD_RANK_VP);

		// Every row is rebuilt on each redraw, so old cells are destroyed first.
		NGUITools.DestroyChildren(myAllianceRef.grid.transform);
		foreach (mAllianceMemberInfo member in members)
		{
			GameObject cell = Singleton<cAllianceManager>.Instance.CreateCell(myAllianceRef.grid.transform, CELL_LAYOUT);
			cell.name = CELL_LAYOUT + "_" + member.PlayerName;
			rMyAllianceMemberCell cellRef = cell.GetComponent<rMyAllianceMemberCell>();
			cellRef.info = member;
			cellRef.rankLbl.text = member.RankTitle;
			cellRef.rankBadgeImg.spriteName = "alliance_rank_" + member.Rank;
			cellRef.memberNameLbl.text = member.PlayerName;
			cellRef.levelLbl.text = member.Level.ToString();
			cellRef.honorLbl.text = member.HonorPoints.ToString();
			Singleton<cLocale>.Instance.SetLabelString("KEY_SUPPLY", cellRef.supplyLbl);
			Singleton<cLocale>.Instance.SetLabelString("KEY_MORE", cellRef.moreLbl);
			cellRef.selfPointer.SetActive(member.IsSelf);
			cellRef.bgGlow.gameObject.SetActive(member.IsSelf);
			// The player's own row has no supply or more button, only the pointer and glow.
			cellRef.supplyBtnGo.SetActive(!member.IsSelf);
			cellRef.moreBtnGo.SetActive(!member.IsSelf);
			// The buttons pass drags to the list's scroll view, so dragging on them still scrolls.
			cellRef.supplyBtnDragScrollView.scrollView = myAllianceRef.scroll;
			cellRef.moreBtnDragScrollView.scrollView = myAllianceRef.scroll;
		}
		myAllianceRef.grid.Reposition();
		myAllianceRef.scroll.ResetPosition();
	}

	/// <summary>
	/// The supplies sent today against the day's limit, while the tab is shown.
	/// </summary>
	public void UpdateSupplyCount()
	{
		if (myAllianceRef != null)
		{
			// E.g. "3/5" for three supplies sent against a limit of five.
			myAllianceRef.supplyLimitCountLbl.text = Singleton<cData>.Instance.PlayerData.SuppliesSentCount + "/" + Singleton<cAllianceUtills>.Instance.GetSupplyLimit();
		}
	}

	/// <summary>
	/// A member taken out by the member menu.
	/// </summary>
	public void RemoveMember(string playerName)
	{
		// Every row with that name is removed and the alliance's member count follows the list.
		members.RemoveAll(delegate(mAllianceMemberInfo member) { return member.PlayerName == playerName; });
		if (allianceInfo != null)
		{
			allianceInfo.MemberCount = members.Count;
		}
		Populate();
	}

	/// <summary>
	/// A rank changed by the member menu; a new leader makes the player a war chief.
	/// </summary>
	public void SetMemberRank(string playerName, int rank)
	{
		// When the rank given is leader, the player, who handed over leadership, drops to
		// vice-leader. Example: the leader promotes "B": B becomes leader, the own row and the
		// player's data become vice-leader, and the leader name becomes "B".
		foreach (mAllianceMemberInfo member in members)
		{
			if (member.PlayerName == playerName)
			{
				member.Rank = rank;
			}
			else if (rank == kServer.GSV_GUILD_RANK_OWNER && member.IsSelf)
			{
				member.Rank = kServer.GSV_GUILD_RANK_VP;
			}
		}
		if (rank == kServer.GSV_GUILD_RANK_OWNER)
		{
			Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceRank = kServer.GSV_GUILD_RANK_VP;
			if (allianceInfo != null)
			{
				allianceInfo.LeaderName = playerName;
			}
			// The player's rank has changed, so the tabs are shown again.
			Singleton<cAllianceManager>.Instance.ShowTabs();
		}
		// The list is sorted again after the rank change, then redrawn.
		cAllianceInfoUpdated.SortMembers(members);
		Populate();
	}

	/// <summary>
	/// The leader cannot leave while others remain: leadership passes on first, or the alliance is
	/// disbanded from the options tab.
	/// </summary>
	public void LeaveAllianceClicked()
	{
		// The check uses the last fetched list; a leader who is the only member may leave.
		if (Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceRank == kServer.GSV_GUILD_RANK_OWNER && members.Count > 1)
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_SORRY", "KEY_LEADER_CANNOT_LEAVE", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}
		Singleton<cYesNoDialog>.Instance.Show("KEY_CONFIRMATION", "KEY_LEAVE_ALLIANCE_CONFIRMATION", "KEY_YES", "KEY_NO", LeaveAlliance, null, false, 0);
	}

	private void LeaveAlliance()
	{
		Singleton<cAllianceManager>.Instance.SendPost(LEAVE_URL_STRING, new Dictionary<string, string>(), LeaveComplete);
	}

	public void LeaveComplete(Dictionary<string, object> responseDict)
	{
		// The answer is not inspected: the player's alliance data, the info and the members are
		// all cleared.
		Singleton<cData>.Instance.PlayerData.AllianceInfo = new mAlliance();
		allianceInfo = null;
		members.Clear();
		OnAllianceLeave.Invoke();
		Singleton<cAllianceManager>.Instance.OnMembershipChanged();
	}

	public void AnnounceClicked()
	{
		// Needs fetched info; announcing before the first answer does nothing.
		if (allianceInfo != null)
		{
			Singleton<cSendAllianceMessage>.Instance.Open(allianceInfo.AllianceName, true);
		}
	}

	public void HelpClicked()
	{
		Singleton<cAllianceGuideView>.Instance.Open();
	}

	public void OpenMoreOptions(mAllianceMemberInfo member)
	{
		Singleton<cAllianceSubMenu>.Instance.Open(member);
	}

	public void SendSupply(string playerName)
	{
		Singleton<cGifts>.Instance.SendSupply(playerName);
	}

	public void Close()
	{
		// The fetched info and members are kept for other tabs; only the view refs go.
		myAllianceRef = null;
	}
}
