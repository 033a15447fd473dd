using UnityEngine;

/// <summary>
/// Class holding all references of one goal row, NEVER define methods here.
/// </summary>
public class rGoalCell : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel progressLabel;
	public UISprite progressBar;
	public UILabel rewardLabel;
	public UISprite newIcon;
}
