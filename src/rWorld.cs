using UnityEngine;

/// <summary>
/// Class holding all references, NEVER define methods here.
/// The town map's scene objects, reached through gState.world.
/// </summary>
public class rWorld : MonoBehaviour
{
	public GameObject background;
	public GameObject isoView;
	public GameObject isoLayer;
	public GameObject isoUI;
	public GameObject uiCamera;
	public tk2dCamera isoCamera;
	public IsoGestureController gestureController;
}
