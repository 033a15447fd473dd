using System.Collections.Generic;

/// <summary>
/// The crop market items, made once per crop and kept for the session.
/// </summary>
public class mCropMarketData
{
	private static Dictionary<int, mCropMarketItem> cropMarketItems = new Dictionary<int, mCropMarketItem> ();

	/// <summary>
	/// Null for a null crop.
	/// </summary>
	public static mCropMarketItem GetCropMarketItemData (mIsoObjectExt crop)
	{
		if (crop == null) {
			return null;
		}
		mCropMarketItem item;
		if (!cropMarketItems.TryGetValue (crop.ItemID, out item)) {
			item = new mCropMarketItem (crop);
			cropMarketItems.Add (crop.ItemID, item);
		}
		return item;
	}
}
