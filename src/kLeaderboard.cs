/*
 * Shared leaderboard constants: league ids, image keys, tournament winner keys and per-league
 * display data. Each per-league array holds five entries in league order, bronze to imperial, so
 * entry i matches league id i + 1.
 */
using UnityEngine;

public class kLeaderboard {
	
	// World Message
	public const string CHAMPIONSHIP_REWARD_ANIMATION = "CHAMPIONSHIP_REWARD_ANIMATION";
	
	// Leagues
	public const int GSV_LEAGUE_BRONZE 	= 1;
	public const int GSV_LEAGUE_SILVER 	= 2;
	public const int GSV_LEAGUE_GOLD 	= 3;
	public const int GSV_LEAGUE_DIAMOND = 4;
	public const int GSV_LEAGUE_IMPERIAL = 5;
	
	// League image keys read by cLeagueHelper: the image dictionary (as mLeague reads it) and its names.
	public const string IMAGE = "i3456";
	public const string PREFAB_NAME = "prefab_name";
	public const string BUNDLE_NAME = "bundle_name";

	/// <summary>
	/// Winner ranks are held as string keys, not ints.
	/// </summary>
	public const string GSV_TOURNAMENT_WINNER_1	= "1";
	public const string GSV_TOURNAMENT_WINNER_2	= "2";
	public const string GSV_TOURNAMENT_WINNER_3	= "3";
	
	// Roman Numerals
	public const string ROMAN_NUMERAL_1 = "I";
	public const string ROMAN_NUMERAL_2 = "II";
	public const string ROMAN_NUMERAL_3 = "III";
	public const string ROMAN_NUMERAL_4 = "IV";
	public const string ROMAN_NUMERAL_5 = "V";
	/// <summary>
	/// Index i holds the numeral for i + 1, so index 3 is IV.
	/// </summary>
	public static readonly string[] ROMAN_NUMERALS = new string[] {ROMAN_NUMERAL_1, ROMAN_NUMERAL_2, ROMAN_NUMERAL_3, ROMAN_NUMERAL_4, ROMAN_NUMERAL_5};
	
	// League Notification Hud
	/// League Texholders Names.
	public const string BRONZE_TEXTHOLDER 	= "bronzeTextHolder";
	public const string SILVER_TEXTHOLDER 	= "silverTextHolder";
	public const string GOLD_TEXTHOLDER 	= "goldTextHolder";
	public const string DIAMOND_TEXTHOLDER	= "diamondTextHolder";
	public const string IMPERIAL_TEXTHOLDER	= "imperialTextHolder";
	public static readonly string[] LEAGUE_TEXTHOLDERS = new string[] {BRONZE_TEXTHOLDER, SILVER_TEXTHOLDER, GOLD_TEXTHOLDER, DIAMOND_TEXTHOLDER, IMPERIAL_TEXTHOLDER};
	/// League Small Image Names.
	public const string SMALL_BRONZE_BADGE 	= "bronzeLeagueIcon";
	public const string SMALL_SILVER_BADGE 	= "silverLeagueIcon";
	public const string SMALL_GOLD_BADGE 	= "goldLeagueIcon";
	public const string SMALL_DIAMOND_BADGE = "diamondLeagueIcon";
	public const string SMALL_IMPERIAL_BADGE = "imperialLeagueIcon";
	public static readonly string[] LEAGUE_BADGES = new string[] {SMALL_BRONZE_BADGE, SMALL_SILVER_BADGE, SMALL_GOLD_BADGE, SMALL_DIAMOND_BADGE, SMALL_IMPERIAL_BADGE};
	/// League Colors.
	public static readonly Color BRONZE 	= new Color(0.8627451f, 0.6627451f, 0.3882353f);
	public static readonly Color SILVER 	= new Color(0.8392157f, 0.8392157f, 0.8352941f);
	public static readonly Color GOLD 		= new Color(1.0f, 0.80784315f, 0.21568628f);
	public static readonly Color DIAMOND 	= new Color(0.6f, 0.627451f, 1.0f);
	public static readonly Color IMPERIAL 	= new Color(0.3019608f, 0.89411765f, 1.0f);
	/// <summary>
	/// This color is not in LEAGUE_BADGE_COLORS and stands apart from the league entries.
	/// </summary>
	public static readonly Color MY_INFO_COLOR = new Color(0.89411765f, 0.34901962f, 0.02745098f);
	/// <summary>
	/// Its order matches LEAGUE_BADGES and LEAGUE_TEXTHOLDERS, so one index picks a league's badge
	/// name, text holder and color together.
	/// </summary>
	public static readonly Color[] LEAGUE_BADGE_COLORS = new Color[] {BRONZE, SILVER, GOLD, DIAMOND, IMPERIAL};
	
	/// League Arrow Position.
	public const float BRONZE_ARROW_POSITION 	= -309f;
	public const float SILVER_ARROW_POSITION 	= -153.78f;
	public const float GOLD_ARROW_POSITION 		= 1.1f;
	public const float DIAMOND_ARROW_POSITION 	= 156.38f;
	public const float IMERIAL_ARROW_POSITION 	= 310.7f;
	public static readonly float[] ARROW_POSITION = new float[] {BRONZE_ARROW_POSITION, SILVER_ARROW_POSITION, GOLD_ARROW_POSITION, DIAMOND_ARROW_POSITION, IMERIAL_ARROW_POSITION};
}
