/*
 * Sends a message to the whole alliance or to one player. Open first closes any earlier form. If
 * the alliance screen is open, it borrows that screen's panel. Otherwise it creates its own view
 * and puts it on the view stack. The toAlliance flag picks the endpoint and decides whether a
 * recipient is required. Close destroys its own view, or only hides a borrowed panel, and then
 * drops the reference.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The message form: to the whole alliance (the leader's announcement) or to one player (from
/// the member menu, the chat or the inbox). Inside the alliance screen it is that screen's panel;
/// elsewhere it opens on its own.
/// </summary>
public class cSendAllianceMessage : Singleton<cSendAllianceMessage>
{
	private const string LAYOUT = "SendAllianceMessage";
	private const string MESSAGE_ALL_URL_STRING = "guild/message_all/";
	private const string SEND_MESSAGE_URL_STRING = "inbox/send_message/";

	private rSendAllianceMessage messageRef;
	private GameObject ownView;
	/// <summary>
	/// Set on each Open. It picks the URL and decides whether the recipient field is required.
	/// </summary>
	private bool toAlliance;

	protected cSendAllianceMessage()
	{
	}

	public bool IsOpen
	{
		get { return messageRef != null; }
	}

	public void Open(string to, bool toAlliance)
	{
		// Closing first means an earlier view of its own is popped and destroyed before a new form
		// opens.
		Close();
		this.toAlliance = toAlliance;
		if (Singleton<cAllianceManager>.Instance.IsOpen)
		{
			messageRef = Singleton<cAllianceManager>.Instance.ManagerRef.sendAllianceRequestRef;
		}
		else
		{
			ownView = Object.Instantiate(Resources.Load(LAYOUT)) as GameObject;
			ownView.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
			ownView.transform.localPosition = Vector3.zero;
			ownView.transform.localScale = Vector3.one;
			Singleton<cViewStack>.Instance.PushView(ownView, Close, ViewScreen.Dialog);
			messageRef = ownView.GetComponent<rSendAllianceMessage>();
		}
		Singleton<cLocale>.Instance.SetLabelString("KEY_TO", messageRef.toTextLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_SUBJECT", messageRef.subjectTextLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_SEND", messageRef.sendBtnLbl);
		// A null recipient shows as an empty field.
		messageRef.to.value = to ?? string.Empty;
		messageRef.subject.value = string.Empty;
		messageRef.body.value = string.Empty;
		messageRef.gameObject.SetActive(true);
	}

	public void Send()
	{
		if (messageRef == null)
		{
			return;
		}
		string to = messageRef.to.value.Trim();
		string subject = messageRef.subject.value.Trim();
		string body = messageRef.body.value.Trim();
		// The subject may be empty and the body never may. A recipient is needed only for a
		// message to one player.
		if (body.Length == 0 || (!toAlliance && to.Length == 0))
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_ERROR", "KEY_MESSAGE_INCOMPLETE", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}

		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("subject", subject);
		parameters.Add("message", body);
		string url = MESSAGE_ALL_URL_STRING;
		if (!toAlliance)
		{
			// The player name is sent only with a message to one player. An alliance message goes
			// to message_all without it.
			parameters.Add("player_name", to);
			url = SEND_MESSAGE_URL_STRING;
		}
		Singleton<cAllianceManager>.Instance.SendPost(url, parameters, SendComplete);
	}

	public void SendComplete(Dictionary<string, object> responseDict)
	{
		// The checks run in order: spam, then an unknown player, then alliance membership. Spam
		// and an unknown player leave the form open.
		if (Singleton<cAllianceUtills>.Instance.IsTrue(kServer.GSI_PM_SPAM_DETECTED, responseDict))
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_SORRY", "KEY_MESSAGE_SPAM", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}
		if (GenericHelper.GetString(kServer.GSI_USER_EXISTS, responseDict) == kServer.GSV_RESULT_FALSE)
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_SORRY", "KEY_PLAYER_NOT_FOUND", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}
		// Here the form closes without the success message.
		if (toAlliance && Singleton<cAllianceManager>.Instance.CheckNotInAlliance(responseDict))
		{
			Close();
			return;
		}
		Close();
		Singleton<cCommonDialog>.Instance.Show("KEY_SUCCESS", "KEY_MESSAGE_SENT", cCommonDialog.dialogButtonType.Ok, null);
	}

	public void Close()
	{
		if (ownView != null)
		{
			Singleton<cViewStack>.Instance.PopView(ownView);
			Object.Destroy(ownView);
			ownView = null;
		}
		else if (messageRef != null)
		{
			// A borrowed panel is only hidden, because the alliance screen owns it.
			messageRef.gameObject.SetActive(false);
		}
		messageRef = null;
	}
}
