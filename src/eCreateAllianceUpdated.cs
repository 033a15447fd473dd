/*
 * Routes the create-alliance form's buttons to the cCreateAllianceUpdated singleton: creating the
 * alliance, opening and closing sigil selection, and choosing a status.
 */
using UnityEngine;

public class eCreateAllianceUpdated : MonoBehaviour {

	#region EventHandlerMethods
	public void CreateAlliance()
	{
		Singleton<cCreateAllianceUpdated>.Instance.CreateAlliance() ;
	}
	public void Close()
	{
	}
	public void SelectSigil()
	{
		Singleton<cCreateAllianceUpdated>.Instance.SelectSigil();
	}
	public void CloseSigilSelection()
	{
		Singleton<cCreateAllianceUpdated>.Instance.CloseSigilSelection();
	}
	public void SelectAllianceStatus(){
		Singleton<cCreateAllianceUpdated>.Instance.SelectAllianceStatus();
	}
	public void SubmitNameInput(){
	}
	public void SubmitDescInput(){
	}


    #endregion
}
