/// <summary>
/// A platform's local notification service, handed out by LocalNotificationFactory.
/// </summary>
public interface ILocalNotification
{
	object Notify (long secondsFromNow, string text, string title = "", string subTitle = "", string note = "");

	void Notify (mLocalNotification notification);

	void CancelAllNotifications ();
}
