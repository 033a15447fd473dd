using UnityEngine;

/// <summary>
/// The error dialog of the server and download checks. Its one button is the way on: Ok closes it
/// and lets requests and the game tick go on, Retry sends the failed request again (the callback),
/// Reconnect starts the connection over (the callback, else the loading's RetryConnection) and Quit
/// ends the app. The back key is locked while it shows; a new error replaces the one showing.
/// </summary>
public class cErrorDialog : Singleton<cErrorDialog>
{
	public enum Action
	{
		Ok,
		Retry,
		Reconnect,
		Quit
	}

	public delegate void CallBack();

	private const string DIALOG_PREFAB = "ErrorDialog";

	private GameObject dialog;
	private rErrorDialog refs;
	private Action action;
	private CallBack callBack;
	private bool wasStackLocked;

	protected cErrorDialog()
	{
	}

	public bool isOpen
	{
		get { return dialog != null; }
	}

	public Action CurrentAction
	{
		get { return action; }
	}

	/// <summary>
	/// message is a locale key, or a ready text when isMessageText is set (the server's own words).
	/// </summary>
	public void Show(string titleKey, string message, Action action, string errorCode, bool isMessageText, CallBack callBack = null)
	{
		Close();
		Singleton<SNSLoader>.Instance.Hide();

		dialog = Object.Instantiate(Resources.Load(DIALOG_PREFAB)) as GameObject;
		dialog.name = DIALOG_PREFAB;
		dialog.transform.parent = Singleton<rDialogs>.Instance.transform;
		dialog.transform.localPosition = Vector3.zero;
		dialog.transform.localScale = Vector3.one;
		refs = dialog.GetComponent<rErrorDialog>();

		Singleton<cLocale>.Instance.SetLabelString(titleKey, refs.titleLabel);
		refs.messageLabel.text = isMessageText ? message : Singleton<cLocale>.Instance.GetString(message);
		refs.errorCodeLabel.text = string.IsNullOrEmpty(errorCode) ? string.Empty : Singleton<cLocale>.Instance.GetString("KEY_ERROR_CODE") + " " + errorCode;
		Singleton<cLocale>.Instance.SetLabelString(ActionKey(action), refs.actionLabel);

		this.action = action;
		this.callBack = callBack;

		wasStackLocked = Singleton<cViewStack>.Instance.isLock;
		Singleton<cViewStack>.Instance.isLock = true;
	}

	public void ShowWWWIsNull(Action action, string errorCode)
	{
		Show("KEY_CONNECTION_ERROR", "KEY_CONNECTION_ERROR_MESSAGE", action, errorCode, false);
	}

	public void ShowHttpError(Action action, string errorCode)
	{
		Show("KEY_CONNECTION_ERROR", "KEY_CONNECTION_ERROR_MESSAGE", action, errorCode, false);
	}

	public void ShowHttpError(Action action, CallBack callBack, string errorCode)
	{
		Show("KEY_CONNECTION_ERROR", "KEY_CONNECTION_ERROR_MESSAGE", action, errorCode, false, callBack);
	}

	public void ShowTextIsNull(Action action, string errorCode)
	{
		Show("KEY_OOPS", "KEY_SERVER_ERROR_MESSAGE", action, errorCode, false);
	}

	public void ShowHashClientError(Action action, string errorCode)
	{
		Show("KEY_OOPS", "KEY_SERVER_ERROR_MESSAGE", action, errorCode, false);
	}

	public void ShowDeserializeError(Action action, string errorCode)
	{
		Show("KEY_OOPS", "KEY_SERVER_ERROR_MESSAGE", action, errorCode, false);
	}

	public void ShowHashServerError(Action action, string errorCode)
	{
		Show("KEY_OOPS", "KEY_SERVER_ERROR_MESSAGE", action, errorCode, false);
	}

	public void ShowSessionIdError(Action action)
	{
		Show("KEY_OOPS", "KEY_SESSION_EXPIRED_MESSAGE", action, "E-238", false);
	}

	public void ShowDeviceIdError(Action action)
	{
		Show("KEY_OOPS", "KEY_DEVICE_ERROR_MESSAGE", action, "E-239", false);
	}

	public void ShowUserNotFoundError(Action action, string errorCode)
	{
		Show("KEY_OOPS", "KEY_USER_NOT_FOUND_MESSAGE", action, errorCode, false);
	}

	/// <summary>
	/// The server chose both the words and the way on.
	/// </summary>
	public void ShowSmartError(Action action, string message)
	{
		Show("KEY_OOPS", message ?? string.Empty, action, string.Empty, true);
	}

	public void ShowTransactionError(Action action, string errorCode)
	{
		Show("KEY_OOPS", "KEY_TRANSACTION_ERROR_MESSAGE", action, errorCode, false);
	}

	public void ShowRequestInProcessError(Action action, string errorCode, CallBack callBack)
	{
		Show("KEY_OOPS", "KEY_REQUEST_IN_PROCESS_MESSAGE", action, errorCode, false, callBack);
	}

	public void ShowClockOutOfSyncError(Action action, string errorCode, CallBack callBack)
	{
		Show("KEY_OOPS", "KEY_CLOCK_OUT_OF_SYNC_MESSAGE", action, errorCode, false, callBack);
	}

	public void ShowNotEnoughMoney(Action action, string errorCode)
	{
		Show("KEY_OOPS", "KEY_NOT_ENOUGH_MONEY_MESSAGE", action, errorCode, false);
	}

	public void ShowBannedFlag(Action action, string errorCode)
	{
		Show("KEY_OOPS", "KEY_BANNED_MESSAGE", action, errorCode, false);
	}

	public void ShowDownloadImageError(Action action, string errorCode)
	{
		Show("KEY_CONNECTION_ERROR", "KEY_DOWNLOAD_ERROR_MESSAGE", action, errorCode, false);
	}

	public void ShowRequestTimeOut(Action action, string errorCode)
	{
		Show("KEY_CONNECTION_ERROR", "KEY_TIME_OUT_MESSAGE", action, errorCode, false);
	}

	public void ShowInternetError(Action action, CallBack callBack)
	{
		Show("KEY_NO_INTERNET", "KEY_NO_INTERNET_MESSAGE", action, string.Empty, false, callBack);
	}

	/// <summary>
	/// The dialog closes first, so whatever the way on shows next is not closed with it.
	/// </summary>
	public void ActionTapped()
	{
		Action tappedAction = action;
		CallBack tappedCallBack = callBack;
		Close();

		switch (tappedAction)
		{
		case Action.Quit:
			Application.Quit();
			break;
		case Action.Reconnect:
			if (tappedCallBack != null)
			{
				tappedCallBack();
			}
			else
			{
				Singleton<cLoading>.Instance.RetryConnection();
			}
			break;
		case Action.Ok:
			Singleton<cErrorHandler>.Instance.connectionError = false;
			Singleton<cData>.Instance.GameData.StartGameTicker = true;
			break;
		default:
			if (tappedCallBack != null)
			{
				tappedCallBack();
			}
			break;
		}
	}

	public void Close()
	{
		if (dialog != null)
		{
			Object.Destroy(dialog);
			Singleton<cViewStack>.Instance.isLock = wasStackLocked;
		}
		dialog = null;
		refs = null;
		callBack = null;
	}

	private static string ActionKey(Action action)
	{
		switch (action)
		{
		case Action.Retry:
			return "KEY_RETRY";
		case Action.Reconnect:
			return "KEY_RECONNECT";
		case Action.Quit:
			return "KEY_QUIT";
		default:
			return "KEY_OK";
		}
	}
}
