/*
 * Button target that passes the OK tap to cCommonDialog.
 */
using UnityEngine;

public class eCommonDialog : MonoBehaviour
{
	public void OkTapped()
	{
		Singleton<cCommonDialog>.Instance.OkTapped();
	}
}
