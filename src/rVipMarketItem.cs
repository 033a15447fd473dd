using UnityEngine;

/// <summary>
/// Adds defence, attack, sold and hero card border displays to the base market cell.
/// </summary>
public class rVipMarketItem : rBaseMarketItem
{
	public GameObject defence;
	
	public GameObject buildingDefence;
	
	public GameObject armyDefence;
	
	public UILabel defenceCount;
	
	public GameObject attack;
	
	public UILabel attackCount;
	
	public GameObject sold;
	
	public UILabel soldLbl;
	
	public UISprite heroCardBorder;
}
