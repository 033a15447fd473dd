/*
 * Entry component for the app. Awake removes leftover objects whose name starts with
 * "(singleton)", and Start logs the launch and calls Launched. Update maps Escape to a quit prompt
 * or to closing the top view. Pause and resume are forwarded to cAppState.
 */
using System;
using UnityEngine;

public class eAppState : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake and cleared on pause, so Resumed runs only for an unpause that follows a pause.
	/// </summary>
	static bool awakeCalled = false;

	void Awake ()
	{
		PreLaunched ();
		awakeCalled = true;
	}

	void Start ()
	{
		Singleton<cAnalytics>.Instance.LogEvent ("gameLaunch");
		Singleton<cAppState>.Instance.Launched ();
	}

	public void PreLaunched()
	{
		GameObject[] go = FindObjectsOfType<GameObject>();
		for(int i=0; i<go.Length; i++) {
			if (go[i].name.StartsWith("(singleton)")) {
				DestroyImmediate(go[i]);
			}
		}
	}

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// Once loading has finished, Escape does nothing while the loader shows, a tutorial
			// runs or the stack is locked.
			if (Singleton<cLoading>.Instance.loadingPhase == kLoading.LOADING_PHASE.LoadingCompleted && !Singleton<SNSLoader>.Instance.isShowing && !Singleton<cTutorialNew>.Instance.IsTutorialMode() && !Singleton <cViewStack>.Instance.isLock) {
				if (!Singleton <cViewStack>.Instance.IsViewOpen ()) {
					Singleton<cAppState>.Instance.QuitConfirmation ();
				} else {
					Singleton <cViewStack>.Instance.PeekView ();
				}
			} else if (Singleton<cLoading>.Instance.loadingPhase != kLoading.LOADING_PHASE.LoadingCompleted)
				Singleton<cAppState>.Instance.Quit ();
		}
	}

	void OnApplicationPause (bool paused)
	{
		//simply to instantiating singletons, moving resuming actions into cAppState for better code organisation

		if (paused) {
			awakeCalled = false;
			Singleton<cAppState>.Instance.Paused ();
		} else if (!awakeCalled)
			Singleton<cAppState>.Instance.Resumed ();
	}

	void OnApplicationQuit ()
	{
	}

	void OnDisable ()
	{
	}
}
