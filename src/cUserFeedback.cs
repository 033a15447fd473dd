using System;
using HelpDesk;
using UnityEngine.Events;

/// <summary>
/// Player feedback through the help-desk service: the support conversation, the FAQs, and the
/// count of unread support replies that the HUD's bubble shows.
/// </summary>
public class cUserFeedback : Singleton<cUserFeedback>
{
	[Serializable]
	public class NotificationCountEvent : UnityEvent<string> { }

	/// <summary>
	/// Raised with the unread count as text ("0" when there is none).
	/// </summary>
	public NotificationCountEvent onNotificationCountUpdated = new NotificationCountEvent();

	protected cUserFeedback()
	{
	}

	public void FetchNotificationCount()
	{
		HelpDeskService.RequestNotificationCount(NotificationCountReceived);
	}

	private void NotificationCountReceived(string count)
	{
		onNotificationCountUpdated.Invoke(count);
	}

	/// <summary>
	/// Opening the conversation reads the replies, so the count is asked for again.
	/// </summary>
	public void OnShowConversationClick()
	{
		string playerName = null;
		string playerId = null;
		if (Singleton<cData>.Instance.PlayerData != null)
		{
			playerName = Singleton<cData>.Instance.PlayerData.PlayerName;
			playerId = Singleton<cData>.Instance.GameData.UniqueId;
		}
		HelpDeskService.ShowConversation(playerName, playerId);
		FetchNotificationCount();
	}

	public void OnShowFAQsClick()
	{
		HelpDeskService.ShowFAQs();
	}
}
