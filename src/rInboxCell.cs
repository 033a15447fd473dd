using UnityEngine;

/// <summary>
/// One entry of the inbox list; entryId names it within its tab.
/// </summary>
public class rInboxCell : MonoBehaviour {
	public string entryId;
	public UILabel titleLbl;
	public UILabel fromLbl;
	public UILabel timeLbl;
	public GameObject unreadIcon;
}
