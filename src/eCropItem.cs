using UnityEngine;

/// <summary>
/// Button handler of one crop cell of the crop dialog.
/// </summary>
public class eCropItem : MonoBehaviour
{
	public void CropItemTapped ()
	{
		Singleton<cFarming>.Instance.CropItemTapped (GetComponent<rCropItem> ());
	}
}
