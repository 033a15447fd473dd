using UnityEngine;

/// <summary>
/// Inspector references for the army market screen: the four tabs, their labels, the player's
/// totals and the equipment list.
/// </summary>
public class rArmyMarket : MonoBehaviour
{
	public UIButton soldiersTab;

	public UIButton weaponsTab;

	public UIButton armoursTab;

	public UIButton vehiclesTab;

	public UILabel soldiersTabLabel;

	public UILabel weaponsTabLabel;

	public UILabel armoursTabLabel;

	public UILabel vehiclesTabLabel;

	public UILabel coinsLabel;

	public UILabel diamondsLabel;

	public UILabel armyLabel;

	public UILabel attackLabel;

	public UILabel defenseLabel;

	/// <summary>
	/// Scroll view holding the grid of equipment cells.
	/// </summary>
	public GameObject itemsList;

	public Transform grid;
}
