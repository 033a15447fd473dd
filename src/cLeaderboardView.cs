/*
 * Owns the leaderboard panel object and its rLeaderboard references, and switches the visible tab
 * for cLeaderboard. Open creates and places the panel only once per open/close cycle, registering
 * cLeaderboard.Close with the view stack; Close pops and destroys it. Open must therefore run
 * before any Select call. Each Select method highlights its tab through SelectTab, then hands
 * leaderboardRef to that tab's singleton to fill.
 */
using UnityEngine;
using DG.Tweening;

public class cLeaderboardView : Singleton<cLeaderboardView> {
	private GameObject leagueLeaderboard;
	private rLeaderboard leaderboardRef;

	public void Open(){
		// Registers cLeaderboard.Close with the view stack so popping closes the whole
		// leaderboard. The panel is parented under the HUD camera with a reset position and scale.
		if(leagueLeaderboard == null){
			leagueLeaderboard = Singleton<cViewCache>.Instance.GetView("LeaderboardPanel");
			Singleton<cViewStack>.Instance.PushView(leagueLeaderboard, Singleton<cLeaderboard>.Instance.Close, ViewScreen.FullScreenBlurr);
			leagueLeaderboard.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
			leagueLeaderboard.transform.localPosition = Vector3.zero;
			leagueLeaderboard.transform.localScale = Vector3.one;
		}
		leaderboardRef = leagueLeaderboard.gameObject.GetComponent<rLeaderboard>();
		LocalizeAllLabels();
	}

	public void LocalizeAllLabels(){
		Singleton<cLocale>.Instance.SetLabelString("KEY_LEAGUES", leaderboardRef.tabLabelList[0]);
		Singleton<cLocale>.Instance.SetLabelString("KEY_LEAGUE_STARS", leaderboardRef.tabLabelList[1]);
		Singleton<cLocale>.Instance.SetLabelString("KEY_TOP_PLAYERS", leaderboardRef.tabLabelList[2]);
		Singleton<cLocale>.Instance.SetLabelString("KEY_TOP_ALLIANCES", leaderboardRef.tabLabelList[3]);
	}

	public void Close(){
		Singleton<cViewStack>.Instance.PopView(leagueLeaderboard);
		leagueLeaderboard = null;
		Destroy(leaderboardRef.gameObject);
		leaderboardRef = null;
	}

	public void SelectChampionshipTab(int tabNumber, bool isServerCallSent){
		SelectTab(tabNumber);
		// Both containers are hidden first, then one is shown: the join screen when
		// TournamentLeague and TournamentGroup both equal this code, otherwise the league
		// leaderboard.
		NGUITools.SetActive(leaderboardRef.joinChampionshipLeagueContainer.gameObject, false);
		NGUITools.SetActive(leaderboardRef.leagueLeaderboardContainer.gameObject, false);
		if(Singleton<cData>.Instance.PlayerData.TournamentLeague=="5010" && Singleton<cData>.Instance.PlayerData.TournamentGroup=="5010"){
			Singleton<cJoinLeagueChampionship>.Instance.Show(leaderboardRef);
		} else {
			Singleton<cLeagueLeaderboard>.Instance.Show(leaderboardRef, isServerCallSent);
		}
	}

	public void SelectLeagueStarsTab(int tabNumber){
		SelectTab(tabNumber);
		Singleton<cLeagueStarsLeaderboard>.Instance.Show(leaderboardRef);
	}

	public void SelectTopPlayersTab(int tabNumber){
		SelectTab(tabNumber);
		Singleton<cTopPlayersLeaderboard>.Instance.Show(leaderboardRef);
	}

	public void SelectTopAlliancesTab(int tabNumber){
		SelectTab(tabNumber);
		Singleton<cTopAllianceLeaderboard>.Instance.Show(leaderboardRef);
	}

	/// <summary>
	/// tabNumber is 1-based, so 1 selects index 0. All tabs are reset to unselected before the
	/// chosen one is marked, since marking it first would be undone by the loop.
	/// </summary>
	public void SelectTab(int tabNumber){
		NGUITools.SetActive(leaderboardRef.leaderBoardTabsItemsContainer[tabNumber-1].gameObject, true);
		for(int i=0;i<leaderboardRef.tabList.Count;i++){
			UpdateLeaderboardTab(leaderboardRef.tabList[i], leaderboardRef.tabLabelList[i], false);
		}
		UpdateLeaderboardTab(leaderboardRef.tabList[tabNumber-1], leaderboardRef.tabLabelList[tabNumber-1], true);
	}

	public void UpdateLeaderboardTab(UIButton tab, UILabel tabLabel, bool state){
		if(state){
			tab.normalSprite = "tabSelected";
			Sequence mySequence = DOTween.Sequence();
			// The glow line tweens over 0.4 seconds to the chosen tab's local x position.
			mySequence.Append(leaderboardRef.tabGlowLine.transform.DOLocalMoveX(tab.transform.localPosition.x, 0.4f, false)).Play();
			GenericHelper.SetSelectedTabTextColor(tabLabel);
		} else {
			tab.normalSprite = "tabUnselected";
			tab.defaultColor = tab.hover;
			GenericHelper.SetUnselectedTabTextColor(tabLabel);
		}
	}

	public void HidePreviousTabContainer(int tabNumber) {
		NGUITools.SetActive(leaderboardRef.leaderBoardTabsItemsContainer[tabNumber-1].gameObject, false);
	}
}
