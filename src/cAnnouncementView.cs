/*
 * Shows an announcement dialog one second after Open is called. The dialog is parented under the
 * loading screen's camera when it has one, and under the HUD camera otherwise. Its title and
 * message come from cAnnouncement's dictionary in the user's language. The dialog is pushed on
 * cViewStack with cAnnouncement.Close as its close action. The dialog object and its rAnnouncement
 * are kept in fields, so DonotShowAgain and Close need ShowAnnouncementDialog to have run first.
 */
using System.Collections;
using UnityEngine;

public class cAnnouncementView : Singleton<cAnnouncementView>
{
		GameObject accouncementDialog;
		rAnnouncement refAnnouncenemt;

	public void Open ()
	{
		StartCoroutine (WaitAndShowDialog ());
	}

	public IEnumerator WaitAndShowDialog ()
	{
		yield return new WaitForSeconds (1);
		ShowAnnouncementDialog ();
	}

	void ShowAnnouncementDialog ()
	{
		Singleton<cAudioUtilities>.Instance.PlaySfxAnnouncement ();

		// The loading camera is preferred, so the dialog also appears during loading; the HUD
		// camera is only the fallback.
		accouncementDialog = Instantiate (Resources.Load ("AnnouncementDialog")) as GameObject;

		if (Singleton<cLoadingView>.Instance.refLoading.camera != null) {
			accouncementDialog.transform.parent = Singleton<cLoadingView>.Instance.refLoading.camera.gameObject.transform;
		} else {
			accouncementDialog.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.gameObject.transform;
		}

		// Position and scale are reset after reparenting, so the dialog sits at the camera's
		// origin at unit scale.
		accouncementDialog.transform.localPosition = Vector3.zero;
		accouncementDialog.transform.localScale = Vector3.one;

		refAnnouncenemt = accouncementDialog.GetComponent<rAnnouncement> ();
		refAnnouncenemt.announcementTitle.text = GenericHelper.GetString (Singleton <cLocale>.Instance.userLanguage, GenericHelper.GetDictionary ("i3434", Singleton<cAnnouncement>.Instance.announcementDict));
		refAnnouncenemt.announcementMessage.text = GenericHelper.GetString (Singleton <cLocale>.Instance.userLanguage, GenericHelper.GetDictionary ("i3435", Singleton<cAnnouncement>.Instance.announcementDict));

		// The check mark always starts hidden; DonotShowAgain toggles it from this state.
		refAnnouncenemt.checkMark.enabled = false;
		Singleton<cLocale>.Instance.SetLabelString ("KEY_OK", refAnnouncenemt.okLabel);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_DO_NOT_SHOW_AGAIN", refAnnouncenemt.donotShowAgainLabel);

		Singleton<cViewStack>.Instance.PushView (accouncementDialog,Singleton <cAnnouncement>.Instance.Close, ViewScreen.Dialog);
	}

	public void DonotShowAgain ()
	{
		Singleton<cAnnouncement>.Instance.DonotShowAgain ();
		// The sprite flips on each click, so a second click hides it again, while
		// cAnnouncement.DonotShowAgain is still called both times.
		refAnnouncenemt.checkMark.enabled = !refAnnouncenemt.checkMark.enabled;
	}

	public void Close ()
	{
		// Unity defers Destroy to the end of the frame, so the object can still be found by
		// PopView on the next line.
		Destroy (accouncementDialog);
		Singleton<cViewStack>.Instance.PopView (accouncementDialog);
	}
}
