using UnityEngine;

/// <summary>
/// References filled in by cMultiSellDlg. Init localizes the caption labels and adds colons to most
/// of them, ShowInventorySellDialog fills the name, counts, image and coin cost and hides the
/// diamonds group, and SliderValueUpdate writes the quantity and cost.
/// </summary>
public class rMultiSellDlg : MonoBehaviour
{
	/// <summary>
	/// Disabled and dimmed when one or fewer items are owned.
	/// </summary>
	public UISlider slider;
	
	public UILabel itemName;
	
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
	
	public UILabel sellLbl;
}
