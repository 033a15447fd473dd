/*
 * Button handlers that forward OK to cAnnouncement.Close and the checkbox to
 * cAnnouncementView.DonotShowAgain.
 */
using UnityEngine;

public class eAnnouncement : MonoBehaviour {
	public void OkClick(){
		Singleton<cAnnouncement>.Instance.Close();
	}

	public void DonotShowAgainClick ()
	{
		Singleton<cAnnouncementView>.Instance.DonotShowAgain ();
	}
}
