using UnityEngine;

/// <summary>
/// Reference holder for the gift shop: the package cards in a scrolling grid, the counters and the
/// opened-package dialog while one is open.
/// </summary>
public class rGifts : MonoBehaviour {
	public UILabel titleLbl;
	public UILabel noGiftsLbl;
	public UILabel giftsOpenedLbl;
	public UILabel suppliesOpenedLbl;
	public UILabel giftsSentLbl;
	public UIScrollView giftScroll;
	public UIGrid giftGrid;
	/// <summary>
	/// Set while an opened package's dialog is shown.
	/// </summary>
	[System.NonSerialized]
	public GameObject giftOpenedView;
}
