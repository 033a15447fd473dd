/*
 * The three tab handlers pass a cInbox.Tab value to the single ShowTab method. The remaining
 * handlers forward straight to cInbox, and NewMessage always passes string.Empty as its argument.
 */
using UnityEngine;

/// <summary>
/// Tab, entry and close buttons of the inbox, forwarded to cInbox.
/// </summary>
public class eInbox : MonoBehaviour {

	#region EventHandlerMethods
	public void MessagesTab() {
		Singleton<cInbox>.Instance.ShowTab(cInbox.Tab.Messages);
	}

	public void NewsTab() {
		Singleton<cInbox>.Instance.ShowTab(cInbox.Tab.News);
	}

	public void SystemNewsTab() {
		Singleton<cInbox>.Instance.ShowTab(cInbox.Tab.SystemNews);
	}

	public void NewMessage() {
		Singleton<cInbox>.Instance.NewMessage(string.Empty);
	}

	public void Reply() {
		Singleton<cInbox>.Instance.ReplyToEntry();
	}

	public void CloseEntry() {
		Singleton<cInbox>.Instance.CloseEntry();
	}

	public void Close() {
		Singleton<cInbox>.Instance.Close();
	}
	#endregion
}
