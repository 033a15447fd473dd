/*
 * Shows one alliance fetched from the server. Open resets the panel, clears old rows and sends a
 * get request. Its answer lands in InfoComplete, which builds the alliance info and a sorted
 * member list, then fills the header, the join button and one cell per member. The panel group
 * comes from cAllianceManager's view and is held in infoRef from Open until Hide. Hide runs
 * whenever the manager switches groups and nulls infoRef, so an answer that arrives later is
 * dropped. Close remembers where the view was opened from and goes back there.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Another alliance's info: header, description and members, with Join for a player without an
/// alliance. Back returns to where the info was opened from.
/// </summary>
public class cAllianceInfoUpdated : Singleton<cAllianceInfoUpdated>
{
	public enum PreviousView
	{
		Search,
		Leaderboard
	}

	/// <summary>
	/// The player's unique id, a slash and the alliance id are appended, giving
	/// "guild/get_guild_info/&lt;uid&gt;/&lt;allianceId&gt;".
	/// </summary>
	private const string INFO_URL_STRING = "guild/get_guild_info/";
	private const string CELL_LAYOUT = "AllianceInfoMemberCell";

	private rAllianceInfoUpdated infoRef;
	/// <summary>
	/// Read by Close to pick the way back; Hide resets it to Search.
	/// </summary>
	private PreviousView previousView;
	private mAllianceInfo allianceInfo;
	/// <summary>
	/// Replaced on every answer by ReadMembers; the public property hands out this same list.
	/// </summary>
	private List<mAllianceMemberInfo> members = new List<mAllianceMemberInfo>();

	protected cAllianceInfoUpdated()
	{
	}

	public mAllianceInfo AllianceInfo
	{
		get { return allianceInfo; }
	}

	public List<mAllianceMemberInfo> Members
	{
		get { return members; }
	}

	public void Open(string allianceId, PreviousView previousView)
	{
		this.previousView = previousView;
		infoRef = Singleton<cAllianceManager>.Instance.ManagerRef.allianceInfoGrpRef;
		allianceInfo = null;
		// Old data and rows go before the request, so a previous alliance never shows while the
		// answer is awaited; Join stays hidden until Populate decides.
		members.Clear();
		NGUITools.DestroyChildren(infoRef.grid.transform);
		infoRef.joinBtn.SetActive(false);
		LocalizeLabels();
		Singleton<cAllianceManager>.Instance.SendGet(INFO_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId + "/" + allianceId, InfoComplete);
	}

	private void LocalizeLabels()
	{
		Singleton<cLocale>.Instance.SetLabelString("KEY_LEADER", infoRef.leaderTextLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_MEMBERS", infoRef.membersTextLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_HONOR", infoRef.honorTextLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_STATUS", infoRef.statusTextLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_ABOUT", infoRef.aboutLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_MEMBERS", infoRef.membersHeadingLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_BACK", infoRef.backBtnLbl);
	}

	public void InfoComplete(Dictionary<string, object> responseDict)
	{
		// Hide has run since the request was sent, because the player switched group or left, so
		// the answer is ignored.
		if (infoRef == null)
		{
			return;
		}
		Dictionary<string, object> infoDict = GenericHelper.GetDictionary(kServer.GSI_GUILD_INFO, responseDict);
		// A missing info block or the disbanded flag shows the not-found dialog and leaves the
		// panel in the empty state Open left it in.
		if (infoDict == null || Singleton<cAllianceUtills>.Instance.IsTrue(kServer.GSI_GUILD_DISBANDED, responseDict))
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_SORRY", "KEY_ALLIANCE_NOT_FOUND", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}
		allianceInfo = new mAllianceInfo(infoDict);
		members = ReadMembers(responseDict);
		Populate();
	}

	/// <summary>
	/// The members of an alliance answer, leader first, then war chiefs, then by honour.
	/// </summary>
	public static List<mAllianceMemberInfo> ReadMembers(Dictionary<string, object> responseDict)
	{
		List<mAllianceMemberInfo> list = new List<mAllianceMemberInfo>();
		List<object> memberList = GenericHelper.GetList(kServer.GSI_GUILD_MEMBERS_INFO, responseDict);
		if (memberList != null)
		{
			foreach (object entry in memberList)
			{
				// Entries that are not dictionaries are skipped, and a missing list yields an
				// empty result.
				Dictionary<string, object> memberDict = entry as Dictionary<string, object>;
				if (memberDict != null)
				{
					list.Add(new mAllianceMemberInfo(memberDict));
				}
			}
		}
		SortMembers(list);
		return list;
	}

	public static void SortMembers(List<mAllianceMemberInfo> list)
	{
		// A lower rank value comes first, and ties go to more honour: two members of equal rank
		// with 900 and 500 points sort 900, then 500.
		list.Sort(delegate(mAllianceMemberInfo a, mAllianceMemberInfo b) {
			int byRank = a.Rank.CompareTo(b.Rank);
			return byRank != 0 ? byRank : b.HonorPoints.CompareTo(a.HonorPoints);
		});
	}

	private void Populate()
	{
		int maxMembers = Singleton<cData>.Instance.GameData.AllianceSettings.AllianceMaxMembers;
		infoRef.sigilIcon.spriteName = Singleton<cAllianceUtills>.Instance.GetAllianceSigilName(allianceInfo.SigilID);
		infoRef.allianceNameLbl.text = allianceInfo.AllianceName;
		infoRef.leaderNameLbl.text = allianceInfo.LeaderName;
		// With a limit of 30 and 12 members this reads "12/30"; a limit of 0 or less shows just
		// "12".
		infoRef.membersCountLbl.text = maxMembers > 0 ? allianceInfo.MemberCount + "/" + maxMembers : allianceInfo.MemberCount.ToString();
		infoRef.honorCountLbl.text = allianceInfo.HonorPoints.ToString();
		infoRef.statusLbl.text = cSearchAllianceUpdated.GetStatusText(allianceInfo.Status);
		infoRef.descriptionLbl.text = allianceInfo.Description;

		// Join is offered only to a player in no alliance, and only when the alliance is not
		// closed; a by-request alliance gets the request wording.
		bool canJoin = !Singleton<cAllianceManager>.Instance.IsInAlliance && allianceInfo.Status != kServer.GUILD_STATUS_CLOSE;
		infoRef.joinBtn.SetActive(canJoin);
		Singleton<cLocale>.Instance.SetLabelString(allianceInfo.Status == kServer.GUILD_STATUS_BY_REQUEST ? "KEY_REQUEST_TO_JOIN" : "KEY_JOIN", infoRef.joinBtnLbl);

		// Cleared again so that a second answer for the same open does not add its rows twice.
		NGUITools.DestroyChildren(infoRef.grid.transform);
		foreach (mAllianceMemberInfo member in members)
		{
			GameObject cell = Singleton<cAllianceManager>.Instance.CreateCell(infoRef.grid.transform, CELL_LAYOUT);
			cell.name = CELL_LAYOUT + "_" + member.PlayerName;
			rAllianceInfoMemberCell cellRef = cell.GetComponent<rAllianceInfoMemberCell>();
			cellRef.info = member;
			cellRef.rankLbl.text = member.RankTitle;
			cellRef.memberNameLbl.text = member.PlayerName;
			cellRef.levelLbl.text = member.Level.ToString();
			cellRef.honorLbl.text = member.HonorPoints.ToString();
			Singleton<cLocale>.Instance.SetLabelString("KEY_SCOUT", cellRef.scoutLbl);
			// Players get no scout button on their own row.
			cellRef.scoutBtn.SetActive(!member.IsSelf);
		}
		infoRef.grid.Reposition();
		infoRef.scroll.ResetPosition();
	}

	public void JoinAlliance()
	{
		if (allianceInfo != null)
		{
			Singleton<cJoinAlliance>.Instance.Join(allianceInfo);
		}
	}

	public void ScoutClicked(string playerName)
	{
		// The alliance screen closes before that player's inventory is requested.
		Singleton<cAllianceManager>.Instance.Close();
		Singleton<cIso>.Instance.GetUserInventory(playerName);
	}

	/// <summary>
	/// Back: from the leaderboard the alliance screen closes, otherwise the search list returns.
	/// </summary>
	public void Close()
	{
		// Taken before Hide, which resets previousView to Search.
		PreviousView back = previousView;
		Hide();
		if (back == PreviousView.Leaderboard)
		{
			Singleton<cAllianceManager>.Instance.Close();
		}
		else
		{
			Singleton<cAllianceManager>.Instance.ShowSearch();
		}
	}

	public void Hide()
	{
		infoRef = null;
		previousView = PreviousView.Search;
	}
}
