/*
 * Inspector references for the tutorial, grouped by stage under the comments below: assistant,
 * market and base, army market, quest, raid and battle, and level up and skills. Most steps come
 * as a popup object, its label and an arrow object.
 */
using UnityEngine;

/// <summary>
/// The tutorial view: the assistant with its message, and the popups and arrows each step shows.
/// </summary>
public class rTutorial : MonoBehaviour // Class holding all references, NEVER define methods here
{
	//Assistant
	public GameObject assistant;
	public GameObject assistantBlocker;
	public GameObject assistantImage;
	public GameObject assistantQuestImage;
	public UISprite assistantMessage;
	public UILabel assistantLbl;
	public UIButton tapToContinue;
	public GameObject equipments;
	public GameObject registerName;
	public GameObject recoverAccount;
	/// <summary>
	/// FadeBg and SelectCloseHeroInQuestArrow break the naming pattern with a capital letter. Keep
	/// them as they are, because Unity matches serialized fields to prefab assignments by name.
	/// </summary>
	public GameObject FadeBg;
	public GameObject questBlocker;

	//Market and base
	public GameObject marketPopup;
	public UILabel marketLbl;
	public GameObject selectMarketArrow;
	public GameObject infantryTentPopup;
	public UILabel buyInfantryTentLbl;
	public GameObject selectInfantryTentArrow;
	public GameObject placeOnISOPopup;
	public UILabel placeOnISOLbl;
	public GameObject selectPlaceOnISOArrow;

	//Army market
	public GameObject soldierPopup;
	public UILabel recruitSoldierLbl;
	public GameObject selectSoldierArrow;
	public GameObject weaponPopup;
	public UILabel buyWeaponLbl;
	public GameObject selectWeaponArrow;
	public GameObject armourPopup;
	public UILabel buyArmourLbl;
	public GameObject selectArmourArrow;
	public GameObject mountPopup;
	public UILabel buyMountLbl;
	public GameObject selectMountArrow;

	//Quest
	public GameObject closeHeroDialogPopup;
	public UILabel closeHeroDialogLbl;
	/// <summary>
	/// closeHeroDialog, battleAttack and levelUp each have a second label beside the first.
	/// </summary>
	public UILabel closeHeroDialogSecondLbl;
	public GameObject SelectCloseHeroInQuestArrow;

	//Raid and battle
	public GameObject attackPopup;
	public UILabel battleLbl;
	public GameObject selectAttackArrow;
	public GameObject attackInRaidPopup;
	public UILabel raidAttackLbl;
	/// <summary>
	/// selectScoutArrow is listed with attackInRaidPopup and raidAttackLbl, while the attack popup
	/// has its own selectAttackArrow.
	/// </summary>
	public GameObject selectScoutArrow;
	public GameObject doAttackPopup;
	public UILabel battleAttackLbl;
	public UILabel battleAttackSecondLbl;
	public GameObject doAttackArrow;

	//Level up and skills
	public GameObject spendSkillsPopup;
	public UILabel levelUpLbl;
	public UILabel levelUpSecondLbl;
	public GameObject selectSpendSkillsArrow;
	/// <summary>
	/// addEnergyPopup has no label named after it; the label listed with it is assignSkillsLbl.
	/// </summary>
	public GameObject addEnergyPopup;
	public UILabel assignSkillsLbl;
	public GameObject selectAddEnergyArrow;
	public GameObject saveSkillsPopup;
	public UILabel saveSkillsLbl;
	public GameObject selectSaveSkillsArrow;
}
