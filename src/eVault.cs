using UnityEngine;

/// <summary>
/// Close button of the vault view.
/// </summary>
public class eVault : MonoBehaviour
{
	public void Close()
	{
		Singleton<cVault>.Instance.Close();
	}
}
