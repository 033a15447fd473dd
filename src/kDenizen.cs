using System.Collections.Generic;

/// <summary>
/// Constants of the townspeople: the animations of each type and how many of each walk the town.
/// </summary>
public class kDenizen
{
	public const string DENIZEN_COLLECTION = "Denizens";
	public const string DENIZEN_SPRITE_PREFIX = "Denizen";
	public const string SHADOW_SPRITE_NAME = "DenizenShadow";

	/// <summary>
	/// Seconds a walking denizen takes to cross one tile.
	/// </summary>
	public const float GROUND_TILE_MOVEMENT_TIME = 1f;
	public const float FLIGHT_TILE_MOVEMENT_TIME = 0.5f;

	/// <summary>
	/// Flying denizens are drawn this far above their tile.
	/// </summary>
	public const float FLIGHT_HEIGHT_OFFSET = 120f;

	/// <summary>
	/// Value of a tile a denizen cannot enter in the path-finding maps; walkable tiles cost 1.
	/// </summary>
	public const int BLOCKED_TILE = int.MaxValue;
	public const int WALKABLE_TILE = 1;

	public static readonly Dictionary<DenizenType, DenizenAnimation> DENIZEN_ANIMATIONS = new Dictionary<DenizenType, DenizenAnimation>()
	{
		{ DenizenType.Peasant, new DenizenAnimation("Peasant") },
		{ DenizenType.Soldier, new DenizenAnimation("Soldier") },
		{ DenizenType.Dragon, new DenizenAnimation("Dragon") }
	};

	/// <summary>
	/// How many denizens of each type are made when the town is built.
	/// </summary>
	public static readonly Dictionary<DenizenType, int> DENIZEN_COUNTS = new Dictionary<DenizenType, int>()
	{
		{ DenizenType.Peasant, 3 },
		{ DenizenType.Soldier, 2 },
		{ DenizenType.Dragon, 1 }
	};

	/// <summary>
	/// Types that fly over buildings; they cast a shadow on the ground.
	/// </summary>
	public static readonly List<DenizenType> FLYING_DENIZENS = new List<DenizenType>() { DenizenType.Dragon };
}
