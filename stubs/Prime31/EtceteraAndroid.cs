// Stand-in for Prime31's Etcetera plugin for Android (Prime31): local notifications are recorded and printed.
using System;
using System.Collections.Generic;

namespace Prime31
{
    public class AndroidNotificationConfiguration
    {
        public long secondsFromNow;
        public string title;
        public string subtitle;
        public string tickerText;
        public string extraData;
        public string smallIcon;
        public string largeIcon;

        public AndroidNotificationConfiguration(long secondsFromNow, string title, string subtitle, string tickerText)
        {
            this.secondsFromNow = secondsFromNow;
            this.title = title;
            this.subtitle = subtitle;
            this.tickerText = tickerText;
        }
    }

    public static class EtceteraAndroid
    {
        public static readonly Dictionary<int, AndroidNotificationConfiguration> ScheduledNotifications = new Dictionary<int, AndroidNotificationConfiguration>();
        public static readonly List<int> CancelledNotifications = new List<int>();
        private static int lastId;

        /// <summary>
        /// No notification is shown: the config is only kept in ScheduledNotifications under an id
        /// counted up from 1 for the process, and its title and ticker text are printed.
        /// </summary>
        public static int scheduleNotification(AndroidNotificationConfiguration config)
        {
            int id = ++lastId;
            ScheduledNotifications[id] = config;
            Console.WriteLine("[EtceteraAndroid] notification " + id + " in " + config.secondsFromNow + "s: " + config.title + " - " + config.tickerText);
            return id;
        }

        public static void cancelNotification(int notificationId)
        {
            CancelledNotifications.Add(notificationId);
            ScheduledNotifications.Remove(notificationId);
            Console.WriteLine("[EtceteraAndroid] cancel notification " + notificationId);
        }
    }
}
