/*
 * Lists the previous championship's winners. Open creates and pushes the panel once, then reads
 * cLeaderboard's PreviousTournamentWinnersList. It wraps each raw dictionary in
 * mLeaderboardPlayerData and passes the list first to ShowLeague for the header, then to
 * PopulateWinners for the rows. PopulateWinners keeps the hidden playerCell as a template,
 * destroys every other grid child and clones one cell per winner in list order. Close destroys the
 * panel and clears cLeaderboard's ArePreviousWinnersShowing flag.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The winners of the previous championship: their league, and one row per winner (from the
/// panel's row template) with honor points, prize and a scout button.
/// </summary>
public class cChampionshipWinnersPanel : Singleton<cChampionshipWinnersPanel>
{
	private GameObject winnersPanel;
	private rChampionshipWinnersPanel winnersPanelRef;

	protected cChampionshipWinnersPanel()
	{
	}

	public void Open()
	{
		if (winnersPanel == null)
		{
			winnersPanel = Instantiate(Resources.Load("ChampionshipWinnersPanel")) as GameObject;
			winnersPanel.name = "ChampionshipWinnersPanel";
			Singleton<cViewStack>.Instance.PushView(winnersPanel, Close, ViewScreen.Dialog);
			winnersPanel.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
			winnersPanel.transform.localPosition = Vector3.zero;
			winnersPanel.transform.localScale = Vector3.one;
			winnersPanelRef = winnersPanel.GetComponent<rChampionshipWinnersPanel>();
		}
		Singleton<cLocale>.Instance.SetLabelString("KEY_PREVIOUS_WINNERS", winnersPanelRef.previousWinnersTitleLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_CONGRATULATIONS", winnersPanelRef.congratulationsTitleLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_WINNERS", winnersPanelRef.winnersTitleLabel);

		List<mLeaderboardPlayerData> winners = new List<mLeaderboardPlayerData>();
		List<object> winnersList = Singleton<cLeaderboard>.Instance.PreviousTournamentWinnersList;
		// A null list shows an empty table. Each entry is cast with as, so an entry that is not a
		// dictionary reaches the constructor as null.
		if (winnersList != null)
		{
			foreach (object winner in winnersList)
			{
				winners.Add(new mLeaderboardPlayerData(winner as Dictionary<string, object>));
			}
		}
		ShowLeague(winners);
		PopulateWinners(winners);
	}

	/// <summary>
	/// The championship's league is the one its winners played in.
	/// </summary>
	private void ShowLeague(List<mLeaderboardPlayerData> winners)
	{
		// With no winners the header shows the player's own tournament league instead.
		string leagueId = (winners.Count > 0) ? winners[0].TournamentLeague : Singleton<cData>.Instance.PlayerData.TournamentLeague;
		mLeague league = GenericHelper.GetValue<string, mLeague>(Singleton<cData>.Instance.GameData.LeaguesData, leagueId);
		if (league == null)
		{
			winnersPanelRef.leagueTypeLabel.text = string.Empty;
			winnersPanelRef.leagueSubCategoryLabel.text = string.Empty;
			return;
		}
		winnersPanelRef.leagueTypeLabel.text = league.Name;
		// Category and Division are used as 1-based indexes. Category 2 picks
		// LEAGUE_BADGE_COLORS[1] and LEAGUE_TEXTHOLDERS[1]; Division 3 picks ROMAN_NUMERALS[2].
		winnersPanelRef.leagueTypeLabel.color = kLeaderboard.LEAGUE_BADGE_COLORS[league.Category - 1];
		winnersPanelRef.leagueSubCategoryLabel.text = kLeaderboard.ROMAN_NUMERALS[league.Division - 1];
		winnersPanelRef.leagueIcon.mainTexture = Singleton<cCatalog>.Instance.GetImage(league.ImageDic);
		winnersPanelRef.leagueTextholder.mainTexture = Resources.Load(kLeaderboard.LEAGUE_TEXTHOLDERS[league.Category - 1]) as Texture;
	}

	private void PopulateWinners(List<mLeaderboardPlayerData> winners)
	{
		// The template stays in the grid but inactive, so it never shows as a row and can be
		// cloned each time Open runs.
		NGUITools.SetActive(winnersPanelRef.playerCell, false);
		Transform grid = winnersPanelRef.gridView.transform;
		// Walks backwards while destroying children. Destroy only takes effect at the end of the
		// frame, so the new cells are added while the old ones are still children.
		for (int i = grid.childCount - 1; i >= 0; i--)
		{
			GameObject child = grid.GetChild(i).gameObject;
			if (child != winnersPanelRef.playerCell)
			{
				Destroy(child);
			}
		}
		for (int i = 0; i < winners.Count; i++)
		{
			mLeaderboardPlayerData winner = winners[i];
			GameObject cell = Instantiate(winnersPanelRef.playerCell) as GameObject;
			cell.name = "winner" + (i + 1);
			cell.transform.parent = grid;
			cell.transform.localPosition = Vector3.zero;
			cell.transform.localScale = Vector3.one;
			NGUITools.SetActive(cell, true);
			rChampionshipWinnersCell cellRef = cell.GetComponent<rChampionshipWinnersCell>();
			cellRef.serialNumberLabel.text = (i + 1) + ".";
			cellRef.playerNameLabel.text = winner.PlayerName;
			// The alliance name is compared with the localized no-alliance text. When they are
			// equal, the row gets no sigil and no alliance label.
			bool hasAlliance = winner.AllianceName != Singleton<cLocale>.Instance.GetString("KEY_NO_ALLIANCE");
			NGUITools.SetActive(cellRef.sigilIconHolder.gameObject, hasAlliance);
			NGUITools.SetActive(cellRef.allianceNameLabel.gameObject, hasAlliance);
			if (hasAlliance)
			{
				cellRef.sigilIcon.spriteName = Singleton<cAllianceUtills>.Instance.GetAllianceSigilName(winner.SigilID);
				cellRef.allianceNameLabel.text = winner.AllianceName;
			}
			cellRef.honorpointsLabel.text = winner.Honorpoints.ToString();
			cellRef.prizeLabel.text = winner.LeagueRewardBase.Gems.ToString();
			Singleton<cLocale>.Instance.SetLabelString("KEY_SCOUT", cellRef.scoutButtonLabel);
			// The player's own row is found by name. It gets the highlight background and no scout
			// button.
			bool isPlayer = winner.PlayerName == Singleton<cData>.Instance.PlayerData.PlayerName;
			NGUITools.SetActive(cellRef.playerRowBackground.gameObject, isPlayer);
			NGUITools.SetActive(cellRef.scoutButton.gameObject, !isPlayer);
			// Odd indexes (the 2nd, 4th, ... rows) get the dark overlay for striping, except the
			// player's row, which has its own background.
			NGUITools.SetActive(cellRef.darkOverlay.gameObject, i % 2 != 0 && !isPlayer);
		}
		// Asks the grid to lay the new cells out, because each was placed at the origin.
		winnersPanelRef.gridView.repositionNow = true;
	}

	public void Close()
	{
		if (winnersPanel == null)
		{
			return;
		}
		Singleton<cViewStack>.Instance.PopView(winnersPanel);
		Destroy(winnersPanel);
		winnersPanel = null;
		winnersPanelRef = null;
		Singleton<cLeaderboard>.Instance.ArePreviousWinnersShowing = false;
	}
}
