using UnityEngine;

/// <summary>
/// Class holding all references of the map object info dialog, NEVER define methods here.
/// </summary>
public class rIsoInfoView : MonoBehaviour
{
	public UILabel nameLabel;
	public UITexture image;
	public UILabel attackLabel;
	public UILabel defenseLabel;
	public UILabel incomeLabel;
	public UILabel experienceLabel;
	public UILabel ownedLabel;
	public UILabel sellLabel;
	public GameObject sellContainer;
}
