using UnityEngine;

/// <summary>
/// Class holding all references of the plant confirmation shown for the chosen crop, NEVER define
/// methods here.
/// </summary>
public class rCropPlant : MonoBehaviour
{
	public GameObject cropPlant;
	public UITexture cropImage;
	public UILabel cropName;
	public UILabel costCoins;
	public UILabel growTime;
	public UILabel plantLabel;
}
