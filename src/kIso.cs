/// <summary>
/// Constants of the town map: the iso library's touch status, the map size and the catalog keys the
/// player's placed objects are read with.
/// </summary>
public class kIso
{
	public enum _ISO_LIB_STATUS_
	{
		ISO_STATUS_IDLE,
		ISO_STATUS_TOUCHES_BEGAN,
		ISO_STATUS_TOUCHES_ENDED,
		ISO_STATUS_MAP_DRAGGING_END,
		ISO_STATUS_OBJ_IS_DRAGGING,
		ISO_STATUS_OBJ_SELECTED
	}

	/// <summary>
	/// Tiles of the town map on each axis.
	/// </summary>
	public const int MAP_COLUMNS = 40;
	public const int MAP_ROWS = 40;

	/// <summary>
	/// The crop id of a farm plot with nothing planted; every other object keeps it too.
	/// </summary>
	public const int NO_CROP_ITEM_ID = 5010;

	/// <summary>
	/// Hovering icon names start with "HoveringIcon", so a tap on the map can tell them from objects.
	/// </summary>
	public const string GIFT_ICON_NAME = "HoveringIconGift";
	public const string INCOME_ICON_NAME = "HoveringIconIncome";

	/// <summary>
	/// Seconds between the bobs of a hovering icon.
	/// </summary>
	public const float ICON_ANIMATION_DELAY = 1f;
}
