using UnityEngine;

/// <summary>
/// Class holding all references of the loading screen, NEVER define methods here.
/// </summary>
public class rLoading : MonoBehaviour
{
	public Camera camera;
	public UILabel loadingLbl;
	public UISlider progressBar;
	public UILabel versionLbl;
}
