/*
 * Extends the base market cell with stat displays for army, energy, income and its time, stamina,
 * reputation, defence and attack, plus a description and a sold marker. Most stats pair a
 * GameObject group with a count label.
 */
using UnityEngine;

public class rBuildingMarketItem : rBaseMarketItem
{
	public GameObject army;
	
	public UILabel armyCount;
	
	public GameObject energy;
	
	public UILabel energyCount;
	
	public GameObject income;
	
	public UILabel incomeCount;
	
	public UILabel incomeTime;
	
	public GameObject stamina;
	
	public UILabel staminaCount;
	
	public GameObject reputation;
	
	public UILabel reputationCount;
	
	public GameObject defence;
	
	public GameObject armyDefence;
	
	public GameObject buildingDefence;
	
	public UILabel defenceCount;
	
	public GameObject attack;
	
	public UILabel attackCount;
	
	public UILabel description;
	
	public GameObject sold;
	
	public UILabel soldLbl;
}
