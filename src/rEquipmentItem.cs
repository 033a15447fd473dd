/*
 * Per-row references for one equipment entry. eEquipmentItem reads its item field.
 */
using UnityEngine;

public class rEquipmentItem : MonoBehaviour
{
	public UILabel attack;

	public UILabel defence;

	public UILabel count;

	public UITexture image;

	public UIDragScrollView dragScroll;

	/// <summary>
	/// The source record that eEquipmentItem converts with ToMisoObjectExt when the row is clicked.
	/// </summary>
	public mInventoryItem item;
}
