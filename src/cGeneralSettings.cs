/*
 * Drives the General settings tab while its view is open. Open stores the tab's references and
 * fills every label, switch and image from the game data; the Update methods can be called again
 * later to refresh one part, and each does nothing once Close has cleared the references. The
 * sound and music switches flip the game data value, copy it into the saved prefs and then push
 * the volumes to the audio groups. They do this whether or not the tab is open.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using DarkTonic.MasterAudio;

/// <summary>
/// The General tab of the settings view: player name and recovery email, sound effects and music
/// switches (kept in the prefs), rename, account recovery, feedback and the ignored players list.
/// </summary>
public class cGeneralSettings : Singleton<cGeneralSettings>
{
	/// <summary>
	/// Null whenever the tab is closed; every method that touches the view checks it before use,
	/// except ShowIgnoredUserList, which does not need it.
	/// </summary>
	private rSettings settingsRef;

	protected cGeneralSettings()
	{
	}

	public void Open(rSettings settingsRef)
	{
		// Stored before the refresh calls below, because each of them returns early while it is
		// null.
		this.settingsRef = settingsRef;
		LocalizeAllLabels();
		UpdatePlayerName();
		UpdateEmailLabel();
		UpdateRenameButton();

		settingsRef.soundFXToggleButton.value = Singleton<cData>.Instance.GameData.IsSfxEnable;
		settingsRef.musicToggleButton.value = Singleton<cData>.Instance.GameData.IsMusicEnable;

		mHero leader = Singleton<cData>.Instance.PlayerData.Leader;
		// The hero image shows for any leader, but its texture is only set when that leader also
		// has a HeroBase.
		NGUITools.SetActive(settingsRef.noHeroImage.gameObject, leader == null);
		NGUITools.SetActive(settingsRef.heroImage.gameObject, leader != null);
		if (leader != null && leader.HeroBase != null)
		{
			settingsRef.heroImage.mainTexture = Singleton<cCatalog>.Instance.GetHeroImage(leader.HeroBase.HeroImageStage1, leader.HeroBase.IsDownloadedImage);
		}
	}

	public void LocalizeAllLabels()
	{
		if (settingsRef == null)
		{
			return;
		}
		Singleton<cLocale>.Instance.SetLabelString("KEY_SOUND_EFFECTS", settingsRef.soundFXLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_MUSIC", settingsRef.musicLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_RENAME_FREE", settingsRef.renameFreeBtnLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_RENAME", settingsRef.renamePaidBtnLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_IGNORED_PLAYERS", settingsRef.ignoredPlayersLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_RECOVER_ACCOUNT", settingsRef.recoverAccountLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_RECOVERY_EMAIL", settingsRef.recoveryEmailLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_FEEDBACK", settingsRef.feedbackBtnLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_EMAIL_NOT_REGISTERED", settingsRef.emailNotRegisteredLabel);
	}

	public void UpdatePlayerName()
	{
		if (settingsRef == null)
		{
			return;
		}
		settingsRef.usernameLabel.text = Singleton<cData>.Instance.PlayerData.PlayerName;
	}

	/// <summary>
	/// An email of "5010" means none is registered.
	/// </summary>
	public void UpdateEmailLabel()
	{
		if (settingsRef == null)
		{
			return;
		}
		string email = Singleton<cData>.Instance.PlayerData.EmailID;
		bool isRegistered = email != null && !email.Equals("5010");
		NGUITools.SetActive(settingsRef.emailLabel.gameObject, isRegistered);
		NGUITools.SetActive(settingsRef.emailNotRegisteredLabel.gameObject, !isRegistered);
		settingsRef.emailLabel.text = isRegistered ? email : string.Empty;
	}

	/// <summary>
	/// The first rename is free; later ones cost gems.
	/// </summary>
	public void UpdateRenameButton()
	{
		if (settingsRef == null)
		{
			return;
		}
		bool isFree = Singleton<cData>.Instance.PlayerData.IsFreeRenameAvailable;
		NGUITools.SetActive(settingsRef.renameFreeButton.gameObject, isFree);
		NGUITools.SetActive(settingsRef.renamePaidButton.gameObject, !isFree);
		// The cost label is filled even while the free button is the one showing.
		settingsRef.renameCostLabel.text = Singleton<cRegisterNameDialog>.Instance.GetRenameCost().ToString();
	}

	public void OpenRecoverAccountDialog()
	{
		Singleton<cRecoverAccountDialog>.Instance.Open();
	}

	public void OpenSetRecoveryEmailDialog()
	{
		Singleton<cSetRecoveryEmailDialog>.Instance.Open();
	}

	public void OpenRenameUserDialog()
	{
		Singleton<cRegisterNameDialog>.Instance.Open();
	}

	/// <summary>
	/// The switch follows the setting, whatever the toggle did with the tap itself.
	/// </summary>
	public void ChangeSoundFXSettings()
	{
		// Read from the game data rather than the toggle. For example, a stored true gives false,
		// which is written to the data and to the prefs and saved before the volumes change.
		bool isOn = !Singleton<cData>.Instance.GameData.IsSfxEnable;
		Singleton<cData>.Instance.GameData.IsSfxEnable = isOn;
		Singleton<cPlayerPrefs>.Instance.IsSfxEnable = isOn;
		Singleton<cPlayerPrefs>.Instance.SavePrefs();
		if (settingsRef != null)
		{
			settingsRef.soundFXToggleButton.value = isOn;
		}
		ApplyAudioSettings();
	}

	public void ChangeMusicSettings()
	{
		bool isOn = !Singleton<cData>.Instance.GameData.IsMusicEnable;
		Singleton<cData>.Instance.GameData.IsMusicEnable = isOn;
		Singleton<cPlayerPrefs>.Instance.IsMusicEnable = isOn;
		Singleton<cPlayerPrefs>.Instance.SavePrefs();
		if (settingsRef != null)
		{
			settingsRef.musicToggleButton.value = isOn;
		}
		ApplyAudioSettings();
	}

	/// <summary>
	/// Brings every sound effect group (kAudio's GROUP_ names) and the music to full or no volume,
	/// to match the settings.
	/// </summary>
	public void ApplyAudioSettings()
	{
		float sfxVolume = Singleton<cData>.Instance.GameData.IsSfxEnable ? 1f : 0f;
		// Reflection over kAudio's public static constants: each one whose name begins with GROUP_
		// is taken as a sound group name. Every such constant must hold a string, since its value
		// is cast to one.
		foreach (FieldInfo field in typeof(kAudio).GetFields(BindingFlags.Public | BindingFlags.Static))
		{
			if (field.IsLiteral && field.Name.StartsWith("GROUP_"))
			{
				// A fade time of 0 sets the volume at once.
				MasterAudio.FadeSoundGroupToVolume((string)field.GetValue(null), sfxVolume, 0f);
			}
		}
		Singleton<cAudioUtilities>.Instance.FadeBgmToVolume(Singleton<cData>.Instance.GameData.IsMusicEnable ? 1f : 0f, 0f);
	}

	/// <summary>
	/// Lists the players ignored in chat, one name a line.
	/// </summary>
	public void ShowIgnoredUserList()
	{
		List<string> ignoredPlayers = Singleton<cData>.Instance.GameData.IgnoredPlayersList;
		// A null or empty list shows the localized no-players text instead of names.
		string names = ignoredPlayers == null || ignoredPlayers.Count == 0 ? Singleton<cLocale>.Instance.GetString("KEY_NO_IGNORED_PLAYERS") : string.Join("\n", ignoredPlayers.ToArray());
		Singleton<cCommonDialog>.Instance.ShowText(Singleton<cLocale>.Instance.GetString("KEY_IGNORED_PLAYERS"), names, cCommonDialog.dialogButtonType.Ok, null);
	}

	public void Close()
	{
		// After this, the Update and Localize methods are no-ops until Open is called again.
		settingsRef = null;
	}
}
