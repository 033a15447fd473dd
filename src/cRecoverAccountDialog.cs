/*
 * Recovers an account by user name and recovery pin, or emails the pin to the account's recovery
 * email. Open builds the dialog once, puts it on the view stack with Close as its close callback,
 * and hides its two sub-panels. ValidateUsernameAndPin shows the confirmation panel, and
 * RecoverAccount sends the request. EmailPin works from the pin panel in the same way. Each
 * request shows the loader, and both its complete and failed callbacks hide it again. The dialog
 * and refs fields are shared by every method and are cleared together in Close.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Recovers an account on this device: the user name and the recovery pin are entered, and after a
/// confirmation the server moves the account here and the game loads it. A pin can be emailed to
/// the account's recovery email first.
/// </summary>
public class cRecoverAccountDialog : Singleton<cRecoverAccountDialog>
{
	/// <summary>
	/// Relative path. RecoverAccount appends the device identifier, the escaped user name and the
	/// escaped pin to it, separated by slashes.
	/// </summary>
	private const string RECOVER_ACCOUNT_URL_STRING = "recover_account/f/";
	private const string EMAIL_PIN_URL_STRING = "email_pin/f/";

	/// <summary>
	/// Non-null only while the dialog exists. It keeps Open from building a second copy and Close
	/// from popping twice.
	/// </summary>
	private GameObject dialog;
	private rRecoverAccountDialog refs;

	protected cRecoverAccountDialog()
	{
	}

	public void Open()
	{
		if (dialog != null)
		{
			return;
		}

		dialog = Instantiate(Resources.Load("RecoverAccountDialog")) as GameObject;
		// Close is registered here, so closing through the view stack also destroys the dialog and
		// clears the fields.
		Singleton<cViewStack>.Instance.PushView(dialog, Close, ViewScreen.Dialog);
		// Setting the parent keeps the world transform, so the local position and scale are reset
		// afterwards to centre the dialog at its natural size.
		dialog.transform.parent = Singleton<rDialogs>.Instance.gameObject.transform;
		dialog.transform.localPosition = Vector3.zero;
		dialog.transform.localScale = Vector3.one;
		refs = dialog.GetComponent<rRecoverAccountDialog>();

		Singleton<cLocale>.Instance.SetLabelString("KEY_RECOVER_ACCOUNT", refs.titleLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_USERNAME", refs.usernameLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_RECOVERY_PIN", refs.recoveryPinLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_GET_RECOVERY_PIN", refs.getUserPinLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_RECOVER", refs.recoverAccountBtnLabel);
		// Both sub-panels start hidden. Only ValidateUsernameAndPin and OpenGetRecoveryPinDialog
		// show them.
		NGUITools.SetActive(refs.confirmationDialog, false);
		NGUITools.SetActive(refs.getRecoveryPinDialog, false);
	}

	/// <summary>
	/// Both fields are needed; the confirmation then says what recovering will do.
	/// </summary>
	public void ValidateUsernameAndPin()
	{
		// Both values come trimmed from InputText, so a field holding only spaces counts as empty.
		if (GetUsername().Length == 0 || GetPin().Length == 0)
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_OOPS", "KEY_ENTER_USERNAME_AND_PIN", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}

		NGUITools.SetActive(refs.confirmationDialog, true);
		// FMT_NAME is the tag in the localized confirmation text that receives the typed name.
		Dictionary<string, string> tags = new Dictionary<string, string>();
		tags.Add("FMT_NAME", GetUsername());
		Singleton<cLocale>.Instance.SetLabelString("KEY_CONFIRMATION", refs.confirmationDialogTitleLabel);
		refs.confirmationDialogMessageLabel.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_RECOVER_ACCOUNT_CONFIRMATION", tags);
		Singleton<cLocale>.Instance.SetLabelString("KEY_OK", refs.confirmationDialogOkBtnLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_CANCEL", refs.confirmationDialogCancelBtnLabel);
	}

	public void RecoverAccount()
	{
		// The confirmation panel closes before the request is sent. The loader shown next stays up
		// until RecoverAccountComplete or RecoverAccountFailed hides it.
		NGUITools.SetActive(refs.confirmationDialog, false);
		Singleton<SNSLoader>.Instance.Show(false);
		// Example: device id "abc", name "Jo Ann" and pin "12" give
		// "recover_account/f/abc/Jo+Ann/12", because EscapeURL turns spaces into "+".
		string url = RECOVER_ACCOUNT_URL_STRING + SystemInfo.deviceUniqueIdentifier + "/" + WWW.EscapeURL(GetUsername()) + "/" + WWW.EscapeURL(GetPin());
		Singleton<cServer>.Instance.SendGetRequest(url, RecoverAccountComplete, RecoverAccountFailed, kServer.REQUEST_TYPE.None, false);
	}

	/// <summary>
	/// "i3401" set to "5002" means no such user, "i3219" other than "5002" a wrong pin; otherwise
	/// the account now belongs to this device and the game loads it again.
	/// </summary>
	public void RecoverAccountComplete(Dictionary<string, object> responseDict)
	{
		Singleton<SNSLoader>.Instance.Hide();
		// GetString can return null when the key is absent, which is why both checks test for null
		// before Equals.
		string invalidUsername = GenericHelper.GetString(kServer.GSI_INVALID_USERNAME, responseDict);
		string pinValid = GenericHelper.GetString(kServer.GSI_USER_PIN_VALID, responseDict);
		if (invalidUsername != null && invalidUsername.Equals("5002"))
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_OOPS", "KEY_INVALID_USERNAME", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}
		// The pin test is positive: a missing value also counts as a wrong pin, so success needs
		// the field to be present.
		if (pinValid == null || !pinValid.Equals("5002"))
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_OOPS", "KEY_INVALID_RECOVERY_PIN", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}

		// The dialog is gone before the success message appears. The reload runs only when that
		// message's Ok is pressed.
		Close();
		Singleton<cCommonDialog>.Instance.Show("KEY_SUCCESS", "KEY_ACCOUNT_RECOVERED", cCommonDialog.dialogButtonType.Ok, ReloadRecoveredAccount);
	}

	public void ReloadRecoveredAccount()
	{
		// The connection is retried so that the game loads the account that now belongs to this
		// device.
		Singleton<cLoading>.Instance.RetryConnection();
	}

	public void RecoverAccountFailed()
	{
		// Only the loader is hidden, so the dialog and the typed values stay in place for another
		// try.
		Singleton<SNSLoader>.Instance.Hide();
	}

	public void CloseConfirmationDialog()
	{
		NGUITools.SetActive(refs.confirmationDialog, false);
	}

	public void OpenGetRecoveryPinDialog()
	{
		NGUITools.SetActive(refs.getRecoveryPinDialog, true);
		Singleton<cLocale>.Instance.SetLabelString("KEY_GET_RECOVERY_PIN", refs.getRecoveryPinDialogTitleLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_GET_RECOVERY_PIN_DESC_1", refs.getRecoveryPinDialogSubtitleLabel1);
		Singleton<cLocale>.Instance.SetLabelString("KEY_GET_RECOVERY_PIN_DESC_2", refs.getRecoveryPinDialogSubtitleLabel2);
		Singleton<cLocale>.Instance.SetLabelString("KEY_EMAIL_MY_PIN", refs.getRecoveryPinDialogEmailMyPinBtnLabel);
	}

	public void CloseGetRecoveryPinDialog()
	{
		NGUITools.SetActive(refs.getRecoveryPinDialog, false);
	}

	/// <summary>
	/// The pin is sent to the recovery email registered for the user name.
	/// </summary>
	public void EmailPin()
	{
		// The email is read up front but only checked after the user name.
		string email = InputText(refs.getRecoveryPinDialogEmailInputField);
		if (GetUsername().Length == 0)
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_OOPS", "KEY_ENTER_USERNAME", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}
		// Uses the same address pattern as the recovery email dialog.
		if (!cSetRecoveryEmailDialog.IsValidEmail(email))
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_OOPS", "KEY_INVALID_EMAIL", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}

		Singleton<SNSLoader>.Instance.Show(false);
		// Path segments in order: the escaped user name, the email, and the player's language.
		string url = EMAIL_PIN_URL_STRING + WWW.EscapeURL(GetUsername()) + "/" + email + "/" + Singleton<cLocale>.Instance.userLanguage;
		Singleton<cServer>.Instance.SendGetRequest(url, EmailPinComplete, EmailPinFailed, kServer.REQUEST_TYPE.None, false);
	}

	public void EmailPinComplete(Dictionary<string, object> responseDict)
	{
		Singleton<SNSLoader>.Instance.Hide();
		string invalidUsername = GenericHelper.GetString(kServer.GSI_INVALID_USERNAME, responseDict);
		string invalidEmail = GenericHelper.GetString(kServer.GSI_INVALID_EMAIL_ADDRESS, responseDict);
		// An unknown user is reported before a bad email, and each case stops with its own
		// message.
		if (invalidUsername != null && invalidUsername.Equals("5002"))
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_OOPS", "KEY_INVALID_USERNAME", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}
		if (invalidEmail != null && invalidEmail.Equals("5002"))
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_OOPS", "KEY_INVALID_EMAIL", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}

		// On success only the pin panel closes, and the main dialog stays open so the emailed pin
		// can be entered.
		CloseGetRecoveryPinDialog();
		Singleton<cCommonDialog>.Instance.Show("KEY_SUCCESS", "KEY_RECOVERY_PIN_SENT", cCommonDialog.dialogButtonType.Ok, null);
	}

	public void EmailPinFailed()
	{
		Singleton<SNSLoader>.Instance.Hide();
	}

	private string GetUsername()
	{
		return InputText(refs.usernameInputField);
	}

	private string GetPin()
	{
		return InputText(refs.recoveryPinInputField);
	}

	/// <summary>
	/// What was typed in an input field: the input's value, or the label's text without one.
	/// </summary>
	private static string InputText(UILabel field)
	{
		UIInput input = field.GetComponent<UIInput>();
		string text = input != null ? input.value : field.text;
		// A null value becomes empty, so callers can test Length directly. For example, "  bob "
		// becomes "bob".
		return text == null ? string.Empty : text.Trim();
	}

	public void Close()
	{
		// A repeated Close returns here, so the view is popped and destroyed only once.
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
