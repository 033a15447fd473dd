/*
 * Holds the fixed data for the quest map as constants and static lookup tables, with no methods or
 * instance state. Numeric zone and hub IDs are declared first. Two ID-keyed dictionaries, ZONES
 * and HUBS, map those IDs to name strings, and HUB_ZOOM_POSITION maps each hub ID to a map
 * position. The twelve zones are split into three ordered lists of four positions, gathered in
 * CONTINENTS_ZONE_POSITIONS next to three continent title keys. The static fields are built by the
 * type's static initialization in textual order, so the Vector3 fields must stay above the tables
 * that read them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The main class for Quests data.
/// </summary>
public class kQuests
{
    //data

    public const int TOTAL_QUEST_COUNT_PER_HUB = 10;
    public const int CHARACTER_SPEED = 120; 

    /// <summary>
    /// The X and Y character offsets are two separate ints rather than one vector, so a caller
    /// combines them itself; a Vector3 built from them would be (4, 28, 0).
    /// </summary>
    public const int CHARACTER_OFFSET_X = 4;
    public const int CHARACTER_OFFSET_Y = 28;

    public const int TILE_OFFSET = 15;
    public const int CHEST_OUT_OF_SCREEN_OFFSET = 400;
    
    /// <summary>
    /// Each animation key holds its own constant name as its value, so the five keys are distinct
    /// strings.
    /// </summary>
    public const string CHARACTER_WALKING_ANIMATION = "CHARACTER_WALKING_ANIMATION";
    public const string LOWER_HUD_ANIMATION = "LOWER_HUD_ANIMATION";
    public const string GOLD_DROP_ANIMATION = "GOLD_DROP_ANIMATION";
    public const string EXP_DROP_ANIMATION = "EXP_DROP_ANIMATION";
    public const string HUB_COMPLETION_CHEST_ANIMATION = "HUB_COMPLETION_CHEST_ANIMATION";

    /// <summary>
    /// One-letter gender markers. The character prefixes below begin with an underscore, so
    /// concatenating MALE_CHARACTER_PREFIX and CHARACTER_FRONT_RUN_PREFIX gives "M_Front_Run_" with
    /// no extra separator.
    /// </summary>
    public const string MALE_CHARACTER_PREFIX = "M";
    public const string FEMALE_CHARACTER_PREFIX = "F";

    /// <summary>
    /// Each character prefix also ends with an underscore, so it can be followed by further text
    /// directly. CHARACTER_POST_QUEST_ATTEMPT_PREFIX holds "_Job_1_" and
    /// CHARACTER_QUEST_ATTEMPT_2_PREFIX holds "_Job_2_", so the constant names and the string
    /// contents do not line up word for word.
    /// </summary>
    public const string CHARACTER_STILL_BREATHING_PREFIX = "_Still_Breathing_";
    public const string CHARACTER_FRONT_RUN_PREFIX = "_Front_Run_";
    public const string CHARACTER_BACK_RUN_PREFIX = "_Back_Run_";
    public const string CHARACTER_POST_QUEST_ATTEMPT_PREFIX = "_Job_1_";
    public const string CHARACTER_QUEST_ATTEMPT_2_PREFIX = "_Job_2_";
    public const string CHARACTER_QUEST_CELEBRATION_PREFIX = "_Celebration_";
    
    /// <summary>
    /// Front and back chest frame prefixes start with a letter rather than an underscore. Only one
    /// rate constant, REWARD_CHEST_DROP_FRAME_RATE, exists for both sequences.
    /// </summary>
    public const string REWARD_CHEST_DROP_FRONT_PREFIX = "chestFrontFrame_";
    public const string REWARD_CHEST_DROP_BACK_PREFIX = "chestBackFrame_";

    public const string HUB_COMPLETION_CHEST_PREFIX = "ChestFrame_";
  
    /// <summary>
    /// Frame rates are ints, so no fractional rate can be expressed. Read as frames per second, 12
    /// gives about 0.083 s per frame and 5 gives 0.2 s.
    /// </summary>
    public const int CHARACTER_STILL_BREATHING_FRAME_RATE = 5;
    public const int CHARACTER_STILL_SCRATCHING_FRAME_RATE = 5;
    public const int CHARACTER_FRONT_RUN_FRAME_RATE = 12;
    public const int CHARACTER_BACK_RUN_FRAME_RATE = 12;
    public const int CHARACTER_POST_QUEST_ATTEMPT_FRAME_RATE = 7;
    public const int CHARACTER_QUEST_ATTEMPT_FRAME_RATE = 12;
    public const int CHARACTER_QUEST_ATTEMPT_2_FRAME_RATE = 7;
    public const int CHARACTER_QUEST_CELEBRATION_FRAME_RATE = 7;

    public const int REWARD_CHEST_DROP_FRAME_RATE = 10;
    public const int HUB_COMPLETION_CHEST_FRAME_RATE = 6;

    // Zone IDs
    public const int BORDERLANDS_ZONE_ID = 119;
    /// <summary>
    /// The continent 1 zones, Borderlands through Naga Swamp, take IDs 119 to 122 in declaration
    /// order.
    /// </summary>
    public const int MINORCA_ZONE_ID = 120;
    public const int RAVENWOOD_ZONE_ID = 121;
    public const int NAGA_SWAMP_ZONE_ID = 122;
    /// <summary>
    /// The Climb, Evercrest, Windborne and Barrow Isles count down from 126 to 123, so declaration
    /// order is not numeric order here.
    /// </summary>
    public const int THE_CLIMB_ZONE_ID = 126;
    public const int EVERCREST_ZONE_ID = 125;
    public const int WINDBORNE_ZONE_ID = 124;
    public const int BARROW_ISLES_ZONE_ID = 123;
    /// <summary>
    /// The continent 3 zones jump to 405 to 408. Nothing in this class requires zone IDs to be
    /// contiguous; ZONES only needs them to be unique.
    /// </summary>
    public const int DRAGON_SEA_ZONE_ID = 405;
    public const int FROZEN_PLANES_ZONE_ID = 406;
    public const int ANCIENT_CAVERN_ZONE_ID = 407;
    public const int BURNING_KEEP_ZONE_ID = 408;

    // Zone names used for sprites
    public const string BORDERLANDS_ZONE_NAME = "BorderlandsZone";
    public const string MINORCA_ZONE_NAME = "MinorcaZone";
    public const string RAVENWOOD_ZONE_NAME = "RavenwoodZone";
    public const string NAGA_SWAMP_ZONE_NAME = "NagaSwampZone";
    public const string THE_CLIMB_ZONE_NAME = "TheClimbZone";
    public const string EVERCREST_ZONE_NAME = "EvercrestZone";
    public const string WINDBORNE_ZONE_NAME = "WindborneZone";
    public const string BARROW_ISLES_ZONE_NAME = "BarrowIslesZone";
    public const string DRAGON_SEA_ZONE_NAME = "DragonSeaZone";
    public const string FROZEN_PLANES_ZONE_NAME = "FrozenPlanesZone";
    /// <summary>
    /// Zone name strings are written out by hand and do not follow mechanically from the constant
    /// names: ANCIENT_CAVERN_ZONE_NAME holds the plural "AncientCavernsZone".
    /// </summary>
    public const string ANCIENT_CAVERN_ZONE_NAME = "AncientCavernsZone";
    public const string BURNING_KEEP_ZONE_NAME = "BurningKeepZone";

    // Hub Ids
    public const int THE_LONELY_DESERT_HUB_ID = 722;
    /// <summary>
    /// Hub IDs are not contiguous. THE_LONELY_DESERT_HUB_ID is 722, the next two are 1210 and 1211,
    /// the Minorca group is 1575 to 1577, and the rest run from 1222 to 1251, giving 36 hubs, three
    /// for each of the 12 zones.
    /// </summary>
    public const int BANDIT_WASTELAND_HUB_ID = 1210;
    public const int VALLEY_OF_BEASTS_HUB_ID = 1211;
    public const int SANDY_REFUGE_HUB_ID = 1575;
    public const int IMPERIAL_OUTPOST_HUB_ID = 1576;
    public const int ASSASSINS_LEAGUE_HUB_ID = 1577;
    public const int FOREST_RANGER_HUB_ID = 1222;
    public const int WHISPERING_WOODS_HUB_ID = 1223;
    public const int YGGDRASIL_HUB_ID = 1224;
    public const int THE_MISTY_MARSHES_HUB_ID = 1225;
    public const int SWAMP_TOWN_HUB_ID = 1226;
    public const int ENCLAVE_OF_SERPANTS_HUB_ID = 1227;
    public const int STEPPES_OF_DOOM_HUB_ID = 1228;
    public const int ICE_TRODDEN_PATH_HUB_ID = 1229;
    public const int ASCENSION_HUB_ID = 1230;
    public const int FROZEN_GATE_HUB_ID = 1231;
    public const int DWARVEN_MINE_HUB_ID = 1232;
    public const int THE_SHIP_WRECK_HUB_ID = 1233;
    public const int WINDY_BLUES_HUB_ID = 1234;
    public const int FLIGHT_HUB_ID = 1235;
    public const int DEADLY_RAVINE_HUB_ID = 1236;
    /// <summary>
    /// These three IDs are declared as 1239, 1238, 1237. HUB_ZOOM_POSITION pairs them with Barrow
    /// Isles positions in ascending order: TROPICAL_ISLAND_HUB_ID (1237) gets hub 1 and
    /// DEATH_OF_PESTILENCE_HUB_ID (1239) gets hub 3.
    /// </summary>
    public const int DEATH_OF_PESTILENCE_HUB_ID = 1239;
    public const int MUTATED_NATIVES_HUB_ID = 1238;
    public const int TROPICAL_ISLAND_HUB_ID = 1237;
    public const int MAROONER_ISLAND_HUB_ID = 1240;
    public const int PIRATE_SHIP_HUB_ID = 1241;
    public const int MONSTER_COVE_HUB_ID = 1242;
    public const int PLAINS_OF_ICE_AND_WOE_HUB_ID = 1243;
    public const int THE_HARSH_ELEMENTS_HUB_ID = 1244;
    public const int UNDEAD_THRONE_HUB_ID = 1245;
    public const int DWARVEN_TOMBS_HUB_ID = 1246;
    public const int SUMMONING_MAGIC_HUB_ID = 1247;
    public const int CITY_OF_THE_DEAD_HUB_ID = 1248;
    public const int FIERY_WASTELAND_HUB_ID = 1249;
    public const int MOUNTAIN_OF_DOOM_HUB_ID = 1250;
    public const int THE_LAST_STAND_HUB_ID = 1251;

    // Hub names
    public const string THE_LONELY_DESERT_HUB_NAME = "ThelonelyDesertHub";
    /// <summary>
    /// Hub names keep their exact spelling, casing and punctuation, including the apostrophe in
    /// "Assassin'sLeagueHub" and the ampersand in "PlainsofIce&amp;WoeHub". Default C# string
    /// equality is ordinal and case-sensitive, so "IcetroddenpathHub" does not equal
    /// "IceTroddenPathHub".
    /// </summary>
    public const string BANDIT_WASTELAND_HUB_NAME = "BanditWastelandHub";
    public const string VALLEY_OF_BEASTS_HUB_NAME = "ValleyofBeastsHub";
    public const string SANDY_REFUGE_HUB_NAME = "SandyRefugeHub";
    public const string IMPERIAL_OUTPOST_HUB_NAME = "ImperialOutpostHub";
    public const string ASSASSINS_LEAGUE_HUB_NAME = "Assassin'sLeagueHub";
    public const string FOREST_RANGER_HUB_NAME = "ForestRangerHub";
    public const string WHISPERING_WOODS_HUB_NAME = "WhisperingWoodsHub";
    public const string YGGDRASIL_HUB_NAME = "YggdrasilHub";
    public const string THE_MISTY_MARSHES_HUB_NAME = "TheMistyMarshesHub";
    public const string SWAMP_TOWN_HUB_NAME = "SwampTownHub";
    public const string ENCLAVE_OF_SERPANTS_HUB_NAME = "EnclaveofSerpentsHub";
    public const string STEPPES_OF_DOOM_HUB_NAME = "SteppesofDoomHub";
    public const string ICE_TRODDEN_PATH_HUB_NAME = "IcetroddenpathHub";
    public const string ASCENSION_HUB_NAME = "AscensionHub";
    public const string FROZEN_GATE_HUB_NAME = "FrozenGateHub";
    public const string DWARVEN_MINE_HUB_NAME = "DwarvenMineHub";
    public const string THE_SHIP_WRECK_HUB_NAME = "TheShipwreckHub";
    public const string WINDY_BLUES_HUB_NAME = "WindyBluesHub";
    public const string FLIGHT_HUB_NAME = "FlightHub";
    public const string DEADLY_RAVINE_HUB_NAME = "DeadlyRavineHub";
    public const string DEATH_OF_PESTILENCE_HUB_NAME = "DeathofPestilenceHub";
    public const string MUTATED_NATIVES_HUB_NAME = "MutatedNativesHub";
    public const string TROPICAL_ISLAND_HUB_NAME = "TropicalIslandHub";
    public const string MAROONER_ISLAND_HUB_NAME = "MaroonerIslandHub";
    public const string PIRATE_SHIP_HUB_NAME = "PirateShipHub";
    public const string MONSTER_COVE_HUB_NAME = "MonsterCoveHub";
    public const string PLAINS_OF_ICE_AND_WOE_HUB_NAME = "PlainsofIce&WoeHub";
    public const string THE_HARSH_ELEMENTS_HUB_NAME = "TheHarshElementsHub";
    public const string UNDEAD_THRONE_HUB_NAME = "UndeadThroneHub";
    public const string DWARVEN_TOMBS_HUB_NAME = "DwarvenTombsHub";
    public const string SUMMONING_MAGIC_HUB_NAME = "SummoningMagicHub";
    public const string CITY_OF_THE_DEAD_HUB_NAME = "CityoftheDeadHub";
    public const string FIERY_WASTELAND_HUB_NAME = "FieryWastelandHub";
    public const string MOUNTAIN_OF_DOOM_HUB_NAME = "MountainofDoomHub";
    public const string THE_LAST_STAND_HUB_NAME = "TheLastStandHub";

    /// <summary>
    /// Holds three keys, the same count as the lists in CONTINENTS_ZONE_POSITIONS. readonly fixes
    /// only the array reference, so the elements can still be reassigned.
    /// </summary>
    public static readonly string[] CONTINENT_TITLE_KEYS = { "KEY_IMG_BALFOUR", "KEY_IMG_MISTRA", "KEY_IMG_ZIROS" };
    /// <summary>
    /// Maps each of the 12 zone IDs to its name string. The collection initializer calls Add once
    /// per pair, so a repeated ID would make the first use of kQuests fail with a
    /// TypeInitializationException. Reading an absent ID through the indexer throws
    /// KeyNotFoundException, while TryGetValue returns false instead.
    /// </summary>
    public static readonly Dictionary<int, string> ZONES = new Dictionary<int, string>()
    {
        { BORDERLANDS_ZONE_ID, BORDERLANDS_ZONE_NAME },
        { MINORCA_ZONE_ID, MINORCA_ZONE_NAME },
        { RAVENWOOD_ZONE_ID, RAVENWOOD_ZONE_NAME },
        { NAGA_SWAMP_ZONE_ID, NAGA_SWAMP_ZONE_NAME },
        { THE_CLIMB_ZONE_ID, THE_CLIMB_ZONE_NAME },
        { EVERCREST_ZONE_ID, EVERCREST_ZONE_NAME },
        { WINDBORNE_ZONE_ID, WINDBORNE_ZONE_NAME },
        { BARROW_ISLES_ZONE_ID, BARROW_ISLES_ZONE_NAME },
        { DRAGON_SEA_ZONE_ID, DRAGON_SEA_ZONE_NAME },
        { FROZEN_PLANES_ZONE_ID, FROZEN_PLANES_ZONE_NAME },
        { ANCIENT_CAVERN_ZONE_ID, ANCIENT_CAVERN_ZONE_NAME },
        { BURNING_KEEP_ZONE_ID, BURNING_KEEP_ZONE_NAME }
    };

    // Zone stuff
    public static Vector3 BORDERLANDS_POSITION = new Vector3(322.0f,    -244.0f, 0.0f);
    /// <summary>
    /// Zone positions are mutable static fields, not readonly, and z is 0 in every one. Vector3 is
    /// a struct, so the continent lists below store copies taken at initialization, and later
    /// changes to these fields do not reach the lists.
    /// </summary>
    public static Vector3 MINORCA_POSITION = new Vector3(90.0f,     113.0f, 0.0f);
    public static Vector3 RAVENWOOD_POSITION = new Vector3(-556.0f,   21.7f, 0.0f);
    public static Vector3 NAGA_SWAMP_POSITION = new Vector3(-242.0f, -287.3f, 0.0f);
    public static Vector3 THE_CLIMB_POSITION = new Vector3(521.0f,   101.8f, 0.0f);
    public static Vector3 EVERCREST_POSITION = new Vector3(-403.48f,  169.7f, 0.0f);
    public static Vector3 WINDBORNE_POSITION = new Vector3(15.0f,  -321.6f, 0.0f);
    public static Vector3 BARROW_ISLES_POSITION = new Vector3(-575.8f,  -321.6f, 0.0f);
    public static Vector3 DRAGON_SEA_POSITION = new Vector3(-638.55f, -318.11f, 0.0f);
    public static Vector3 FROZEN_PLANES_POSITION = new Vector3(552.3f,   -54.8f, 0.0f);
    public static Vector3 ANCIENT_CAVERN_POSITION = new Vector3(-226.4f,  261.2f, 0.0f);
    public static Vector3 BURNING_KEEP_POSITION = new Vector3(-145.8f, -193.5f, 0.0f);

    /// <summary>
    /// Static field initializers run in textual order, so these lists must stay below the position
    /// fields. If moved above them, they would copy zero vectors. Continent 1 holds the zones with
    /// IDs 119 to 122, in ID order.
    /// </summary>
    public static readonly List<Vector3> CONTINENT_1_ZONE_POSITIONS = new List<Vector3>()
    {
        BORDERLANDS_POSITION,
        MINORCA_POSITION,
        RAVENWOOD_POSITION,
        NAGA_SWAMP_POSITION
    };

    /// <summary>
    /// Continent 2 lists The Climb, Evercrest, Windborne and Barrow Isles, which are IDs 126, 125,
    /// 124 and 123. A list index therefore cannot be turned into a zone ID by simple arithmetic.
    /// </summary>
    public static readonly List<Vector3> CONTINENT_2_ZONE_POSITIONS = new List<Vector3>()
    {
        THE_CLIMB_POSITION,
        EVERCREST_POSITION,
        WINDBORNE_POSITION,
        BARROW_ISLES_POSITION
    };

    /// <summary>
    /// Continent 3 holds zones 405 to 408 in ID order. Each of the three lists has exactly four
    /// entries, so valid indexes per continent are 0 to 3.
    /// </summary>
    public static readonly List<Vector3> CONTINENT_3_ZONE_POSITIONS = new List<Vector3>()
    {
        DRAGON_SEA_POSITION,
        FROZEN_PLANES_POSITION,
        ANCIENT_CAVERN_POSITION,
        BURNING_KEEP_POSITION
    };

    /// <summary>
    /// Outer index 0 to 2 selects a continent. The inner lists are shared by reference, so an Add
    /// or Remove on CONTINENT_1_ZONE_POSITIONS also shows in CONTINENTS_ZONE_POSITIONS[0]. readonly
    /// only stops the field itself from being reassigned.
    /// </summary>
    public static readonly List<List<Vector3>> CONTINENTS_ZONE_POSITIONS = new List<List<Vector3>>()
    {
        CONTINENT_1_ZONE_POSITIONS, CONTINENT_2_ZONE_POSITIONS, CONTINENT_3_ZONE_POSITIONS
    };

    /// <summary>
    /// Each zone has three hub positions numbered 1 to 3. Their coordinates reach roughly ±2240 in
    /// x and ±860 in y, much wider than the zone positions above, which stay within about ±640 in x
    /// and ±330 in y.
    /// </summary>
    public static Vector3 BORDERLANDS_HUB_1_POSITION = new Vector3(1535.0f,   -505.0f, 0.0f);
    public static Vector3 BORDERLANDS_HUB_2_POSITION = new Vector3(764.0f,    -738.0f, 0.0f);
    public static Vector3 BORDERLANDS_HUB_3_POSITION = new Vector3(386.0f,    -125.5f, 0.0f);

    public static Vector3 MINORCA_HUB_1_POSITION = new Vector3(859.0f,    474.0f, 0.0f);
    public static Vector3 MINORCA_HUB_2_POSITION = new Vector3(191.0f,    300.0f, 0.0f);
    public static Vector3 MINORCA_HUB_3_POSITION = new Vector3(-571.0f,   516.0f, 0.0f);

    public static Vector3 RAVENWOOD_HUB_1_POSITION = new Vector3(-814.0f,    289.0f, 0.0f);
    public static Vector3 RAVENWOOD_HUB_2_POSITION = new Vector3(-1346.0f,    21.7f, 0.0f);
    public static Vector3 RAVENWOOD_HUB_3_POSITION = new Vector3(-2088.0f,   209.0f, 0.0f);

    public static Vector3 NAGA_SWAMP_HUB_1_POSITION = new Vector3(79.0f,    -654.0f, 0.0f);
    public static Vector3 NAGA_SWAMP_HUB_2_POSITION = new Vector3(-612.0f,    -688.0f, 0.0f);
    public static Vector3 NAGA_SWAMP_HUB_3_POSITION = new Vector3(-1376.0f, -566.0f, 0.0f);

    public static Vector3 THE_CLIMB_HUB_1_POSITION = new Vector3(1987.0f,  438.0f, 0.0f);
    public static Vector3 THE_CLIMB_HUB_2_POSITION = new Vector3(1355.0f,   291.0f, 0.0f);
    public static Vector3 THE_CLIMB_HUB_3_POSITION = new Vector3(658.0f,  396.0f, 0.0f);

    public static Vector3 EVERCREST_HUB_1_POSITION = new Vector3(-403.0f, 572.0f, 0.0f);
    public static Vector3 EVERCREST_HUB_2_POSITION = new Vector3(-968.0f, 450.0f, 0.0f);
    public static Vector3 EVERCREST_HUB_3_POSITION = new Vector3(-1699f, 546.0f, 0.0f);

    public static Vector3 WINDBORNE_HUB_1_POSITION = new Vector3(706.0f,  -636.0f, 0.0f);
    public static Vector3 WINDBORNE_HUB_2_POSITION = new Vector3(56.0f, -785.0f, 0.0f);
    public static Vector3 WINDBORNE_HUB_3_POSITION = new Vector3(-662.0f,  -652.0f, 0.0f);

    public static Vector3 BARROW_ISLES_HUB_1_POSITION = new Vector3(-744.0f,  -553.0f, 0.0f);
    public static Vector3 BARROW_ISLES_HUB_2_POSITION = new Vector3(-1509.0f,  -777.0f, 0.0f);
    public static Vector3 BARROW_ISLES_HUB_3_POSITION = new Vector3(-2160.0f, -477.0f, 0.0f);

    public static Vector3 DRAGON_SEA_HUB_1_POSITION = new Vector3(-983.0f,  -605.0f, 0.0f);
    /// <summary>
    /// -1664 is an int literal converted implicitly to float, so it is the same as -1664.0f; the
    /// same holds for -301 further down.
    /// </summary>
    public static Vector3 DRAGON_SEA_HUB_2_POSITION = new Vector3(-1664, -778.0f, 0.0f);
    public static Vector3 DRAGON_SEA_HUB_3_POSITION = new Vector3(-2239.0f, -585.0f, 0.0f);

    public static Vector3 FROZEN_PLANES_HUB_1_POSITION = new Vector3(1947.0f,  -4.0f, 0.0f);
    public static Vector3 FROZEN_PLANES_HUB_2_POSITION = new Vector3(1398.0f, -159.0f, 0.0f);
    public static Vector3 FROZEN_PLANES_HUB_3_POSITION = new Vector3(594.0f,   74.0f, 0.0f);

    public static Vector3 ANCIENT_CAVERN_HUB_1_POSITION = new Vector3(118.0f,    860.0f, 0.0f);
    public static Vector3 ANCIENT_CAVERN_HUB_2_POSITION = new Vector3(-461.0f,    680.0f, 0.0f);
    public static Vector3 ANCIENT_CAVERN_HUB_3_POSITION = new Vector3(-1399f,    818.0f, 0.0f);

    public static Vector3 BURNING_KEEP_HUB_1_POSITION = new Vector3(349.0f,   -251.0f, 0.0f);
    public static Vector3 BURNING_KEEP_HUB_2_POSITION = new Vector3(-301, -416.0f, 0.0f);
    public static Vector3 BURNING_KEEP_HUB_3_POSITION = new Vector3(-996.0f,    -311f, 0.0f);

    /// <summary>
    /// Keyed by hub ID rather than by zone, with each group of three entries giving one zone's hubs
    /// 1 to 3. The values are struct copies taken at initialization, so later changes to a hub
    /// position field do not change this table, and a duplicate hub ID would make type
    /// initialization throw. HUBS below uses exactly the same 36 hub IDs, so a lookup succeeds in
    /// both tables for the same set of IDs.
    /// </summary>
    public static readonly Dictionary<int, Vector3> HUB_ZOOM_POSITION = new Dictionary<int, Vector3>()
    {
        { THE_LONELY_DESERT_HUB_ID, BORDERLANDS_HUB_1_POSITION },
        { BANDIT_WASTELAND_HUB_ID, BORDERLANDS_HUB_2_POSITION },
        { VALLEY_OF_BEASTS_HUB_ID, BORDERLANDS_HUB_3_POSITION },

        { SANDY_REFUGE_HUB_ID, MINORCA_HUB_1_POSITION },
        { IMPERIAL_OUTPOST_HUB_ID, MINORCA_HUB_2_POSITION },
        { ASSASSINS_LEAGUE_HUB_ID, MINORCA_HUB_3_POSITION },

        { FOREST_RANGER_HUB_ID, RAVENWOOD_HUB_1_POSITION },
        { WHISPERING_WOODS_HUB_ID, RAVENWOOD_HUB_2_POSITION },
        { YGGDRASIL_HUB_ID, RAVENWOOD_HUB_3_POSITION },

        { THE_MISTY_MARSHES_HUB_ID, NAGA_SWAMP_HUB_1_POSITION },
        { SWAMP_TOWN_HUB_ID, NAGA_SWAMP_HUB_2_POSITION },
        { ENCLAVE_OF_SERPANTS_HUB_ID, NAGA_SWAMP_HUB_3_POSITION },

        { STEPPES_OF_DOOM_HUB_ID, THE_CLIMB_HUB_1_POSITION },
        { ICE_TRODDEN_PATH_HUB_ID, THE_CLIMB_HUB_2_POSITION },
        { ASCENSION_HUB_ID, THE_CLIMB_HUB_3_POSITION },

        { FROZEN_GATE_HUB_ID, EVERCREST_HUB_1_POSITION },
        { DWARVEN_MINE_HUB_ID, EVERCREST_HUB_2_POSITION },
        { THE_SHIP_WRECK_HUB_ID, EVERCREST_HUB_3_POSITION },

        { WINDY_BLUES_HUB_ID, WINDBORNE_HUB_1_POSITION },
        { FLIGHT_HUB_ID, WINDBORNE_HUB_2_POSITION },
        { DEADLY_RAVINE_HUB_ID, WINDBORNE_HUB_3_POSITION },

        { TROPICAL_ISLAND_HUB_ID, BARROW_ISLES_HUB_1_POSITION },
        { MUTATED_NATIVES_HUB_ID,  BARROW_ISLES_HUB_2_POSITION},
        { DEATH_OF_PESTILENCE_HUB_ID, BARROW_ISLES_HUB_3_POSITION },

        { MAROONER_ISLAND_HUB_ID, DRAGON_SEA_HUB_1_POSITION },
        { PIRATE_SHIP_HUB_ID, DRAGON_SEA_HUB_2_POSITION },
        { MONSTER_COVE_HUB_ID, DRAGON_SEA_HUB_3_POSITION },

        { PLAINS_OF_ICE_AND_WOE_HUB_ID, FROZEN_PLANES_HUB_1_POSITION },
        { THE_HARSH_ELEMENTS_HUB_ID, FROZEN_PLANES_HUB_2_POSITION },
        { UNDEAD_THRONE_HUB_ID, FROZEN_PLANES_HUB_3_POSITION },

        { DWARVEN_TOMBS_HUB_ID, ANCIENT_CAVERN_HUB_1_POSITION },
        { SUMMONING_MAGIC_HUB_ID, ANCIENT_CAVERN_HUB_2_POSITION },
        { CITY_OF_THE_DEAD_HUB_ID, ANCIENT_CAVERN_HUB_3_POSITION },

        { FIERY_WASTELAND_HUB_ID, BURNING_KEEP_HUB_1_POSITION },
        { MOUNTAIN_OF_DOOM_HUB_ID, BURNING_KEEP_HUB_2_POSITION },
        { THE_LAST_STAND_HUB_ID, BURNING_KEEP_HUB_3_POSITION }
    };

    // Hubs stuff
    public static readonly Dictionary<int, string> HUBS = new Dictionary<int, string>()
    {
        { THE_LONELY_DESERT_HUB_ID, THE_LONELY_DESERT_HUB_NAME },
        { BANDIT_WASTELAND_HUB_ID, BANDIT_WASTELAND_HUB_NAME },
        { VALLEY_OF_BEASTS_HUB_ID, VALLEY_OF_BEASTS_HUB_NAME },
        { SANDY_REFUGE_HUB_ID, SANDY_REFUGE_HUB_NAME },
        { IMPERIAL_OUTPOST_HUB_ID, IMPERIAL_OUTPOST_HUB_NAME },
        { ASSASSINS_LEAGUE_HUB_ID, ASSASSINS_LEAGUE_HUB_NAME },
        { FOREST_RANGER_HUB_ID, FOREST_RANGER_HUB_NAME },
        { WHISPERING_WOODS_HUB_ID, WHISPERING_WOODS_HUB_NAME },
        { YGGDRASIL_HUB_ID, YGGDRASIL_HUB_NAME },
        { THE_MISTY_MARSHES_HUB_ID, THE_MISTY_MARSHES_HUB_NAME },
        { SWAMP_TOWN_HUB_ID, SWAMP_TOWN_HUB_NAME },
        { ENCLAVE_OF_SERPANTS_HUB_ID, ENCLAVE_OF_SERPANTS_HUB_NAME },
        { STEPPES_OF_DOOM_HUB_ID, STEPPES_OF_DOOM_HUB_NAME },
        { ICE_TRODDEN_PATH_HUB_ID, ICE_TRODDEN_PATH_HUB_NAME },
        { ASCENSION_HUB_ID, ASCENSION_HUB_NAME },
        { FROZEN_GATE_HUB_ID, FROZEN_GATE_HUB_NAME },
        { DWARVEN_MINE_HUB_ID, DWARVEN_MINE_HUB_NAME },
        { THE_SHIP_WRECK_HUB_ID, THE_SHIP_WRECK_HUB_NAME },
        { WINDY_BLUES_HUB_ID, WINDY_BLUES_HUB_NAME },
        { FLIGHT_HUB_ID, FLIGHT_HUB_NAME },
        { DEADLY_RAVINE_HUB_ID, DEADLY_RAVINE_HUB_NAME },
        { DEATH_OF_PESTILENCE_HUB_ID, DEATH_OF_PESTILENCE_HUB_NAME },
        { MUTATED_NATIVES_HUB_ID, MUTATED_NATIVES_HUB_NAME },
        { TROPICAL_ISLAND_HUB_ID, TROPICAL_ISLAND_HUB_NAME },
        { MAROONER_ISLAND_HUB_ID, MAROONER_ISLAND_HUB_NAME },
        { PIRATE_SHIP_HUB_ID, PIRATE_SHIP_HUB_NAME },
        { MONSTER_COVE_HUB_ID, MONSTER_COVE_HUB_NAME },
        { PLAINS_OF_ICE_AND_WOE_HUB_ID, PLAINS_OF_ICE_AND_WOE_HUB_NAME },
        { THE_HARSH_ELEMENTS_HUB_ID, THE_HARSH_ELEMENTS_HUB_NAME },
        { UNDEAD_THRONE_HUB_ID, UNDEAD_THRONE_HUB_NAME },
        { DWARVEN_TOMBS_HUB_ID, DWARVEN_TOMBS_HUB_NAME },
        { SUMMONING_MAGIC_HUB_ID, SUMMONING_MAGIC_HUB_NAME },
        { CITY_OF_THE_DEAD_HUB_ID, CITY_OF_THE_DEAD_HUB_NAME },
        { FIERY_WASTELAND_HUB_ID, FIERY_WASTELAND_HUB_NAME },
        { MOUNTAIN_OF_DOOM_HUB_ID, MOUNTAIN_OF_DOOM_HUB_NAME },
        { THE_LAST_STAND_HUB_ID, THE_LAST_STAND_HUB_NAME }
    };
}
