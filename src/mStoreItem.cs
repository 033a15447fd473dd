/*
 * Turns one product entry of the server's list into a read-only object. The constructor pulls each
 * field by its key through GenericHelper, and the properties only return what it stored.
 * InAppPrice is the one value worked out rather than copied. Price is replaced with a dash when
 * the entry has none.
 */
using System.Collections.Generic;

/// <summary>
/// One in-app product of the premium market (a pack of gems for real money), parsed from the
/// server's product list.
/// </summary>
public class mStoreItem
{
	private int itemID;
	private string name;
	private Dictionary<string, object> localizedNameDictionary;
	private string guiImage;
	private string shortDescription;
	private int productType;
	private string productID;
	private string price;
	private float inAppPrice;
	private int discount;
	private int gems;

	public mStoreItem(Dictionary<string, object> storeItemDictionary)
	{
		itemID = GenericHelper.GetInt(kServer.GSI_ID, storeItemDictionary);
		name = GenericHelper.GetString(kServer.GSI_NAME, storeItemDictionary);
		localizedNameDictionary = GenericHelper.GetDictionary(kServer.GSI_NAME_MULTI_LINGUAL, storeItemDictionary);
		guiImage = GenericHelper.GetString(kServer.GSI_GUI_IMAGE_1, storeItemDictionary);
		shortDescription = GenericHelper.GetString(kServer.GSI_SHORT_DESCRIPTION, storeItemDictionary);
		productType = GenericHelper.GetInt(kServer.GSI_PRODUCT_TYPE, storeItemDictionary);
		productID = GenericHelper.GetString(kServer.GSI_PRODUCT_ID, storeItemDictionary);
		price = GenericHelper.GetString(kServer.GSI_PRICE, storeItemDictionary);
		discount = GenericHelper.GetInt(kServer.GSI_DISCOUNT, storeItemDictionary);
		gems = GenericHelper.GetInt(kServer.GSI_DIAMONDS, storeItemDictionary);

		// The price comes as text such as "$4.99"; the dollar figure is what analytics reports.
		inAppPrice = 0f;
		if (price != null)
		{
			// Strips every dollar sign and the surrounding spaces, then parses with the invariant
			// culture so a dot is the decimal mark on any device locale: "$4.99" becomes "4.99"
			// and then 4.99f. If parsing fails, TryParse writes 0 into inAppPrice.
			float.TryParse(price.Replace("$", "").Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out inAppPrice);
		}
		else
		{
			// After this branch Price is never null, and InAppPrice stays 0 for such an item.
			price = "-";
		}
	}

	public int ItemID
	{
		get { return itemID; }
	}

	public string Name
	{
		get { return name; }
	}

	public Dictionary<string, object> LocalizedNameDictionary
	{
		get { return localizedNameDictionary; }
	}

	public string GuiImage
	{
		get { return guiImage; }
	}

	public string ShortDescription
	{
		get { return shortDescription; }
	}

	public int ProductType
	{
		get { return productType; }
	}

	public string ProductID
	{
		get { return productID; }
	}

	public string Price
	{
		get { return price; }
	}

	/// <summary>
	/// Holds 0 when the price text was missing or did not parse, so a zero here does not always
	/// mean a free item.
	/// </summary>
	public float InAppPrice
	{
		get { return inAppPrice; }
	}

	public int Discount
	{
		get { return discount; }
	}

	public int Gems
	{
		get { return gems; }
	}
}
