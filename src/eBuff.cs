/*
 * Caches the rBuff on the same GameObject at Start and passes it to cBuffsHelper when clicked.
 */
using UnityEngine;

/// <summary>
/// Controller for Battle
/// </summary>
public class eBuff : MonoBehaviour {

	private rBuff itemRef;

	public void Start()
	{
		itemRef = gameObject.GetComponent<rBuff>();
	}

	public void OnClick()
	{
		Singleton<cBuffsHelper>.Instance.BuffClicked(itemRef);
	}
}
