// Stand-in for the outside help-desk service the game opens for player feedback (the support conversation and the FAQs): it prints and records what it is asked to show, and keeps the count of support replies the player has not read yet.
using System;

namespace HelpDesk
{
    public static class HelpDeskService
    {
        // What the service last showed: "conversation", "faqs" or null.
        public static string shown;
        public static string userName;
        public static string userId;
        // Replies from support waiting for the player; tests may set it.
        public static int unreadReplies;

        public static void ShowConversation(string name, string id)
        {
            userName = name;
            userId = id;
            shown = "conversation";
            unreadReplies = 0;
            Console.WriteLine("[HelpDesk] conversation for " + name);
        }

        public static void ShowFAQs()
        {
            shown = "faqs";
            Console.WriteLine("[HelpDesk] FAQs");
        }

        public static void RequestNotificationCount(Action<string> onCount)
        {
            if (onCount != null) onCount(unreadReplies.ToString());
        }
    }
}
