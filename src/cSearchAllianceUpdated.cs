/*
 * Lists alliances a page at a time, either all of them or those matching a search key. Open takes
 * a view supplied by the caller, clears any search and asks for page 1. Every search, cancel and
 * paging action goes through RequestPage, which posts the key and the page number. SearchComplete
 * rebuilds the list from the response and works out the current and last page. Populate then
 * rebuilds the grid cells and the paging controls. Close only drops the view reference, so a
 * response that arrives after it is ignored.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The alliance list of the join and scan tabs: all alliances or those matching a name, a page at
/// a time; a row's info button opens that alliance's info.
/// </summary>
public class cSearchAllianceUpdated : Singleton<cSearchAllianceUpdated>
{
	private const string SEARCH_URL_STRING = "guild/search/";
	private const string CELL_LAYOUT = "SearchAllianceCell";
	/// <summary>
	/// Applies to the trimmed key. With a value of 1, only empty or whitespace-only input is
	/// refused.
	/// </summary>
	private const int MIN_SEARCH_KEY_LENGTH = 1;

	private rSearchAllianceUpdated searchRef;
	/// <summary>
	/// Empty means no filter. This value is sent as the "name" parameter with every page request.
	/// </summary>
	private string searchKey = string.Empty;
	private int currentPage = 1;
	private int lastPage = 1;
	/// <summary>
	/// Page asked for in the latest request. It becomes the current page only after SearchComplete
	/// clamps it.
	/// </summary>
	private int requestedPage = 1;
	private List<mAllianceInfo> alliances = new List<mAllianceInfo>();

	protected cSearchAllianceUpdated()
	{
	}

	public int CurrentPage
	{
		get { return currentPage; }
	}

	public int LastPage
	{
		get { return lastPage; }
	}

	public List<mAllianceInfo> Alliances
	{
		get { return alliances; }
	}

	/// <summary>
	/// The view belongs to the caller. This class only holds the reference until Close.
	/// </summary>
	public void Open(rSearchAllianceUpdated refs)
	{
		searchRef = refs;
		LocalizeLabels();
		searchKey = string.Empty;
		searchRef.searchInput.value = string.Empty;
		searchRef.cancelSearchBtn.SetActive(false);
		searchRef.minimumSearchKeyLengthLbl.gameObject.SetActive(false);
		searchRef.noAllianceFoundLbl.gameObject.SetActive(false);
		RequestPage(1);
	}

	private void LocalizeLabels()
	{
		Singleton<cLocale>.Instance.SetLabelString("KEY_ALLIANCES", searchRef.titleMainLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_FIND_ALLIANCE", searchRef.titleSubLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_RANK", searchRef.rankHeadingLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_ALLIANCE", searchRef.allianceNameHeadingLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_MEMBERS", searchRef.membersCountHeadingLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_LEADER", searchRef.LeaderHeadingLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_MEMBERSHIP", searchRef.membershipHeadingLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_SEARCH", searchRef.searchBtnLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_SEARCH_KEY_TOO_SHORT", searchRef.minimumSearchKeyLengthLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_NO_ALLIANCE_FOUND", searchRef.noAllianceFoundLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_PAGE", searchRef.pageTextLbl);
	}

	public void SearchAlliance()
	{
		if (searchRef == null)
		{
			return;
		}
		string key = searchRef.searchInput.value.Trim();
		if (key.Length < MIN_SEARCH_KEY_LENGTH)
		{
			searchRef.minimumSearchKeyLengthLbl.gameObject.SetActive(true);
			return;
		}
		searchRef.minimumSearchKeyLengthLbl.gameObject.SetActive(false);
		// The key is kept so that later paging stays within the search results.
		searchKey = key;
		searchRef.cancelSearchBtn.SetActive(true);
		RequestPage(1);
	}

	public void CancelSearch()
	{
		if (searchRef == null)
		{
			return;
		}
		searchKey = string.Empty;
		searchRef.searchInput.value = string.Empty;
		searchRef.cancelSearchBtn.SetActive(false);
		searchRef.minimumSearchKeyLengthLbl.gameObject.SetActive(false);
		// Clears the filter and reloads page 1 of the unfiltered list.
		RequestPage(1);
	}

	public void GoToNextPage()
	{
		if (currentPage < lastPage)
		{
			RequestPage(currentPage + 1);
		}
	}

	public void GoToPreviousPage()
	{
		if (currentPage > 1)
		{
			RequestPage(currentPage - 1);
		}
	}

	public void GoToFirtPage()
	{
		if (currentPage != 1)
		{
			RequestPage(1);
		}
	}

	public void GoToLastPage()
	{
		if (currentPage != lastPage)
		{
			RequestPage(lastPage);
		}
	}

	/// <summary>
	/// The current page does not change here. It is updated only when the response arrives.
	/// </summary>
	private void RequestPage(int page)
	{
		requestedPage = page;
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("name", searchKey);
		parameters.Add("page", page.ToString());
		Singleton<cAllianceManager>.Instance.SendPost(SEARCH_URL_STRING, parameters, SearchComplete);
	}

	public void SearchComplete(Dictionary<string, object> responseDict)
	{
		if (searchRef == null)
		{
			return;
		}
		// A new list replaces the old one, so a list taken earlier from Alliances keeps its old
		// entries.
		alliances = new List<mAllianceInfo>();
		List<object> list = GenericHelper.GetList(kServer.GSI_GUILD_LIST, responseDict);
		if (list != null)
		{
			foreach (object entry in list)
			{
				// Entries that are not dictionaries are skipped.
				Dictionary<string, object> allianceDict = entry as Dictionary<string, object>;
				if (allianceDict != null)
				{
					alliances.Add(new mAllianceInfo(allianceDict));
				}
			}
		}
		// Example: a missing or zero last page gives 1. A requested page 7 with a last page of 5
		// gives a current page of 5.
		lastPage = Mathf.Max(1, GenericHelper.GetInt(kServer.GSI_GUILD_LAST_PAGE, responseDict));
		currentPage = Mathf.Clamp(requestedPage, 1, lastPage);
		Populate();
	}

	private void Populate()
	{
		NGUITools.DestroyChildren(searchRef.grid.transform);
		// Used only to number the ranks. Example: a page size of 20 on page 3 makes the first row
		// rank 41.
		int pageSize = Singleton<cData>.Instance.GameData.AllianceSettings.AlliancePageSize;
		if (pageSize <= 0)
		{
			// Without a configured size, the row count of this page is used instead.
			pageSize = alliances.Count;
		}
		string ownAllianceId = Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceId;
		int maxMembers = Singleton<cData>.Instance.GameData.AllianceSettings.AllianceMaxMembers;

		for (int i = 0; i < alliances.Count; i++)
		{
			mAllianceInfo info = alliances[i];
			GameObject cell = Singleton<cAllianceManager>.Instance.CreateCell(searchRef.grid.transform, CELL_LAYOUT);
			cell.name = CELL_LAYOUT + "_" + info.AllianceID;
			rSearchAllianceCell cellRef = cell.GetComponent<rSearchAllianceCell>();
			cellRef.info = info;
			cellRef.rankLbl.text = ((currentPage - 1) * pageSize + i + 1).ToString();
			cellRef.allianceNameLbl.text = info.AllianceName;
			cellRef.sigilIcon.spriteName = Singleton<cAllianceUtills>.Instance.GetAllianceSigilName(info.SigilID);
			// Shows "12/50", or just "12" when no member limit is set.
			cellRef.membersCountLbl.text = maxMembers > 0 ? info.MemberCount + "/" + maxMembers : info.MemberCount.ToString();
			cellRef.leaderName.text = info.LeaderName;
			cellRef.MemberShipLbl.text = GetStatusText(info.Status);
			Singleton<cLocale>.Instance.SetLabelString("KEY_INFO", cellRef.InfoBtnLbl);
			// The null check stops an alliance with no id from matching a player who has no
			// alliance id.
			bool isOwn = info.AllianceID != null && info.AllianceID == ownAllianceId;
			cellRef.selfPointer.SetActive(isOwn);
			cellRef.bgGlow.gameObject.SetActive(isOwn);
			// Both drag scrolls point at the list, so dragging over a row or its info button
			// scrolls the list.
			cellRef.infoBtnDragScroll.scrollView = searchRef.scrollView;
			cellRef.cellDragScroll.scrollView = searchRef.scrollView;
		}
		// The grid is laid out once, after all cells exist, and the scroll view returns to its
		// start.
		searchRef.grid.Reposition();
		searchRef.scrollView.ResetPosition();

		searchRef.noAllianceFoundLbl.gameObject.SetActive(alliances.Count == 0);
		// The paging controls are hidden when the page has no rows, and the empty message shows
		// instead.
		searchRef.pagingGrp.SetActive(alliances.Count > 0);
		searchRef.pageCountLbl.text = currentPage + "/" + lastPage;
		// These conditions match the guards in the GoTo methods: first and previous work only past
		// page 1, next and last only before the last page.
		SetButtonEnabled(searchRef.firstPageBtn, currentPage > 1);
		SetButtonEnabled(searchRef.previousPageBtn, currentPage > 1);
		SetButtonEnabled(searchRef.nextPageBtn, currentPage < lastPage);
		SetButtonEnabled(searchRef.lastPageBtn, currentPage < lastPage);
	}

	private static void SetButtonEnabled(GameObject button, bool isEnabled)
	{
		// A button without a UIButton component is left as it is.
		UIButton uiButton = button.GetComponent<UIButton>();
		if (uiButton != null)
		{
			uiButton.isEnabled = isEnabled;
		}
	}

	/// <summary>
	/// The membership text of a status (open, by request, closed).
	/// </summary>
	public static string GetStatusText(string status)
	{
		if (status == kServer.GUILD_STATUS_BY_REQUEST)
		{
			return Singleton<cLocale>.Instance.GetString("KEY_JOIN_BY_REQUEST");
		}
		if (status == kServer.GUILD_STATUS_CLOSE)
		{
			return Singleton<cLocale>.Instance.GetString("KEY_CLOSED");
		}
		// Any other status, including null, reads as open.
		return Singleton<cLocale>.Instance.GetString("KEY_ALLIANCE_OPEN");
	}

	public void OpenAllianceInfo(string allianceId)
	{
		Singleton<cAllianceManager>.Instance.OpenAllianceInfo(allianceId, cAllianceInfoUpdated.PreviousView.Search);
	}

	public void Close()
	{
		searchRef = null;
	}
}
