/*
 * Inspector references for the item pack screen, holding no logic. The type label and the name
 * label each come in three copies: plain, with dark shadow and with light shadow. itemRewardList
 * holds the rItemPackReward views.
 */
using UnityEngine;

using System.Collections.Generic;

public class rItemPack : MonoBehaviour {
    #region Member Variables

    public UILabel itemPackTypeLabel;
    public UILabel itemPackTypeLabelWithDarkShadow;
    public UILabel itemPackTypeLabelWithLightShadow;
    
    public UILabel itemPackLabel;
    public UILabel itemPackLabelWithDarkShadow;
    public UILabel itemPackLabelWithLightShadow;
    
    public UILabel limitedLabel;
    public UILabel itemPackTimerLabel;

    public UILabel itemPackPriceLabel;

    public UISprite background;
	public UISprite itemPackTimerBackground;
	public UISprite itemPackBuyButton;

	public UIWidget itemPackScreenContainer;
	
	public List<rItemPackReward> itemRewardList;

	#endregion 
	
}
