using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds inspector-set references for the main market dialog. It has the blocker that the altar
/// button hides, the root objects of the market, base, expansion and army menus, and the button
/// labels. It also holds a tutorial blocker, one object per kind of market cell, the soldier tab,
/// and the sale and item pack visuals with their sparkle sprites.
/// </summary>
public class rMainMarket : MonoBehaviour
{
	/// <summary>
	/// Hidden by eMarketClick before the altar panel opens.
	/// </summary>
	public GameObject blocker;
	
	public GameObject marketMenu;
	
	public GameObject baseMenu;
	
	public GameObject expansionMenu;
	
	public GameObject armyMenu;
	
	public UILabel marketMainDlgTitle;
	
	public UILabel marketMainDlgAltarLabel;
	
	public UILabel marketMainDlgArmyLabel;
	
	public UILabel marketMainDlgBaseLabel;
	
	public UILabel marketMainDlgDiamondsLabel;
	
	public UILabel marketMainDlgBoostsLabel;
	
	public UILabel marketMainDlgVIPLabel;
	
	public GameObject tutorialBlocker;
	
	/// <summary>
	/// Cell objects for army, building, defence and decor/floor entries.
	/// </summary>
	public GameObject armyMarketBaseItem;
	
	public GameObject marketBuildingBaseItem;
	
	public GameObject marketBaseDefenceItem;
	
	public GameObject marketDecoreFloorItem;
	
	public GameObject SoldierCell;
	
	public UISprite soldierTab;
	
	public UILabel soldierTabLbl;
	
	public UISprite gemGoldGlow;
	
	/// <summary>
	/// Sprites for the gem twinkle effect, kept as a list so any number can be assigned.
	/// </summary>
	public List<UISprite> gemTwinkleList;
	
	public UISprite salesBorder;
	
	public UISprite salesBanner;
	
	public UISprite salesTimerBackground;
	
	public UILabel salesLabel;
	
	public UILabel salesTimerLabel;
	
	public UISprite itemPackIcon;
	
	public UITexture itemPackImage;
	
	public UILabel itemPackTimerLabel;
	
	public UILabel limitedLabel;
	
	public List<UISprite> itemPackSparkleList;
}
