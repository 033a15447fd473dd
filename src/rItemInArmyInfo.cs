/*
 * Serialized references to one item's image widget and count label.
 */
using UnityEngine;

public class rItemInArmyInfo : MonoBehaviour {
	public UITexture itemImage;
	public UILabel itemCount;
}
