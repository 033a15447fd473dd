using System.Collections.Generic;

/// <summary>
/// A package waiting in the gift shop: a gift or supply from another player, a VIP gift or a
/// come-back gift. Type holds the GIFT_TYPE number as text, mapped from the server's supply type.
/// </summary>
public class mGiftSupply
{
	private string giftSupplyId;
	private string type;
	private string senderName;
	private string expiry;
	private string timestamp;
	private int quality;
	private int vipTier;

	public mGiftSupply()
	{
		giftSupplyId = null;
		type = ((int)GIFT_TYPE.GIFT).ToString();
		senderName = string.Empty;
		expiry = "0";
		timestamp = "0";
	}

	public mGiftSupply(Dictionary<string, object> dict)
	{
		giftSupplyId = GenericHelper.GetString(kServer.GSI_RETURN_ID, dict);
		type = ((int)ToGiftType(GenericHelper.GetInt(kServer.GSI_SUPPLY_TYPE, dict))).ToString();
		senderName = GenericHelper.GetString(kServer.GSI_SENDER_NAME, dict) ?? string.Empty;
		expiry = GenericHelper.GetString(kServer.GSI_EXPIRY_TIME, dict) ?? "0";
		timestamp = GenericHelper.GetString(kServer.GSI_TIME_STAMP, dict) ?? "0";
		quality = GenericHelper.GetInt(kServer.GSI_GUILD_RANK_SUPPLY_QUALITY, dict);
		vipTier = GenericHelper.GetInt(kServer.GSI_USER_VIP_TIER, dict);
	}

	/// <summary>
	/// The server numbers supply types 1 regular supply, 2 gift, 3 tutorial (the thank-you
	/// package), 4 VIP gift, 5 come-back gift.
	/// </summary>
	public static GIFT_TYPE ToGiftType(int serverType)
	{
		switch (serverType)
		{
		case kServer.GSV_SUPPLY_TYPE_REGULAR:
			return GIFT_TYPE.SUPPLY;
		case kServer.GSV_SUPPLY_TYPE_TUTORIAL:
			return GIFT_TYPE.TRY_BUY_THANKS;
		case kServer.GSV_SUPPLY_TYPE_GIFT_FOR_VIP:
			return GIFT_TYPE.VIP;
		case kServer.GSV_SUPPLY_TYPE_GIFT_RETENTION_INCENTIVE:
			return GIFT_TYPE.COME_BACK_GIFT;
		default:
			return GIFT_TYPE.GIFT;
		}
	}

	public string GiftSupplyId { get { return giftSupplyId; } }

	public string Type { get { return type; } }

	public string SenderName { get { return senderName; } }

	/// <summary>
	/// Game time (seconds) after which the package is gone.
	/// </summary>
	public string Expiry { get { return expiry; } }

	public string Timestamp { get { return timestamp; } }

	/// <summary>
	/// kServer.GSV_GUILD_SUPPLY_MEDIUM to GSV_SUPPLY_QUALITY_GIFT.
	/// </summary>
	public int Quality { get { return quality; } }

	public int VipTier { get { return vipTier; } }
}
