/*
 * Opens the leaderboard from the town HUD and checks each of its screens against the copied server
 * answers: the tabs, the leagues info, the previous winners, the championship reward, the join
 * countdown and a joined player's group. OpenLeaderboard first closes the championship reward
 * panel that appears when the leaderboard opens. The static helpers return changed data folders
 * for LaunchTown: ScoutEchoesTheName changes the scout answer's owner name so that the tests can
 * tell whom they scouted, and TournamentRunning sets a running tournament, joined to group g7 if
 * asked.
 */
using UnityEngine;
using Xunit;

public class EventsLeaderboardTests : EventsTest
{
	/// <summary>The leaderboard opened from the HUD, past the championship reward it shows first.</summary>
	void OpenLeaderboard ()
	{
		Do ("tap leaderboardsBtn");
		// The reward panel appears only after the server answers, so the test waits for its close
		// button before tapping it.
		Until (() => Shown ("ChampionshipRewardPanel/closeButton"));
		Do ("tap ChampionshipRewardPanel/closeButton");
	}

	/// <summary>The scouted town's owner is named as asked, so that a test can tell whom it scouted.</summary>
	static string ScoutEchoesTheName (string data)
	{
		// The owner name field becomes "{{1}}"; the scout tests then read the tapped player's own
		// name, Fenna or Brenna, back from the SpyHUD.
		return Change (data, "gui/f", answer => answer ["i4"] ["i31"] = "{{1}}");
	}

	static string TournamentRunning (bool joined)
	{
		return DataWith ("gu/f", start => {
			// The tests use i3473 set to 7200 for a tournament in progress; joining also sets
			// i3462 to "1" and group i3463 to "g7".
			start ["i3469"] ["i3473"] = 7200;
			if (joined) {
				start ["i4"] ["i3462"] = "1";
				start ["i4"] ["i3463"] = "g7";
			}
		});
	}

	[Fact]
	public void LeaderboardButtonShowsEachTabFromTheServer ()
	{
		LaunchTown ();
		OpenLeaderboard ();
		Assert.Equal ("Bronze", Label ("joinChampionshipLeagueContainer/leagueLabel"));

		Do ("tap LeaderboardPanel(Clone)/tabList1");
		Assert.Equal (new[] { "Dalia", "Brenna", "Aldric", "Corvin", "Edric" }, Column ("leagueStarsLeaderboardGridView", "playerNameLabel"));
		Assert.Equal ("14", Label ("leagueStarsPlayerCell/leagueStarsLabel"));

		Do ("tap LeaderboardPanel(Clone)/tabList2");
		Assert.Equal (new[] { "2600", "1880", "1420", "1250", "760" }, Column ("topPlayersLeaderboardGridView", "honorpointsLabel"));
		Assert.Equal ("4.", Label ("topPlayersLeaderboardPlayerCell/serialNumberLabel"));

		Do ("tap LeaderboardPanel(Clone)/tabList3");
		Assert.Equal (new[] { "Iron Wolves", "Sun Guard" }, Column ("topAlliancesLeaderboardGridView", "allianceNameLabel"));

		Do ("tap LeaderboardPanel(Clone)/closeButton");
		Assert.False (Shown ("LeaderboardPanel(Clone)"));
		Assert.True (Shown ("leaderboardsBtn"));
	}

	[Fact]
	public void LeaguesInfoShowsEachLeagueAndTurnsACardToItsDivisions ()
	{
		LaunchTown ();
		OpenLeaderboard ();
		Do ("tap joinLeaguesInfoButton");
		Assert.Equal ("Bronze", Label ("leagueInfoList0/leagueInfoCard/leagueNameLabel"));
		Assert.Equal ("2000 - 3999", Label ("leagueInfoList1/leagueInfoCard/honorPointsRangeLabel"));
		Assert.Equal ("500", Label ("LeaguesInfoPanel/bonusLootValue"));

		Do ("tap leagueInfoList0");
		Assert.True (Shown ("leagueInfoList0/leagueSummaryCard"));
		Assert.False (Shown ("leagueInfoList0/leagueInfoCard"));
		Assert.Equal ("0 - 1999", Label ("leagueInfoList0/honorLimitLabelList0"));

		Do ("tap LeaguesInfoPanel/closeButton");
		Assert.False (Shown ("LeaguesInfoPanel"));
	}

	[Fact]
	public void PreviousWinnersAreListedAndOneIsScouted ()
	{
		LaunchTown (ScoutEchoesTheName (CopyOfData ()));
		OpenLeaderboard ();
		Do ("tap joinScreenPreviousWinnersButton");
		Assert.Equal ("Silver", Label ("ChampionshipWinnersPanel/leagueTypeLabel"));
		Assert.Equal (new[] { "Dalia", "Fenna", "Gareth" }, Column ("ChampionshipWinnersPanel/winnersScrollView/gridView", "playerNameLabel"));
		Assert.Equal ("60", Label ("winner2/prizeLabel"));

		Do ("tap winner2/scoutButton");
		Until (() => Shown ("SpyHUD(Clone)/playerNameLabel"));
		Assert.Equal ("Fenna", Label ("SpyHUD(Clone)/playerNameLabel"));
	}

	[Fact]
	public void AChampionshipRewardIsClaimedFromTheServer ()
	{
		LaunchTown ();
		Do ("tap leaderboardsBtn");
		Until (() => Shown ("ChampionshipRewardPanel/claimableRewardsContainer/claimButton"));
		Assert.Equal ("You placed 2 in Bronze!", Label ("winnerPlaceDetailLabel"));
		Assert.Equal ("30", Label ("gemRewardLabel"));

		Do ("tap ChampionshipRewardPanel/claimableRewardsContainer/claimButton");
		Until (() => Shown ("claimedRewardsContainer"));
		Assert.Equal ("+30", Label ("rewardedGemsLabel"));
		// Claiming adds the 30 gems: the 230 seen by the unclaimed test, plus 30, gives 260.
		Assert.Equal (260, Player.Gems);
		Assert.Equal (16, Player.LeagueStars);

		Do ("tap ChampionshipRewardPanel/closeButton");
		// Once the reward is claimed, closing the panel hides the HUD's reward icon.
		Assert.False (Singleton<cHUD>.Instance.hudRefs.claimChampionshipRewardIcon.gameObject.activeSelf);
	}

	[Fact]
	public void AnUnclaimedChampionshipRewardLeavesTheLeaderboardButtonGlowing ()
	{
		LaunchTown ();
		OpenLeaderboard ();
		// Closing the panel without claiming leaves the gems at 230 and keeps the icon shown.
		Assert.Equal (230, Player.Gems);
		Assert.True (Singleton<cHUD>.Instance.hudRefs.claimChampionshipRewardIcon.gameObject.activeSelf);
	}

	[Fact]
	public void BeforeTheChampionshipTheJoinScreenCountsDownToGoToRaids ()
	{
		// With i3474 set to 2, the countdown is still running when the panel opens.
		LaunchTown (DataWith ("gu/f", start => start ["i3469"] ["i3474"] = 2));
		OpenLeaderboard ();
		Assert.Equal ("III", Label ("joinChampionshipLeagueContainer/leagueSubCategoryLabel"));
		Assert.Equal ("Championship starts in", Label ("championshipStartLabel"));
		Assert.False (Shown ("goToRaidsButton"));

		// After waiting 3, the countdown set to 2 has ended, and the join screen replaces the
		// start label with goToRaidsButton.
		Do ("wait 3");
		Assert.True (Shown ("goToRaidsButton"));
		Assert.False (Shown ("championshipStartLabel"));
	}

	[Fact]
	public void GoToRaidsClosesTheLeaderboardForTheRaids ()
	{
		LaunchTown (TournamentRunning (false));
		OpenLeaderboard ();
		Do ("tap goToRaidsButton");
		Assert.False (Shown ("LeaderboardPanel(Clone)"));
		Assert.True (Shown ("RaidsPrefab(Clone)"));
	}

	[Fact]
	public void AJoinedPlayerSeesTheirChampionshipGroupAndRankAndScoutsARival ()
	{
		LaunchTown (ScoutEchoesTheName (TournamentRunning (true)));
		OpenLeaderboard ();
		Assert.Equal ("Bronze", Label ("championshipTypeLabel"));
		Assert.Equal ("50", Label ("firstValueLabel"));
		Assert.Equal ("Ends in", Label ("endsInLabel"));
		// The group lists the four rivals in their order from the answer; the player's own cell,
		// third, is a separate cell.
		Assert.Equal (new[] { "Brenna", "Corvin", "Aldric", "Edric" }, Column ("leagueLeaderboardGridView", "playerNameLabel"));
		Assert.Equal ("3.", Label ("leagueLeaderboardPlayerCell/serialNumberLabel"));
		Assert.Equal ("1250", Label ("leagueLeaderboardPlayerCell/honorpointsLabel"));

		// The first rival cell is Brenna, so her name in the SpyHUD shows that the scout went to
		// the player tapped.
		Do ("tap leagueLeaderboardGridView/LeagueLeaderboardCell(Clone)/scoutButton");
		Until (() => Shown ("SpyHUD(Clone)/playerNameLabel"));
		Assert.Equal ("Brenna", Label ("SpyHUD(Clone)/playerNameLabel"));
	}
}
