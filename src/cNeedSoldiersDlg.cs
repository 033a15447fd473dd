/*
 * Builds one need-more-soldiers dialog from a prefab under the dialogs root, turns on the shared
 * blocker, and pushes the dialog on the view stack so a back action runs Cancel. GoToMarket and
 * Cancel both tear the dialog down through Close before doing anything else. After that,
 * GoToMarket runs the caller's action and Cancel gives the hub map its input back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tells the player how many more soldiers a quest needs, with a button to the army market.
/// </summary>
public class cNeedSoldiersDlg : Singleton<cNeedSoldiersDlg>
{
	private GameObject dialog;
	private rNeedSoldiersDlg refs;
	private Action goToMarketCallback;

	protected cNeedSoldiersDlg()
	{
	}

	public void Show(int requiredSoldiers, Action goToMarket)
	{
		// Only one dialog exists at a time: a second Show destroys the one already showing, which
		// also drops the earlier callback.
		if (dialog != null)
		{
			Close();
		}
		goToMarketCallback = goToMarket;

		NGUITools.SetActive(Singleton<rDialogs>.Instance.dlgBlocker, true);
		dialog = UnityEngine.Object.Instantiate(Resources.Load("NeedSoldiersDlg")) as GameObject;
		Singleton<cViewStack>.Instance.PushView(dialog, Cancel, ViewScreen.Dialog);
		dialog.transform.parent = Singleton<rDialogs>.Instance.gameObject.transform;
		dialog.transform.localPosition = Vector3.zero;
		dialog.transform.localScale = Vector3.one;
		refs = dialog.GetComponent<rNeedSoldiersDlg>();

		Dictionary<string, string> tags = new Dictionary<string, string>();
		tags.Add("FMT_NUMBER", requiredSoldiers.ToString());
		Singleton<cLocale>.Instance.SetLabelString("KEY_NEED_MORE_SOLDIERS", refs.titleLabel);
		refs.messageLabel.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_NEED_MORE_SOLDIERS_MESSAGE", tags);
		refs.requiredCountLabel.text = "x " + requiredSoldiers;
		Singleton<cLocale>.Instance.SetLabelString("KEY_GO_TO_MARKET", refs.goToMarketButtonLabel);
	}

	public void GoToMarket()
	{
		// Close clears goToMarketCallback, so the callback is read into a local first and runs
		// only after the dialog is gone.
		Action callback = goToMarketCallback;
		Close();
		if (callback != null)
		{
			callback();
		}
	}

	/// <summary>
	/// Closing without going to the market gives the hub map its input back.
	/// </summary>
	public void Cancel()
	{
		Close();
		Singleton<cHubMapPanel>.Instance.CheckForHubMapOpenedAndEnable2DCameraEventType(true);
	}

	public void Close()
	{
		// A second Close, or one with nothing shown, returns here without popping the view stack
		// or hiding the blocker.
		if (dialog == null)
		{
			return;
		}
		Singleton<cViewStack>.Instance.PopView(dialog);
		Destroy(dialog);
		dialog = null;
		refs = null;
		goToMarketCallback = null;
		NGUITools.SetActive(Singleton<rDialogs>.Instance.dlgBlocker, false);
	}
}
