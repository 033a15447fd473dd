using UnityEngine;

/// <summary>
/// One held item in the inventory view.
/// </summary>
public class rInventoryItem : MonoBehaviour
{
	public UILabel nameLabel;

	public UILabel attack;

	public UILabel defence;

	public UILabel count;

	public UITexture image;
}
