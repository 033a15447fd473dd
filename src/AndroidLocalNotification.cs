/*
 * Schedules Android local notifications through EtceteraAndroid and keeps the returned IDs in
 * player prefs so that they can be cancelled later. The keyed Notify overload stores each ID under
 * the notification's key. CancelAllNotifications reads IDs back from every key in
 * kNotifications.notificationsKeys and from eleven numbered inactive-user keys, cancels each one
 * and deletes its pref.
 */
using UnityEngine;
using Prime31;

public class AndroidLocalNotification : ILocalNotification
{
	/// <summary>
	/// Holds the ID from the most recent scheduling call and is overwritten by each call.
	/// </summary>
	private int notificationId;

	public AndroidLocalNotification ()
	{
	}

	/// <summary>
	/// Returns the scheduled ID boxed as object; this overload does not save the ID to prefs.
	/// </summary>
	public object Notify (long secondsFromNow, string text, string title= "", string subTitle = "", string note = "")
	{
		AndroidNotificationConfiguration config = new AndroidNotificationConfiguration(secondsFromNow, title, subTitle, text);
		config.extraData = string.Empty;
		notificationId = EtceteraAndroid.scheduleNotification(config);
		return notificationId;
	}

	public void Notify (mLocalNotification notification)
	{
		AndroidNotificationConfiguration config = new AndroidNotificationConfiguration(notification.SecondsFromNow, notification.Title, notification.SubTitle, notification.Text);
		config.extraData = notification.Note;
		config.smallIcon = notification.SmallIcon;
		config.largeIcon = notification.LargeIcon;
		notificationId = EtceteraAndroid.scheduleNotification (config);
		SaveNotificationID (notificationId, notification.Key);
	}

	private void SaveNotificationID(object id, string key)
	{
		// The ID is converted with GenericHelper.IntValue. cPlayerPrefs.SetInt here takes the
		// value first and the key second.
		Singleton<cPlayerPrefs>.Instance.SetInt (GenericHelper.IntValue (id), key);
	}

	public void CancelAllNotifications()
	{
		int cachedNotificationID;

		for (int i=0; i<kNotifications.notificationsKeys.Length; i++) {
			// A missing key yields 0, and that 0 is still passed to cancelNotification.
			cachedNotificationID = Singleton<cPlayerPrefs>.Instance.GetInt(kNotifications.notificationsKeys[i], 0);
			EtceteraAndroid.cancelNotification( cachedNotificationID );
			Singleton<cPlayerPrefs>.Instance.DeletePrefKey(kNotifications.notificationsKeys[i]);
		}
		// Clears the keys INACTIVE_USER_NOTIFICATION_KEY0 through
		// INACTIVE_USER_NOTIFICATION_KEY10.
		for(int i=0;i<11;i++){
			cachedNotificationID = Singleton<cPlayerPrefs>.Instance.GetInt("INACTIVE_USER_NOTIFICATION_KEY"+i, 0);
			EtceteraAndroid.cancelNotification( cachedNotificationID);
			Singleton<cPlayerPrefs>.Instance.DeletePrefKey("INACTIVE_USER_NOTIFICATION_KEY"+i);
		}
	}
}
