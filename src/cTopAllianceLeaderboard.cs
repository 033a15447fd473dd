using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The leaderboard's top alliances tab: alliances by honour, highest first, with the player's own
/// alliance in the pinned cell; a row's info button opens that alliance.
/// </summary>
public class cTopAllianceLeaderboard : Singleton<cTopAllianceLeaderboard>
{
	private const string CELL_LAYOUT = "TopAllianceLeaderboardCell";

	private rLeaderboard leaderboardRef;
	private List<mLeaderboardAllianceData> allianceList;
	private Object leaderboardCellObject;
	private Coroutine leaderboardCoroutine;

	protected cTopAllianceLeaderboard()
	{
	}

	public List<mLeaderboardAllianceData> AllianceList
	{
		get { return allianceList; }
	}

	public void Show(rLeaderboard leaderboardReference)
	{
		leaderboardRef = leaderboardReference;
		Singleton<cLocale>.Instance.SetLabelString("KEY_TOP_ALLIANCES", leaderboardRef.topAlliancesTitleLabel);
		LoadTopAlliancesLeaderBoard();
	}

	/// <summary>
	/// Fills the tab from the downloaded list; before the download there is nothing to show.
	/// </summary>
	public void LoadTopAlliancesLeaderBoard()
	{
		if (leaderboardRef == null)
		{
			return;
		}
		StopLeaderboardCoroutine();
		allianceList = new List<mLeaderboardAllianceData>();
		List<object> alliances = Singleton<cLeaderboard>.Instance.TopAlliancesLeaderboardList;
		if (alliances != null)
		{
			foreach (object entry in alliances)
			{
				Dictionary<string, object> allianceData = entry as Dictionary<string, object>;
				if (allianceData != null)
				{
					allianceList.Add(new mLeaderboardAllianceData(allianceData));
				}
			}
		}
		allianceList.Sort(delegate(mLeaderboardAllianceData a, mLeaderboardAllianceData b) {
			return b.AllianceHonorPoints.CompareTo(a.AllianceHonorPoints);
		});
		UpdateOwnAllianceCell();
		leaderboardCoroutine = StartCoroutine(PopulateScrollView());
	}

	/// <summary>
	/// The pinned cell shows the player's alliance and its place, or stays hidden without one in
	/// the list.
	/// </summary>
	private void UpdateOwnAllianceCell()
	{
		rTopAllianceLeaderboardCell cellRef = leaderboardRef.topAlliancesLeaderboardPlayerCell;
		string ownAllianceId = Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceId;
		int index = ownAllianceId == null ? -1 : allianceList.FindIndex(delegate(mLeaderboardAllianceData data) { return data.AllianceID == ownAllianceId; });
		NGUITools.SetActive(cellRef.gameObject, index >= 0);
		if (index >= 0)
		{
			FillCell(cellRef, allianceList[index], index);
		}
	}

	/// <summary>
	/// The first six rows are made at once, each later one a frame after the one before.
	/// </summary>
	private IEnumerator PopulateScrollView()
	{
		NGUITools.DestroyChildren(leaderboardRef.topAlliancesLeaderboardGridView.transform);
		for (int i = 0; i < allianceList.Count; i++)
		{
			if (i >= 6)
			{
				yield return null;
			}
			GameObject cell = Object.Instantiate(CachedLeaderboardCellObject()) as GameObject;
			cell.transform.parent = leaderboardRef.topAlliancesLeaderboardGridView.transform;
			cell.transform.localPosition = Vector3.zero;
			cell.transform.localScale = Vector3.one;
			cell.name = CELL_LAYOUT + "_" + allianceList[i].AllianceID;
			rTopAllianceLeaderboardCell cellRef = cell.GetComponent<rTopAllianceLeaderboardCell>();
			// Odd rows get the dark overlay for striping.
			NGUITools.SetActive(cellRef.darkOverlay.gameObject, i % 2 != 0);
			FillCell(cellRef, allianceList[i], i);
			leaderboardRef.topAlliancesLeaderboardGridView.repositionNow = true;
		}
		leaderboardCoroutine = null;
	}

	private void FillCell(rTopAllianceLeaderboardCell cellRef, mLeaderboardAllianceData data, int index)
	{
		bool isOwn = data.AllianceID != null && data.AllianceID == Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceId;
		cellRef.allianceID = data.AllianceID;
		cellRef.serialNumberLabel.text = (index + 1) + ".";
		cellRef.allianceNameLabel.text = data.AllianceName;
		cellRef.honorpointsLabel.text = data.AllianceHonorPoints.ToString();
		cellRef.memberCountLabel.text = data.MemberCount.ToString();
		cellRef.sigilIcon.spriteName = Singleton<cAllianceUtills>.Instance.GetAllianceSigilName(data.SigilID);
		Singleton<cLocale>.Instance.SetLabelString("KEY_MEMBERS", cellRef.membersLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_INFO", cellRef.infoButtonLabel);
		NGUITools.SetActive(cellRef.playerRowBackground.gameObject, isOwn);
	}

	public Object CachedLeaderboardCellObject()
	{
		if (leaderboardCellObject == null)
		{
			leaderboardCellObject = Resources.Load(CELL_LAYOUT);
		}
		return leaderboardCellObject;
	}

	public void Close()
	{
		StopLeaderboardCoroutine();
		leaderboardRef = null;
		allianceList = null;
		leaderboardCellObject = null;
	}

	public void StopLeaderboardCoroutine()
	{
		if (leaderboardCoroutine != null)
		{
			StopCoroutine(leaderboardCoroutine);
			leaderboardCoroutine = null;
		}
	}
}
