using UnityEngine;

/// <summary>
/// One pack of the premium market. A gem pack carries its store product id, a gold pack its catalog
/// item id and gem price.
/// </summary>
public class rPremiumMarketItem : MonoBehaviour
{
	public string productID;

	public int itemID;

	public int gems;

	public UILabel nameLabel;

	public UILabel amountLabel;

	public UILabel priceLabel;

	public UISprite iconSprite;

	/// <summary>
	/// Shown beside the price when it is paid in gems.
	/// </summary>
	public GameObject priceGemIcon;
}
