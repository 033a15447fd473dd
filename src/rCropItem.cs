using UnityEngine;

/// <summary>
/// Class holding all references of one crop cell of the crop dialog, NEVER define methods here.
/// </summary>
public class rCropItem : MonoBehaviour
{
	public UITexture cropImage;
	public UILabel cropName;
	public GameObject lockedItems;
	public GameObject unlockedItems;
	public UILabel unlockedLevels;
	public UILabel costCoins;
	public UILabel sellCoins;
	public UILabel xp;
	public UILabel title;
	public UILabel count;
}
