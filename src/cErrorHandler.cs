/*
 * Validates each server response and turns failures into dialogs, error state and remote logs.
 * GetValidatedDictionary runs a fixed chain of private checks joined by short-circuit ||, so the
 * first check that returns true picks the dialog and errorType, and the rest are skipped.
 * DeserializeError fills responseDict, and HashServerError fills transactionResult and errorCode;
 * every check after them reads that shared state, so the chain order must be kept. connectionError
 * is set on any failure and is not cleared here; the request queues read it to refuse new
 * requests. LogError reports to the elastic log and, on Android or iOS, to Crittercism with the
 * keys metadata.
 */
using System;
using System.Collections.Generic;

using fastJSON;
using UnityEngine;

public class cErrorHandler : Singleton<cErrorHandler>
{
	private Dictionary<string,object> responseDict;
	private bool transactionResult;
	private WWW response;
	public string errorResponse = string.Empty;
	private string errorCode;
	public bool connectionError;
	public bool deviceError;

	/// <summary>
	/// Paired by index with the values array built in LogError, so it must keep exactly four
	/// entries in this order.
	/// </summary>
	public string[] keys = new string[] {"UserID", "Store", "ClientVersion", "ErrorCode"};
	
	/// <summary>
	/// Set by cServer for retryable requests; when non-null, HTTP, request-in-process and clock
	/// errors offer Retry instead of Reconnect.
	/// </summary>
	public RetryRequestDelegate retryRequestDelegate;

	public kServer.ErrorType errorType;
	public string errorUrl;

	/// <summary>
	/// Set by MaintainanceFlag to skip logging for one failure; GetValidatedDictionary clears it
	/// after every failure.
	/// </summary>
	public bool ignoreErrorLog;
	
	/// <summary>
	/// Returns the parsed response when every check passes, else null. Example: a body that parses,
	/// passes ValidateData and has an "i8" value of "5005" passes every code check, because each of
	/// them also needs transactionResult to be false, so responseDict is returned.
	/// </summary>
	public Dictionary<string, object> GetValidatedDictionary(WWW www)
	{
		response = www;
		// WWWisNull must come first because the later checks dereference response, and
		// TransactionError must stay last as the catch-all for a failed transaction whose code
		// matched no earlier check.
		if(WWWisNull() || HttpError() || TextIsNull() || HashClientError() || DeserializeError() ||
		   HashServerError() || SessionIdError() || DeviceIdError() || UserNotFoundError() || SmartError() ||
		   BannedFlag() || MaintainanceFlag() || NotEnoughMoney() || RequestInProcess() || ClockOutOfSync() || TransactionError())
		{
			connectionError = true;

			if(!ignoreErrorLog)
			{
				errorUrl = response != null ? response.url : string.Empty;

				// Stops the game ticker on every logged failure; a maintenance failure skips this
				// block and so leaves the ticker as it was.
				Singleton<cData>.Instance.GameData.StartGameTicker = false;

				LogError(errorUrl, errorResponse, errorType.ToString());
			}

			// Reset here so that a skipped log affects only the current failure.
			ignoreErrorLog = false;
			return null;
		} else {
			return responseDict;
		}
		
	}
	
	private bool WWWisNull()
	{
		if(response == null)
		{
			Singleton<cErrorDialog>.Instance.ShowWWWIsNull(cErrorDialog.Action.Reconnect, "C-3");
			errorType = kServer.ErrorType.C_WWWIsNull;

			return true;
		} else {
			return false;
		}
	}
	
	private bool HttpError()
	{
		// Only a non-empty error string counts, and player prefs are saved before the dialog is
		// shown.
		if(response.error != null && !string.IsNullOrEmpty(response.error))
		{
			Singleton<cPlayerPrefs>.Instance.SavePrefs();
			
		if(retryRequestDelegate == null)
			{
				Singleton<cErrorDialog>.Instance.ShowHttpError(cErrorDialog.Action.Reconnect, "C-4");
			} else {
				Singleton<cErrorDialog>.Instance.ShowHttpError(cErrorDialog.Action.Retry, RetryRequest, "C-4");
			}

		errorType = kServer.ErrorType.C_HttpError;
		errorResponse = response.error;
		return true;
		}

		return false;
	}
	
	private bool TextIsNull()
	{
		if(string.IsNullOrEmpty(response.text))
		{
			Singleton<cErrorDialog>.Instance.ShowTextIsNull(cErrorDialog.Action.Reconnect, "C-5");
			errorType = kServer.ErrorType.C_TextNull;
			return true;
		}
		return false;
	}
	
	private bool HashClientError()
	{
		// cServerHelper.ValidateData decides; on a mismatch the raw body is kept as errorResponse
		// for the log.
		if(!Singleton<cServerHelper>.Instance.ValidateData(response.text))
		{
			Singleton<cErrorDialog>.Instance.ShowHashClientError(cErrorDialog.Action.Reconnect, "C-1");
			errorType = kServer.ErrorType.C_HashError;
			errorResponse = response.text;
			return true;
		}
		return false;
	}

	private bool DeserializeError()
	{

		// The URL and text are recorded before parsing, so the log has them even when parsing
		// fails.
		errorUrl = response.url;
		errorResponse = response.text;

		try
		{
			// Both a parse exception and a top-level value that is not an object end with
			// responseDict null, because the failed cast throws inside the same try.
			responseDict = (Dictionary<string, object>) JSON.Parse(errorResponse);
		} catch (Exception)
		{
			responseDict = null;
		}
		if(responseDict == null)
		{
			Singleton<cErrorDialog>.Instance.ShowDeserializeError(cErrorDialog.Action.Reconnect, "C-2");
			errorType = kServer.ErrorType.C_InvalidJason;
			return true;
		}

		return false;
	}

	#region HASH AND DESERIAL FLAG
	
	private bool HashServerError()
	{
		// transactionResult is true only when the "i8" value reads exactly "5005"; errorCode comes
		// from "s2" and may be null, which every later check guards against.
		transactionResult = GenericHelper.GetStringFromDictionary(responseDict, "i8").ToString().Equals("5005");
		errorCode = GenericHelper.GetStringFromDictionary(responseDict, "s2");

		if(!transactionResult && errorCode != null && errorCode.Equals("E-166"))
		{
			Singleton<cErrorDialog>.Instance.ShowHashServerError(cErrorDialog.Action.Reconnect, "E-166");
			
			errorType = kServer.ErrorType.S_HashError;
			errorResponse = response.text;
			return true;
		}
		
		return false;
	}
	
	private bool SessionIdError()
	{
		if(!transactionResult && errorCode != null && errorCode.Equals("E-238"))
		{
			deviceError = true;
			Singleton<cErrorDialog>.Instance.ShowSessionIdError(cErrorDialog.Action.Reconnect);
			
			errorType = kServer.ErrorType.S_InvalidSession;
			errorResponse = response.text;
			return true;
		}
		
		return false;
	}
	
	private bool DeviceIdError()
	{
		if(!transactionResult && errorCode != null && errorCode.Equals("E-239"))
		{
			deviceError = true;
			Singleton<cErrorDialog>.Instance.ShowDeviceIdError(cErrorDialog.Action.Reconnect);

			errorType = kServer.ErrorType.S_InvalidDevice;
			errorResponse = response.text;
			return true;
		}
		
		return false;
	}
	
	private bool UserNotFoundError()
	{
		if(!transactionResult && errorCode != null && errorCode.Equals("E-3"))
		{
			Singleton<cErrorDialog>.Instance.ShowUserNotFoundError(cErrorDialog.Action.Reconnect, "E-3");

			errorType = kServer.ErrorType.S_InvalidUser;
			errorResponse = response.text;
			return true;
		}
		
		return false;
	}
	
	private bool SmartError()
	{
		if(!transactionResult && errorCode != null && errorCode.Equals("5023"))
		{
			cErrorDialog.Action action = cErrorDialog.Action.Reconnect;
			// The "s6" value picks the dialog action: "quit" gives Quit, "continue" gives Ok, and
			// "reconnect" or any other value keeps Reconnect. The message shown comes from "s3".
			if(GenericHelper.GetStringFromDictionary(responseDict, "s6") == "quit")
			{
				action = cErrorDialog.Action.Quit;
			} else if(GenericHelper.GetStringFromDictionary(responseDict, "s6") == "reconnect") {
				action = cErrorDialog.Action.Reconnect;
			} else if(GenericHelper.GetStringFromDictionary(responseDict, "s6") == "continue") {
				action = cErrorDialog.Action.Ok;
			}
			
			Singleton<cErrorDialog>.Instance.ShowSmartError(action, GenericHelper.GetStringFromDictionary(responseDict, "s3"));

			errorType = kServer.ErrorType.S_SmartError;
			errorResponse = response.text;
			return true;
		}
		
		return false;
	}
	
	private bool TransactionError()
	{
		// Reached only after every code-specific check has returned false, so it fires for any
		// failed transaction, including one with a null or unknown errorCode.
		if(!transactionResult)
		{
			Singleton<cErrorDialog>.Instance.ShowTransactionError(cErrorDialog.Action.Reconnect, "C-8");

			errorType = kServer.ErrorType.C_InvalidTransaction;
			errorResponse = response.text;
			return true;
		}
		
		return false;
	}
	
	private bool RequestInProcess()
	{
		if(!transactionResult && errorCode != null && errorCode.Equals("E-178"))
		{
			if(retryRequestDelegate == null)
			{
				Singleton<cErrorDialog>.Instance.ShowRequestInProcessError(cErrorDialog.Action.Reconnect, "E-178", null);
			} else {
				Singleton<cErrorDialog>.Instance.ShowRequestInProcessError(cErrorDialog.Action.Retry, "E-178", RetryRequest);
			}
			errorType = kServer.ErrorType.S_RequestInProcess;
			errorResponse = response.error;
			return true;
		}
		return false;
	}
	
	private bool ClockOutOfSync()
	{
		if(!transactionResult && errorCode != null && errorCode.Equals("E-253"))
		{
			if(retryRequestDelegate == null)
			{
				Singleton<cErrorDialog>.Instance.ShowClockOutOfSyncError(cErrorDialog.Action.Reconnect, "E-253", null);
			} else {
				Singleton<cErrorDialog>.Instance.ShowClockOutOfSyncError(cErrorDialog.Action.Retry, "E-253", RetryRequest);
			}
			errorType = kServer.ErrorType.S_ClockOutOfSync;
			errorResponse = response.error;
			return true;
		}
		return false;
	}
	
	private bool NotEnoughMoney()
	{
		if(!transactionResult && errorCode != null && errorCode.Equals("E-45"))
		{
			Singleton<cErrorDialog>.Instance.ShowNotEnoughMoney(cErrorDialog.Action.Reconnect, "E-45");
			
			errorType = kServer.ErrorType.S_NotEnoughMoney;
			errorResponse = response.text;
			return true;
		}
		
		return false;
	}
	
	private bool MaintainanceFlag()
	{
		if(!transactionResult && errorCode != null && errorCode.Equals("E-187"))
		{
			// Maintenance uses its own dialog view and suppresses both the error log and the
			// ticker stop for this failure.
			Singleton<cMaintenanceDialogView>.Instance.ShowMaintenanceDialog();

			ignoreErrorLog = true;
			
			errorType = kServer.ErrorType.S_ServerOffline;
			errorResponse = response.text;
			return true;
		}
		return false;
	}
	
	private bool BannedFlag()
	{
		if(!transactionResult && errorCode != null && errorCode.Equals("E-121"))
		{
			Singleton<cErrorDialog>.Instance.ShowBannedFlag(cErrorDialog.Action.Reconnect, "E-121");
			
			errorType = kServer.ErrorType.S_UserBanned;
			errorResponse = response.text;
			return true;
		}
		return false;
	}

	#endregion
	
	/// <summary>
	/// Marks the connection as failed and shows the download dialog, but does not call LogError.
	/// </summary>
	public void DownloadImageError(string error)
	{
		connectionError = true;
		Singleton<cData>.Instance.GameData.StartGameTicker = false;
		Singleton<cErrorDialog>.Instance.ShowDownloadImageError(cErrorDialog.Action.Reconnect, "C-6");

		errorType = kServer.ErrorType.C_DownloadImageError;
		errorResponse = error;
	}
	
	/// <summary>
	/// Logs the failure as a timeout and blocks further requests; errorType is left unchanged.
	/// </summary>
	public void RequestTimeOut(string url, string error)
	{
		LogError(url, error, kServer.ErrorType.C_TimeOut.ToString());
		connectionError = true;
		Singleton<cErrorDialog>.Instance.ShowRequestTimeOut(cErrorDialog.Action.Reconnect, "C-7");
	}
	
	private void RetryRequest()
	{
		if(retryRequestDelegate != null)
		{
			retryRequestDelegate();
		}
	}

    /// <summary>
    /// Sends to the elastic log first, then adds crash metadata only on Android and iPhone players;
    /// other platforms get only the elastic log.
    /// </summary>
    public void LogError(string logString, string stackTrace, string errorType)
    {
		Singleton<cElasticErrorLog>.Instance.SendError(logString, stackTrace, errorType, string.Empty);

        // Falls back to "none" when GameData or its UniqueId is null.
        string userId = "none";
		if (Singleton<cData>.Instance.GameData != null && Singleton<cData>.Instance.GameData.UniqueId != null)
        {
			userId = Singleton<cData>.Instance.GameData.UniqueId;
        }
        
		string[] values = new string [] {
										userId, 
										"GooglePlay", 
									 	config.DISPLAY_BUILD_VERSION, 
									 	errorType};
        Exception logError = new Exception(logString);

        if (Application.platform == RuntimePlatform.Android)
        {
            CrittercismAndroid.SetMetadata(keys, values);
            CrittercismAndroid.LogHandledException(logError);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Pairs keys[i] with values[i]; values always has four entries, so keys must not grow.
            for(int i = 0; i < keys.Length; i++)
            {
                CrittercismIOS.SetValue(values[i], keys[i]);
            }
            CrittercismIOS.LogHandledException(logError);
        }
    }
	
	public delegate void RetryRequestDelegate();
}
