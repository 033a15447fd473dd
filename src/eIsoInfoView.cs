using UnityEngine;

/// <summary>
/// Button handler of the map object info dialog.
/// </summary>
public class eIsoInfoView : MonoBehaviour
{
	public void CloseTapped ()
	{
		Singleton<cIsoUI>.Instance.CloseInfoView ();
	}
}
