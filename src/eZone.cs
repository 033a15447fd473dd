/*
 * Forwards zone screen button taps to cZone. A hub tap sends a zero-based hub index taken from the
 * button's name.
 */
using UnityEngine;

public class eZone : MonoBehaviour 
{	
	public void CloseButtonTapped ()
	{
		Singleton<cZone>.Instance.Close ();
	}
	
	public void BackButtonTapped ()
	{
		Singleton<cZone>.Instance.Back ();
	}
	
	public void HubTapped (GameObject button)
	{
		string hubName = button.name;
		string buildingString = "Button";
		int index = hubName.IndexOf (buildingString);
		// For example, "3Button" becomes "3", which gives index 2 below; a name without "Button"
		// is parsed as it is.
		hubName = (index < 0) ? hubName : hubName.Remove (index, buildingString.Length);
		int hubNumber = System.Convert.ToInt32 (hubName);

		Singleton<cZone>.Instance.OpenHub (hubNumber - 1);
	}
}
