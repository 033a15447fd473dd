using UnityEngine;

/// <summary>
/// Class holding all references of the crop dialog, NEVER define methods here.
/// Crop items are split between the two grids.
/// </summary>
public class rCropDialog : MonoBehaviour
{
	public UIGrid topGrid;
	public UIGrid bottomGrid;
	public UILabel titleLabel;
}
