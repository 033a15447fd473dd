/*
 * Opens a dialog naming the email and keeps that email until the player chooses. Continue closes
 * the dialog, then calls registerEmail again with the same email and OVERRIDE_EXISTING_EMAIL.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shown when the email being registered is already in use: Continue registers it for this
/// account anyway, Close leaves everything as it was.
/// </summary>
public class cEmailAlreadyExistsDialog : Singleton<cEmailAlreadyExistsDialog>
{
	private const string OVERRIDE_EXISTING_EMAIL = "5002";

	private GameObject dialog;
	private rEmailAlreadyExistsDialog refs;
	private string emailID;

	protected cEmailAlreadyExistsDialog()
	{
	}

	public void Open(string emailID)
	{
		// A second Open while one shows closes the old dialog first, so there is only one dialog
		// and one view-stack entry.
		if (dialog != null)
		{
			Close();
		}
		this.emailID = emailID;

		dialog = Instantiate(Resources.Load("EmailAlreadyExistsDialog")) as GameObject;
		Singleton<cViewStack>.Instance.PushView(dialog, Close, ViewScreen.Dialog);
		dialog.transform.parent = Singleton<rDialogs>.Instance.gameObject.transform;
		dialog.transform.localPosition = Vector3.zero;
		dialog.transform.localScale = Vector3.one;
		refs = dialog.GetComponent<rEmailAlreadyExistsDialog>();

		// The FMT_EMAIL tag puts the email into the localized message text.
		Dictionary<string, string> tags = new Dictionary<string, string>();
		tags.Add("FMT_EMAIL", emailID);
		Singleton<cLocale>.Instance.SetLabelString("KEY_EMAIL_ALREADY_EXISTS", refs.title);
		refs.message.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_EMAIL_ALREADY_EXISTS_MESSAGE", tags);
		Singleton<cLocale>.Instance.SetLabelString("KEY_CONTINUE", refs.buttonText);
	}

	public void ContinueRegisterEmail()
	{
		// The dialog is removed before registerEmail runs, and the email it was opened with is
		// passed on.
		string email = emailID;
		Close();
		Singleton<cSetRecoveryEmailDialogServer>.Instance.registerEmail(email, OVERRIDE_EXISTING_EMAIL);
	}

	public void Close()
	{
		// Close returns early when no dialog is open, so calling it twice does nothing. It can be
		// called both by the view stack's callback and by a button.
		if (dialog == null)
		{
			return;
		}
		Singleton<cViewStack>.Instance.PopView(dialog);
		Destroy(dialog);
		dialog = null;
		refs = null;
	}
}
