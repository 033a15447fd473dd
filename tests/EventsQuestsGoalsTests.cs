/*
 * Plays through quests, goals, the inbox news, the launch announcement and a battle buff against
 * changed copies of the server data. OpenFirstQuest taps from the HUD's quests button down to the
 * first quest, waiting after each screen change. The tests change answers with DataWith and
 * Change, such as perform_job's reward or gu/f's quest progress, then check the labels and player
 * values that follow.
 */
using System;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

public class EventsQuestsGoalsTests : EventsTest
{
	/// <summary>The first hub of the first zone, from the HUD's quests button, its first quest chosen.</summary>
	void OpenFirstQuest ()
	{
		Do ("tap questsBtn");
		Do ("tap zone1ButtonList0/Zone1Button");
		// The waits let each screen change finish before the next tap.
		Do ("wait 3");
		Do ("tap hubButtonList0/Button1");
		Do ("wait 3");
		Do ("tap questTileList0");
	}

	[Fact]
	public void AQuestShowsItsProgressFromTheServerAndAnAttemptMovesItOn ()
	{
		// One i3137 in the quest's progress shows as 25%, and one attempt raises it to 50%.
		LaunchTown (DataWith ("gu/f", start => start ["i3386"] = JsonNode.Parse ("{\"i3152\":{\"8001\":{\"i3137\":1,\"i3138\":0}}}")));
		OpenFirstQuest ();
		Assert.Equal ("Desert Bandits", Label ("normalQuestStrip/questName"));
		Assert.Equal ("25%", Label ("normalQuestStrip/questProgressLabel"));

		Do ("tap questButton");
		Until (() => Shown ("percentageCompleteLabel") && Label ("percentageCompleteLabel") == "50%");
		Assert.Equal (15425, Player.Gold);
	}

	[Fact]
	public void AFinishedQuestShowsItsRewardAndGoesToTheAltar ()
	{
		// perform_job answers with the quest finished and hero h777 added, which switches the
		// reward panel to its hero view.
		LaunchTown (DataWith ("job/perform_job", answer => {
			answer ["i212"] = 1;
			answer ["i3152"] ["8001"] = JsonNode.Parse ("{\"i3137\":0,\"i3138\":1}");
			answer ["i3160"] = JsonNode.Parse ("{\"h777\":{\"i57\":\"1003\",\"i28\":1}}");
		}));
		OpenFirstQuest ();
		Do ("tap questButton");
		Until (() => Shown ("QuestRewardPanel(Clone)/awardedHeroContainer/goToAltarButton"));
		Assert.Equal ("Shadow Mage", Label ("QuestRewardPanel(Clone)/awardedHeroContainer/heroCardFrameContainer/heroNameLabel"));
		Assert.Equal ("Go to Altar", Label ("goToAltarButton/goToAltarLabel"));
		// The hero from the answer is in the player's heroes while the panel is still open.
		Assert.True (Player.HeroDictionary.ContainsKey ("h777"));

		Do ("tap goToAltarButton");
		Assert.False (Shown ("QuestRewardPanel(Clone)"));
		Assert.True (Shown ("AltarMainPanel(Clone)"));
	}

	[Fact]
	public void GoalsButtonListsTheOpenGoalsWithTheirProgressAndClearsTheHudCount ()
	{
		LaunchTown ();
		// Five open goals at launch; opening the goals panel clears the HUD count.
		Assert.Equal ("5", Label ("goalsNotificationCount"));
		Do ("tap goals");
		Assert.Equal (new[] { "Win 3 raids", "Verify your email", "Complete 2 hubs", "Fight 5 battles", "Buy a Tavern" }, Column ("GoalsPanel", "nameLabel"));
		Assert.Equal ("1/3", Label ("goal1/progressLabel"));
		Assert.Equal ("500 Gold, 5 Gems", Label ("goal1/rewardLabel"));

		Do ("tap GoalsPanel/closeButton");
		Assert.False (Shown ("GoalsPanel"));
		Assert.False (Shown ("goalsNotification"));
	}

	[Fact]
	public void AGoalOpensAtItsLevelAndCountsAsNewOnTheHud ()
	{
		// perform_job's i34 of 6300 and lu/f's i28 of 20 bring a level up, which opens a new goal.
		string data = DataWith ("job/perform_job", answer => answer ["i4"] ["i34"] = 6300);
		LaunchTown (Change (data, "lu/f", answer => answer ["i4"] ["i28"] = 20));
		Do ("tap goals");
		// Opening and closing the panel first clears the count, so the later 1 counts only the new
		// goal.
		Do ("tap GoalsPanel/closeButton");
		OpenFirstQuest ();
		Do ("tap questButton");
		Until (() => Shown ("LevelUp(Clone)/closeBtn"));
		Do ("tap LevelUp(Clone)/closeBtn");
		Do ("tap HubHUD(Clone)/topHUD/closeButton");
		Until (() => Shown ("goalsNotificationCount"));
		Assert.Equal ("1", Label ("goalsNotificationCount"));

		Do ("tap goals");
		Assert.Equal ("Win 20 raids", Label ("goal6/nameLabel"));
		// Only the newly opened goal shows the new icon.
		Assert.True (Shown ("goal6/newIcon"));
		Assert.False (Shown ("goal1/newIcon"));
	}

	[Fact]
	public void AVerifiedEmailReachesTheEmailGoalWhenTheAnnouncementCloses ()
	{
		// With i695 set to "2" the email goal is already met, so the count drops from 5 to 4.
		LaunchTown (DataWith ("gu/f", start => start ["i4"] ["i695"] = "2"));
		Assert.Equal ("4", Label ("goalsNotificationCount"));
		Do ("tap goals");
		Assert.DoesNotContain ("Verify your email", Column ("GoalsPanel", "nameLabel"));
	}

	[Fact]
	public void TheNewsTabListsTheNews ()
	{
		LaunchTown ();
		Do ("tap inboxBtn");
		Until (() => Shown ("Inbox(Clone)/newsTab"));
		Do ("tap Inbox(Clone)/newsTab");
		Assert.Equal (new[] { "You were attacked" }, Column ("Inbox(Clone)/scroll/grid", "titleLbl"));
	}

	[Fact]
	public void AnAnnouncementShowsAtLaunchAndOkClosesIt ()
	{
		Launch ();
		Assert.Equal ("Welcome back, commander!", Label ("AnnouncementDialog(Clone)/announcementTitle"));
		Do ("tap AnnouncementDialog(Clone)/okButton");
		Assert.False (Shown ("AnnouncementDialog(Clone)"));
		Assert.True (Shown ("eventIcon"));
	}

	[Fact]
	public void DontShowAgainKeepsTheAnnouncementClosedUntilANewOneComes ()
	{
		string data = CopyOfData ();
		string prefs = Path.Combine (data, "prefs.json");
		// Preferences are written to a file in the data folder so that they outlast each Relaunch.
		Engine.PrefsPath = prefs;
		Launch (data);
		Do ("tap AnnouncementDialog(Clone)/okButton");
		// OK alone does not stop the announcement from showing at the next launch.
		Relaunch (prefs);
		Assert.True (Shown ("AnnouncementDialog(Clone)"));

		Do ("tap AnnouncementDialog(Clone)/donotShowAgainButton");
		Do ("tap AnnouncementDialog(Clone)/okButton");
		Relaunch (prefs);
		Assert.False (Shown ("AnnouncementDialog(Clone)"));

		// A new value in the announcement's data makes it show again despite the stored choice.
		Change (data, "gu/f", start => start ["i3436"] ["i3433"] = 1765600000);
		Relaunch (prefs);
		Assert.True (Shown ("AnnouncementDialog(Clone)"));
	}

	[Fact]
	public void AHerosBuffInBattleShowsItsTurnsLeftAndATapShowsItsName ()
	{
		LaunchTown (DataWith ("battle_v4/my_move", answer => {
			JsonNode step = answer ["i3133"] ["i3128"];
			step ["i3080"] = "5003";
			step ["i3155"] = "5003";
			step ["i3117"] = JsonNode.Parse ("{\"i3100\":\"2007\"}");
			// The step adds buff b1 with 3 turns and i3100 2007, which the battle HUD shows as
			// Frost Armor.
			step ["i3112"] = JsonNode.Parse ("{\"i3096\":{\"b1\":{\"i3116\":\"b1\",\"i3095\":3,\"i3100\":2007,\"i3175\":\"5002\",\"i3094\":0.2}}}");
		}));
		Do ("tap attackBtn");
		Until (() => Shown ("opponent/attackBtn") && !Singleton<cRaidsView>.Instance.scanningInProgress);
		Do ("tap opponent/attackBtn");
		Until (() => Shown ("BattlePrefab(Clone)") && !Singleton<cBattleView>.Instance.IsAttackInProgress);
		Do ("tap Attacker_Flame Knight/heroTex");
		Until (() => Shown ("attacker_1/buffb1"));
		Assert.Equal ("3", Label ("buffb1/countLbl"));
		Assert.False (Shown ("buffb1/nameLbl"));

		// After waiting 1, a tap on the buff shows its name, which was hidden until then.
		Do ("wait 1");
		Do ("tap buffb1");
		Assert.Equal ("Frost Armor", Label ("buffb1/nameLbl"));
	}
}
