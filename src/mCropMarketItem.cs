/// <summary>
/// What the map UI shows of a crop: its name in the current language and its growing time.
/// </summary>
public class mCropMarketItem
{
	public int cropItemID;
	public string cropName;
	public int maturityTime;

	public mCropMarketItem (mIsoObjectExt crop)
	{
		cropItemID = crop.ItemID;
		cropName = Singleton<cLocale>.Instance.GetLocalizedDynamicString (crop.MultiLingualItemName, crop.ItemName);
		maturityTime = crop.MaturityTime;
	}
}
