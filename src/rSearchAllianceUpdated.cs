/*
 * References for the alliance search screen: the title and column heading labels, the search input
 * and button, the no-result label, the paging group with page labels and first, previous, next and
 * last buttons, and the grid and scroll view for result rows.
 */
using UnityEngine;

public class rSearchAllianceUpdated : MonoBehaviour {

	public UILabel titleMainLbl;
	public UILabel titleSubLbl;
	public GameObject topCharacter;
	public UILabel rankHeadingLbl;

	public UILabel allianceNameHeadingLbl;

	public UILabel membersCountHeadingLbl;

	public UILabel LeaderHeadingLbl;

	public UILabel membershipHeadingLbl;

	public UILabel searchBtnLbl;

	public UILabel minimumSearchKeyLengthLbl;

	public UILabel noAllianceFoundLbl;

	public GameObject cancelSearchBtn;
	public GameObject pagingGrp;
	public GameObject pageNumber;
	public UILabel pageTextLbl;
	public UILabel pageCountLbl;

	public UIInput searchInput;
	public GameObject nextPageBtn;
	public GameObject previousPageBtn;
	public GameObject firstPageBtn;
	public GameObject lastPageBtn;

	public UIGrid grid;
	public UIScrollView scrollView;
}
