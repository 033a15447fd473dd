using UnityEngine;

/// <summary>
/// Buttons of the use-the-vault dialog.
/// </summary>
public class eVaultDialog : MonoBehaviour
{
	public void UseVault()
	{
		Singleton<cVaultDialogView>.Instance.UseVault();
	}

	public void Close()
	{
		Singleton<cVaultDialogView>.Instance.Close();
	}
}
