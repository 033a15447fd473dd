/*
 * Forwards the manage-alliance screen's disband, sigil-selection and status-selection buttons to
 * the cManageAllianceUpdated singleton, passing no arguments.
 */
using UnityEngine;

public class eManageAllianceUpdated : MonoBehaviour {

	#region EventHandlerMethods
	public void DisbandAlliance(){
		Singleton<cManageAllianceUpdated>.Instance.DisbandAlliance();
	}
	public void SelectSigil()
	{
		Singleton<cManageAllianceUpdated>.Instance.SelectSigil();
	}
	public void SelectAllianceStatus(){
		Singleton<cManageAllianceUpdated>.Instance.SelectAllianceStatus();
	}
	public void SaveDesc(){
	}

	public void SubmitDescInput(){
	}
	#endregion
}
