using UnityEngine;

/// <summary>
/// The start screen shown by cUIManger before the loading screen.
/// </summary>
public class cStart : Singleton<cStart>
{
	public GameObject startView;

	protected cStart ()
	{
	}

	public void OnClose ()
	{
		if (startView != null) {
			Destroy (startView);
			startView = null;
		}
	}
}
