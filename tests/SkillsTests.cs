/*
 * Covers the skills screen, the altar's hero buyer and the battle's frame layout by tapping
 * through the game and checking labels, button states, player figures and server paths. Skill taps
 * change only the pending figures on screen. Save sends them as one request, and the player's
 * points change only when that answer succeeds. Undo, closing without saving, or a failed answer
 * leave the player's points as they were. StartBattle gets from the HUD to a running battle and
 * places the attacker's frame spots so that card positions can be compared.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// <summary>
/// The rest of the heroes: skills and stats, the hero buyer and the battle's hero frames.
/// The player (start answer) has 3 skill points; attack 6, defence 5, health 4 (cap 5), energy 3,
/// stamina 2 (2 points a unit, cap 10); a reallocation costs 20 gems.
/// </summary>
public class SkillsTests : GameTest
{
	/// <summary>
	/// The text shown both when the player has too few gems before asking and when the server
	/// refuses the reallocation.
	/// </summary>
	const string NotEnoughGems = "You do not have enough gems. Get more gems?";

	static bool Enabled (string button)
	{
		// Buttons are looked up under skillsViewRef, so this works only while the skills tab is
		// shown.
		return Find ("skillsViewRef/" + button).GetComponent<UIButton> ().isEnabled;
	}

	static void OpenSkills ()
	{
		Do ("tap moreBtn");
		Do ("tap skillsBtn");
	}

	static void Tap (string skill)
	{
		// Skill buttons carry a Btn suffix under skillsViewRef; for example, Tap("attack") taps
		// skillsViewRef/attackBtn.
		Do ("tap skillsViewRef/" + skill + "Btn");
	}

	[Fact]
	public void TheSkillsShowThePlayersFiguresAndAssignSendsThePointsSpent ()
	{
		Launch ();
		OpenSkills ();
		Assert.Equal ("Aldric", Label ("playerInfoGrp/playerName"));
		Assert.Equal ("12", Label ("playerInfoGrp/playerLevel"));
		Assert.Equal ("15400", Label ("playerInfoGrp/coins"));
		Assert.Equal ("3", Label ("currentSkillPoints"));
		Assert.Equal ("6", Label ("currentAttackPerSoldier"));
		Assert.Equal ("120", Label ("currentHealthPerSoldier"));
		Assert.Equal ("50", Label ("currentEnergy"));
		Assert.False (Enabled ("saveBtn"));

		// One point each to attack, health and energy spends all 3. Attack shows 7, health per
		// soldier goes from 120 to 125, and energy goes from 50 to 51.
		Tap ("attack");
		Tap ("health");
		Tap ("energy");
		Assert.Equal ("0", Label ("currentSkillPoints"));
		Assert.Equal ("7", Label ("currentAttackPerSoldier"));
		Assert.Equal ("1", Label ("healthSkillPointsLabel"));
		Assert.Equal ("125", Label ("currentHealthPerSoldier"));
		Assert.Equal ("51", Label ("currentEnergy"));
		// With no points left, the stats notification badge is hidden.
		Assert.False (Singleton<cStats>.Instance.statsRef.notification.activeSelf);

		Do ("tap skillsViewRef/saveBtn");
		Host.Run (1f);
		// attack, defence, stamina, energy, health
		Assert.StartsWith ("/sk/f/u1001/1/0/0/1/1/URQ/", server.To ("/sk/f/").Single ().Path);
		Assert.Equal ("Your skill points have been allocated.", Label ("CommonDialog/messageLabel"));
		// After the answer, the player holds the spent points: attack 6+1=7 and health 4+1=5, its
		// cap. The pending labels go back to 0.
		Assert.Equal (0, Player.SkillPoints);
		Assert.Equal (7, Player.SkillAttack);
		Assert.Equal (5, Player.SkillHealth);
		Assert.Equal ("0", Label ("attackSkillPointsLabel"));
		Assert.Equal ("7", Label ("currentAttackPerSoldier"));
		Assert.False (Enabled ("undoBtn"));
	}

	[Fact]
	public void UndoGivesThePointsBackAndWithNoneLeftNoSkillCanBeAdded ()
	{
		Launch ();
		OpenSkills ();
		Tap ("attack");
		// Stamina costs two points a unit, so attack plus stamina spends all 3 and stamina goes
		// from 10 to 11. Every skill button is then disabled.
		Tap ("stamina");
		Assert.Equal ("0", Label ("currentSkillPoints"));
		Assert.Equal ("11", Label ("currentStamina"));
		Assert.All (new[] { "attack", "defence", "health", "energy", "stamina" }, skill => Assert.False (Enabled (skill + "Btn")));
		// Tapping attack again while it is disabled leaves its pending count at 1.
		Tap ("attack");
		Assert.Equal ("1", Label ("attackSkillPointsLabel"));

		Do ("tap skillsViewRef/undoBtn");
		Assert.Equal ("3", Label ("currentSkillPoints"));
		Assert.Equal ("0", Label ("attackSkillPointsLabel"));
		Assert.Equal ("10", Label ("currentStamina"));
		// Undo restores all 3 points, the badge on the stats screen shows them again, and nothing
		// has been sent to the server.
		Assert.Equal ("3", Label ("stats(Clone)/notification/notificationLbl"));
		Assert.True (Enabled ("attackBtn"));
		Assert.False (Enabled ("undoBtn"));
		Assert.False (Enabled ("saveBtn"));
		Assert.Empty (server.To ("/sk/f/"));
		Assert.Equal (3, Player.SkillPoints);
	}

	[Fact]
	public void StaminaNeedsItsTwoPointsAndHealthStopsAtItsCap ()
	{
		Launch ();
		OpenSkills ();
		Assert.Null (Find ("maxedOutHealthText"));
		// Health starts at 4 with a cap of 5, so one point maxes it out. The maxed text appears
		// and its button is disabled.
		Tap ("health");
		Assert.Equal ("125", Label ("currentHealthPerSoldier"));
		Assert.NotNull (Find ("maxedOutHealthText"));
		Assert.False (Enabled ("healthBtn"));
		Assert.True (Enabled ("staminaBtn"));

		Tap ("attack");
		// After attack, only 1 point is left, fewer than stamina's 2. Stamina is disabled, while
		// defence stays enabled.
		Assert.Equal ("1", Label ("currentSkillPoints"));
		Assert.False (Enabled ("staminaBtn"));
		Assert.True (Enabled ("defenceBtn"));
	}

	[Fact]
	public void AFailedAssignAnswerKeepsThePendingPoints ()
	{
		// Every skills answer here is an error. After saving, the pending point remains and save
		// stays enabled for another try.
		Launch (DataWith ("sk/f", "{\"i8\":\"5003\",\"s2\":\"E-1\"}"));
		OpenSkills ();
		Tap ("attack");
		Do ("tap skillsViewRef/saveBtn");
		Host.Run (1f);
		Assert.NotNull (Find ("ErrorDialog/messageLabel"));
		Assert.Equal (3, Player.SkillPoints);
		Assert.Equal (6, Player.SkillAttack);
		Assert.Equal ("1", Label ("attackSkillPointsLabel"));
		Assert.True (Enabled ("saveBtn"));
	}

	[Fact]
	public void ClosingWithUnsavedPointsAsksToSaveThemFirst ()
	{
		Launch ();
		OpenSkills ();
		Tap ("attack");
		Do ("tap closeBtnSprite");
		Assert.Equal ("Save your skill points before leaving?", Label ("YesNoDialog/messageLabel"));
		// Answering no closes the screen without sending and drops the pending point: the reopened
		// screen shows 3 points and 0 on attack.
		Do ("tap YesNoDialog/noButton");
		Assert.Null (Find ("stats(Clone)"));
		Assert.False (Singleton<cStats>.Instance.isOpen);
		Assert.Empty (server.To ("/sk/f/"));

		OpenSkills ();
		Assert.Equal ("3", Label ("currentSkillPoints"));
		Assert.Equal ("0", Label ("attackSkillPointsLabel"));
		Tap ("attack");
		Do ("tap closeBtnSprite");
		Do ("tap YesNoDialog/yesButton");
		Host.Run (1f);
		// Yes sends only the pending attack point. The screen stays open behind the confirmation
		// and closes once the confirmation is dismissed, which returns to the HUD.
		Assert.StartsWith ("/sk/f/u1001/1/0/0/0/0/", server.To ("/sk/f/").Single ().Path);
		Assert.NotNull (Find ("stats(Clone)"));
		Do ("tap CommonDialog/okButton");
		Assert.Null (Find ("stats(Clone)"));
		Assert.True (UnityEngine.Object.FindObjectOfType<rHUD> ().hudContainer.activeSelf);
	}

	[Fact]
	public void ReallocateAsksThenResetsTheSkillsForItsGems ()
	{
		Launch ();
		OpenSkills ();
		Assert.Equal ("20", Label ("reallocationCost"));
		Do ("tap reallocationBtn");
		Assert.Equal ("Are you sure you want to reallocate your skill points?", Label ("YesNoDialog/messageLabel"));
		Do ("tap YesNoDialog/noButton");
		Assert.Empty (server.To ("/sr/f/"));

		Do ("tap reallocationBtn");
		Do ("tap YesNoDialog/yesButton");
		Host.Run (1f);
		Assert.Single (server.To ("/sr/f/u1001/"));
		Assert.Equal ("Your skill points have been reset.", Label ("CommonDialog/messageLabel"));
		// Afterwards points are 23 and gems are 230 - 20 = 210. Energy falls from 50 to 47 as its
		// 3 points are removed, and attack shows 0.
		Assert.Equal (23, Player.SkillPoints);
		Assert.Equal (210, Player.Gems);
		Assert.Equal ("23", Label ("currentSkillPoints"));
		Assert.Equal ("0", Label ("currentAttackPerSoldier"));
		Assert.Equal ("47", Label ("currentEnergy"));
		Assert.False (Enabled ("reallocationBtn"));
	}

	[Fact]
	public void WithTooFewGemsTheReallocationAsksForGemsAndSendsNothing ()
	{
		string data = CopyOfData ();
		// Gems start at 19, one short of the 20 cost, so no request is sent and the gem dialog
		// appears.
		Change (data, "gu/f", start => start ["i4"] ["i17"] = 19);
		Launch (data);
		OpenSkills ();
		Do ("tap reallocationBtn");
		Do ("tap YesNoDialog/yesButton");
		Assert.Equal (NotEnoughGems, Label ("YesNoDialog/messageLabel"));
		Assert.Empty (server.To ("/sr/f/"));
		Assert.Equal (3, Player.SkillPoints);
	}

	[Fact]
	public void AReallocationTheServerRefusesAsksForGemsAndChangesNothing ()
	{
		// Here the server refuses. The same gem dialog appears, and the points, attack, gems and
		// label stay as launched.
		Launch (DataWith ("sr/f", "{\"i8\":\"5005\",\"i161\":\"5002\"}"));
		OpenSkills ();
		Do ("tap reallocationBtn");
		Do ("tap YesNoDialog/yesButton");
		Host.Run (1f);
		Assert.Equal (NotEnoughGems, Label ("YesNoDialog/messageLabel"));
		Assert.Equal (3, Player.SkillPoints);
		Assert.Equal (6, Player.SkillAttack);
		Assert.Equal (230, Player.Gems);
		Assert.Equal ("6", Label ("currentAttackPerSoldier"));
	}

	[Fact]
	public void TheStatsButtonOpensTheEquipmentAndPendingSkillsSurviveATabSwitch ()
	{
		Launch ();
		Do ("tap moreBtn");
		Do ("tap armoryBtn");
		// The armory button opens the same stats screen on its armory tab.
		Assert.Equal (cStats.CurrentView.armory, Singleton<cStats>.Instance.currentTab);
		Assert.Equal ("230", Label ("playerInfoGrp/gems"));
		Assert.Null (Find ("skillsViewRef"));
		Assert.NotNull (Find ("armoryViewRef"));

		Do ("tap skillsTab");
		Tap ("attack");
		Do ("tap armoryTab");
		Assert.Null (Find ("skillsViewRef"));
		Do ("tap skillsTab");
		// Pending points survive leaving the tab: attack still shows 1 pending, with 2 points left
		// and 7 per soldier.
		Assert.Equal ("1", Label ("attackSkillPointsLabel"));
		Assert.Equal ("2", Label ("currentSkillPoints"));
		Assert.Equal ("7", Label ("currentAttackPerSoldier"));
	}

	[Fact]
	public void TheAltarsHeroBuyerListsTheCatalogAndBuyingAddsTheHero ()
	{
		Launch ();
		Do ("tap summonTier");
		Host.Run (1f);
		Do ("tap heroBuyerButton");
		rHeroBuyerCell[] cells = UnityEngine.Object.FindObjectsOfType<rHeroBuyerCell> ();
		// The names are sorted, so the check does not depend on the order in which
		// FindObjectsOfType returns the cells.
		Assert.Equal (new[] { "Flame Knight", "Frost Maiden", "Shadow Mage", "Stone Guard" }, cells.Select (c => c.heroName.text).OrderBy (n => n));
		int heroes = Player.HeroDictionary.Count;

		// OnClick is sent to the cell's object directly rather than through a tap command.
		cells.First (c => c.heroName.text == "Stone Guard").gameObject.SendMessage ("OnClick", SendMessageOptions.DontRequireReceiver);
		Host.Run (1f);
		Assert.StartsWith ("/altar_of_heroes/hero_buyer/u1001/1004/", server.To ("/altar_of_heroes/hero_buyer/").Single ().Path);
		Assert.Equal ("Hero Bought!!", Label ("CommonDialog/messageLabel"));
		Assert.Equal (heroes + 1, Player.HeroDictionary.Count);
		// The bought hero is added under h30 with hero id 1004, the id in the request path, and
		// the leader stays h1.
		Assert.Equal (1004, Player.HeroDictionary ["h30"].HeroID);
		Assert.Equal ("h1", Player.Leader.HeroInstanceID);

		Do ("tap CommonDialog/okButton");
		Do ("tap HeroBuyerDialog(Clone)/closeButton");
		Assert.Null (Find ("HeroBuyerDialog(Clone)"));
		Assert.NotNull (Find ("AltarMainPanel(Clone)"));
	}

	[Fact]
	public void AFailedHeroBuyerAnswerKeepsThePlayersHeroes ()
	{
		Launch (DataWith ("altar_of_heroes/hero_buyer", "{\"i8\":\"5003\",\"s2\":\"E-1\"}"));
		Do ("tap summonTier");
		Host.Run (1f);
		Do ("tap heroBuyerButton");
		int heroes = Player.HeroDictionary.Count;
		// The first cell found is bought. With an error answer, the hero count and the leader stay
		// as they were.
		UnityEngine.Object.FindObjectsOfType<rHeroBuyerCell> ().First ().gameObject.SendMessage ("OnClick", SendMessageOptions.DontRequireReceiver);
		Host.Run (1f);
		Assert.NotNull (Find ("ErrorDialog/messageLabel"));
		Assert.Equal (heroes, Player.HeroDictionary.Count);
		Assert.NotNull (Player.Leader);
	}

	/// <summary>
	/// Raids, the opponent's attack button, and frames until the battle is up. The battle layout
	/// keeps every frame spot at the origin, so the attacker's spots are given places of their own.
	/// </summary>
	static void StartBattle ()
	{
		Do ("tap attackBtn");
		// Until keeps checking until the raid answer has arrived, the raids view exists and
		// scanning has ended. The message names which wait failed.
		Assert.True (Until (() => Singleton<cRaidsServer>.Instance.raidResponseReceived && Singleton<cRaidsView>.Instance.rRaidsView != null && !Singleton<cRaidsView>.Instance.scanningInProgress), "no opponent");
		Do ("tap opponent/attackBtn");
		Assert.True (Until (() => Find ("BattlePrefab(Clone)") != null && !Singleton<cBattleView>.Instance.IsAttackInProgress), "no battle");
		// The collapsed spots sit in a row at y -100 and the expanded ones at y -200, ordered left
		// hand, leader, right hand from left to right.
		rCardPositions spots = Singleton<cBattleView>.Instance.rCardPositions;
		spots.myLHandCollapse.localPosition = new Vector3 (-60, -100, 0);
		spots.myLeaderCollapse.localPosition = new Vector3 (0, -100, 0);
		spots.myRHandCollapse.localPosition = new Vector3 (60, -100, 0);
		spots.myLHandExpand.localPosition = new Vector3 (-150, -200, 0);
		spots.myLeaderExpand.localPosition = new Vector3 (0, -200, 0);
		spots.myRHandExpand.localPosition = new Vector3 (150, -200, 0);
	}

	static Vector3 At (string card)
	{
		return Find (card).transform.localPosition;
	}

	[Fact]
	public void AHerosAttackCollapsesItsSidesFramesAroundItAndTheDefendersWhenItsCardMoves ()
	{
		Launch ();
		StartBattle ();
		cFramesView frames = Singleton<cFramesView>.Instance;
		Assert.Equal (cFramesView.State.Expand, frames.attackerState);
		Assert.Equal (cFramesView.State.Expand, frames.defenderState);

		// Tapping the leader's card starts its attack and collapses the attacker's frames at once.
		// The defender's frames collapse later, so the test waits up to 5 seconds for them.
		Do ("tap Attacker_Flame Knight/heroTex");
		Assert.Equal (cFramesView.State.Collapse, frames.attackerState);
		// the leader attacks and is left out: the left hand, then the right hand take the first spots
		Assert.Equal (new Vector3 (-60, -100, 0), At ("Attacker_Frost Maiden"));
		Assert.Equal (new Vector3 (0, -100, 0), At ("Attacker_Stone Guard"));
		Assert.True (Until (() => frames.defenderState == cFramesView.State.Collapse, 5f), "the defender's frames stayed open");
	}

	[Fact]
	public void WhenTheBattleGoesOnTheFramesOfASideWithHeroTurnsOpenAgain ()
	{
		string data = CopyOfData ();
		// The move answer is edited in a data copy so that the battle goes on after the attack and
		// the attacker's frames open again.
		Change (data, "battle_v4/my_move", a => {
			a ["i3133"] ["i3128"] ["i3080"] = "5003";
			a ["i3133"] ["i3128"] ["i3155"] = "5003";
			a ["i3133"] ["i3128"] ["i3105"] = 120;
			a ["i3133"] ["i3128"] ["i3103"] = 380;
		});
		Launch (data);
		StartBattle ();
		cFramesView frames = Singleton<cFramesView>.Instance;
		Do ("tap Attacker_Flame Knight/heroTex");
		Assert.Equal (cFramesView.State.Collapse, frames.attackerState);
		Assert.True (Until (() => frames.attackerState == cFramesView.State.Expand), "the attacker's frames stayed shut");
		Host.Run (1f);
		// two heroes left and no next one: drawn 35 in from the outer spots on the open row
		Assert.Equal (new[] { -115f, 115f }, new[] { At ("Attacker_Frost Maiden").x, At ("Attacker_Stone Guard").x }.OrderBy (x => x));
		Assert.Equal (-200f, At ("Attacker_Frost Maiden").y);
		Assert.Equal (-200f, At ("Attacker_Stone Guard").y);
	}
}
