using UnityEngine;

/// <summary>
/// Reference holder for the inbox: three tabs, the list of the chosen tab, and the panel showing
/// one entry.
/// </summary>
public class rInbox : MonoBehaviour {
	public UILabel titleLbl;
	public UIButton messagesTab;
	public UIButton newsTab;
	public UIButton systemNewsTab;
	public UILabel messagesTabLbl;
	public UILabel newsTabLbl;
	public UILabel systemNewsTabLbl;
	public UILabel emptyLbl;

	/// <summary>
	/// Entry cells are laid out by this grid inside the scroll view.
	/// </summary>
	public UIScrollView scroll;
	public UIGrid grid;

	public GameObject detailGrp;
	public UILabel detailTitleLbl;
	public UILabel detailFromLbl;
	public UILabel detailBodyLbl;
	public GameObject replyBtn;
	public UILabel replyBtnLbl;
}
