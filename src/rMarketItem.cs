using UnityEngine;

/// <summary>
/// A market cell reference holder that does not derive from rBaseMarketItem. It repeats that
/// class's identity, lock, owned and price fields and adds stats for army, energy, income, stamina,
/// reputation, defence, health, attack and boosts. eMarketBoostExpandItemClick reads its ItemId,
/// ItemType and isLocked.
/// </summary>
public class rMarketItem : MonoBehaviour
{
	public UISprite itemBgLockedFrame;
	
	public UISprite itemBgUnlockedFrame;
	
	public UITexture image;
	
	public UISprite heroCardBorder;
	
	public UILabel name;
	
	public int ItemId;
	
	public int ItemType;
	
	public GameObject lockedState;

	public UILabel unlockLevel;
	
	public UILabel unlockLevelCount;

	public UILabel unlockLevelRequiresLabel;

	/// <summary>
	/// When true, eMarketBoostExpandItemClick starts no purchase.
	/// </summary>
	public bool isLocked;
	
	public GameObject unlockedState;
	
	public UILabel ownedCount;
	
	public UILabel ownedText;
	
	public GameObject army;
	
	public UILabel armyCount;
	
	public GameObject energy;
	
	public UILabel energyCount;
	
	public GameObject income;
	
	public UILabel incomeCount;
	
	public UILabel incomeTime;

	/// <summary>
	/// Label shown alongside incomeTime.
	/// </summary>
	public UILabel minTextLabel;
	
	public GameObject stamina;
	
	public UILabel staminaCount;
	
	public GameObject reputation;
	
	public UILabel reputationCount;
	
	public GameObject defence;
	
	public GameObject health;
	
	public GameObject armyDefence;
	
	public GameObject buildingDefence;
	
	public UILabel defenceCount;
	
	public GameObject attack;
	
	public UILabel attackCount;
	
	public GameObject coins;
	
	public UILabel coinsCount;
	
	public GameObject diamonds;
	
	public UILabel diamondsCount;
	
	public UILabel description;
	
	public UILabel boostCount;
	
	public GameObject ownedItems;
	
	public GameObject sold;
	
	public UILabel soldLbl;
	
	public GameObject healthItem;
	
	public UILabel healthCount;
}
