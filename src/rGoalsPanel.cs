using UnityEngine;

/// <summary>
/// Class holding all references of the goals panel, NEVER define methods here.
/// </summary>
public class rGoalsPanel : MonoBehaviour
{
	public UILabel titleLabel;
	public UILabel noGoalsLabel;
	public UIGrid gridView;
}
