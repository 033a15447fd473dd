/*
 * Button handlers for the base dialog that pass each click to cBase: close, back to main, and
 * loading the buildings, defence, decor or floors tab.
 */
using UnityEngine;

public class eBaseClick : MonoBehaviour
{
	public void CloseBaseDlg()
	{
		Singleton<cBase>.Instance.CloseBaseDlg();
	}
	
	public void Back()
	{
		Singleton<cBase>.Instance.BackToMain();
	}
	
	public void BuildingsTabClicked()
	{
		Singleton<cBase>.Instance.LoadBaseBuildings();
	}
	
	public void DefenceTabClicked()
	{
		Singleton<cBase>.Instance.LoadDefenceBuildings();
	}
	
	public void DecoreTabClicked()
	{
		Singleton<cBase>.Instance.LoadDecors();
	}
	
	public void FloorsTabClicked()
	{
		Singleton<cBase>.Instance.LoadFloors();
	}
}
