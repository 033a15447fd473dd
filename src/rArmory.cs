/*
 * Holds the UI references for the armory tab, set as serialized public fields in the Unity
 * inspector. They cover the stat summary labels, the three sort buttons with their labels, and one
 * scroll list each for weapons, armours and vehicles. Each list has an empty-state label and an
 * unequipped label with a count.
 */
using UnityEngine;

public class rArmory : MonoBehaviour
{
	public UILabel statsLbl;

	public UILabel attackLbl;

	public UILabel attackCountLbl;

	public UILabel defenceLbl;

	public UILabel defenceCountLbl;

	public UILabel armyLbl;

	public UILabel equipmentsUsedLbl;

	public UILabel reputationLbl;

	public UILabel reputationDescLbl;

	public UILabel baseLbl;

	public UILabel baseDescLbl;

	public UILabel sortByLbl;

	public UILabel attackBtnLbl;

	public UILabel defenceBtnLbl;

	public UILabel spareBtnLbl;

	public UIButton attackBtn;

	public UIButton defenceBtn;

	public UIButton spareBtn;

	public UILabel equipmentsTitleLbl;

	public UILabel weaponsLbl;

	public UILabel armorsLbl;

	public UILabel mountsLbl;

	/// <summary>
	/// Empty-state labels, one for each of the three scroll lists below.
	/// </summary>
	public UILabel noWeaponsLbl;

	public UILabel noArmorsLbl;

	public UILabel noVehiclesLbl;

	public UIScrollView weaponsList;

	public UIScrollView armorsList;

	public UIScrollView vehiclesList;

	public UILabel bottomDescLbl;

	public UILabel weaponsUnequipedLbl;

	public UILabel armorsUnequipedLbl;

	public UILabel mountsUnequipedLbl;

	/// <summary>
	/// Count labels that pair with the unequipped title labels above, one for each category.
	/// </summary>
	public UILabel weaponsUnequipedLblCount;

	public UILabel armorsUnequipedLblCount;

	public UILabel mountsUnequipedLblCount;

	public UILabel sortEquipmentTipLbl;
}
