/*
 * Constants for the Altar of Heroes screens: selector and animation names, feeder and glow layout
 * positions, rarity and order colours, champion scales and card poses. Several arrays and
 * dictionaries are built from the single fields above them. Static initialisers run in textual
 * order, so a table must stay below the fields it lists. Vector3 and Color are structs, so each
 * table holds copies taken when the class is first initialised. Reassigning a non-readonly Vector3
 * field later does not change the tables.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This is the constant class for Altar Of Heroes.
/// </summary>
public partial class kAltarOfHeroes
{
	#region Constants

	/// <summary>
	/// Selector mode tags, each equal to its own field name.
	/// </summary>
	public const string
		HERO_SELECTOR_FOR_CHAMPION_ASSIGNMENT = "HERO_SELECTOR_FOR_CHAMPION_ASSIGNMENT",
		HERO_SELECTOR_FOR_EVOLVE_HERO = "HERO_SELECTOR_FOR_EVOLVE_HERO",
		HERO_SELECTOR_FOR_EVOLUTION_FEEDER = "HERO_SELECTOR_FOR_EVOLUTION_FEEDER",
		HERO_SELECTOR_FOR_ENHANCE_HERO = "HERO_SELECTOR_FOR_ENHANCE_HERO";

	/// <summary>
	/// Animation identifiers, again each equal to its field name.
	/// </summary>
	public const string
		HERO_ASSIGNMENT_GLOW_ANIMATION = "HERO_ASSIGNMENT_GLOW_ANIMATION",
		HERO_TO_BE_ENHANCED_ANIMATION = "HERO_TO_BE_ENHANCED_ANIMATION",
		ENHANCEMENT_FEEDER_ANIMATION = "ENHANCEMENT_FEEDER_ANIMATION",
		ENHANCE_BUTTON_ANIMATION = "ENHANCE_BUTTON_ANIMATION",
		HERO_TO_BE_EVOLVED_ANIMATION = "HERO_TO_BE_EVOLVED_ANIMATION",
		EVOLUTION_FEEDER_ANIMATION = "EVOLUTION_FEEDER_ANIMATION",
		EVOLVE_BUTTON_ANIMATION = "EVOLVE_BUTTON_ANIMATION";
	
	/// <summary>
	/// Feeder slots sit at X ±314. The EVEN Y values are pairs nearly mirrored around the centre
	/// (64/-63, 191/-190). The ODD values have one slot at 0 and pairs at ±127 and ±254.
	/// </summary>
	public const float //Y-Axis //X-Axis
	RIGHT_FEEDERS_X_POSITION = 314,
	LEFT_FEEDERS_X_POSITION = -314,
	EVEN_POSITION_1_Y = 64,
	EVEN_POSITION_2_Y = -63,
	EVEN_POSITION_3_Y = 191,
	EVEN_POSITION_4_Y = -190,
	ODD_POSITION_1_Y = 0,
	ODD_POSITION_2_Y = 127,
	ODD_POSITION_3_Y = -127,
	ODD_POSITION_4_Y = 254,
	ODD_POSITION_5_Y = -254;

	/// <summary>
	/// Keys into ASSIGNMENT_ANIMATION_POSITIONS, one per pair of champion slots shown side by side.
	/// </summary>
	public const int
	LEFT_AND_LEADER_KEY = 3,
	LEFT_AND_RIGHT_KEY = 5,
	LEADER_AND_RIGHT_KEY = 4;

	#endregion
	#region properties

	/// <summary>
	/// Each channel is a 0–255 value divided by 255, because Color takes 0–1 components. The
	/// three-argument constructor sets alpha to 1.
	/// </summary>
	public static readonly Color
	LEGENDARY_GLOW = new Color (249f/255f, 106f/255f, 28f/255f),
	LEGENDARY_BASE = new Color (163f/255f, 81f/255f, 36f/255f),
	EPIC_GLOW = new Color (143f/255f, 27f/255f, 181f/255f),
	EPIC_BASE = new Color (97f/255f, 33f/255f, 93f/255f),
	RARE_GLOW = new Color (8f/255f, 106f/255f, 163f/255f),
	RARE_BASE = new Color (27f/255f, 66f/255f, 91f/255f),
	UNCOMMON_GLOW = new Color (101f/255f, 134f/255f, 55f/255f),
	UNCOMMON_BASE = new Color (53f/255f, 83f/255f, 41f/255f),
	COMMON_GLOW = new Color (146f/255f, 146f/255f, 146f/255f),
	COMMON_BASE = new Color (109f/255f, 110f/255f, 113f/255f);

	/// <summary>
	/// Ordered common, uncommon, rare, epic, legendary, so index 0 is common and 4 is legendary.
	/// </summary>
	public static readonly Color[]
	GLOW_COLORS = {COMMON_GLOW, UNCOMMON_GLOW, RARE_GLOW,
	EPIC_GLOW, LEGENDARY_GLOW};

	/// <summary>
	/// Same order as GLOW_COLORS, so one index picks a matching glow and base pair.
	/// </summary>
	public static readonly Color[]
	BASE_COLORS = {COMMON_BASE, UNCOMMON_BASE, RARE_BASE,
	EPIC_BASE, LEGENDARY_BASE};
	
	public static readonly Color
	FIRE_GLOW = new Color (255f/255f, 86f/255f, 19f/255f),
	ICE_GLOW = new Color (27f/255f, 116f/255f, 199f/255f),
	ARCANCE_GLOW = new Color (101f/255f, 19f/255f, 178f/255f),
	STRENGTH_GLOW = new Color (14f/255f, 159f/255f, 18f/255f);
	
	/// <summary>
	/// Index 0 is fire, 1 ice, 2 ARCANCE and 3 strength.
	/// </summary>
	public static readonly Color[]
	ORDER_GLOW_COLORS = {
				FIRE_GLOW,
				ICE_GLOW,
				ARCANCE_GLOW,
				STRENGTH_GLOW
	
	};

	public static readonly float[]
	EVEN_POSITIONS_Y = {EVEN_POSITION_1_Y, EVEN_POSITION_2_Y,
	EVEN_POSITION_3_Y, EVEN_POSITION_4_Y};

	/// <summary>
	/// Goes outward from 0: 127, -127, 254, -254.
	/// </summary>
	public static readonly float[]
	ODD_POSITIONS_Y = {ODD_POSITION_1_Y, ODD_POSITION_2_Y,
	ODD_POSITION_3_Y, ODD_POSITION_4_Y, ODD_POSITION_5_Y};              

	
	public static Vector3
	FIRST_GLOW_STARTING_POSITION = new Vector3 (-178.2f, 287.2f, 0),
	SECOND_GLOW_STARTING_POSITION = new Vector3 (217.6f, 244.4f, 0),
	THIRD_GLOW_STARTING_POSITION = new Vector3 (190f, -294f, 0),
	FOURTH_GLOW_STARTING_POSITION = new Vector3 (-218.6f, -279.1f, 0);

	public static readonly Vector3[]
	GLOW_STARTING_POSITIONS = {FIRST_GLOW_STARTING_POSITION, SECOND_GLOW_STARTING_POSITION,
	THIRD_GLOW_STARTING_POSITION, FOURTH_GLOW_STARTING_POSITION};
	
	/// <summary>
	/// Index i here and in GLOW_STARTING_POSITIONS forms one segment. 0 runs right along the top (y
	/// 287.2), 1 runs down the right edge (x 217.6), 2 runs left along the bottom (y -294) and 3
	/// runs up the left edge (x -218.6), tracing a clockwise loop.
	/// </summary>
	public static Vector3
	FIRST_GLOW_ENDING_POSITION = new Vector3 (171.33f, 287.2f, 0),
	SECOND_GLOW_ENDING_POSITION = new Vector3 (217.6f, -266.74f, 0),
	THIRD_GLOW_ENDING_POSITION = new Vector3 (-199.2f, -294f, 0),
	FOURTH_GLOW_ENDING_POSITION = new Vector3 (-218.6f, 243.2f, 0);
                                                                  
	public static readonly Vector3[]
	GLOW_ENDING_POSITIONS = {FIRST_GLOW_ENDING_POSITION, SECOND_GLOW_ENDING_POSITION,
	THIRD_GLOW_ENDING_POSITION, FOURTH_GLOW_ENDING_POSITION};

	/// <summary>
	/// The leader is drawn larger (0.61) than either hand (0.52), and z stays at 1.
	/// </summary>
	public static Vector3
	LEFT_HAND_SCALE_VALUE = new Vector3 (0.52f, 0.52f, 1),
	LEADER_SCALE_VALUE = new Vector3 (0.61f, 0.61f, 1),
	RIGHT_HAND_SCALE_VALUE = new Vector3 (0.52f, 0.52f, 1);
                                                   
	
	/// <summary>
	/// Ordered leader, left hand, right hand, which is not the order of the fields above.
	/// </summary>
	public static readonly Vector3[]
	CHAMPIONS_SCALE_VALUE = {LEADER_SCALE_VALUE, LEFT_HAND_SCALE_VALUE, RIGHT_HAND_SCALE_VALUE};

	public static Vector3
	CHAMPIONS_SCALE_VALUE_DURING_ASSIGNMENT = new Vector3 (0.85f, 0.85f, 1);

	/// <summary>
	/// The two horizontal anchors, at ±209.2, used by the pair tables below.
	/// </summary>
	public static Vector3
	LEFT_POSITION = new Vector3 (-209.2f, 0, 0),
	RIGHT_POSITION = new Vector3 (209.2f, 0, 0);
	
	/// <summary>
	/// Each pair table maps a champion slot constant to its anchor. The leader takes the right
	/// anchor here but the left one in LEADER_AND_RIGHT_POSITION. The slot constants in one table
	/// must differ, or Dictionary throws during type initialisation.
	/// </summary>
	public static readonly Dictionary<int, Vector3>
	LEFT_AND_LEADER_POSITION = new Dictionary<int, Vector3> {{kAltarOfHeroes.LEFT_HAND, LEFT_POSITION},
	{kAltarOfHeroes.LEADER, RIGHT_POSITION}};
                                                         
	public static readonly Dictionary<int, Vector3>
	LEFT_AND_RIGHT_POSITION = new Dictionary<int, Vector3> {{kAltarOfHeroes.LEFT_HAND, LEFT_POSITION},
	{kAltarOfHeroes.RIGHT_HAND, RIGHT_POSITION}};

	public static readonly Dictionary<int, Vector3>
	LEADER_AND_RIGHT_POSITION = new Dictionary<int, Vector3> {{kAltarOfHeroes.LEADER, LEFT_POSITION},
	{kAltarOfHeroes.RIGHT_HAND, RIGHT_POSITION}};

	/// <summary>
	/// LEFT_AND_RIGHT_KEY (5) gives the left hand at x -209.2 and the right hand at x 209.2.
	/// </summary>
	public static readonly Dictionary<int, Dictionary<int, Vector3>>
	ASSIGNMENT_ANIMATION_POSITIONS = new Dictionary<int, Dictionary<int, Vector3>>
	{
		{LEFT_AND_LEADER_KEY, LEFT_AND_LEADER_POSITION},
		{LEFT_AND_RIGHT_KEY, LEFT_AND_RIGHT_POSITION},
		{LEADER_AND_RIGHT_KEY, LEADER_AND_RIGHT_POSITION}
	}; 

	/// <summary>
	/// Z values set the closed stack and three fanned cards. Card 1 tilts +2.94 while cards 2 and 3
	/// lean the other way (-9.98, -25.52) as their x grows.
	/// </summary>
	public static Vector3
	CLOSED_CARDS_ANGLE = new Vector3 (0, 0, 0),
	OPENED_CARD_1_ANGLE = new Vector3 (0, 0, 2.94f),
	OPENED_CARD_2_ANGLE = new Vector3 (0, 0, -9.98f),
	OPENED_CARD_3_ANGLE = new Vector3 (0, 0, -25.52f),
	CLOSED_CARDS_POSITION = new Vector3 (-1.77f, 1.70f, 0),
	OPENED_CARD_1_POSITION = new Vector3 (-8.34f, 2.7f, 0),
	OPENED_CARD_2_POSITION = new Vector3 (4.96f, 5.5f, 0),
	OPENED_CARD_3_POSITION = new Vector3 (11.41f, 5.72f, 0);
                                      
	/// <summary>
	/// X stops along the leader shine path, in increasing order: start -230, full opacity -178,
	/// fading from 114, end 220.
	/// </summary>
	public static float
	LEADER_SHINE_STARTING_POSITION = -230,
	LEADER_SHINE_FULL_OPACITY_POSITION = -178,
	LEADER_SHINE_DECREASING_OPACITY_POSITION = 114,
	LEADER_SHINE_ENDING_POSITION = 220;
	#endregion

}
