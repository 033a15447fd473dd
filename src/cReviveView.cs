using UnityEngine;

/// <summary>
/// The revive popup of a tapped iso object; it is closed whenever the object is unselected.
/// </summary>
public class cReviveView : Singleton<cReviveView>
{
	private GameObject reviveView;

	protected cReviveView() {}

	public void Close()
	{
		if (reviveView == null)
		{
			return;
		}
		Singleton<cViewStack>.Instance.PopView(reviveView);
		Destroy(reviveView);
		reviveView = null;
	}
}
