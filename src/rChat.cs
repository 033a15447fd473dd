/*
 * Inspector-wired references for the chat panel: input field, slide animator with open and close
 * arrow sprites, global and alliance tabs with active and inactive sprites, notification,
 * alliance-not-joined and context-menu objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class rChat : MonoBehaviour
{

	public InputField messageInputField;
	public Animator chatPanelAnimator;
	public Image sliderButtonArrow;
	public Sprite openSliderArrow;
	public Sprite closeSliderArrow;
	public Image globalTab;
	public Image allianceTab;
	public Text globalText;
	public Text allianceText;
	public Image rightBorder;
	public Sprite activeTabSprite;
	public Sprite inActiveTabSprite;
	public ActionCellController actionCellController;
	public BasicInfoCellController basicInfoCellController;
	public BasicInfoCellController banTimerCell;
	public GameObject allianceNotJoined;
	public Text allianceNotJoinedText1;
	public Text allianceNotJoinedText2;
	public Text chatText;
	public Text chatTextNotification;
	public GameObject chatNotification;
	public GameObject AllianceButton;
	public ChatContextMenu contextMenu;

	/// <summary>
	/// Sprite sets for VIP tier, league and sigil badges, assigned in the Inspector.
	/// </summary>
	public Sprite[] vipTierBadges;
	public Sprite[] leagueBadges;
	public Sprite[] sigils;

}
