using UnityEngine;

/// <summary>
/// Army market cell: the base market cell plus attack and defence, so the shared click handler can
/// read it as an rBaseMarketItem.
/// </summary>
public class rArmyMarketItem : rBaseMarketItem
{
	public GameObject attack;

	public UILabel attackCount;

	public GameObject defence;

	public UILabel defenceCount;

	public GameObject armyDefence;
}
