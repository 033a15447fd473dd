using UnityEngine;

/// <summary>
/// Controls the base market dialog (buildings, defence, decor and floors tabs); currentTab is the
/// tab shown. cBaseMarketView builds the item cells.
/// </summary>
public class cBase : Singleton<cBase>
{
	public enum CurrentTab
	{
		None,
		buildings,
		defence,
		decors,
		floors
	}

	public CurrentTab currentTab = CurrentTab.None;

	public rBaseMarket baseMarketRef;

	protected cBase ()
	{
	}

	/// <summary>
	/// baseMarketRef is set before the view is pushed, because the view and all tab code read it.
	/// The dialog opens on the buildings tab.
	/// </summary>
	public void OpenBaseDlg ()
	{
		baseMarketRef = Singleton<cMarket>.Instance.marketRef.baseMenu.GetComponent<rBaseMarket> ();
		Singleton<cViewStack>.Instance.PushView (Singleton<cMarket>.Instance.marketRef.baseMenu, BackToMain, ViewScreen.FullScreenBlurr);
		currentTab = CurrentTab.buildings;
		Singleton<cBaseMarketView>.Instance.OpenBaseDlg ();
		Singleton<SNSLoader>.Instance.Hide ();
	}

	/// <summary>
	/// Closes the whole market.
	/// </summary>
	public void CloseBaseDlg ()
	{
		if (baseMarketRef == null) {
			return;
		}
		Singleton<cViewStack>.Instance.PopView (Singleton<cMarket>.Instance.marketRef.baseMenu);
		Singleton<cBaseMarketView>.Instance.CloseBaseDlg ();
		baseMarketRef = null;
	}

	/// <summary>
	/// Back to the market's main dialog (or out of the market when it was opened on this dialog).
	/// </summary>
	public void BackToMain ()
	{
		Singleton<cViewStack>.Instance.PopView (Singleton<cMarket>.Instance.marketRef.baseMenu);
		CloseTab ();
		NGUITools.SetActive (Singleton<cMarket>.Instance.marketRef.baseMenu, false);
		baseMarketRef = null;
		Singleton<cMarket>.Instance.EnableMarketMainDialog ();
	}

	public void LoadBaseBuildings ()
	{
		OpenTab (CurrentTab.buildings, cBaseMarketView.baseTabs.Buildings);
	}

	public void LoadDefenceBuildings ()
	{
		OpenTab (CurrentTab.defence, cBaseMarketView.baseTabs.DefenceBuilding);
	}

	public void LoadDecors ()
	{
		OpenTab (CurrentTab.decors, cBaseMarketView.baseTabs.DecorItems);
	}

	public void LoadFloors ()
	{
		OpenTab (CurrentTab.floors, cBaseMarketView.baseTabs.FloorsItems);
	}

	/// <summary>
	/// The old tab closes before currentTab changes; a tab already shown is not loaded again.
	/// </summary>
	private void OpenTab (CurrentTab tab, cBaseMarketView.baseTabs viewTab)
	{
		if (currentTab == tab) {
			return;
		}
		CloseTab ();
		currentTab = tab;
		SelectTab ();
		Singleton<cBaseMarketView>.Instance.Open (viewTab);
	}

	/// <summary>
	/// Highlights the current tab and shows the scroll its items use: one line for buildings and
	/// defence, two lines for decor and floors.
	/// </summary>
	public void SelectTab ()
	{
		SetTabColor (baseMarketRef.baseBuildingTabLabel, currentTab == CurrentTab.buildings);
		SetTabColor (baseMarketRef.baseDefenceTabLabel, currentTab == CurrentTab.defence);
		SetTabColor (baseMarketRef.baseDecoreTabLabel, currentTab == CurrentTab.decors);
		SetTabColor (baseMarketRef.baseFloorsTabLabel, currentTab == CurrentTab.floors);

		bool multipleLines = currentTab == CurrentTab.decors || currentTab == CurrentTab.floors;
		NGUITools.SetActive (baseMarketRef.itemsListScroll, !multipleLines);
		NGUITools.SetActive (baseMarketRef.decoreFloorScroll, multipleLines);
	}

	private void SetTabColor (UILabel label, bool selected)
	{
		if (selected) {
			GenericHelper.SetSelectedTabTextColor (label);
		} else {
			GenericHelper.SetUnselectedTabTextColor (label);
		}
	}

	public void RefreshLabels ()
	{
		if (baseMarketRef != null) {
			Singleton<cBaseMarketView>.Instance.RefreshLabels ();
		}
	}

	public void CloseTab ()
	{
		if (baseMarketRef != null) {
			Singleton<cBaseMarketView>.Instance.CloseTab ();
		}
		currentTab = CurrentTab.None;
	}
}
