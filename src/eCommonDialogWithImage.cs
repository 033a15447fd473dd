/*
 * Button target that passes the image dialog's OK tap to cCommonDialogWithImage.
 */
using UnityEngine;

public class eCommonDialogWithImage : MonoBehaviour
{
	public void OkTapped()
	{
		Singleton<cCommonDialogWithImage>.Instance.OkTapped();
	}
}
