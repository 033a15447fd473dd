/*
 * Drives the alliance screens end to end through the game host, one scenario per test. Each test
 * launches the game with stock data or with a prepared copy in which Answer replaces a server
 * reply or SetPlayer changes a player field. It then acts with Do commands such as "tap path" and
 * "type path text", where the path names an object in the scene. After a tap that talks to the
 * server, Host.Run or Engine.RunUntil lets the game run so the reply is handled. Assertions read
 * the game's singletons and the labels and dialogs found by path.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// <summary>
/// The alliance screen (cAllianceManager and its tabs: join, create, my alliance, scan, options),
/// the member menu, the top alliances leaderboard and the gift shop.
/// </summary>
public class AllianceTests : GameTest
{
	/// <summary>
	/// Alliance name as the HUD shows it; tests expect "No Alliance" here once the player has left,
	/// been kicked or disbanded.
	/// </summary>
	static string HudAllianceName {
		get { return Singleton<cHUD>.Instance.hudRefs.allianceNameLbl.text; }
	}

	/// <summary>
	/// The screen's view object; its tab groups and panels are checked with activeSelf to tell
	/// which view is showing.
	/// </summary>
	static rAllianceManager Manager {
		get { return Singleton<cAllianceManager>.Instance.ManagerRef; }
	}

	/// <summary>
	/// The player's own alliance record; its AllianceId is null while the player has no alliance,
	/// which tests use to tell that a create, join or kick did or did not take effect.
	/// </summary>
	static mAlliance PlayersAlliance {
		get { return Singleton<cData>.Instance.PlayerData.AllianceInfo; }
	}

	/// <summary>
	/// The run of 1f after the tap lets the screen load, since tests check search cells and
	/// alliance labels right after opening.
	/// </summary>
	static void OpenAlliances ()
	{
		Do ("tap allianceBtn");
		Host.Run (1f);
	}

	/// <summary>
	/// Text of the shared CommonDialog, or null when none is showing; local refusals and server
	/// errors both land here, so tests compare the exact message.
	/// </summary>
	static string Dialog ()
	{
		GameObject dialog = Find ("CommonDialog/messageLabel");
		return dialog != null ? dialog.GetComponent<UILabel> ().text : null;
	}

	#region Manager
	[Fact]
	public void WithoutAnAllianceTheScreenOffersJoinAndCreateAndCloses ()
	{
		Launch ();
		OpenAlliances ();
		Assert.True (Singleton<cAllianceManager>.Instance.IsOpen);
		Assert.True (Manager.createOrJoinViewTabsGrp.activeSelf);
		Assert.False (Manager.MyAllianceViewTabsGrp.activeSelf);
		Assert.True (Manager.joinAllianceGrpRef.gameObject.activeSelf);
		Assert.Equal ("Iron Wolves", Label ("SearchAllianceCell_101/allianceNameLbl"));
		// Opening hides the HUD and the chat panel; closing at the end must bring both back, with
		// the chat panel Closed rather than Hidden.
		Assert.False (Singleton<cHUD>.Instance.hudRefs.hudContainer.activeSelf);
		Assert.Equal (ChatPanelState.Hidden, Singleton<cChat>.Instance.chatPanelState);

		Do ("tap createTab");
		Assert.True (Manager.createAllinaceRefs.gameObject.activeSelf);
		Assert.False (Manager.joinAllianceGrpRef.gameObject.activeSelf);

		Do ("tap commonView/closeBtn");
		Assert.False (Singleton<cAllianceManager>.Instance.IsOpen);
		Assert.Null (Find ("AllianceMenu(Clone)"));
		Assert.True (Singleton<cHUD>.Instance.hudRefs.hudContainer.activeSelf);
		Assert.Equal (ChatPanelState.Closed, Singleton<cChat>.Instance.chatPanelState);
	}

	[Fact]
	public void TheLeaderGetsMyAllianceScanAndOptionsTabs ()
	{
		// DataWithAlliance(true) makes the player leader of Silver Hawks, alliance 201; without
		// the argument the player is a plain member of Iron Wolves, as later tests show.
		Launch (ChatTests.DataWithAlliance (true));
		OpenAlliances ();
		Assert.True (Manager.MyAllianceViewTabsGrp.activeSelf);
		Assert.False (Manager.createOrJoinViewTabsGrp.activeSelf);
		Assert.True (Manager.optionsTab.gameObject.activeSelf);
		Assert.Equal ("Silver Hawks", Label ("myAllianceGrpRefs/allianceNameLbl"));

		// For the leader the join view serves as the scan tab, so the same search cells appear.
		Do ("tap scanTab");
		Assert.True (Manager.joinAllianceGrpRef.gameObject.activeSelf);
		Assert.True (Find ("SearchAllianceCell_101") != null);

		Do ("tap optionsTab");
		Assert.True (Manager.manageAllianceGrpRefs.gameObject.activeSelf);
		Assert.Equal ("Friends of Aldric.", Find ("manageAllianceGrpRefs/descInput").GetComponent<UIInput> ().value);

		Do ("tap myAllianceTab");
		Assert.True (Manager.myAllianceGrpRefs.gameObject.activeSelf);
	}

	[Fact]
	public void AMemberHasNoOptionsTab ()
	{
		Launch (ChatTests.DataWithAlliance ());
		OpenAlliances ();
		Assert.True (Manager.MyAllianceViewTabsGrp.activeSelf);
		Assert.False (Manager.optionsTab.gameObject.activeSelf);
		// Besides the tab, the manage button on the my-alliance view is hidden for a member.
		Assert.False (Manager.myAllianceGrpRefs.manageBtn.activeSelf);
	}
	#endregion

	#region Create
	[Fact]
	public void CreateMakesThePlayerLeaderOfTheNewAllianceAndWelcomesThem ()
	{
		Launch ();
		OpenAlliances ();
		Do ("tap createTab");
		Do ("type createAllinaceRefs/nameInput Silver Hawks");
		Do ("type createAllinaceRefs/descInput Friends of Aldric.");
		Do ("tap createAllinaceRefs/selectSigilBtn");
		Assert.True (Manager.createAllinaceRefs.selectSigilGrp.gameObject.activeSelf);
		// Picking sigil 3 and closing the picker must leave its sprite on the button, and the
		// created alliance must carry sigil 3.
		Do ("tap createAllinaceRefs/selectSigilGrp/sigilRefs3");
		Do ("tap createAllinaceRefs/selectSigilGrp/closeBtn");
		Assert.False (Manager.createAllinaceRefs.selectSigilGrp.gameObject.activeSelf);
		Assert.Equal ("alliance_sigil_3", Find ("createAllinaceRefs/selectSigilBtn/sigilIcon").GetComponent<UISprite> ().spriteName);
		Do ("tap createAllinaceRefs/byRequest");
		// The status choice is checked before createBtn is tapped, so it is held by the game
		// before any request goes out.
		Assert.Equal (kServer.GUILD_STATUS_BY_REQUEST, Singleton<cCreateAllianceUpdated>.Instance.Status);

		// The create reply drives everything asserted below: new id, gem total, owner rank,
		// welcome panel, tab switch and the chat panel's alliance button.
		Do ("tap createAllinaceRefs/createBtn");
		Host.Run (1f);
		Assert.Equal ("201", PlayersAlliance.AllianceId);
		Assert.Equal (130, Singleton<cData>.Instance.PlayerData.Gems);
		Assert.Equal ("Silver Hawks", PlayersAlliance.AllianceName);
		Assert.Equal (kServer.GSV_GUILD_RANK_OWNER, PlayersAlliance.AllianceRank);
		Assert.Equal (3, PlayersAlliance.AllianceSigil);
		Assert.True (Manager.welcometoAllianceRef.gameObject.activeSelf);
		Assert.Equal ("Silver Hawks", Label ("welcometoAllianceRef/allianceNameLbl"));
		Assert.True (Manager.MyAllianceViewTabsGrp.activeSelf);
		Assert.True (Object.FindObjectOfType<rChat> ().AllianceButton.activeSelf);

		Do ("tap welcometoAllianceRef/okBtn");
		Assert.False (Manager.welcometoAllianceRef.gameObject.activeSelf);
		// The HUD name and the diamonds label are only checked after closing, when the HUD is
		// shown again.
		Do ("tap commonView/closeBtn");
		Assert.Equal ("Silver Hawks", HudAllianceName);
		Assert.Equal ("130", Label ("diamonds"));
	}

	[Fact]
	public void AnEmptyNameIsRefusedWithoutAsking ()
	{
		string data = CopyOfData ();
		// The canned guild/create error would bring a server-error dialog if a request went out;
		// the test instead requires the local three-character message and no ErrorDialog button,
		// since no name was typed.
		Answer (data, "guild/create", "{\"i8\": \"5003\", \"s2\": \"E-500\"}");
		Launch (data);
		OpenAlliances ();
		Do ("tap createTab");
		Do ("type createAllinaceRefs/descInput We rise early.");
		Do ("tap createAllinaceRefs/createBtn");
		Host.Run (1f);
		Assert.Equal ("At least 3 characters", Dialog ());
		Assert.Null (PlayersAlliance.AllianceId);
		Assert.Null (Find ("ErrorDialog/actionButton"));
	}

	[Fact]
	public void ATakenNameIsRefusedByTheServer ()
	{
		string data = CopyOfData ();
		// The server's refusal must surface as this exact dialog text while the player stays
		// without an alliance.
		Answer (data, "guild/create", "{\"i8\": \"5005\", \"i483\": \"5002\"}");
		Launch (data);
		OpenAlliances ();
		Do ("tap createTab");
		Do ("type createAllinaceRefs/nameInput Night Watch");
		Do ("tap createAllinaceRefs/createBtn");
		Host.Run (1f);
		Assert.Equal ("This name is already taken.", Dialog ());
		Assert.Null (PlayersAlliance.AllianceId);
		Assert.False (Manager.welcometoAllianceRef.gameObject.activeSelf);
	}

	[Fact]
	public void CreatingNeedsTheGemsItCosts ()
	{
		string data = CopyOfData ();
		// Changes player field i17 to 40 in the copy before launch; with that value the create
		// must stop at a YesNoDialog and make no alliance.
		SetPlayer (data, ("i17", 40));
		Launch (data);
		OpenAlliances ();
		Do ("tap createTab");
		Do ("type createAllinaceRefs/nameInput Dawn Guard");
		Do ("tap createAllinaceRefs/createBtn");
		Host.Run (1f);
		Assert.NotNull (Find ("YesNoDialog/yesButton"));
		Assert.Null (PlayersAlliance.AllianceId);
		Assert.False (Manager.welcometoAllianceRef.gameObject.activeSelf);
	}
	#endregion

	#region Search and join
	[Fact]
	public void SearchByNameAndPageThroughTheResults ()
	{
		Launch ();
		OpenAlliances ();
		rSearchAllianceUpdated search = Manager.joinAllianceGrpRef;
		// Stock data gives four result pages; the previous-page button is disabled on the first
		// page and the next-page button on the last.
		Assert.Equal ("1/4", search.pageCountLbl.text);
		Assert.False (search.previousPageBtn.GetComponent<UIButton> ().isEnabled);

		Do ("type joinAllianceGrpRef/searchInput Night");
		Do ("tap joinAllianceGrpRef/searchBtn");
		// A search shows the cancel button, and cancelling at the end hides it again.
		Assert.True (search.cancelSearchBtn.activeSelf);
		Assert.Equal ("Night Watch", Label ("SearchAllianceCell_102/allianceNameLbl"));

		Do ("tap pagingGrp/nextPageBtn");
		Assert.Equal ("2/4", search.pageCountLbl.text);
		Do ("tap pagingGrp/lastPageBtn");
		Assert.Equal ("4/4", search.pageCountLbl.text);
		Assert.False (search.nextPageBtn.GetComponent<UIButton> ().isEnabled);
		Do ("tap pagingGrp/previousPageBtn");
		Assert.Equal ("3/4", search.pageCountLbl.text);
		Do ("tap pagingGrp/firstPageBtn");
		Assert.Equal ("1/4", search.pageCountLbl.text);

		Do ("tap joinAllianceGrpRef/cancelSearchBtn");
		Assert.False (search.cancelSearchBtn.activeSelf);
	}

	[Fact]
	public void AnEmptySearchIsRefused ()
	{
		Launch ();
		OpenAlliances ();
		// Only blank space follows the field path, so the key is too short: the hint label shows
		// and no search starts, as the hidden cancel button tells.
		Do ("type joinAllianceGrpRef/searchInput  ");
		Do ("tap joinAllianceGrpRef/searchBtn");
		Assert.True (Manager.joinAllianceGrpRef.minimumSearchKeyLengthLbl.gameObject.activeSelf);
		Assert.False (Manager.joinAllianceGrpRef.cancelSearchBtn.activeSelf);
	}

	[Fact]
	public void InfoShowsTheAllianceWithItsMembersAndJoinTakesThePlayerIn ()
	{
		Launch ();
		OpenAlliances ();
		Do ("tap SearchAllianceCell_102/infoBtn");
		Assert.True (Manager.allianceInfoGrpRef.gameObject.activeSelf);
		Assert.Equal ("Night Watch", Label ("allianceInfoGrpRef/allianceNameLbl"));
		Assert.Equal ("DeathStroke", Label ("allianceInfoGrpRef/leaderNameLbl"));
		// Night Watch's member grid holds three cells, each named after its member.
		Assert.Equal (3, Manager.allianceInfoGrpRef.grid.transform.childCount);
		Assert.Equal ("JohnSnow", Label ("AllianceInfoMemberCell_JohnSnow/memberNameLbl"));

		Do ("tap allianceInfoGrpRef/joinBtn");
		Host.Run (1f);
		// Joining gives rank GSV_GUILD_RANK_DYNAMIC, unlike creating, which gives
		// GSV_GUILD_RANK_OWNER.
		Assert.Equal ("102", PlayersAlliance.AllianceId);
		Assert.Equal (kServer.GSV_GUILD_RANK_DYNAMIC, PlayersAlliance.AllianceRank);
		Assert.True (Manager.welcometoAllianceRef.gameObject.activeSelf);
		Assert.True (Manager.MyAllianceViewTabsGrp.activeSelf);
		Assert.Equal ("Night Watch", HudAllianceName);
		Assert.True (Object.FindObjectOfType<rChat> ().AllianceButton.activeSelf);
	}

	[Fact]
	public void BackFromInfoReturnsToTheList ()
	{
		Launch ();
		OpenAlliances ();
		Do ("tap SearchAllianceCell_102/infoBtn");
		Do ("tap allianceInfoGrpRef/backBtn");
		Assert.False (Manager.allianceInfoGrpRef.gameObject.activeSelf);
		Assert.True (Manager.joinAllianceGrpRef.gameObject.activeSelf);
	}

	[Fact]
	public void AClosedAllianceCannotBeJoined ()
	{
		Launch ();
		OpenAlliances ();
		Do ("tap SearchAllianceCell_103/infoBtn");
		Assert.Equal ("Dragon Riders", Label ("allianceInfoGrpRef/allianceNameLbl"));
		// For a closed alliance the info panel still opens, but without a join button.
		Assert.False (Manager.allianceInfoGrpRef.joinBtn.activeSelf);
	}

	[Fact]
	public void AFullAllianceRefusesTheJoin ()
	{
		string data = CopyOfData ();
		Answer (data, "guild/join", "{\"i8\": \"5005\", \"i517\": \"5002\"}");
		Launch (data);
		OpenAlliances ();
		Do ("tap SearchAllianceCell_101/infoBtn");
		Do ("tap allianceInfoGrpRef/joinBtn");
		Host.Run (1f);
		Assert.Null (PlayersAlliance.AllianceId);
		Assert.Equal ("This alliance is full.", Dialog ());
		Assert.False (Manager.welcometoAllianceRef.gameObject.activeSelf);
	}

	[Fact]
	public void ScoutAMemberFromTheInfo ()
	{
		Launch ();
		OpenAlliances ();
		Do ("tap SearchAllianceCell_102/infoBtn");
		Do ("tap AllianceInfoMemberCell_JohnSnow/scoutBtn");
		// Scouting closes the alliance screen first; spy mode comes later, so RunUntil waits up to
		// 10f for it and the test fails if it never comes.
		Assert.False (Singleton<cAllianceManager>.Instance.IsOpen);
		Assert.True (Engine.RunUntil (() => Singleton<cData>.Instance.GameData.IsSpyMode, 10f));
	}
	#endregion

	#region My alliance
	[Fact]
	public void AMemberLeavesAfterConfirmingAndTheHudForgetsTheAlliance ()
	{
		Launch (ChatTests.DataWithAlliance ());
		// With the member data the HUD already shows Iron Wolves at launch, before the screen is
		// opened.
		Assert.Equal ("Iron Wolves", HudAllianceName);
		OpenAlliances ();
		Do ("tap myAllianceGrpRefs/leaveBtn");
		Do ("tap YesNoDialog/yesButton");
		Host.Run (1f);
		Assert.Null (PlayersAlliance.AllianceId);
		// After leaving, the screen switches straight to the create-or-join tabs with the join
		// view open.
		Assert.True (Manager.createOrJoinViewTabsGrp.activeSelf);
		Assert.True (Manager.joinAllianceGrpRef.gameObject.activeSelf);
		Assert.Equal ("No Alliance", HudAllianceName);
	}

	[Fact]
	public void TheLeaderCannotLeaveWhileOthersRemain ()
	{
		Launch (ChatTests.DataWithAlliance (true));
		OpenAlliances ();
		Do ("tap myAllianceGrpRefs/leaveBtn");
		// No confirmation and no run follow the tap: the leader is refused locally and stays in
		// alliance 201.
		Assert.Null (Find ("YesNoDialog/yesButton"));
		Assert.Equal ("The leader can't leave the alliance. Make another member leader first, or disband the alliance.", Dialog ());
		Assert.Equal ("201", PlayersAlliance.AllianceId);
	}

	[Fact]
	public void TheLeaderAnnouncesToTheAlliance ()
	{
		Launch (ChatTests.DataWithAlliance (true));
		OpenAlliances ();
		Do ("tap myAllianceGrpRefs/announcementBtn");
		Assert.True (Manager.sendAllianceRequestRef.gameObject.activeSelf);
		// The announcement form comes prefilled with the alliance as recipient; a send with no
		// body is refused and the form stays open, and the dialog is dismissed before typing the
		// body.
		Assert.Equal ("Silver Hawks", Manager.sendAllianceRequestRef.to.value);

		Do ("tap sendAllianceRequestRef/sendBtn");
		Assert.Equal ("Write a message and who it is for.", Dialog ());
		Assert.True (Manager.sendAllianceRequestRef.gameObject.activeSelf);
		Do ("tap CommonDialog/okButton");

		Do ("type sendAllianceRequestRef/body War at dawn.");
		Do ("tap sendAllianceRequestRef/sendBtn");
		Host.Run (1f);
		Assert.False (Manager.sendAllianceRequestRef.gameObject.activeSelf);
		// A sent message closes the form and confirms with this dialog.
		Assert.Equal ("Your message has been sent.", Dialog ());
	}

	[Fact]
	public void HelpOpensTheGuide ()
	{
		Launch (ChatTests.DataWithAlliance ());
		OpenAlliances ();
		Do ("tap myAllianceGrpRefs/helpBtn");
		Assert.True (Manager.guideGrpRefs.gameObject.activeSelf);
		Assert.NotEqual ("", Label ("guideGrpRefs/guideTextLbl"));
		Do ("tap guideGrpRefs/closeBtn");
		Assert.False (Manager.guideGrpRefs.gameObject.activeSelf);
	}

	[Fact]
	public void TheLeadersMenuOnAMemberPromotesAndKicks ()
	{
		Launch (ChatTests.DataWithAlliance (true));
		OpenAlliances ();
		Do ("tap MyAllianceMemberCell_Rowan/moreBtnGo");
		// One shared sub-menu serves every member row, and its buttons follow the chosen member's
		// rank: demoteGo shows only once Rowan is war chief.
		rAllianceSubMenu menu = Manager.allianceSubMenu;
		Assert.True (menu.gameObject.activeSelf);
		Assert.Equal ("Rowan", menu.nameLabel.text);
		Assert.True (menu.kickGo.activeSelf);
		Assert.True (menu.warCheifGo.activeSelf);
		Assert.True (menu.leaderGo.activeSelf);
		Assert.False (menu.demoteGo.activeSelf);

		Do ("tap gridTran/warCheifGo");
		Host.Run (1f);
		Assert.False (menu.gameObject.activeSelf);
		Assert.Equal (kServer.GSV_GUILD_RANK_VP, Member ("Rowan").Rank);

		Do ("tap MyAllianceMemberCell_Rowan/moreBtnGo");
		Assert.True (menu.demoteGo.activeSelf);
		Do ("tap gridTran/demoteGo");
		Host.Run (1f);
		Assert.Equal (kServer.GSV_GUILD_RANK_DYNAMIC, Member ("Rowan").Rank);

		Do ("tap MyAllianceMemberCell_JohnSnow/moreBtnGo");
		Do ("tap gridTran/kickGo");
		Do ("tap YesNoDialog/yesButton");
		Host.Run (1f);
		Assert.Null (Member ("JohnSnow"));
		Assert.Null (Find ("MyAllianceMemberCell_JohnSnow"));
	}

	/// <summary>
	/// First member with that exact name in the loaded member list, or null when none, which the
	/// kick asserts rely on.
	/// </summary>
	static mAllianceMemberInfo Member (string name)
	{
		return Singleton<cMyAllianceUpdated>.Instance.Members.FirstOrDefault (m => m.PlayerName == name);
	}

	[Fact]
	public void HandingOverTheLeadershipMakesThePlayerWarChief ()
	{
		Launch (ChatTests.DataWithAlliance (true));
		OpenAlliances ();
		Do ("tap MyAllianceMemberCell_Rowan/moreBtnGo");
		Do ("tap gridTran/leaderGo");
		Do ("tap YesNoDialog/yesButton");
		Host.Run (1f);
		// Handing over makes Rowan owner and drops the player to war chief, GSV_GUILD_RANK_VP,
		// which hides the options tab as soon as the reply is handled.
		Assert.Equal (kServer.GSV_GUILD_RANK_OWNER, Member ("Rowan").Rank);
		Assert.Equal (kServer.GSV_GUILD_RANK_VP, PlayersAlliance.AllianceRank);
		Assert.False (Manager.optionsTab.gameObject.activeSelf);
	}

	[Fact]
	public void AMemberOnlyMessagesOrScoutsOthers ()
	{
		Launch (ChatTests.DataWithAlliance ());
		OpenAlliances ();
		Do ("tap MyAllianceMemberCell_Rowan/moreBtnGo");
		rAllianceSubMenu menu = Manager.allianceSubMenu;
		// For a member the menu keeps only message and scout: the kick, leader and war-chief
		// buttons are hidden.
		Assert.False (menu.kickGo.activeSelf);
		Assert.False (menu.leaderGo.activeSelf);
		Assert.False (menu.warCheifGo.activeSelf);

		Do ("tap gridTran/messageGo");
		Assert.False (menu.gameObject.activeSelf);
		// Message closes the menu and opens the same form used for announcements, addressed to the
		// member.
		Assert.Equal ("Rowan", Manager.sendAllianceRequestRef.to.value);
		Do ("tap sendAllianceRequestRef/closeBtn");

		Do ("tap MyAllianceMemberCell_Rowan/moreBtnGo");
		Do ("tap gridTran/scoutGo");
		Assert.False (Singleton<cAllianceManager>.Instance.IsOpen);
		Assert.True (Engine.RunUntil (() => Singleton<cData>.Instance.GameData.IsSpyMode, 10f));
	}

	[Fact]
	public void ARefusedKickKeepsTheMember ()
	{
		string data = ChatTests.DataWithAlliance (true);
		// The canned guild/kick error must keep Rowan in the list and show the server's message.
		Answer (data, "guild/kick", "{\"i8\": \"5005\", \"i503\": \"5002\"}");
		Launch (data);
		OpenAlliances ();
		Do ("tap MyAllianceMemberCell_Rowan/moreBtnGo");
		Do ("tap gridTran/kickGo");
		Do ("tap YesNoDialog/yesButton");
		Host.Run (1f);
		Assert.NotNull (Member ("Rowan"));
		Assert.Equal ("You are not allowed to do that.", Dialog ());
	}

	[Fact]
	public void SupplyOnAMembersRowSendsSupplies ()
	{
		Launch (ChatTests.DataWithAlliance (true));
		// Count read after launch, so the assert measures only the one supply sent from Rowan's
		// row.
		int sent = Singleton<cData>.Instance.PlayerData.SuppliesSentCount;
		OpenAlliances ();
		Do ("tap MyAllianceMemberCell_Rowan/supplyBtnGo");
		Host.Run (1f);
		Assert.Equal (sent + 1, Singleton<cData>.Instance.PlayerData.SuppliesSentCount);
	}

	[Fact]
	public void BeingKickedShowsOnTheHudOnceThePlayerKnows ()
	{
		string data = ChatTests.DataWithAlliance ();
		Answer (data, "guild/get_my_guild", "{\"i8\": \"5005\", \"i525\": \"5002\"}");
		Launch (data);
		// The canned reply is removed right after Launch, so the kick reported on opening the
		// screen is the one received at launch, shown only once the player looks.
		Directory.Delete (Path.Combine (data, "guild", "get_my_guild"), true);
		OpenAlliances ();
		Assert.Equal ("You are no longer a member of any alliance.", Dialog ());
		Do ("tap CommonDialog/okButton");
		Assert.Null (PlayersAlliance.AllianceId);
		Assert.False (Singleton<cAllianceManager>.Instance.IsOpen);
		Assert.Equal ("No Alliance", HudAllianceName);
	}
	#endregion

	#region Manage
	[Fact]
	public void TheLeaderChangesDescriptionSigilAndStatus ()
	{
		Launch (ChatTests.DataWithAlliance (true));
		OpenAlliances ();
		Do ("tap optionsTab");
		Do ("type manageAllianceGrpRefs/descInput Friends of Aldric, and of dragons.");
		// Typing the description is enough to send the change, with no save button tapped; the run
		// lets the reply update the alliance info.
		Host.Run (1f);
		Assert.Equal ("Friends of Aldric, and of dragons.", Singleton<cMyAllianceUpdated>.Instance.AllianceInfo.Description);

		Do ("tap manageAllianceGrpRefs/selectSigilBtn");
		Do ("tap manageAllianceGrpRefs/selectSigilGrp/sigilRefs6");
		Host.Run (1f);
		// Tapping a sigil applies it without closing the picker, and the title icon follows.
		Assert.Equal (6, PlayersAlliance.AllianceSigil);
		Assert.Equal ("alliance_sigil_6", Find ("manageAllianceGrpRefs/titleSigilIcon").GetComponent<UISprite> ().spriteName);
		Do ("tap manageAllianceGrpRefs/selectSigilGrp/closeBtn");

		Do ("tap manageAllianceGrpRefs/close");
		Host.Run (1f);
		Assert.Equal (kServer.GUILD_STATUS_CLOSE, Singleton<cMyAllianceUpdated>.Instance.AllianceInfo.Status);
	}

	[Fact]
	public void DisbandEndsTheAllianceAfterConfirming ()
	{
		Launch (ChatTests.DataWithAlliance (true));
		OpenAlliances ();
		Do ("tap optionsTab");
		Do ("tap manageAllianceGrpRefs/disbandBtn");
		// Answering No leaves the alliance in place; disbanding only happens after Yes on a second
		// tap.
		Do ("tap YesNoDialog/noButton");
		Assert.Equal ("201", PlayersAlliance.AllianceId);

		Do ("tap manageAllianceGrpRefs/disbandBtn");
		Do ("tap YesNoDialog/yesButton");
		Host.Run (1f);
		Assert.Null (PlayersAlliance.AllianceId);
		Assert.True (Manager.createOrJoinViewTabsGrp.activeSelf);
		Assert.Equal ("No Alliance", HudAllianceName);
	}
	#endregion

	#region Top alliances
	[Fact]
	public void TheLeaderboardListsTopAlliancesAndInfoOpensOne ()
	{
		Launch ();
		Do ("tap leaderboardsBtn");
		Host.Run (1f);
		// tabList3 is the tab that fills topAlliancesLeaderboardGridView; each tap gets a run of
		// 1f before the grid is read.
		Do ("tap tabList3");
		Host.Run (1f);
		rTopAllianceLeaderboardCell[] cells = Find ("topAlliancesLeaderboardGridView").GetComponentsInChildren<rTopAllianceLeaderboardCell> ();
		Assert.NotEmpty (cells);
		rTopAllianceLeaderboardCell first = cells [0];
		Assert.Equal ("1.", first.serialNumberLabel.text);

		// The cell's object name is read at run time to build the tap path for its info button.
		Do ("tap " + first.name + "/infoButton");
		Host.Run (1f);
		Assert.True (Singleton<cAllianceManager>.Instance.IsOpen);
		Assert.True (Manager.allianceInfoGrpRef.gameObject.activeSelf);
		Assert.Equal (first.allianceNameLabel.text, Manager.allianceInfoGrpRef.allianceNameLbl.text);

		Do ("tap allianceInfoGrpRef/backBtn");
		// Info opened from the leaderboard opens the alliance screen for that panel alone: Back
		// closes the whole screen, whereas from the search list it returns to the list.
		Assert.False (Singleton<cAllianceManager>.Instance.IsOpen);
	}
	#endregion

	#region Gifts
	static void OpenGiftShop ()
	{
		// Waits up to 10f for the hovering gift icon, failing with a message if it never appears,
		// then taps it and runs 0.5f for the shop to open.
		Assert.True (Engine.RunUntil (() => Find ("HoveringIconGift") != null, 10f), "no gift icon");
		Do ("tap HoveringIconGift");
		Host.Run (0.5f);
	}

	[Fact]
	public void TheGiftShopShowsTheReceivedGiftsAndSupplies ()
	{
		Launch (ChatTests.DataWithAlliance ());
		OpenGiftShop ();
		Assert.True (Singleton<cGiftsView>.Instance.isOpen);
		Assert.Equal ("Rowan", Label ("GiftCard_gift_1/senderLbl"));
		// Cards are named by kind and index: GiftCard_gift_n for gifts, GiftCard_supply_n for
		// supplies.
		Assert.Equal ("Chachu", Label ("GiftCard_supply_1/senderLbl"));

		Do ("tap Gifts(Clone)/closeBtn");
		Assert.False (Singleton<cGiftsView>.Instance.isOpen);
		// Closing removes the cards from the scene, not just the shop view.
		Assert.Null (Find ("GiftCard_gift_1"));
	}

	[Fact]
	public void OpeningAGiftGivesWhatItHoldsAndThankYouSendsOneBack ()
	{
		Launch (ChatTests.DataWithAlliance ());
		OpenGiftShop ();
		int gold = Singleton<cData>.Instance.PlayerData.Gold;
		int sent = Singleton<cData>.Instance.PlayerData.SendGiftCount;
		Do ("tap GiftCard_gift_1");
		Host.Run (1f);
		Assert.Null (Find ("GiftCard_gift_1"));
		Assert.NotNull (Find ("GiftOpened(Clone)/rewardLbl"));
		// Only a rise in gold is checked, not the amount, while the reward label must name Gold.
		Assert.True (Singleton<cData>.Instance.PlayerData.Gold > gold);
		Assert.Contains ("Gold", Label ("GiftOpened(Clone)/rewardLbl"));

		Do ("tap GiftOpened(Clone)/thankYouBtn");
		Host.Run (1f);
		Assert.Null (Find ("GiftOpened(Clone)/rewardLbl"));
		// Thank you closes the opened-gift view and sends one gift back, counted in SendGiftCount.
		Assert.Equal (sent + 1, Singleton<cData>.Instance.PlayerData.SendGiftCount);
	}

	[Fact]
	public void OpeningASupplyCountsItAsOpened ()
	{
		Launch (ChatTests.DataWithAlliance ());
		OpenGiftShop ();
		int opened = Singleton<cData>.Instance.PlayerData.SuppliesOpenedCount;
		Do ("tap GiftCard_supply_1");
		Host.Run (1f);
		Assert.Null (Find ("GiftCard_supply_1"));
		Assert.Equal (opened + 1, Singleton<cData>.Instance.PlayerData.SuppliesOpenedCount);
	}

	[Fact]
	public void NoGiftIsOpenedPastTheDaysLimit ()
	{
		string data = ChatTests.DataWithAlliance ();
		// Changes player field i557 to 10 before launch; with it the gift card stays unopened and
		// the daily-limit message appears.
		SetPlayer (data, ("i557", 10));
		Launch (data);
		OpenGiftShop ();
		Do ("tap GiftCard_gift_1");
		Host.Run (1f);
		Assert.NotNull (Find ("GiftCard_gift_1"));
		Assert.Equal ("You can't open more packages today.", Dialog ());
	}

	[Fact]
	public void NoGiftIsSentPastTheDaysLimit ()
	{
		string data = CopyOfData ();
		SetPlayer (data, ("i550", 10));
		Launch (data);
		Do ("tap sliderButton");
		// Rowan's chat cell is found by its username label rather than by path, and its button
		// gets OnClick through SendMessage, the same message a tap sends.
		UserCell cell = Find ("chatRef/messageList").GetComponentsInChildren<UserCell> ().First (c => c.username.text == "Rowan");
		cell.button.SendMessage ("OnClick");
		Do ("tap sendGiftButton");
		Host.Run (1f);
		// SendGiftCount must still read 10 after the refused send.
		Assert.Equal (10, Singleton<cData>.Instance.PlayerData.SendGiftCount);
		Assert.Equal ("You can't send more gifts today.", Dialog ());
	}
	#endregion
}
