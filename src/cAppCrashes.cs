/*
 * Once registered, catches Unity log messages and handles only the first exception; the static
 * flag is never reset here. That exception hides the loader and is logged. It then shows a
 * memory-full dialog or a crash dialog, flags a connection error and stops the game ticker.
 */
using System;
using UnityEngine;

public class cAppCrashes : Singleton<cAppCrashes>
{
	public static bool isExceptionProcessed = false;

	public void RegisterLogCallback ()
	{
		Application.logMessageReceived += HandleLog;
	}

	public static void HandleLog (string logString, string stackTrace, LogType logType)
	{
		if (logType == LogType.Exception) {
			if (!isExceptionProcessed) {

				isExceptionProcessed = true;
				Singleton<SNSLoader>.Instance.Hide ();

				
				// When the exception came from the JSON parser, the last server URL and response
				// are logged as invalid JSON before the exception itself.
				if (stackTrace.Contains ("fastJSON.JsonParser")) {
					Singleton<cErrorHandler>.Instance.LogError (Singleton<cErrorHandler>.Instance.errorUrl, Singleton<cErrorHandler>.Instance.errorResponse, kServer.ErrorType.C_InvalidJason.ToString ());
				}
				Singleton<cErrorHandler>.Instance.LogError (logString, stackTrace, kServer.ErrorType.U_Exception.ToString ());
				
				if (logString.Contains ("IOException: Disk full")) {
					Singleton<cErrorDialog>.Instance.Show ("KEY_OOPS", "KEY_MEMORY_FULL", cErrorDialog.Action.Quit, string.Empty, false);
				} else {
					Singleton<cCrashDialog>.Instance.Show ("KEY_UNITY_CRASH");
				} 
				Singleton<cErrorHandler>.Instance.connectionError = true;
				// Clearing StartGameTicker makes every later cGameTick.Tick do nothing.
				Singleton<cData>.Instance.GameData.StartGameTicker = false;
			} 
		}
	}
}
