using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Local notifications: the settings tab keeps one toggle per kind in prefs, quitting schedules the
/// notifications of the enabled kinds through the platform service, and launch cancels them.
/// </summary>
public class cLocalNotification : Singleton<cLocalNotification>
{
	private rSettings settingsRef;

	protected cLocalNotification ()
	{
	}

	public void CancelAllNotifications ()
	{
		ILocalNotification service = LocalNotificationFactory.Instance.GetObject ();
		if (service != null) {
			service.CancelAllNotifications ();
		}
	}

	/// <summary>
	/// Stamina and energy notifications fire when the bar would be full again: the running countdown
	/// plus one regen interval for every further missing point. The crops one fires when the first
	/// growing crop is grown, the daily summon one when the free summon is back. The inactive-user
	/// reminders always follow. Nothing is scheduled before the player's data has arrived or with
	/// notifications off.
	/// </summary>
	public void ScheduleNotifications ()
	{
		ILocalNotification service = LocalNotificationFactory.Instance.GetObject ();
		mGameData gameData = Singleton<cData>.Instance.GameData;
		mPlayer player = Singleton<cData>.Instance.PlayerData;
		if (service == null || gameData == null || player == null || !gameData.IsNotificationsEnabled) {
			return;
		}

		List<mLocalNotification> notifications = new List<mLocalNotification> ();
		string title = Singleton<cLocale>.Instance.GetString ("KEY_NOTIFICATION_TITLE");

		if (IsEnabled (kNotifications.SETTING_STAMINA) && player.Stamina < player.StaminaCap) {
			long seconds = SecondsUntilFull (player.Stamina, player.StaminaCap, gameData.NextStaminaSec, gameData.StaminaRegen);
			notifications.Add (new mLocalNotification (kNotifications.STAMINA_FULL_KEY, seconds, title, Singleton<cLocale>.Instance.GetString ("KEY_NOTIFICATION_STAMINA_FULL")));
		}
		if (IsEnabled (kNotifications.SETTING_ENERGY) && player.Energy < player.EnergyCap) {
			long seconds = SecondsUntilFull (player.Energy, player.EnergyCap, gameData.NextEnergySec, gameData.EnergyRegen);
			notifications.Add (new mLocalNotification (kNotifications.ENERGY_FULL_KEY, seconds, title, Singleton<cLocale>.Instance.GetString ("KEY_NOTIFICATION_ENERGY_FULL")));
		}
		long cropSeconds = SecondsUntilFirstCropGrown ();
		if (IsEnabled (kNotifications.SETTING_CROPS) && cropSeconds > 0) {
			notifications.Add (new mLocalNotification (kNotifications.CROPS_READY_KEY, cropSeconds, title, Singleton<cLocale>.Instance.GetString ("KEY_NOTIFICATION_CROPS_READY")));
		}
		long summonSeconds = Singleton<cSummon>.Instance.SecondsUntilFreeSummon ();
		if (IsEnabled (kNotifications.SETTING_DAILY_SUMMON) && summonSeconds > 0) {
			notifications.Add (new mLocalNotification (kNotifications.DAILY_SUMMON_KEY, summonSeconds, title, Singleton<cLocale>.Instance.GetString ("KEY_NOTIFICATION_DAILY_SUMMON")));
		}
		for (int i = 0; i < kNotifications.INACTIVE_USER_DAYS.Length; i++) {
			notifications.Add (new mLocalNotification (kNotifications.INACTIVE_USER_KEY + i, kNotifications.INACTIVE_USER_DAYS [i] * 86400L, title, Singleton<cLocale>.Instance.GetString ("KEY_NOTIFICATION_COME_BACK")));
		}

		bool doNotDisturb = IsEnabled (kNotifications.SETTING_DO_NOT_DISTURB);
		foreach (mLocalNotification notification in notifications) {
			if (doNotDisturb) {
				notification.SecondsFromNow = OutsideQuietHours (notification.SecondsFromNow);
			}
			service.Notify (notification);
		}
	}

	/// <summary>
	/// Seconds until the first growing crop of the town is grown; zero when no crop grows.
	/// </summary>
	private long SecondsUntilFirstCropGrown ()
	{
		long seconds = 0;
		foreach (mIsoObjectExt item in Singleton<cIso>.Instance.objectsArray) {
			if (item.ItemType == (int)cIso.ItemType.FARM_PLOT && !Singleton<cFarming>.Instance.IsFarmPlotEmpty (item)) {
				int left = Singleton<cFarming>.Instance.SecondsUntilGrown (item);
				if (left > 0 && (seconds == 0 || left < seconds)) {
					seconds = left;
				}
			}
		}
		return seconds;
	}

	private long SecondsUntilFull (int value, int cap, int nextPointSec, int regenSec)
	{
		long seconds = nextPointSec > 0 ? nextPointSec : regenSec;
		return seconds + (long)(cap - value - 1) * regenSec;
	}

	/// <summary>
	/// A notification due in the quiet hours (22:00 to 08:00 local time) is moved to 08:00.
	/// </summary>
	private long OutsideQuietHours (long secondsFromNow)
	{
		DateTime now = DateTime.Now;
		DateTime due = now.AddSeconds (secondsFromNow);
		if (due.Hour >= kNotifications.DO_NOT_DISTURB_START_HOUR) {
			due = due.Date.AddDays (1).AddHours (kNotifications.DO_NOT_DISTURB_END_HOUR);
		} else if (due.Hour < kNotifications.DO_NOT_DISTURB_END_HOUR) {
			due = due.Date.AddHours (kNotifications.DO_NOT_DISTURB_END_HOUR);
		}
		return (long)(due - now).TotalSeconds;
	}

	private bool IsEnabled (string settingKey)
	{
		return Singleton<cPlayerPrefs>.Instance.GetInt (settingKey, 1) == 1;
	}

	/// <summary>
	/// Shows the notifications tab with each toggle set from prefs.
	/// </summary>
	public void Open (rSettings settingsRef)
	{
		this.settingsRef = settingsRef;
		Singleton<cLocale>.Instance.SetLabelString ("KEY_STAMINA_FULL", settingsRef.staminaLabel);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_ENERGY_FULL", settingsRef.energyLabel);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_CROPS_READY", settingsRef.cropsLabel);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_DAILY_SUMMON", settingsRef.dailySummonLabel);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_DO_NOT_DISTURB", settingsRef.donotDisturbLabel);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_DO_NOT_DISTURB_TIMING", settingsRef.timingLabel);
		settingsRef.staminaToggleButton.value = IsEnabled (kNotifications.SETTING_STAMINA);
		settingsRef.energyToggleButton.value = IsEnabled (kNotifications.SETTING_ENERGY);
		settingsRef.cropsToggleButton.value = IsEnabled (kNotifications.SETTING_CROPS);
		settingsRef.dailySummonToggleButton.value = IsEnabled (kNotifications.SETTING_DAILY_SUMMON);
		settingsRef.donotDisturbToggleButton.value = IsEnabled (kNotifications.SETTING_DO_NOT_DISTURB);
	}

	/// <summary>
	/// Stores the toggles of the tab, if it was opened, when the settings view closes.
	/// </summary>
	public void Close ()
	{
		if (settingsRef == null) {
			return;
		}
		Save (kNotifications.SETTING_STAMINA, settingsRef.staminaToggleButton);
		Save (kNotifications.SETTING_ENERGY, settingsRef.energyToggleButton);
		Save (kNotifications.SETTING_CROPS, settingsRef.cropsToggleButton);
		Save (kNotifications.SETTING_DAILY_SUMMON, settingsRef.dailySummonToggleButton);
		Save (kNotifications.SETTING_DO_NOT_DISTURB, settingsRef.donotDisturbToggleButton);
		settingsRef = null;
	}

	private void Save (string settingKey, UIToggle toggle)
	{
		Singleton<cPlayerPrefs>.Instance.SetInt (toggle.value ? 1 : 0, settingKey);
	}
}
