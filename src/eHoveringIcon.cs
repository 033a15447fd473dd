using UnityEngine;

/// <summary>
/// On a hovering icon of the town map; a tap on it (a hit of the map camera ray, or NGUI's OnClick)
/// hands the icon to cIso.
/// </summary>
public class eHoveringIcon : MonoBehaviour
{
	public mIsoIcon icon;

	public void HoveringIconClicked ()
	{
		Singleton<cIso>.Instance.HoveringIconClicked (icon);
	}

	public void OnClick ()
	{
		HoveringIconClicked ();
	}
}
