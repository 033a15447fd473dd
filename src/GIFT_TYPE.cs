/// <summary>
/// Package kinds as cGifts compares them with mGiftSupply.Type; mGiftSupply maps the server's
/// supply types (GSV_SUPPLY_TYPE_*) onto these.
/// </summary>
public enum GIFT_TYPE
{
	GIFT = 0,
	SUPPLY = 1,
	VIP = 2,
	COME_BACK_GIFT = 3,
	TRY_BUY_THANKS = 4
}
