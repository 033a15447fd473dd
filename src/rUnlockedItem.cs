/*
 * Widget references for one unlocked-item cell: its icon and its name label.
 */
using UnityEngine;

public class rUnlockedItem : MonoBehaviour {
	
	public UITexture itemIcon;
	public UILabel itemName;
}
