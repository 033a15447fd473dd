using UnityEngine;

/// <summary>
/// OK and close buttons of the name dialog.
/// </summary>
public class eRegisterNameDialog : MonoBehaviour
{
	public void OkTapped()
	{
		Singleton<cRegisterNameDialog>.Instance.SetName();
	}

	public void CloseTapped()
	{
		Singleton<cRegisterNameDialog>.Instance.Close();
	}
}
