using UnityEngine;

/// <summary>
/// Inspector references for the inventory view.
/// </summary>
public class rInventory : MonoBehaviour
{
	public UILabel titleLabel;

	public UILabel coinsLabel;

	public UILabel diamondsLabel;

	public UIScrollView scroll;

	public UIGrid grid;

	/// <summary>
	/// Shown when nothing is held.
	/// </summary>
	public UILabel emptyLabel;
}
