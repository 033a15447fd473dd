/*
 * Button handlers for the alliance manager's tabs: each switches the screen by calling the
 * matching load method on the cAllianceManager singleton, and Close shuts the manager.
 */
using UnityEngine;

public class eAllianceManager : MonoBehaviour
{
    #region EventHandlerMethods
    public void OpenJoinTab(){
		Singleton<cAllianceManager>.Instance.LoadJoinView();
	}

	public void OpenCreateTab()
	{		
		Singleton<cAllianceManager>.Instance.LoadCreateView();
	}

	public void OpenMyAllianceTab()
	{
		Singleton<cAllianceManager>.Instance.LoadMyAlliance();
	}
	public void OpenScanTab(){
		Singleton<cAllianceManager>.Instance.LoadScan();
	}
	public void OpenOptionsTab(){
		Singleton<cAllianceManager>.Instance.LoadOptions();
	}
	public void Close()
	{
		Singleton<cAllianceManager>.Instance.Close() ;
	}

	#endregion
}
