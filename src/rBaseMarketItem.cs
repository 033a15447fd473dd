/*
 * Holds inspector-set references for one base market cell: frames, image, name, the locked and
 * unlocked states, owned count and coin and diamond price groups. Click handlers read ItemId,
 * ItemType and isLocked to decide whether to buy and what.
 */
using UnityEngine;

public class rBaseMarketItem : MonoBehaviour
{
	public UISprite itemBgLockedFrame;
	
	public UISprite itemBgUnlockedFrame;
	
	public UITexture image;
	
	public UILabel name;
	
	public int ItemId;
	
	public int ItemType;
	
	public GameObject lockedState;
	
	/// <summary>
	/// When true, the click handlers ignore the cell.
	/// </summary>
	public bool isLocked;
	
	public UILabel unlockLevel;
	
	public UILabel unlockLevelCount;
	
	public UILabel unlockLevelRequiresLabel;
	
	public GameObject unlockedState;
	
	public UILabel ownedCount;
	
	public UILabel ownedText;
	
	public GameObject ownedItems;
	
	public GameObject coins;
	
	public UILabel coinsCount;
	
	public GameObject diamonds;
	
	public UILabel diamondsCount;
}
