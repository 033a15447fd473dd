using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Registers the player's name in the tutorial, and renames the player from the settings: the
/// first rename is free, later ones cost gems. The server refuses names that are taken or invalid.
/// </summary>
public class cRegisterNameDialog : Singleton<cRegisterNameDialog>
{
	private const string RENAME_URL_STRING = "rename_user/f/";
	private const int DEFAULT_MIN_LENGTH = 3;
	private const int DEFAULT_MAX_LENGTH = 15;

	private GameObject dialog;
	private rRegisterNameDialog refs;
	private string newName;
	private bool isFreeRename;

	protected cRegisterNameDialog()
	{
	}

	public void Open()
	{
		if (dialog != null)
		{
			return;
		}

		bool isTutorial = Singleton<cTutorialNew>.Instance.IsTutorialMode();
		isFreeRename = isTutorial || Singleton<cData>.Instance.PlayerData.IsFreeRenameAvailable;

		dialog = Instantiate(Resources.Load("RegisterNameDialog")) as GameObject;
		Singleton<cViewStack>.Instance.PushView(dialog, Close, ViewScreen.Dialog);
		dialog.transform.parent = Singleton<rDialogs>.Instance.gameObject.transform;
		dialog.transform.localPosition = Vector3.zero;
		dialog.transform.localScale = Vector3.one;
		refs = dialog.GetComponent<rRegisterNameDialog>();

		Singleton<cLocale>.Instance.SetLabelString(isTutorial ? "KEY_REGISTER_NAME" : "KEY_RENAME", refs.titleLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_ENTER_NAME", refs.messageLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_OK", refs.okButtonLabel);
		// In the tutorial a name must be chosen, so there is no way to close the dialog.
		NGUITools.SetActive(refs.closeButton, !isTutorial);
		NGUITools.SetActive(refs.costGroup, !isFreeRename);
		refs.costLabel.text = GetRenameCost().ToString();
	}

	public int GetRenameCost()
	{
		return GenericHelper.GetInt(kServer.GSI_USER_RENAME_COST, Singleton<cLoading>.Instance.ecResponseDict);
	}

	public void SetName()
	{
		newName = InputText(refs.nameInputField);
		int minLength = GenericHelper.GetInt(kServer.GSI_USERNAME_MIN_LENGTH, Singleton<cLoading>.Instance.ecResponseDict);
		int maxLength = GenericHelper.GetInt(kServer.GSI_USERNAME_MAX_LENGTH, Singleton<cLoading>.Instance.ecResponseDict);
		minLength = minLength > 0 ? minLength : DEFAULT_MIN_LENGTH;
		maxLength = maxLength > 0 ? maxLength : DEFAULT_MAX_LENGTH;
		if (newName.Length < minLength || newName.Length > maxLength)
		{
			Dictionary<string, string> tags = new Dictionary<string, string>();
			tags.Add("FMT_MIN", minLength.ToString());
			tags.Add("FMT_MAX", maxLength.ToString());
			Singleton<cCommonDialog>.Instance.ShowText(Singleton<cLocale>.Instance.GetString("KEY_OOPS"), Singleton<cLocale>.Instance.GetStringWithFormat("KEY_NAME_LENGTH", tags), cCommonDialog.dialogButtonType.Ok, null);
			return;
		}
		if (!isFreeRename && GetRenameCost() > Singleton<cData>.Instance.PlayerData.Gems)
		{
			Singleton<cNeedCurrency>.Instance.ShowNeedDiamondsDlg(false);
			return;
		}

		Singleton<SNSLoader>.Instance.Show(false);
		string url = RENAME_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId + "/" + WWW.EscapeURL(newName) + "/" + (isFreeRename ? "5002" : "5003");
		Singleton<cServer>.Instance.SendGetRequest(url, RenameComplete, RenameFailed, kServer.REQUEST_TYPE.None, false);
	}

	/// <summary>
	/// "i3401" set to "5002" means the name is taken or not allowed; otherwise the new name and the
	/// user data ("i4", the gems after a paid rename) apply.
	/// </summary>
	public void RenameComplete(Dictionary<string, object> responseDict)
	{
		Singleton<SNSLoader>.Instance.Hide();
		string invalidUsername = GenericHelper.GetString(kServer.GSI_INVALID_USERNAME, responseDict);
		if (invalidUsername != null && invalidUsername.Equals("5002"))
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_OOPS", "KEY_USERNAME_NOT_AVAILABLE", cCommonDialog.dialogButtonType.Ok, null);
			return;
		}

		Dictionary<string, object> userDataDict = GenericHelper.GetDictionary("i4", responseDict);
		if (userDataDict != null)
		{
			Singleton<cData>.Instance.UpdateUserData(userDataDict, false);
		}
		Singleton<cData>.Instance.PlayerData.PlayerName = newName;
		Singleton<cData>.Instance.PlayerData.IsFreeRenameAvailable = false;
		Singleton<cHUD>.Instance.SetName(newName);
		Close();

		if (Singleton<cTutorialNew>.Instance.IsTutorialMode())
		{
			Singleton<cTutorialNew>.Instance.RenameUserCompleted();
		}
		else
		{
			Singleton<cSettings>.Instance.UpdatePlayerName();
			Singleton<cSettings>.Instance.UpdateRenameButton();
			Singleton<cHUD>.Instance.RefreshHudLabels();
		}
	}

	public void RenameFailed()
	{
		Singleton<SNSLoader>.Instance.Hide();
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
