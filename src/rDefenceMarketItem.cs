/*
 * Extends the base market cell with defence, health and sold displays.
 */
using UnityEngine;

public class rDefenceMarketItem : rBaseMarketItem
{
	public GameObject defence;
	
	public GameObject buildingDefence;
	
	public UILabel defenceCount;
	
	public GameObject healthItem;
	
	public UILabel healthCount;
	
	public GameObject sold;
	
	public UILabel soldLbl;
}
