/*
 * References for the expansion market panel: boosts tab, resource labels, item grid and scroll
 * panel.
 */
using UnityEngine;

public class rExpansionMarket : MonoBehaviour
{
	public UIButton boostsTab;
	
	public UILabel boostsTabLabel;
	
	public UILabel coinsLabel;
	
	public UILabel diamondsLabel;
	
	public UILabel armyLabel;
	
	public UIGrid grid;
	
	public UIPanel scroll;
}
