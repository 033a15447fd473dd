using UnityEngine;

/// <summary>
/// Close button of the inventory view.
/// </summary>
public class eInventory : MonoBehaviour
{
	public void Close()
	{
		Singleton<cInventory>.Instance.Close();
	}
}
