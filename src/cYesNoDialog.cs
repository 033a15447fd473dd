/*
 * Keeps at most one confirmation dialog. Show closes any earlier one, builds the prefab under the
 * dialogs root, sets its labels from locale keys and pushes it with NoTapped as the back handler.
 * Each tap handler takes its callback before Close clears the fields, so a callback that opens a
 * new dialog keeps the new callbacks.
 */
using UnityEngine;

/// <summary>
/// The confirmation dialog: title, message and button labels are locale keys. The tapped button
/// closes it and calls its callback; the back key (through cViewStack) counts as no. With showCost
/// the gems the yes answer costs are shown.
/// </summary>
public class cYesNoDialog : Singleton<cYesNoDialog>
{
	public delegate void CallBackYesDelegate();
	public delegate void CallBackNoDelegate();

	private const string DIALOG_PREFAB = "YesNoDialog";

	private GameObject dialog;
	private rYesNoDialog refs;
	private CallBackYesDelegate callBackYes;
	private CallBackNoDelegate callBackNo;

	protected cYesNoDialog()
	{
	}

	public bool isOpen
	{
		get { return dialog != null; }
	}

	public void Show(string titleKey, string messageKey, string yesKey, string noKey, CallBackYesDelegate callBackYes, CallBackNoDelegate callBackNo, bool showCost, int cost = 0)
	{
		// Closing first pops an earlier dialog and drops its callbacks without calling them.
		Close();

		dialog = Object.Instantiate(Resources.Load(DIALOG_PREFAB)) as GameObject;
		dialog.name = DIALOG_PREFAB;
		dialog.transform.parent = Singleton<rDialogs>.Instance.transform;
		dialog.transform.localPosition = Vector3.zero;
		dialog.transform.localScale = Vector3.one;
		refs = dialog.GetComponent<rYesNoDialog>();

		Singleton<cLocale>.Instance.SetLabelString(titleKey, refs.titleLabel);
		Singleton<cLocale>.Instance.SetLabelString(messageKey, refs.messageLabel);
		Singleton<cLocale>.Instance.SetLabelString(yesKey, refs.yesLabel);
		Singleton<cLocale>.Instance.SetLabelString(noKey, refs.noLabel);
		NGUITools.SetActive(refs.costGroup, showCost);
		// The cost label is set even when the group is hidden; cost defaults to 0.
		refs.costLabel.text = cost.ToString();

		this.callBackYes = callBackYes;
		this.callBackNo = callBackNo;

		Singleton<cViewStack>.Instance.PushView(dialog, NoTapped, ViewScreen.Dialog);
	}

	public void YesTapped()
	{
		// Taken before Close, which nulls callBackYes.
		CallBackYesDelegate tappedCallBack = callBackYes;
		Close();
		if (tappedCallBack != null)
		{
			tappedCallBack();
		}
	}

	public void NoTapped()
	{
		CallBackNoDelegate tappedCallBack = callBackNo;
		Close();
		if (tappedCallBack != null)
		{
			tappedCallBack();
		}
	}

	public void Close()
	{
		// With no dialog the view stack is left alone, but the callbacks are still cleared.
		if (dialog != null)
		{
			Singleton<cViewStack>.Instance.PopView(dialog);
			Object.Destroy(dialog);
		}
		dialog = null;
		refs = null;
		callBackYes = null;
		callBackNo = null;
	}
}
