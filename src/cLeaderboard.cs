/*
 * Coordinates the leaderboard screen: it tracks which tab is open, stores the lists that
 * cLeaderboardServer fills, and forwards tab, popup and close actions to cLeaderboardView and the
 * per-tab singletons. Open shows the view, opens the remembered tab and may request fresh data.
 * Every tab switch first hides the old tab's container and stops its coroutine. Close wipes the
 * lists and resets the remembered tab to Championship, while CloseWithoutRemovingData remembers
 * the current tab for the next Open. The countdown enumerator started by cJoinLeagueChampionship
 * is held here so it can be cleared on refresh and close.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class cLeaderboard : Singleton<cLeaderboard> {
	/// <summary>
	/// Stored by Open and handed to the championship tab view each time that tab is selected.
	/// </summary>
	private bool shouldSendServerCall;
	private bool isOpen;
	private List<object> leagueLeaderboardList;
	private List<object> leagueStarsLeaderboardList;
	private List<object> topPlayersLeaderboardList;
	private List<object> topAlliancesLeaderboardList;
	private List<object> previousTournamentWinnersList;
	/// <summary>
	/// Set by cJoinLeagueChampionship through TimerCoroutine. A non-null value means a countdown
	/// was started and not yet cleared here.
	/// </summary>
	private IEnumerator timerCoroutine;

	private bool arePreviousWinnersShowing;
	/// <summary>
	/// Reset to false by Open, UpdateLeaderboardView and Close; nothing in this class sets it true,
	/// which happens only through the IsPublishingResults setter.
	/// </summary>
	private bool isPublishingResults;

	/// <summary>
	/// currentTab starts as None, the enum default, meaning no tab is open. tabNumber is the tab
	/// the next Open shows and starts as Championship.
	/// </summary>
	private CurrentTab currentTab, tabNumber = CurrentTab.Championship;

	/// <summary>
	/// Values 1 to 4 are cast to int and used by cLeaderboardView as 1-based tab indices, so
	/// Championship maps to index 0 of the view's tab lists. Keep this order in step with those
	/// lists.
	/// </summary>
	public enum CurrentTab{
		None,
		Championship,
		LeagueStars,
		TopPlayers,
		TopAlliances
	}

	/// <summary>
	/// Order matters here: the view must be open before OpenDesiredTab uses its references, and the
	/// server request and winners panel follow the tab selection.
	/// </summary>
	public void Open(bool shouldSendServerCall = true, bool areShowingResults = false){
		Singleton<cHUD>.Instance.DisableHud();
		Singleton<cAudioUtilities>.Instance.PlayBgmLeaderboard();
		this.shouldSendServerCall = shouldSendServerCall;
		isOpen = true;
		arePreviousWinnersShowing = false;
		isPublishingResults = false;
		Singleton<cLeaderboardView>.Instance.Open();
		OpenDesiredTab();
		if(shouldSendServerCall){
			Singleton<cLeaderboardServer>.Instance.GetLeaderboards();
		}
		if(areShowingResults){
			ShowPreviousWinners();
		}
	}

	public void UpdateLeaderboardView(){
		isPublishingResults = false;
		// Stopping and nulling the timer lets the rebuilt championship tab start a fresh
		// countdown.
		if(timerCoroutine != null){
			StopCoroutine(timerCoroutine);
			timerCoroutine = null;
		}
		// Resetting to None defeats OpenChampionshipTab's already-open early return and makes
		// HandlePreviouslyOpenedTab skip hiding, so the tab is rebuilt in place. Other tabs are
		// left untouched.
		if(currentTab == CurrentTab.Championship){
			currentTab = CurrentTab.None;
			OpenChampionshipTab();
		}
	}

	/// <summary>
	/// None, or any value outside the enum, falls back to Championship.
	/// </summary>
	public void OpenDesiredTab(){
		switch(tabNumber){
			case CurrentTab.Championship : OpenChampionshipTab();	 break;
			case CurrentTab.LeagueStars  : OpenLeagueStarsTab();	 break;
			case CurrentTab.TopPlayers   : OpenTopPlayersTab();		 break;
			case CurrentTab.TopAlliances : OpenTopAlliancesTab();	 break;
			default 					 : OpenChampionshipTab();	 break;
		}
	}

	public void OpenChampionshipTab(){
		// Re-selecting the open tab is ignored, so repeated clicks don't rebuild it; the other
		// Open methods below follow the same rule.
		if(currentTab == CurrentTab.Championship){
			return;
		}
		HandlePreviouslyOpenedTab();
		currentTab = CurrentTab.Championship;
		Singleton<cLeaderboardView>.Instance.SelectChampionshipTab((int)currentTab, shouldSendServerCall);
	}

	public void OpenLeagueStarsTab(){
		if(currentTab == CurrentTab.LeagueStars){
			return;
		}
		HandlePreviouslyOpenedTab();
		currentTab = CurrentTab.LeagueStars;
		Singleton<cLeaderboardView>.Instance.SelectLeagueStarsTab((int)currentTab);
	}

	public void OpenTopPlayersTab(){
		if(currentTab == CurrentTab.TopPlayers){
			return;
		}
		HandlePreviouslyOpenedTab();
		currentTab = CurrentTab.TopPlayers;
		Singleton<cLeaderboardView>.Instance.SelectTopPlayersTab((int)currentTab);
	}

	public void OpenTopAlliancesTab(){
		if(currentTab == CurrentTab.TopAlliances){
			return;
		}
		HandlePreviouslyOpenedTab();
		currentTab = CurrentTab.TopAlliances;
		Singleton<cLeaderboardView>.Instance.SelectTopAlliancesTab((int)currentTab);
	}

	/// <summary>
	/// Skipped when nothing is open, as after Close, CloseWithoutRemovingData or the reset in
	/// UpdateLeaderboardView.
	/// </summary>
	public void HandlePreviouslyOpenedTab(){
		if(currentTab != CurrentTab.None){
			Singleton<cLeaderboardView>.Instance.HidePreviousTabContainer((int)currentTab);
			StopPreviousLeaderboardCoroutine((int)currentTab);
		}
	}

	public void CloseWithoutRemovingData(){
		// Saved before currentTab is reset to None, so the next Open reopens this tab.
		tabNumber = currentTab;
		currentTab = CurrentTab.None;
		if(timerCoroutine != null){
			StopCoroutine(timerCoroutine);
			timerCoroutine = null;
		}
		if(arePreviousWinnersShowing){
			Singleton<cChampionshipWinnersPanel>.Instance.Close();
			Singleton<cLeaderboard>.Instance.ArePreviousWinnersShowing = true;
		}
		// Runs each tab singleton's Close, but unlike Close this method keeps the data lists set.
		ClearAllTabsData();
		Singleton<cHUD>.Instance.EnableHud();
		Singleton<cLeaderboardView>.Instance.Close();
	}

	public void Close(){
		if(timerCoroutine != null){
			StopCoroutine(timerCoroutine);
			timerCoroutine = null;
		}
		isOpen = false;
		arePreviousWinnersShowing = false;
		isPublishingResults = false;
		currentTab = CurrentTab.None;
		tabNumber = CurrentTab.Championship;
		leagueLeaderboardList = null;
		leagueStarsLeaderboardList = null;
		topPlayersLeaderboardList = null;
		topAlliancesLeaderboardList = null;
		ClearAllTabsData();
		Singleton<cLeaderboardView>.Instance.Close();
		Singleton<cHUD>.Instance.EnableHud();
		Singleton<cAudioUtilities>.Instance.PlayBgmIsomap();
		// If raids is still open, its view is re-enabled after the HUD.
		if (Singleton<cRaids>.Instance.isOpen){
			Singleton<cRaidsView>.Instance.EnableRaidsView();
		}
	}

	public void ClearAllTabsData(){
		Singleton<cJoinLeagueChampionship>.Instance.Close();
		Singleton<cLeagueLeaderboard>.Instance.Close();
		Singleton<cLeagueStarsLeaderboard>.Instance.Close();
		Singleton<cTopPlayersLeaderboard>.Instance.Close();
		Singleton<cTopAllianceLeaderboard>.Instance.Close();
	}

	/// <summary>
	/// Takes the int form of CurrentTab; unknown values are treated as Championship.
	/// </summary>
	public void StopPreviousLeaderboardCoroutine(int previousTab){
		switch(previousTab){
			case (int)CurrentTab.Championship : StopChampionshipLeaderboardCoroutine();	break;
			case (int)CurrentTab.LeagueStars  : StopLeagueStarsLeaderboardCoroutine();		break;
			case (int)CurrentTab.TopPlayers   : StopTopPlayersLeaderboardCoroutine();		break;
			case (int)CurrentTab.TopAlliances : StopTopAlliancesLeaderboardCoroutine();		break;
			default 						  : StopChampionshipLeaderboardCoroutine();		break;
		}
	}

	public void StopChampionshipLeaderboardCoroutine(){
		// Uses the same condition under which cLeaderboardView shows cLeagueLeaderboard instead of
		// the join screen, so only a league leaderboard that was shown has its coroutine stopped.
		if(Singleton<cData>.Instance.PlayerData.TournamentLeague!="5010" || Singleton<cData>.Instance.PlayerData.TournamentGroup!="5010"){
			Singleton<cLeagueLeaderboard>.Instance.StopLeaderboardCoroutine();
		}
	}

	public void StopLeagueStarsLeaderboardCoroutine(){
		Singleton<cLeagueStarsLeaderboard>.Instance.StopLeaderboardCoroutine();
	}

	public void StopTopPlayersLeaderboardCoroutine(){
		Singleton<cTopPlayersLeaderboard>.Instance.StopLeaderboardCoroutine();
	}

	public void StopTopAlliancesLeaderboardCoroutine(){
		Singleton<cTopAllianceLeaderboard>.Instance.StopLeaderboardCoroutine();
	}

	// ......................POPUP METHODS.............................

	public void GetLeaderboardAfterPoll(){
		// The flag doubles as a guard: while winners are showing, further poll triggers send no
		// request. On success, GetLeaderboards(true) rebuilds the championship tab and opens the
		// winners panel.
		if(arePreviousWinnersShowing){
			return;
		}
		arePreviousWinnersShowing = true;
		Singleton<cLeaderboardServer>.Instance.GetLeaderboards(true);
	}

	public void LoadLeagueLeaderboard(){
		Singleton<cLeagueLeaderboard>.Instance.LoadLeagueLeaderBoard();
	}

	public void ShowLeaguesInfo(){
		Singleton<cLeaguesInfoPanel>.Instance.Open();
	}

	public void ShowPreviousWinners(){
		arePreviousWinnersShowing = true;
		Singleton<cChampionshipWinnersPanel>.Instance.Open();
	}

	public void ScoutPlayer(string playerName){
		Singleton<cIso>.Instance.GetUserInventory(playerName);
	}

	public void OpenAllianceInfo(string allianceID){
		Singleton<cAllianceManager>.Instance.OpenAllianceInfo(allianceID, cAllianceInfoUpdated.PreviousView.Leaderboard);
	}

	public void UpdateTopAllianceLeaderboard(){
		Singleton<cTopAllianceLeaderboard>.Instance.LoadTopAlliancesLeaderBoard();
	}

	/// <summary>
	/// Close runs first, so the HUD is re-enabled and, if raids is already open, its view is
	/// restored. Otherwise the HUD raid action opens it.
	/// </summary>
	public void GoToRaids(){
		Close();
		if(!Singleton<cRaids>.Instance.isOpen){
			Singleton<cHUD>.Instance.RaidsClicked();
		}
	}

	// ........................GETTERS - SETTERS....................................

	public List<object> LeagueLeaderboardList {
		get { return leagueLeaderboardList; }
		set { leagueLeaderboardList = value; }
	}

	public List<object> LeagueStarsLeaderboardList {
		get { return leagueStarsLeaderboardList; }
		set { leagueStarsLeaderboardList = value; }
	}

	public List<object> TopPlayersLeaderboardList {
		get { return topPlayersLeaderboardList; }
		set { topPlayersLeaderboardList = value; }
	}

	public List<object> TopAlliancesLeaderboardList {
		get { return topAlliancesLeaderboardList; }
		set { topAlliancesLeaderboardList = value; }
	}

	public List<object> PreviousTournamentWinnersList {
		get { return previousTournamentWinnersList; }
		set { previousTournamentWinnersList = value; }
	}

	public bool IsOpen {
		get { return isOpen; }
	}

	public bool ArePreviousWinnersShowing {
		get { return arePreviousWinnersShowing; }
		set { arePreviousWinnersShowing = value; }
	}

	public bool IsPublishingResults {
		get { return isPublishingResults; }
		set { isPublishingResults = value; }
	}

	public IEnumerator TimerCoroutine {
		get { return timerCoroutine; }
		set { timerCoroutine = value; }
	}
}
