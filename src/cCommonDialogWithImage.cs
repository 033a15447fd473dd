using UnityEngine;

/// <summary>
/// The one-button message dialog with an image (a sprite name) and a value beside it, e.g. the
/// energy needed for a quest. Texts come ready; the button label is a locale key (KEY_OK if empty).
/// </summary>
public class cCommonDialogWithImage : Singleton<cCommonDialogWithImage>
{
	public delegate void CallBackDelegate();

	private const string DIALOG_PREFAB = "CommonDialogWithImage";

	private GameObject dialog;
	private rCommonDialogWithImage refs;
	private CallBackDelegate callBack;

	protected cCommonDialogWithImage()
	{
	}

	public bool isOpen
	{
		get { return dialog != null; }
	}

	public void ShowText(string title, string message, string imageName, string value, CallBackDelegate callBack, string buttonKey)
	{
		Close();

		dialog = Object.Instantiate(Resources.Load(DIALOG_PREFAB)) as GameObject;
		dialog.name = DIALOG_PREFAB;
		dialog.transform.parent = Singleton<rDialogs>.Instance.transform;
		dialog.transform.localPosition = Vector3.zero;
		dialog.transform.localScale = Vector3.one;
		refs = dialog.GetComponent<rCommonDialogWithImage>();

		refs.titleLabel.text = title;
		refs.messageLabel.text = message;
		refs.image.spriteName = imageName;
		refs.valueLabel.text = value;
		Singleton<cLocale>.Instance.SetLabelString(string.IsNullOrEmpty(buttonKey) ? "KEY_OK" : buttonKey, refs.okLabel);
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
