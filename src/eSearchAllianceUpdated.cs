/*
 * Wires the alliance search screen's buttons to the cSearchAllianceUpdated singleton: running or
 * cancelling a search, and paging to the next, previous, first or last page of results.
 */
using UnityEngine;

public class eSearchAllianceUpdated : MonoBehaviour {
	#region EventHandlerMethods
	public void Search(){
		Singleton<cSearchAllianceUpdated>.Instance.SearchAlliance() ;
	}
	public void CancelSearch(){
		Singleton<cSearchAllianceUpdated>.Instance.CancelSearch() ;
	}

	public void OpenNextPage(){
		Singleton<cSearchAllianceUpdated>.Instance.GoToNextPage() ;
	}
	public void OpenPreviousPage(){
		Singleton<cSearchAllianceUpdated>.Instance.GoToPreviousPage() ;
	}

	public void OpenFirstPage(){
		Singleton<cSearchAllianceUpdated>.Instance.GoToFirtPage() ;
	}

	public void OpenLastPage(){
		Singleton<cSearchAllianceUpdated>.Instance.GoToLastPage() ;
	}

	#endregion

}
