/*
 * Once StartTicker is called, a coroutine runs Tick once a second. While StartGameTicker is true,
 * each tick updates GameTimer from the clock. It counts down to flush iso edits every 30 ticks and
 * to poll the server every POLL_INTERVAL ticks unless a battle is active. It then ticks the iso
 * world, only when IsStackEmpty is true, and ticks the HUD.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class cGameTick : Singleton<cGameTick>
{
	private bool adsLoaded;
	private float startTime;
	private int chatPollInterval;
	private int tickCounter;
	private int editCallCounter;
	private int pollTick;
	private static int EDIT_COMMAND_INTERVAL = 30;
	/// <summary>
	/// Read once when the class is initialized, so a later change to ServerPollInterval is not
	/// seen.
	/// </summary>
	private static int POLL_INTERVAL = Singleton<cData>.Instance.GameData.ServerPollInterval;
	mGameData gameData = Singleton <cData>.Instance.GameData;
	/// <summary>
	/// The Unix epoch; subtracting it from UtcNow gives whole seconds since the epoch.
	/// </summary>
	DateTime pastDate = new DateTime (1970, 1, 1);
	cIso isoController = Singleton<cIso>.Instance;

	public cGameTick () : base ()
	{
		tickCounter = 30;
		editCallCounter = EDIT_COMMAND_INTERVAL;
		// Starting at 0 makes the first tick drop pollTick to -1 and poll at once.
		pollTick = 0;
	}

	public void StartTicker ()
	{
		StartCoroutine (TickCoroutine ());
	}

	IEnumerator TickCoroutine ()
	{
		while (true) {
			Tick ();
			yield return new WaitForSeconds (1);
		}

	}

	void Tick ()
	{
		if (gameData.StartGameTicker) {
			int timeDiffInSecs = (int)(DateTime.UtcNow - pastDate).TotalSeconds;
			if (gameData.IsTestMode) {
				gameData.GameTimer = timeDiffInSecs;
			} else {
				// Example: server time 1000 and local time 5000 at sync, with local time now 5030,
				// gives GameTimer 1030.
				gameData.GameTimer = gameData.GameServerTimeAtSync + (timeDiffInSecs - gameData.GameLocalTimeAtSync);
			}
			
			tickCounter--;
			editCallCounter--;
			pollTick--;
			Dictionary<string, object> updateObjectsDictionary = isoController.updateObjectsDictionary;
			if (editCallCounter <= 0) {
				// Pending updates are sent only outside spy and test mode, but stored edited
				// objects are sent in any mode.
				if (((!gameData.IsSpyMode && !gameData.IsTestMode) && (updateObjectsDictionary != null && updateObjectsDictionary.Count > 0)) || (gameData.IsoEditedObjects != null && gameData.IsoEditedObjects.Count > 0)) {
					isoController.EditPlistWithObject ();
				}
				editCallCounter = EDIT_COMMAND_INTERVAL;
			}
			// During a battle pollTick keeps falling, so a poll fires on the first tick after the
			// battle ends.
			if ((pollTick <= 0) && (!Singleton<cBattle>.Instance.isBattleActive)) {
				Singleton<cPoller>.Instance.PollServer ();
				pollTick = POLL_INTERVAL;
			}
			if (Singleton<cViewStack>.Instance.IsStackEmpty ()) {
				isoController.Tick ();
			}
			Singleton<cHUD>.Instance.Tick ();
		}
	}

	public void TrigerPoll ()
	{
		if (!Singleton<cBattle>.Instance.isBattleActive){
			// Resetting the countdown keeps the next scheduled poll a full interval away.
			pollTick = POLL_INTERVAL;
			Singleton<cPoller>.Instance.PollServer ();
		}
	}
}
