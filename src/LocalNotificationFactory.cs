using UnityEngine;

public class LocalNotificationFactory
{
	private static LocalNotificationFactory instance;
	private static object _lock = new object();

	public LocalNotificationFactory ()
	{
	}

	public static LocalNotificationFactory Instance {
		get {
			lock (_lock) {
				if (instance == null) {
					instance = new LocalNotificationFactory ();
				}
				return instance;
			}
		}
	}

	public ILocalNotification GetObject ()
	{
		#if UNITY_IPHONE
		return new IOSLocalNotification ();
				#elif UNITY_ANDROID
		return new AndroidLocalNotification ();
		#else
		return null;
		#endif
	}
}
