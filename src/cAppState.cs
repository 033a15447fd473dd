/*
 * Handles app lifecycle events. Launched sets the frame rate, hooks crash logging and runs the
 * initial checks. A coroutine then loads prefs, cancels notifications, initializes the locale,
 * creates the loader and opens loading. Paused and Quit both save state, and Quit also schedules
 * notifications before exiting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cAppState : Singleton<cAppState>
{
	public void Launched ()
	{
		Application.targetFrameRate = 30;

		Singleton<cAppCrashes>.Instance.RegisterLogCallback ();
		Singleton<cLoading>.Instance.InitialChecks ();

		Screen.sleepTimeout = SleepTimeout.SystemSetting;

		StartCoroutine (BeginLaunchSequence ());
	}

	IEnumerator BeginLaunchSequence ()
	{
		// Yielding null moves the rest of the sequence to the next frame, after Launched has
		// returned.
		yield return null;
		Singleton<cPlayerPrefs>.Instance.Load ();
		Singleton<cLocalNotification>.Instance.CancelAllNotifications ();
		Singleton<cLocale>.Instance.Initialize ();
		Singleton<SNSLoader>.Instance.Create ();
		Singleton<cLoading>.Instance.Open ();
	}

	public void Resumed ()
	{
		Singleton<cLoading>.Instance.GameResumed ();
	}

	public void Paused ()
	{
		Singleton<cGame>.Instance.SaveStateOnQuit ();
		Singleton<cLoading>.Instance.GamePaused ();
	}

	public void QuitConfirmation ()
	{
		// Cancel maps to QuitCancel, which does nothing.
		Singleton <cYesNoDialog>.Instance.Show ("KEY_CONFIRMATION", "KEY_QUIT_CONFIRMATION", "KEY_OK", "KEY_CANCEL", Quit, QuitCancel, false);

	}

	public void Quit ()
	{
		Singleton<cLocalNotification>.Instance.ScheduleNotifications ();
		Singleton<cGame>.Instance.SaveStateOnQuit ();
		Application.Quit ();
	}

	public void QuitCancel ()
	{
	}
}
