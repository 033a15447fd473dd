using UnityEngine;

/// <summary>
/// Controller for Battle
/// </summary>
public class eItemInfo : MonoBehaviour {

	public mIsoObjectExt item;

	/// <summary>
	/// Shows info for the item assigned in the inspector.
	/// </summary>
	public void ItemInfoClicked()
	{
		Singleton<cArmyInfoDialog>.Instance.ShowItemInfo(item);
	}
}
