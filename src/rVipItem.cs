/*
 * References for one reward entry: item image, name, reward icon and count.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Views/rVipItem")]
public class rVipItem : MonoBehaviour {
	public UITexture itemImage;
	public UILabel itemName;
	public UISprite rewardImage;
	public UILabel rewardCount;
}
