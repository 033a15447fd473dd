using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Helpers used all over the game: readers of the server dictionaries (values come as long, double,
/// string, bool, Dictionary and List), label colours and positions, timer strings and the sorts of
/// the market lists. A missing key reads as 0, null or an empty list, never as an exception.
/// </summary>
public static class GenericHelper
{
	private static readonly Color SELECTED_TAB_TEXT_COLOR = new Color(1f, 0.9f, 0.6f);
	private static readonly Color UNSELECTED_TAB_TEXT_COLOR = new Color(0.6f, 0.55f, 0.45f);
	private static readonly Color LESS_CURRENCY_TEXT_COLOR = Color.red;

	#region Dictionary readers

	public static object GetObject(string key, Dictionary<string, object> dictionary)
	{
		if (key == null || dictionary == null)
			return null;

		object value;
		dictionary.TryGetValue(key, out value);
		return value;
	}

	public static V GetValue<K, V>(this Dictionary<K, V> dictionary, K key)
	{
		V value;
		if (dictionary == null || key == null || !dictionary.TryGetValue(key, out value))
			return default(V);

		return value;
	}

	public static int GetInt(string key, Dictionary<string, object> dictionary)
	{
		return IntValue(GetObject(key, dictionary));
	}

	public static int GetInt(int key, Dictionary<int, int> dictionary)
	{
		return GetValue(dictionary, key);
	}

	public static float GetFloat(string key, Dictionary<string, object> dictionary)
	{
		return FloatValue(GetObject(key, dictionary));
	}

	public static string GetString(string key, Dictionary<string, object> dictionary)
	{
		object value = GetObject(key, dictionary);
		return value == null ? null : StringValue(value);
	}

	public static string GetStringFromDictionary(Dictionary<string, object> dictionary, string key)
	{
		return GetString(key, dictionary);
	}

	public static Dictionary<string, object> GetDictionary(string key, Dictionary<string, object> dictionary)
	{
		return GetObject(key, dictionary) as Dictionary<string, object>;
	}

	/// <summary>
	/// A JSON array is a List; an object keyed "0", "1" ... (as PHP sends short arrays) gives its values.
	/// </summary>
	public static List<object> GetList(string key, Dictionary<string, object> dictionary)
	{
		object value = GetObject(key, dictionary);
		if (value is List<object>)
			return (List<object>)value;

		if (value is Dictionary<string, object>)
			return new List<object>(((Dictionary<string, object>)value).Values);

		if (value is IList)
			return ((IList)value).Cast<object>().ToList();

		return null;
	}

	public static int IntValue(object value)
	{
		if (value == null)
			return 0;

		if (value is int)
			return (int)value;

		if (value is long)
			return (int)(long)value;

		if (value is double)
			return (int)(double)value;

		if (value is float)
			return (int)(float)value;

		if (value is bool)
			return (bool)value ? 1 : 0;

		if (value is IConvertible && !(value is string))
			return Convert.ToInt32(value, CultureInfo.InvariantCulture);

		string text = value.ToString().Trim();
		int intValue;
		if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out intValue))
			return intValue;

		double doubleValue;
		if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue))
			return (int)doubleValue;

		return 0;
	}

	public static float FloatValue(object value)
	{
		if (value == null)
			return 0f;

		if (value is bool)
			return (bool)value ? 1f : 0f;

		if (value is IConvertible && !(value is string))
			return Convert.ToSingle(value, CultureInfo.InvariantCulture);

		float floatValue;
		if (float.TryParse(value.ToString().Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out floatValue))
			return floatValue;

		return 0f;
	}

	private static string StringValue(object value)
	{
		if (value is string)
			return (string)value;

		if (value is double)
			return ((double)value).ToString(CultureInfo.InvariantCulture);

		if (value is float)
			return ((float)value).ToString(CultureInfo.InvariantCulture);

		return value.ToString();
	}

	#endregion

	#region Labels and transforms

	public static void SetSelectedTabTextColor(UILabel label)
	{
		if (label != null)
			label.color = SELECTED_TAB_TEXT_COLOR;
	}

	public static void SetUnselectedTabTextColor(UILabel label)
	{
		if (label != null)
			label.color = UNSELECTED_TAB_TEXT_COLOR;
	}

	/// <summary>
	/// A price the player cannot pay is shown in red.
	/// </summary>
	public static void SetLessCurrencyTextColor(UILabel label)
	{
		if (label != null)
			label.color = LESS_CURRENCY_TEXT_COLOR;
	}

	public static void SetLocalPositionX(Transform target, float x)
	{
		Vector3 position = target.localPosition;
		position.x = x;
		target.localPosition = position;
	}

	public static void SetLocalPositionY(Transform target, float y)
	{
		Vector3 position = target.localPosition;
		position.y = y;
		target.localPosition = position;
	}

	/// <summary>
	/// The NGUI colour tag of a colour, e.g. "[FF0000]" for red.
	/// </summary>
	public static string ColorToHex(Color32 color)
	{
		return "[" + color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2") + "]";
	}

	/// <summary>
	/// The factor that fits a width x height image into the box, keeping its aspect; it only grows
	/// the image when scaleUp is set. E.g. 200 x 100 in an 80 x 60 box gives 0.4.
	/// </summary>
	public static float GetImageScale(float boxWidth, float boxHeight, float width, float height, bool scaleUp = false)
	{
		if (width <= 0f || height <= 0f)
			return 1f;

		float scale = Mathf.Min(boxWidth / width, boxHeight / height);
		if (!scaleUp && scale > 1f)
			return 1f;

		return scale;
	}

	/// <summary>
	/// Shows the image through the mask: a material of the mask shader, with the mask texture and
	/// the image offset (the part of the portrait to show).
	/// </summary>
	public static void MaskTexture(UITexture image, UITexture mask, Vector2 offset, Shader shader)
	{
		if (image == null || shader == null)
			return;

		Material material = new Material(shader);
		material.mainTexture = image.mainTexture;
		if (mask != null && mask.mainTexture != null)
		{
			material.SetTexture("_Mask", mask.mainTexture);
		}
		material.SetVector("_Offset", new Vector4(offset.x, offset.y, 0f, 0f));
		image.material = material;
	}

	public static bool IsHoveringIcon(string objectName)
	{
		return !string.IsNullOrEmpty(objectName) && objectName.StartsWith("HoveringIcon");
	}

	#endregion

	#region Time strings

	/// <summary>
	/// A countdown: "04:05" under an hour, "1:02:03" from an hour on; negative reads as "00:00".
	/// </summary>
	public static string getTimerStringValue(int seconds)
	{
		if (seconds < 0)
			seconds = 0;

		int hours = seconds / kTimeConstants.SEC_IN_AN_HOUR;
		int minutes = (seconds % kTimeConstants.SEC_IN_AN_HOUR) / kTimeConstants.SECS_IN_A_MINUTE;
		int secs = seconds % kTimeConstants.SECS_IN_A_MINUTE;

		if (hours > 0)
			return string.Format("{0}:{1:00}:{2:00}", hours, minutes, secs);

		return string.Format("{0:00}:{1:00}", minutes, secs);
	}

	/// <summary>
	/// A duration in its two largest units: "1d 2h", "2h 30m", "5m", "45s".
	/// </summary>
	public static string GetTimeFormat(int seconds)
	{
		if (seconds < 0)
			seconds = 0;

		int days = seconds / kTimeConstants.SECS_IN_A_DAY;
		int hours = (seconds % kTimeConstants.SECS_IN_A_DAY) / kTimeConstants.SEC_IN_AN_HOUR;
		int minutes = (seconds % kTimeConstants.SEC_IN_AN_HOUR) / kTimeConstants.SECS_IN_A_MINUTE;
		int secs = seconds % kTimeConstants.SECS_IN_A_MINUTE;

		if (days > 0)
			return hours > 0 ? days + "d " + hours + "h" : days + "d";

		if (hours > 0)
			return minutes > 0 ? hours + "h " + minutes + "m" : hours + "h";

		if (minutes > 0)
			return secs > 0 ? minutes + "m " + secs + "s" : minutes + "m";

		return secs + "s";
	}

	/// <summary>
	/// Seconds as whole minutes (rounded up) with the localized unit, e.g. 90 gives "2 min".
	/// </summary>
	public static string ConvertAndLocalizedSecondsToMinute(int seconds)
	{
		int minutes = Mathf.CeilToInt(Mathf.Max(0, seconds) / (float)kTimeConstants.SECS_IN_A_MINUTE);
		return minutes + " " + Singleton<cLocale>.Instance.GetString("KEY_MIN");
	}

	#endregion

	#region Game rules

	/// <summary>
	/// Reputation grade from the share of the reputation cap: A from 80%, B from 60%, C from 40%,
	/// D from 20%, E below.
	/// </summary>
	public static string GetUserReputationGrade()
	{
		mPlayer player = Singleton<cData>.Instance.PlayerData;
		if (player == null || player.ReputationCap <= 0)
			return "E";

		float percent = player.Reputation * 100f / player.ReputationCap;
		if (percent >= 80f)
			return "A";
		if (percent >= 60f)
			return "B";
		if (percent >= 40f)
			return "C";
		if (percent >= 20f)
			return "D";
		return "E";
	}

	/// <summary>
	/// Items counted in stacks (one entry with an owned count) rather than placed one by one.
	/// </summary>
	public static bool IsStackableobject(mIsoObjectExt item)
	{
		if (item == null)
			return false;

		switch (item.ItemType)
		{
		case kServer.TYPE_WEAPONS:
		case kServer.TYPE_ARMOR:
		case kServer.TYPE_BOOSTS:
		case kServer.TYPE_CROPS:
		case kServer.TYPE_SOLDIERS:
		case kServer.TYPE_THUG_UNIT:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// The skill type (kHeroSkill) of a catalog skill id: from the parsed skills, else the catalog.
	/// </summary>
	public static int GetSkillType(int skillID)
	{
		mGameData gameData = Singleton<cData>.Instance.GameData;
		mHeroSkill skill = GetValue(gameData.SkillsDictionary, skillID.ToString());
		if (skill != null)
			return skill.SkillType;

		Dictionary<string, object> catalogSkill = GetDictionary(skillID.ToString(), gameData.LiveCatalogDictionary);
		if (catalogSkill != null)
			return GetInt(kServer.CW_SKILL_TYPE, catalogSkill);

		return 0;
	}

	/// <summary>
	/// The "Test of" skills only work on enhancement; they have no battle button.
	/// </summary>
	public static bool IsEnhancementSkill(int skillType)
	{
		return skillType == kHeroSkill.TestOfFire || skillType == kHeroSkill.TestOfFrost
			|| skillType == kHeroSkill.TestOfMagic || skillType == kHeroSkill.TestOfStrength;
	}

	public static string FormatReportConfirmationString(string userName)
	{
		Dictionary<string, string> args = new Dictionary<string, string>();
		args.Add("FMT_NAME", userName);
		return Singleton<cLocale>.Instance.GetStringWithFormat("KEY_REPORT_CONFIRMATION", args);
	}

	public static string FormatIgnoreConfirmationString(string userName)
	{
		Dictionary<string, string> args = new Dictionary<string, string>();
		args.Add("FMT_NAME", userName);
		return Singleton<cLocale>.Instance.GetStringWithFormat("KEY_IGNORE_CONFIRMATION", args);
	}

	#endregion

	#region Sorts

	/// <summary>
	/// Market items by unlock level, then gem price, then gold price (lowest first).
	/// </summary>
	public static List<mIsoObjectExt> SortOnLevelsDiamondsCoins(Dictionary<string, object> items)
	{
		return ItemList(items).OrderBy(i => i.UnlockLevel).ThenBy(i => i.Diamonds).ThenBy(i => i.Coins).ToList();
	}

	public static List<mIsoObjectExt> SortOnLevelsCoinsDiamonds(Dictionary<string, object> items)
	{
		return ItemList(items).OrderBy(i => i.UnlockLevel).ThenBy(i => i.Coins).ThenBy(i => i.Diamonds).ToList();
	}

	public static List<mIsoObjectExt> SortOnLevelsCoins(Dictionary<string, object> items)
	{
		return ItemList(items).OrderBy(i => i.UnlockLevel).ThenBy(i => i.Coins).ToList();
	}

	private static IEnumerable<mIsoObjectExt> ItemList(Dictionary<string, object> items)
	{
		if (items == null)
			return new List<mIsoObjectExt>();

		return items.Values.OfType<mIsoObjectExt>();
	}

	/// <summary>
	/// VIP gifts, highest tier first.
	/// </summary>
	public static List<mGiftSupply> SortOnVipTier(Dictionary<string, object> gifts)
	{
		return GiftList(gifts).OrderByDescending(g => g.VipTier).ToList();
	}

	/// <summary>
	/// Gifts and supplies, best quality first, and of one quality the soonest to expire first.
	/// </summary>
	public static List<mGiftSupply> SortOnQualityExpiry(Dictionary<string, object> gifts)
	{
		return GiftList(gifts).OrderByDescending(g => g.Quality).ThenBy(g => IntValue(g.Expiry)).ToList();
	}

	private static IEnumerable<mGiftSupply> GiftList(Dictionary<string, object> gifts)
	{
		if (gifts == null)
			return new List<mGiftSupply>();

		return gifts.Values.OfType<mGiftSupply>();
	}

	#endregion

	#region Files and memory

	public static string DirectoryPath(string directory, string fileName)
	{
		if (string.IsNullOrEmpty(directory))
			return fileName;

		return Path.Combine(directory, fileName);
	}

	/// <summary>
	/// Unloads unused assets and collects garbage, after the delay when one is given (so a view
	/// being destroyed is gone first).
	/// </summary>
	public static void FreeMemory(float delay = 0.5f)
	{
		if (delay <= 0f)
		{
			Resources.UnloadUnusedAssets();
			GC.Collect();
			return;
		}
		Singleton<SNSLoader>.Instance.StartCoroutine(FreeMemoryAfter(delay));
	}

	private static IEnumerator FreeMemoryAfter(float delay)
	{
		yield return new WaitForSeconds(delay);
		FreeMemory(0f);
	}

	#endregion
}
