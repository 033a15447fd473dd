/*
 * Drives the settings view through the host's tap and type commands: switching tabs, toggling
 * sound and music, renaming, choosing a language, registering a recovery email and recovering an
 * account. Each test launches and opens the view through the more and settings buttons. It then
 * checks labels, game data, player prefs and the requests sent. Server answers that a test needs
 * changed are written into a copy of the data folder with Answer or Change before launch. Message
 * reads the common dialog's text, where most refusals and confirmations appear.
 */
using System.IO;
using System.Text.Json.Nodes;
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

/// <summary>
/// The settings view, its general and language tabs, and the account dialogs: rename,
/// recovery email, recover account.
/// </summary>
public class SettingsTests : GameTest
{
	/// <summary>
	/// The settings button sits under the more menu, so it is tapped second.
	/// </summary>
	static void OpenSettings ()
	{
		Do ("tap moreBtn");
		Do ("tap settingBtn");
	}

	static string Message {
		get { return Label ("CommonDialog/messageLabel"); }
	}

	[Fact]
	public void SettingsOpenOnGeneralTabsSwitchAndCloseReturnsToTheHud ()
	{
		Launch ();
		OpenSettings ();
		Assert.Equal ("Aldric", Label ("tabsItemsContainer0/usernameLabel"));
		Assert.Null (Find ("tabsItemsContainer1"));
		// The settings view hides the developer panel's button whenever it opens.
		Assert.Null (Find ("Settings(Clone)/devPanelButton"));
		Do ("tap tabList1");
		Assert.Null (Find ("tabsItemsContainer0"));
		Assert.Equal ("Energy full", Label ("tabsItemsContainer1/energyLabel"));
		Do ("tap tabList2");
		Assert.Null (Find ("tabsItemsContainer1"));
		Assert.Equal ("Select Language", Label ("tabsItemsContainer2/selectLanguageLabel"));
		Do ("tap tabList0");
		Assert.NotNull (Find ("tabsItemsContainer0"));
		Do ("tap Settings(Clone)/closeButton");
		Assert.Null (Find ("Settings(Clone)"));
		Assert.NotNull (Find ("HUD/hudContainer"));
	}

	[Fact]
	public void SoundAndMusicTogglesSwitchTheAudioAndAreKeptInThePrefs ()
	{
		Launch ();
		OpenSettings ();
		Assert.True (Find ("soundFXToggleButton").GetComponent<UIToggle> ().value);
		Do ("tap soundFXToggleButton");
		Assert.False (Find ("soundFXToggleButton").GetComponent<UIToggle> ().value);
		Assert.Equal (0f, MasterAudio.GroupVolumes [kAudio.GROUP_BUTTON_PRESS]);
		// The toggles write to PlayerPrefs at once. The default passed here is the opposite of the
		// expected value, so a missing key fails the check.
		Assert.Equal (0, PlayerPrefs.GetInt ("IS_SFX_ENABLE", 1));
		Do ("tap musicToggleButton");
		Assert.Equal (0f, PlaylistController.InstanceByName (kAudio.PLAYLIST_CONTROLLER_BGM).Volume);
		Assert.Equal (0, PlayerPrefs.GetInt ("IS_MUSIC_ENABLE", 1));

		Do ("tap soundFXToggleButton");
		Assert.Equal (1f, MasterAudio.GroupVolumes [kAudio.GROUP_BUTTON_PRESS]);
		Assert.Equal (1, PlayerPrefs.GetInt ("IS_SFX_ENABLE", 0));
		Do ("tap musicToggleButton");
		Assert.Equal (1f, PlaylistController.InstanceByName (kAudio.PLAYLIST_CONTROLLER_BGM).Volume);
	}

	[Fact]
	public void SoundAndMusicSwitchedOffStayOffWhenTheGameStartsAgain ()
	{
		// Prefs set before launch act as an earlier session's choices. Both audio outputs start at
		// volume 0, and both toggles show off.
		PlayerPrefs.SetInt ("IS_SFX_ENABLE", 0);
		PlayerPrefs.SetInt ("IS_MUSIC_ENABLE", 0);
		Launch ();
		Assert.Equal (0f, PlaylistController.InstanceByName (kAudio.PLAYLIST_CONTROLLER_BGM).Volume);
		Assert.Equal (0f, MasterAudio.GroupVolumes [kAudio.GROUP_BUTTON_PRESS]);
		OpenSettings ();
		Assert.False (Find ("soundFXToggleButton").GetComponent<UIToggle> ().value);
		Assert.False (Find ("musicToggleButton").GetComponent<UIToggle> ().value);
		Do ("tap musicToggleButton");
		Assert.True (Singleton<cData>.Instance.GameData.IsMusicEnable);
		Assert.Equal (1, PlayerPrefs.GetInt ("IS_MUSIC_ENABLE", 0));
	}

	[Fact]
	public void PaidRenameSendsTheNameTakesTheGemsAndShowsTheNewName ()
	{
		Launch ();
		OpenSettings ();
		// The rename costs 100 gems. The player starts with 230, which leaves 130 once the rename
		// goes through.
		Assert.Equal ("100", Label ("renamePaidButton/renameCostLabel"));
		Do ("tap renamePaidButton");
		Assert.Equal ("100", Label ("RegisterNameDialog(Clone)/costGroup/costLabel"));
		Do ("type nameInputField Aldric the Bold");
		Host.Run (1f);
		Assert.Null (Find ("RegisterNameDialog(Clone)"));
		Assert.Equal ("Aldric the Bold", Label ("tabsItemsContainer0/usernameLabel"));
		Assert.Equal ("Aldric the Bold", Singleton<cData>.Instance.PlayerData.PlayerName);
		Assert.Equal (130, Singleton<cData>.Instance.PlayerData.Gems);
	}

	[Fact]
	public void ANameTooShortOrTakenIsRefused ()
	{
		string data = CopyOfData ();
		// The answer for this one name is replaced with a refusal, so the second attempt below is
		// turned down.
		Answer (data, "rename_user/f/u1001/Morwen", "{\"i8\":\"5005\",\"i3401\":\"5002\"}");
		Launch (data);
		OpenSettings ();
		Do ("tap renamePaidButton");
		// A two-letter name gets the length message.
		Do ("type nameInputField Al");
		Assert.Equal ("A name must have 3 to 15 characters.", Message);
		Do ("tap CommonDialog/okButton");
		Do ("type nameInputField Morwen");
		Host.Run (1f);
		Assert.Equal ("That name is not available.", Message);
		Do ("tap CommonDialog/okButton");
		Assert.NotNull (Find ("RegisterNameDialog(Clone)"));
		Assert.Equal ("Aldric", Singleton<cData>.Instance.PlayerData.PlayerName);
		// Neither refusal changes the name or the 230 gems, and the dialog stays open for another
		// try.
		Assert.Equal (230, Singleton<cData>.Instance.PlayerData.Gems);
		Do ("tap RegisterNameDialog(Clone)/closeButton");
		Assert.Null (Find ("RegisterNameDialog(Clone)"));
	}

	[Fact]
	public void APaidRenameWithTooFewGemsIsNotSent ()
	{
		// Gems start at 40, below the 100-gem cost, so a dialog asks for gems instead of the
		// rename going through.
		string data = DataWithPlayer (("i17", 40));
		Launch (data);
		OpenSettings ();
		Do ("tap renamePaidButton");
		Do ("type nameInputField Aldric the Bold");
		Host.Run (1f);
		Assert.Equal ("Not Enough Gems", Label ("YesNoDialog/titleLabel"));
		Assert.Equal ("Aldric", Singleton<cData>.Instance.PlayerData.PlayerName);
		Assert.Equal (40, Singleton<cData>.Instance.PlayerData.Gems);
	}

	[Fact]
	public void FeedbackAndIgnoredPlayersOpen ()
	{
		Launch ();
		OpenSettings ();
		// shown is cleared first, so the next check proves that the feedback tap opened the
		// conversation.
		HelpDesk.HelpDeskService.shown = null;
		Do ("tap feedbackButton");
		Assert.Equal ("conversation", HelpDesk.HelpDeskService.shown);
		Assert.Equal ("Aldric", HelpDesk.HelpDeskService.userName);
		Do ("tap ignoredPlayersButton");
		Assert.Equal ("Ignored Players", Label ("CommonDialog/titleLabel"));
		Do ("tap CommonDialog/okButton");
		Assert.Null (Find ("CommonDialog"));
	}

	[Fact]
	public void ChineseAndEnglishSwitchTheLocaleAndTheLabelsShown ()
	{
		Launch ();
		OpenSettings ();
		Do ("tap tabList2");
		Do ("tap chineseButton");
		// The language switch relabels the open view at once. The market opened after closing
		// settings shows it too, and the two escapes close that market again.
		Assert.Equal ("通用", Label ("tabLabelList0"));
		Assert.Equal ("选择语言", Label ("selectLanguageLabel"));
		Do ("tap tabList0");
		Assert.Equal ("音效", Label ("soundFXLabel"));
		Do ("tap Settings(Clone)/closeButton");
		Do ("tap menuBtn");
		Assert.Equal ("商店", Label ("marketMainDlgTitle"));
		Do ("key escape");
		Do ("key escape");

		OpenSettings ();
		Do ("tap tabList2");
		// Switching back to English restores the labels on the tab that is still open.
		Do ("tap englishButton");
		Assert.Equal ("General", Label ("tabLabelList0"));
		Assert.Equal ("Select Language", Label ("selectLanguageLabel"));
	}

	[Fact]
	public void AValidRecoveryEmailIsRegisteredAndShown ()
	{
		Launch ();
		OpenSettings ();
		Assert.NotNull (Find ("emailNotRegisteredLabel"));
		Do ("tap recoveryEmailButton");
		// Typing in the field submits it. After a second the dialog is gone, and the address
		// replaces the not-registered label.
		Do ("type emailInputField aldric@example.com");
		Host.Run (1f);
		Assert.Null (Find ("SetRecoveryEmailDialog(Clone)"));
		Assert.Equal ("Your recovery email has been registered.", Message);
		Assert.Equal ("aldric@example.com", Label ("tabsItemsContainer0/emailLabel"));
		Assert.Null (Find ("emailNotRegisteredLabel"));
	}

	[Fact]
	public void AnEmptyOrMalformedEmailIsRefusedWithoutAsking ()
	{
		Launch ();
		OpenSettings ();
		Do ("tap recoveryEmailButton");
		// A type command with no text submits an empty field, which gets its own message. The
		// malformed addresses below get a different one.
		Do ("type emailInputField");
		Assert.Equal ("Please enter an email address.", Message);
		Do ("tap CommonDialog/okButton");
		foreach (string email in new[] { "aldric@example", "aldric.example.com", "al dric@example.com" }) {
			Do ("type emailInputField " + email);
			Assert.Equal ("Please enter a valid email address.", Message);
			Do ("tap CommonDialog/okButton");
		}
		// None of these inputs registered anything: after a second the dialog is still open and
		// EmailID keeps its starting value.
		Host.Run (1f);
		Assert.NotNull (Find ("SetRecoveryEmailDialog(Clone)"));
		Assert.Equal ("5010", Singleton<cData>.Instance.PlayerData.EmailID);
		Do ("tap SetRecoveryEmailDialog(Clone)/closeButton");
		Assert.Null (Find ("SetRecoveryEmailDialog(Clone)"));
	}

	[Fact]
	public void AnEmailInUseAsksFirstCloseKeepsItContinueRegistersIt ()
	{
		string data = CopyOfData ();
		// Asked without overriding (5003), the server says the address is in use.
		Answer (data, "register_email/f/u1001/taken@example.com/5003", "{\"i8\":\"5005\",\"i3314\":\"5002\"}");
		Launch (data);
		OpenSettings ();
		Do ("tap recoveryEmailButton");
		Do ("type emailInputField taken@example.com");
		Host.Run (1f);
		Assert.Equal ("taken@example.com is already registered. Continue to register it for this account?", Label ("EmailAlreadyExistsDialog(Clone)/message"));
		Do ("tap EmailAlreadyExistsDialog(Clone)/closeButton");
		Assert.Null (Find ("EmailAlreadyExistsDialog(Clone)"));
		// Closing the in-use dialog returns to the email dialog without registering, so EmailID is
		// unchanged.
		Assert.NotNull (Find ("SetRecoveryEmailDialog(Clone)"));
		Assert.Equal ("5010", Singleton<cData>.Instance.PlayerData.EmailID);

		Do ("type emailInputField taken@example.com");
		Host.Run (1f);
		// Continue registers the address despite the in-use answer.
		Do ("tap EmailAlreadyExistsDialog(Clone)/continueButton");
		Host.Run (1f);
		Assert.Equal ("Your recovery email has been registered.", Message);
		Assert.Equal ("taken@example.com", Label ("tabsItemsContainer0/emailLabel"));
	}

	[Fact]
	public void APinIsEmailedAndRecoversTheAccountAfterConfirmation ()
	{
		string data = CopyOfData ();
		Launch (data);
		OpenSettings ();
		Do ("tap recoverAccountButton");
		Do ("type usernameInputField Morwen");
		Do ("tap getUserPinButton");
		Do ("type getRecoveryPinDialogEmailInputField morwen@example.com");
		Do ("tap emailMyPinButton");
		Host.Run (1f);
		Assert.Equal ("Your recovery pin has been emailed to you.", Message);
		Assert.Null (Find ("getRecoveryPinDialog"));
		Do ("tap CommonDialog/okButton");

		Do ("type recoveryPinInputField 4321");
		Do ("tap recoverAccountButton");
		// The server's start answer is changed only after the confirmation appears, so the reload
		// that follows confirming loads the other account.
		Assert.Equal ("The game on this device will be replaced by Morwen's game. Continue?", Label ("confirmationDialogMessageLabel"));
		// From now on the server gives this device Morwen's account.
		Change (data, "gu/f", start => start ["i4"] ["i31"] = "Morwen");
		Do ("tap confirmationDialog/okButton");
		Host.Run (1f);
		Assert.Equal ("Your account has been recovered. The game will now load it.", Message);
		Do ("tap CommonDialog/okButton");
		// Recovery reloads the game. RunUntil waits up to 30 seconds for loading to complete
		// before the new name is checked.
		Assert.True (Engine.RunUntil (() => Singleton<cLoading>.Instance.loadingPhase == kLoading.LOADING_PHASE.LoadingCompleted, 30f));
		Host.Run (1f);
		Assert.Equal ("Morwen", Singleton<cData>.Instance.PlayerData.PlayerName);
		Assert.Equal ("Morwen", Label ("playerNameLbl"));
	}

	[Fact]
	public void CancelCloseAndAWrongPinLeaveTheAccountAsItWas ()
	{
		string data = CopyOfData ();
		// Every recover_account answer is a refusal here, so confirming ends with the invalid-pin
		// message.
		Answer (data, "recover_account/f", "{\"i8\":\"5005\",\"i3219\":\"5003\"}");
		Launch (data);
		OpenSettings ();
		Do ("tap recoverAccountButton");
		// The same name is tapped again with both fields empty, which brings up an error dialog.
		Do ("tap recoverAccountButton");
		Assert.Equal ("Oops!", Label ("CommonDialog/titleLabel"));
		Do ("tap CommonDialog/okButton");
		Do ("type usernameInputField Morwen");
		Do ("type recoveryPinInputField 1111");
		Do ("tap recoverAccountButton");
		// Cancelling closes only the confirmation and keeps the recovery dialog open.
		Do ("tap confirmationDialog/cancelButton");
		Assert.Null (Find ("confirmationDialog"));
		Assert.NotNull (Find ("RecoverAccountDialog(Clone)"));

		Do ("tap recoverAccountButton");
		Do ("tap confirmationDialog/okButton");
		Host.Run (1f);
		Assert.Equal ("The recovery pin is not valid.", Message);
		Do ("tap CommonDialog/okButton");
		Do ("tap RecoverAccountDialog(Clone)/closeButton");
		Assert.Null (Find ("RecoverAccountDialog(Clone)"));
		// After the refusal, loading is still complete and the player's name is unchanged.
		Assert.Equal (kLoading.LOADING_PHASE.LoadingCompleted, Singleton<cLoading>.Instance.loadingPhase);
		Assert.Equal ("Aldric", Singleton<cData>.Instance.PlayerData.PlayerName);
	}
}
