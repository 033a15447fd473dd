using UnityEngine;

/// <summary>
/// Class holding all references of the spy HUD, NEVER define methods here.
/// </summary>
public class rSpyHUD : MonoBehaviour
{
	public UILabel playerNameLabel;
	public UILabel levelLabel;
	public UILabel attackLabel;
	public UILabel backLabel;
	public UIButton attackButton;
	public UIButton backButton;
}
