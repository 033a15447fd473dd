/*
 * Holds references to the announcement dialog's labels and check mark sprite, which
 * cAnnouncementView fills and toggles.
 */
using UnityEngine;

public class rAnnouncement : MonoBehaviour {
	public UILabel announcementTitle;
	public UILabel announcementMessage;
	public UILabel okLabel;
	public UILabel donotShowAgainLabel;
	public UISprite checkMark;

	public rAnnouncement ()
	{
	}
}
