/// <summary>
/// What the map UI shows of a crop: its name in the current language and its growing figures.
/// </summary>
public class mCropMarketItem
{
	public int cropItemID;
	public string cropName;
	public int maturityTime;
	public int wiltTime;
	public int income;
	public int experience;
	public int coins;

	public mCropMarketItem (mIsoObjectExt crop)
	{
		cropItemID = crop.ItemID;
		cropName = Singleton<cLocale>.Instance.GetLocalizedDynamicString (crop.MultiLingualItemName, crop.ItemName);
		maturityTime = crop.MaturityTime;
		wiltTime = crop.WiltTime;
		income = crop.Income;
		experience = crop.Experience;
		coins = crop.Coins;
	}
}
