/*
 * Tracks open views as four parallel lists that always share indices: name, object, close action
 * and screen type. Push and pop keep counters of full-screen and iso-info views. They fire static
 * UnityEvents when a view type is first pushed, when those counts reach zero, and when the stack
 * gets its first view or empties. PeekView runs the top view's close action, which must call
 * PopView itself. IsViewOpen first prunes entries whose objects were destroyed or deactivated.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using System;

public class cViewStack : Singleton<cViewStack>
{
	//various events for editing back ground
	public static UnityEvent onViewStackEmpty = new UnityEvent();
	public static UnityEvent onViewStackFirstPush = new UnityEvent();
	public static UnityEvent onFullScreenViewStackEmpty = new UnityEvent();
	public static UnityEvent onFullScreenViewPush = new UnityEvent();
	public static UnityEvent onFullScreenBlurrViewStackEmpty = new UnityEvent();
	public static UnityEvent onFullScreenBlurrViewPush = new UnityEvent();
	public static UnityEvent onDialogBlurrViewStackEmpty = new UnityEvent();
	public static UnityEvent onDialogBlurrViewPush = new UnityEvent();
	public static UnityEvent onDialogPush = new UnityEvent();
	
	//all current views in stack
	private List<System.Action> closeMethodList = new List<System.Action>();
	private List<GameObject> viewList = new List<GameObject>();
	private List<ViewScreen> viewScreenLst = new List<ViewScreen>();
	private List<string> viewNamesLst = new List<string>();
	
	//counters
	private int blurrScreenCounter;
	private int fulScreenCounter;

	//DIALOG_TYPE for iso info view
	private DIALOG_TYPES dialogType;

	// For temporary freezing of the Stack
	public bool isLock;

	public Dictionary<string,GameObject>cachedViewDict = new Dictionary<string, GameObject>(5);

	//push and pop
	public void PushView(GameObject view, System.Action viewCloseMethod, ViewScreen viewScreen = ViewScreen.Dialog)
	{

		// A null view or delegate shows an error dialog and nothing is pushed.
		if (view == null || viewCloseMethod == null)
		{
			Singleton<cCommonDialog>.Instance.ShowText("Error", "You are pushing null view or delegate in viewstack", cCommonDialog.dialogButtonType.Ok,null);
			return;
		}
		// Each push adds a new TweenAlpha fading from 0 to 1 over 0.2 seconds, even when the
		// object already has one.
		TweenAlpha fadeAlpha = view.AddComponent<TweenAlpha>();
		fadeAlpha.from = 0f;
		fadeAlpha.to = 1f;
		fadeAlpha.duration = 0.2f;
		fadeAlpha.enabled = true;
		fadeAlpha.Play();

		// fix for same instance count
		if (viewNamesLst.Contains(view.name) && closeMethodList.Contains(viewCloseMethod))
		{
			// The index is taken from the delegate match. The old entry is dropped and its counter
			// rolled back, so the re-push lands on top without counting twice.
			int index = closeMethodList.IndexOf(viewCloseMethod);
			if (viewScreenLst[index] == ViewScreen.FullScreen) fulScreenCounter--;
			if (viewScreenLst[index] == ViewScreen.IsoInfoView) blurrScreenCounter--;
			viewScreenLst.RemoveAt(index);
			viewList.RemoveAt(index);
			viewNamesLst.RemoveAt(index);
			closeMethodList.Remove(viewCloseMethod);
		}

		viewNamesLst.Add(view.name);
		viewList.Add(view);
		closeMethodList.Add(viewCloseMethod);
		viewScreenLst.Add(viewScreen);

		//set counters
		if (viewScreen == ViewScreen.IsoInfoView)
		{
			// The blur event fires only on the 0 to 1 step, while the full-screen and dialog
			// events fire on every push of their type.
			if (blurrScreenCounter == 0)
			{
				onFullScreenBlurrViewPush.Invoke();
			}
			blurrScreenCounter++;
		}
		else if (viewScreen == ViewScreen.FullScreen)
		{
			fulScreenCounter++;
			onFullScreenViewPush.Invoke();
		}
		else if (viewScreen == ViewScreen.Dialog)
		{
			onDialogPush.Invoke();
		}

		if (viewList.Count == 1)
		{
			onViewStackFirstPush.Invoke();
			// A DialogBlurr view raises its event only when it is the first view on the stack.
			if (viewScreen == ViewScreen.DialogBlurr)
			{
				onDialogBlurrViewPush.Invoke();
			}
		}
	}
	
	public void PushView(GameObject view, System.Action viewCloseMethod, DIALOG_TYPES dialogType)
	{
		// Stored until the next PopView. An ISO_INFO_VIEW type makes IsStackEmpty report true.
		this.dialogType = dialogType;
		PushView(view, viewCloseMethod, ViewScreen.Dialog);
		
	}

	//close the top most view in stack
	public void PeekView()
	{
		// Throws ArgumentOutOfRangeException on an empty stack. The close action is run, but the
		// entry stays until that action pops it.
		closeMethodList[closeMethodList.Count - 1]();
	}

	//check if has any views in stack
	public bool IsViewOpen()
	{
		CleanImmediate();
		if (closeMethodList == null || closeMethodList.Count == 0)
		{
			return false;
		}
		else
		{
			return true;
		}
	}

	//Clean the stack if any instance is destory before pop. Ex: Boss death withing isobase using iso NPC Kill command
	private IEnumerator Clean()
	{
		// Waiting one frame lets objects destroyed this frame read as null before pruning.
		yield return null;
		CleanImmediate();
	}
	private void CleanImmediate()
	{
		// The loop runs backwards so RemoveAt does not shift entries not yet visited.
		for (int i = viewList.Count-1; i >=0; i--)
		{
			if (viewList[i] == null || !viewList[i].activeSelf)
			{
				// Each pruned entry rolls back its counter and fires the empty event at zero. The
				// stack-empty and DialogBlurr events are not raised here.
				if (viewScreenLst[i] == ViewScreen.FullScreen && --fulScreenCounter == 0) onFullScreenViewStackEmpty.Invoke();
				if (viewScreenLst[i] == ViewScreen.IsoInfoView && --blurrScreenCounter == 0) onFullScreenBlurrViewStackEmpty.Invoke();
				viewList.RemoveAt(i);
				closeMethodList.RemoveAt(i);
				viewScreenLst.RemoveAt(i);
				viewNamesLst.RemoveAt(i);
			}
		}
	}
	/// <summary>
	/// All four lists are trimmed at the view's index, and the screen type is taken from that
	/// same index.
	/// </summary>
	public void PopView(GameObject view)
	{
		// dialogType is reset even when the view is not found.
		dialogType = DIALOG_TYPES.NONE;
		if (viewList.Count > 0)
		{
			int index = viewList.IndexOf(view);
			if (index < 0) return;
			// viewScreenLst is trimmed last, so the popped view's screen type can still be read at
			// index for the checks below.
			viewNamesLst.RemoveAt(index);
			viewList.RemoveAt(index);
			closeMethodList.RemoveAt(index);

			if (viewScreenLst[index] == ViewScreen.FullScreen)
			{
				fulScreenCounter--;
			}

			if (IsStackEmpty())
			{
				onViewStackEmpty.Invoke();
				if (viewScreenLst[index] == ViewScreen.DialogBlurr)
				{
					onDialogBlurrViewStackEmpty.Invoke();
				}
			}
			// This fires on every pop while no full-screen view remains, not only when the count
			// reaches zero.
			if (fulScreenCounter == 0)
			{
				onFullScreenViewStackEmpty.Invoke();
			}
			if (viewScreenLst[index] == ViewScreen.IsoInfoView)
			{
				blurrScreenCounter--;
				if (blurrScreenCounter == 0)
				{
					onFullScreenBlurrViewStackEmpty.Invoke();
				}
			}
			viewScreenLst.RemoveAt(index);

		}
	}
	//check if stack is empty
	public bool IsStackEmpty()
	{
		// Also true while an ISO_INFO_VIEW dialog is up, even with views on the stack, so
		// cGameTick keeps ticking the iso world.
		return viewList.Count == 0 || dialogType == DIALOG_TYPES.ISO_INFO_VIEW;
	}
	//get top most view in stack
	public GameObject GetTopView()
	{
		if (viewList.Count > 0)
		{
			// The top is the last element pushed; an empty stack gives null.
			return viewList[viewList.Count - 1];
		}
		return null;
	}
}
