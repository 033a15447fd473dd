using UnityEngine;

/// <summary>
/// The one-button message dialog. Show takes locale keys, ShowText ready texts. The button (or the
/// back key, through cViewStack) closes it and then calls the callback. A new message replaces
/// the one showing.
/// </summary>
public class cCommonDialog : Singleton<cCommonDialog>
{
	public enum dialogButtonType
	{
		Ok
	}

	public delegate void CallBackDelegate();

	private const string DIALOG_PREFAB = "CommonDialog";

	private GameObject dialog;
	private rCommonDialog refs;
	private CallBackDelegate callBack;

	protected cCommonDialog()
	{
	}

	public bool isOpen
	{
		get { return dialog != null; }
	}

	public void Show(string titleKey, string messageKey, dialogButtonType buttonType, CallBackDelegate callBack)
	{
		ShowText(Singleton<cLocale>.Instance.GetString(titleKey), Singleton<cLocale>.Instance.GetString(messageKey), buttonType, callBack);
	}

	public void ShowText(string title, string message, dialogButtonType buttonType, CallBackDelegate callBack = null)
	{
		Close();

		dialog = Object.Instantiate(Resources.Load(DIALOG_PREFAB)) as GameObject;
		dialog.name = DIALOG_PREFAB;
		dialog.transform.parent = Singleton<rDialogs>.Instance.transform;
		dialog.transform.localPosition = Vector3.zero;
		dialog.transform.localScale = Vector3.one;
		refs = dialog.GetComponent<rCommonDialog>();

		refs.titleLabel.text = title;
		refs.messageLabel.text = message;
		Singleton<cLocale>.Instance.SetLabelString("KEY_OK", refs.okLabel);
		this.callBack = callBack;

		Singleton<cViewStack>.Instance.PushView(dialog, OkTapped, ViewScreen.Dialog);
	}

	public void OkTapped()
	{
		CallBackDelegate tappedCallBack = callBack;
		Close();
		if (tappedCallBack != null)
		{
			tappedCallBack();
		}
	}

	public void Close()
	{
		if (dialog != null)
		{
			Singleton<cViewStack>.Instance.PopView(dialog);
			Object.Destroy(dialog);
		}
		dialog = null;
		refs = null;
		callBack = null;
	}
}
