using UnityEngine;

/// <summary>
/// Inspector-set references for the multi-purchase dialog: quantity slider, item name, buy button
/// and its sprite, owned count, attack and defence values, coin and diamond cost groups, quantity,
/// image and the localized captions.
/// </summary>
public class rMultiPurchaseDlg : MonoBehaviour
{
	public UISlider slider;
	
	public UILabel itemName;
	
	public GameObject buyBtn;
	
	public UISprite buyBtnSprite;
	
	public UILabel itemCount;
	
	public UILabel ownedLbl;
	
	public GameObject attackDefenceGrp;
	
	public UILabel attackCount;
	
	public UILabel defenceCount;
	
	public GameObject coinsGrp;
	
	public UILabel coinsCost;
	
	public GameObject diamondsGrp;
	
	public UILabel diamondsCost;
	
	public UILabel itemQuantity;
	
	public UITexture itemImage;
	
	public UILabel attackLbl;
	
	public UILabel defenceLbl;
	
	public UILabel gemsLbl;
	
	public UILabel goldLbl;
	
	public UILabel quantityLbl;
	
	public UILabel buyLbl;
}
