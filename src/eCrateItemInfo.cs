using UnityEngine;

/// <summary>
/// Close button of the equipment info panel.
/// </summary>
public class eCrateItemInfo : MonoBehaviour
{
	public void Close()
	{
		Singleton<cCrateItemInfo>.Instance.Close();
	}
}
