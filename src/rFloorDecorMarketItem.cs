/*
 * Adds reputation and sold displays to the base market cell.
 */
using UnityEngine;

public class rFloorDecorMarketItem : rBaseMarketItem
{
    public GameObject reputation;

    public UILabel reputationCount;

    public GameObject sold;

    public UILabel soldLbl;
}
