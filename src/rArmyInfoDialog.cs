/*
 * A Unity component that holds references for the army info dialog, set in the inspector. Each
 * side gets a name, army size, equipment used and happiness labels, plus a scroll view and grid. A
 * help panel has its own title and description labels. It has no methods.
 */
using UnityEngine;

public class rArmyInfoDialog : MonoBehaviour 
{
	public UILabel attackerName;
	
	public UILabel attackerArmySize_text;
	public UILabel attackerArmySize_value;
	
	public UILabel attackerEquipmentUsed_text;
	public UILabel attackerEquipmentUsed_value;
	
	public UILabel attackerHappiness_Text;
	public UILabel attackerHappiness_Value;
	public UILabel attackerBonusDamage_Text;
	
	public UIScrollView	attackerScroll;
	public UIGrid attackerGrid;
	
	public UILabel defenderName;
	
	public UILabel defenderArmySize_text;
	public UILabel defenderArmySize_value;
	
	public UILabel defenderEquipmentUsed_text;
	public UILabel defenderEquipmentUsed_value;
	
	public UILabel defenderHappiness_Text;
	public UILabel defenderHappiness_Value;
	/// <summary>
	/// The defender side has a bonus defense text and an extra defense text and value pair that the
	/// attacker side lacks.
	/// </summary>
	public UILabel defenderBonusDefense_Text;
	
	public UILabel defenderDefense_Text;
	public UILabel defenderDefense_Value;
	
	public UIScrollView defenderScroll;
	public UIGrid		defenderGrid;
	
	
	public GameObject armyHelp;
	
	public UILabel titleLbl;
	
	public UILabel helpTitleLbl;
	public UILabel generalDesc;		
	public UILabel weaponLbl;		
	public UILabel armorLbl;		
	public UILabel vehicleLbl;		
	public UILabel soldierDesc;		
	
	public UILabel repDesc;		
	public UILabel defDesc;			
}
