using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Registers an email address the account can be recovered with. An empty or malformed address is
/// refused here; a valid one goes to the server, whose answer picks the result dialog.
/// </summary>
public class cSetRecoveryEmailDialog : Singleton<cSetRecoveryEmailDialog>
{
	private const string DONT_OVERRIDE_EXISTING_EMAIL = "5003";

	private GameObject dialog;
	private rSetRecoveryEmailDialog refs;
	private string emailID;

	protected cSetRecoveryEmailDialog()
	{
	}

	public void Open()
	{
		if (dialog != null)
		{
			return;
		}

		dialog = Instantiate(Resources.Load("SetRecoveryEmailDialog")) as GameObject;
		Singleton<cViewStack>.Instance.PushView(dialog, Close, ViewScreen.Dialog);
		dialog.transform.parent = Singleton<rDialogs>.Instance.gameObject.transform;
		dialog.transform.localPosition = Vector3.zero;
		dialog.transform.localScale = Vector3.one;
		refs = dialog.GetComponent<rSetRecoveryEmailDialog>();

		Singleton<cLocale>.Instance.SetLabelString("KEY_RECOVERY_EMAIL", refs.titleLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_RECOVERY_EMAIL_DESC_1", refs.subtitleLabel1);
		Singleton<cLocale>.Instance.SetLabelString("KEY_RECOVERY_EMAIL_DESC_2", refs.subtitleLabel2);
		Singleton<cLocale>.Instance.SetLabelString("KEY_RECOVERY_EMAIL_DESC_3", refs.subtitleLabel3);
		Singleton<cLocale>.Instance.SetLabelString("KEY_OK", refs.okBtnLabel);
	}

	public void SetEmail()
	{
		string email = InputText(refs.emailInputField);
		if (email.Length == 0)
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_OOPS", "KEY_ENTER_EMAIL", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}
		if (!IsValidEmail(email))
		{
			ShowInvalidEmailDialog();
			return;
		}

		emailID = email;
		Singleton<cSetRecoveryEmailDialogServer>.Instance.registerEmail(emailID, DONT_OVERRIDE_EXISTING_EMAIL);
	}

	public static bool IsValidEmail(string email)
	{
		return Regex.IsMatch(email, @"^[^@\s/]+@[^@\s/]+\.[^@\s/]+$");
	}

	/// <summary>
	/// The address is already the one registered for this account.
	/// </summary>
	public void ShowThisEmailAlreadyRegisteredDialog()
	{
		Singleton<cCommonDialog>.Instance.Show("KEY_RECOVERY_EMAIL", "KEY_REGISTERED_WITH_SAME_EMAIL", cCommonDialog.dialogButtonType.Ok, null);
	}

	public void ShowInvalidEmailDialog()
	{
		Singleton<cCommonDialog>.Instance.Show("KEY_OOPS", "KEY_INVALID_EMAIL", cCommonDialog.dialogButtonType.Ok, null);
	}

	public void ShowInternalServerErrorDialog()
	{
		Singleton<cCommonDialog>.Instance.Show("KEY_OOPS", "KEY_INTERNAL_SERVER_ERROR", cCommonDialog.dialogButtonType.Ok, null);
	}

	/// <summary>
	/// The address is in use: the player may register it anyway (Continue) or keep things as they
	/// are (Close).
	/// </summary>
	public void ShowAnotherEmailRegisteredDialog()
	{
		Singleton<cEmailAlreadyExistsDialog>.Instance.Open(emailID);
	}

	public void ShowEmailSuccessfullyRegisteredDialog()
	{
		Singleton<cData>.Instance.PlayerData.EmailID = emailID;
		Close();
		Singleton<cGeneralSettings>.Instance.UpdateEmailLabel();
		Singleton<cCommonDialog>.Instance.Show("KEY_SUCCESS", "KEY_EMAIL_REGISTERED", cCommonDialog.dialogButtonType.Ok, null);
	}

	public void ShowUnableToRegisterEmailDialog()
	{
		Singleton<cCommonDialog>.Instance.Show("KEY_OOPS", "KEY_UNABLE_TO_REGISTER_EMAIL", cCommonDialog.dialogButtonType.Ok, null);
	}

	/// <summary>
	/// What was typed in an input field: the input's value, or the label's text without one.
	/// </summary>
	private static string InputText(UILabel field)
	{
		UIInput input = field.GetComponent<UIInput>();
		string text = input != null ? input.value : field.text;
		return text == null ? string.Empty : text.Trim();
	}

	public void Close()
	{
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
