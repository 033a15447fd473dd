using UnityEngine;

/// <summary>
/// On the sprite of each object of the town map: a tap on it (NGUI's OnClick) selects the object,
/// as a touch on it through the gestures does.
/// </summary>
public class eIsoObject : MonoBehaviour
{
	public IsoObject isoObject;

	public void OnClick ()
	{
		Singleton<cIso>.Instance.ObjectClicked (isoObject);
	}
}
