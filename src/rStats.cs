/*
 * Holds the UI references for the stats window as inspector-assigned public fields. They include
 * player and alliance info, currency labels, the hero portrait with its fallback sprite, the two
 * tab buttons, and links to the skills and armory views.
 */
using UnityEngine;

public class rStats : MonoBehaviour
{
	public UILabel playerName;

	public UILabel playerLevel;

	public UILabel allianceName;

	public UISprite allianceImage;

	public Transform playerInfoGrp;

	public Transform allianceInfoGrp;

	public UILabel coins;

	public UILabel gems;

	public UITexture heroImage;

	public UISprite noHeroImage;

	public Shader shader;

	public UITexture mask;

	public UIButton skillsTab;

	public UIButton armoryTab;

	public UILabel skillsTabLabel;

	public UILabel armoryTabLabel;

	public UILabel notificationLbl;

	public GameObject notification;

	/// <summary>
	/// Direct links to the rSkills and rArmory components of the two tabs.
	/// </summary>
	public rSkills skillsViewRef;

	public rArmory armoryViewRef;

	public GameObject tutorialBlocker;

	public UISprite closeBtnSprite;
}
