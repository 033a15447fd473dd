/*
 * Fills the championship join screen, which cLeaderboardView shows when the player's
 * TournamentLeague and TournamentGroup both equal a fixed code. Show reads the tournament timing
 * fields in cData to choose which intro, countdown and start labels are visible, then localizes
 * the labels and draws the player's league badge. When a countdown is due, Show starts
 * StartTournamentTimer and stores the enumerator in cLeaderboard.TimerCoroutine, so a repeat Show
 * while one is stored starts no second timer. Each second, Tick redraws the remaining time and
 * decrements the shared TimeToNextTournament.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using DG.Tweening;


public class cJoinLeagueChampionship : Singleton<cJoinLeagueChampionship> {
	/// <summary>
	/// Set by Show and cleared by Close. The timer coroutine and every label update go through it,
	/// so it must be set before Tick or DisplayTime run.
	/// </summary>
	private rLeaderboard leaderboardRef;

	public void Show(rLeaderboard leaderboardReference){
		leaderboardRef = leaderboardReference;
		// A remaining time of -1 leads to the pre-tournament branches, and a positive one shows
		// the intro labels and raids button; any other value (0 or below -1) leaves visibility as
		// it was.
		if(Singleton<cData>.Instance.GameData.Tournament.TournamentRemainingTime == -1){
			if(Singleton<cData>.Instance.GameData.Tournament.TimeToNextTournament > 0){
				NGUITools.SetActive(leaderboardRef.championshipIntroLabel1.gameObject, false);
				NGUITools.SetActive(leaderboardRef.championshipIntroLabel2.gameObject, false);
				NGUITools.SetActive(leaderboardRef.goToRaidsButton.gameObject, false);
				NGUITools.SetActive(leaderboardRef.championshipStartLabel.gameObject, true);
				NGUITools.SetActive(leaderboardRef.championshipStartTimerLabel.gameObject, true);
				Singleton<cLocale>.Instance.SetLabelString("KEY_CHAMPIONSHIP_STARTS_IN", leaderboardRef.championshipStartLabel);
				// Repeated Show calls reuse the stored countdown instead of starting a second one,
				// which would decrement the shared time twice per second.
				if(Singleton<cLeaderboard>.Instance.TimerCoroutine == null){
					Singleton<cLeaderboard>.Instance.TimerCoroutine = StartTournamentTimer();
					StartCoroutine(Singleton<cLeaderboard>.Instance.TimerCoroutine);
				}
			} else if(Singleton<cData>.Instance.GameData.Tournament.TimeToNextTournament == -1){
				NGUITools.SetActive(leaderboardRef.championshipIntroLabel1.gameObject, false);
				NGUITools.SetActive(leaderboardRef.championshipIntroLabel2.gameObject, false);
				NGUITools.SetActive(leaderboardRef.goToRaidsButton.gameObject, false);
				NGUITools.SetActive(leaderboardRef.championshipStartLabel.gameObject, true);
				NGUITools.SetActive(leaderboardRef.championshipStartTimerLabel.gameObject, false);
				Singleton<cLocale>.Instance.SetLabelString("KEY_CHAMPIONSHIP_STARTING_SOON", leaderboardRef.championshipStartLabel);
			}
		} else if(Singleton<cData>.Instance.GameData.Tournament.TournamentRemainingTime > 0){
			NGUITools.SetActive(leaderboardRef.championshipIntroLabel1.gameObject, true);
			NGUITools.SetActive(leaderboardRef.championshipIntroLabel2.gameObject, true);
			NGUITools.SetActive(leaderboardRef.goToRaidsButton.gameObject, true);
			NGUITools.SetActive(leaderboardRef.championshipStartLabel.gameObject, false);
			NGUITools.SetActive(leaderboardRef.championshipStartTimerLabel.gameObject, false);
		}
		// The previous-winners button appears only when IsInPreviousTournament equals this exact
		// string.
		if(Singleton<cData>.Instance.PlayerData.IsInPreviousTournament=="5002"){
			NGUITools.SetActive(leaderboardRef.joinScreenPreviousWinnersButton.gameObject, true);
		} else {
			NGUITools.SetActive(leaderboardRef.joinScreenPreviousWinnersButton.gameObject, false);
		}
		LocalizeAllLabels();
		ShowPlayerLeague();
	}

	public IEnumerator StartTournamentTimer(){
		// Loops once a second until the tournament model reports no time left or Close nulls
		// leaderboardRef. The null check keeps Tick away from the labels of a closed screen.
		while(Singleton<cData>.Instance.GameData.Tournament.isTimeToNextTournamentRemaining() && leaderboardRef != null){
			Tick();
			yield return new WaitForSeconds(1f);
		}
		// Only a countdown that reached exactly 0 while the screen is still open switches to the
		// intro labels and raids button.
		if(Singleton<cData>.Instance.GameData.Tournament.TimeToNextTournament == 0 && leaderboardRef != null){
			NGUITools.SetActive(leaderboardRef.championshipIntroLabel1.gameObject, true);
			NGUITools.SetActive(leaderboardRef.championshipIntroLabel2.gameObject, true);
			NGUITools.SetActive(leaderboardRef.goToRaidsButton.gameObject, true);
			NGUITools.SetActive(leaderboardRef.championshipStartLabel.gameObject, false);
			NGUITools.SetActive(leaderboardRef.championshipStartTimerLabel.gameObject, false);
		}
	}

	/// <summary>
	/// Shows the value before decrementing it, so 3 displays 03s and leaves 2. At 0 or below,
	/// nothing is drawn or changed.
	/// </summary>
	public void Tick(){
		if(Singleton<cData>.Instance.GameData.Tournament.TimeToNextTournament > 0){
			NGUITools.SetActive(leaderboardRef.championshipIntroLabel1.gameObject, false);
			NGUITools.SetActive(leaderboardRef.championshipIntroLabel2.gameObject, false);
			NGUITools.SetActive(leaderboardRef.goToRaidsButton.gameObject, false);
			NGUITools.SetActive(leaderboardRef.championshipStartLabel.gameObject, true);
			NGUITools.SetActive(leaderboardRef.championshipStartTimerLabel.gameObject, true);

			DisplayTime(Singleton<cData>.Instance.GameData.Tournament.TimeToNextTournament);
			Singleton<cData>.Instance.GameData.Tournament.TimeToNextTournament--;
		}
	}

	/// <summary>
	/// Splits seconds into days, hours, minutes and seconds, dropping leading zero units. For
	/// example, 90061 gives 1, 1, 1, 1 and shows 01d 01h 01m 01s, while 125 shows 02m 05s.
	/// </summary>
	private void DisplayTime(int timeToNextTournament){
		int days = timeToNextTournament / 86400;
		int hours = (timeToNextTournament % 86400) / 3600;
		int minutes = ((timeToNextTournament % 86400) % 3600) / 60;
		int seconds = ((timeToNextTournament % 86400) % 3600) % 60;

		if(days == 0 && hours == 0 && minutes == 0){
			leaderboardRef.championshipStartTimerLabel.text = string.Format("{0:D2}s", seconds);
		} else if(days == 0 && hours == 0){
			leaderboardRef.championshipStartTimerLabel.text = string.Format("{0:D2}m {1:D2}s", minutes, seconds);
		} else if(days == 0){
			leaderboardRef.championshipStartTimerLabel.text = string.Format("{0:D2}h {1:D2}m {2:D2}s", hours, minutes, seconds);
		} else{
			leaderboardRef.championshipStartTimerLabel.text = string.Format("{0:D2}d {1:D2}h {2:D2}m {3:D2}s", days, hours, minutes, seconds);
		}
	}

	private void LocalizeAllLabels(){
		Singleton<cLocale>.Instance.SetLabelString("KEY_CHAMPIONSHIP_INTRO_1", leaderboardRef.championshipIntroLabel1);
		Singleton<cLocale>.Instance.SetLabelString("KEY_CHAMPIONSHIP_INTRO_2", leaderboardRef.championshipIntroLabel2);
		Singleton<cLocale>.Instance.SetLabelString("KEY_PREVIOUS_WINNERS", leaderboardRef.joinScreenPreviousWinnersButtonLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_YOUR_LEAGUE", leaderboardRef.yourLeagueLabel);
	}

	/// <summary>
	/// Looks up the league by the player's CurrentLeague key in LeaguesData, which
	/// cLeagueHelper.ParseData fills. Category and Division are 1-based, so Category 1 picks the
	/// first text-holder texture and Division 2 the second roman numeral.
	/// </summary>
	private void ShowPlayerLeague() {
		mLeague mLeagueObj = GenericHelper.GetValue<string, mLeague>(Singleton<cData>.Instance.GameData.LeaguesData, Singleton<cData>.Instance.PlayerData.CurrentLeague);
		NGUITools.SetActive(leaderboardRef.joinChampionshipLeagueContainer.gameObject, true);
		leaderboardRef.leagueBadgeImage.mainTexture = Singleton<cCatalog>.Instance.GetImage(mLeagueObj.ImageDic);
		leaderboardRef.leagueBadgeTextHolder.mainTexture = Resources.Load(kLeaderboard.LEAGUE_TEXTHOLDERS[mLeagueObj.Category - 1]) as Texture;
		leaderboardRef.leagueSubCategoryLabel.text = kLeaderboard.ROMAN_NUMERALS[mLeagueObj.Division - 1];
		leaderboardRef.leagueLabel.text = mLeagueObj.Name;
	}

	/// <summary>
	/// Called from cLeaderboard.ClearAllTabsData each time the leaderboard closes.
	/// </summary>
	public void Close() {
		leaderboardRef = null;
	}
}
