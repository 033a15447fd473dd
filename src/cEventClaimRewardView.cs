/*
 * Shows the claim dialog for one reward. The first Open loads it from Resources, pushes it on the
 * view stack with Close as its back action, locks the stack and parents it to the HUD camera. A
 * later Open reuses the dialog and replays its scale tween. Every Open fills the labels, title
 * texture and rank text from the given reward, and Close pops the dialog, unlocks the stack and
 * destroys it.
 */
using UnityEngine;
using System.Collections.Generic;

#region cEventClaimRewardView responsible for populating the view.
public class cEventClaimRewardView : Singleton<cEventClaimRewardView>
{
	private GameObject 	  eventRewardDlg;
	private rEventReward  eventRewardDlgRef;

	// Load and populate the view with respective elements.
	public void Open(mEventClaimRewardInfo eventRewardInfo)
	{
		// After Destroy in Close, this reference compares equal to null, so the next Open builds a
		// fresh dialog.
		if(eventRewardDlg == null)
		{
			eventRewardDlg = Instantiate(Resources.Load("EventRewardDialog")) as GameObject;
			Singleton<cViewStack>.Instance.PushView(eventRewardDlg, new System.Action(Close), ViewScreen.FullScreenBlurr);
			Singleton<cViewStack>.Instance.isLock = true;
			eventRewardDlg.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
			eventRewardDlg.transform.localPosition = Vector3.zero;
			eventRewardDlg.transform.localScale = Vector3.one;

			eventRewardDlgRef = eventRewardDlg.GetComponent<rEventReward>();
		}
		else
		{
			eventRewardDlgRef = eventRewardDlg.GetComponent<rEventReward>();
			eventRewardDlgRef.tweenScale.ResetToBeginning();
			eventRewardDlgRef.tweenScale.PlayForward();
		}

		eventRewardDlgRef.eventEndedLbl.text = Singleton<cLocale>.Instance.GetString("KEY_EVENT_ENDED");
		eventRewardDlgRef.eventNameLbl.text = GenericHelper.GetString(Singleton<cLocale>.Instance.userLanguage, eventRewardInfo.EventName);
		eventRewardDlgRef.claimLbl.text 	= Singleton<cLocale>.Instance.GetString("KEY_CLAIM");
		eventRewardDlgRef.eventTitleImage.mainTexture = Singleton<cWebTextureUpdates>.Instance.GetWebTexture(eventRewardInfo.EventTitleImage);
		eventRewardDlgRef.eventTitleImage.MakePixelPerfect();
		Dictionary<string, string>locaDicitonary = new Dictionary<string, string>();
		// FMT_RANK fills the placeholder in KEY_YOU_RANKED; rank 3 inserts "3".
		locaDicitonary.Add("FMT_RANK", eventRewardInfo.PlayerRank.ToString());

		eventRewardDlgRef.rankLbl.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_YOU_RANKED", locaDicitonary);
	}

	// Close event reward view.
	public void Close()
	{
		Singleton<cViewStack>.Instance.PopView(eventRewardDlg);
		Singleton<cViewStack>.Instance.isLock = false;
		Destroy(eventRewardDlg);
	}
}
#endregion
