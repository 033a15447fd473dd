/*
 * Holds inspector-set references for the base market panel: four tab buttons with their labels,
 * resource and stat labels, and two scroll areas. The main item list uses one grid, and decor and
 * floor items use two separate grids.
 */
using UnityEngine;

public class rBaseMarket : MonoBehaviour
{
	public UIButton baseBuildingTab;
	
	public UIButton baseDefenceTab;
	
	public UIButton baseDecoreTab;
	
	public UIButton baseFloorsTab;
	
	public UILabel baseBuildingTabLabel;
	
	public UILabel baseDefenceTabLabel;
	
	public UILabel baseDecoreTabLabel;
	
	public UILabel baseFloorsTabLabel;
	
	public UILabel coinsLabel;
	
	public UILabel diamondsLabel;
	
	public UILabel armyLabel;
	
	public UILabel defenseLabel;
	
	public UILabel attackLabel;
	
	public GameObject itemsListScroll;
	
	public Transform grid;
	
	public GameObject decoreFloorScroll;
	
	public Transform decoreFloorGrid1;
	
	public Transform decoreFloorGrid2;
	
	public UIDragScrollView scrollCollider;
}
