/*
 * Holds the client's shared vocabulary of compile-time constants and small enums. It covers string
 * keys for response fields, catalog fields, UI fields and locally stored settings, numeric codes
 * for item types, skills, dialogs and statuses, and error codes. kServer has no fields, methods or
 * state, so nothing needs initialising and any code reads kServer.NAME directly. The value formats
 * mark the families: GSI_ keys are i plus a number, COM_ keys are bare numeric strings, UI_ keys
 * start with f, and the ERR_ codes mostly carry an E- or C- prefix. Because these are const, each
 * value is copied into the calling code at compile time, so a change reaches only callers that are
 * recompiled.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using GarbeZo.Json;
using System.IO;
using Soom;

#region Data Dictionary
/// <summary>
/// Every member is a const or a nested enum, so the class carries no state and needs no instance.
/// Renaming a constant changes only source, but changing its string or number changes which data it
/// matches. Several pairs of constants share one value, noted where they appear; C# rejects two
/// equal constants as case labels in one switch, so such a pair can't both be handled there.
/// </summary>
public class kServer {
		
	/// <summary>
	/// SERVER_REQUEST_TIMEOUT (40) and SERVER_TIME_OUT (30, marked as seconds) are independent
	/// numbers. Code that reads one gets a different limit from code that reads the other, and
	/// nothing here ties them together.
	/// </summary>
	public const int SERVER_REQUEST_TIMEOUT 		= 40;
	/// <summary>
	/// The three shipping-asset endpoints share host and route and differ only in the environment
	/// segment of the path. The class holds all three side by side and contains nothing that
	/// chooses among them.
	/// </summary>
	public const string DEVELOPMENT_DOWNLOAD_SHIPPING_ASSET_URL = "http://assets-staging.example:8080/development/cms/i.php/c_shipper/download_shipping_assets";
	public const string STAGING_DOWNLOAD_SHIPPING_ASSET_URL = "http://assets-staging.example:8080/staging/cms/i.php/c_shipper/download_shipping_assets";
	public const string PRODPASS_DOWNLOAD_SHIPPING_ASSET_URL = "http://assets-staging.example:8080/prodpass/cms/i.php/c_shipper/download_shipping_assets";  
	
	#region File Name
	//File Location
	public const string LIVE_CATALOG_NAME = "LiveCatalog.plist";
	/// <summary>
	/// The plist and text names are bare file names with no directory, so callers must join them to
	/// a base path. The backup name differs from LIVE_CATALOG_NAME only by its _backup suffix,
	/// which keeps the two files apart when they share one folder.
	/// </summary>
	public const string CURRENT_PLAYER_PLIST = "CurrentPlayer.plist";
	public const string LIVE_CATALOG_BACKUP_NAME = "LiveCatalog_backup.plist";
	public const string INBOX_MESSAGES_PLIST = "InboxMessages.plist";
	/// <summary>
	/// LIVE_ASSETS_FILE names a zip archive, unlike the plist and text names around it, so whatever
	/// reads it has to unpack it before the contents can be used.
	/// </summary>
	public const string LIVE_ASSETS_FILE = "DLImages80.zip";
	public const string LOCALISATION_FILE_NAME = "Localization.txt";
	public const string ERROR_LOG_FILE_NAME = "ErrorLog.txt";
	#endregion
	
	#region Server Key Words
	/// <summary>
	/// The language keys are lang_ plus a word, and the Spanish one uses espaniol. Any comparison
	/// with data must use these exact strings, not display names or ISO codes.
	/// </summary>
	public const string SERVER_KEY_ENGLISH  	= "lang_english";
	public const string SERVER_KEY_CHINESE  	= "lang_chinese";
	public const string SERVER_KEY_SPANISH  	= "lang_espaniol";
	public const string SERVER_KEY_FRENCH  		= "lang_french";
	public const string SERVER_KEY_GERMAN  		= "lang_german";
	
	/// <summary>
	/// These const bools fold at compile time. A branch guarded by DOWNLOAD_SHIPPING_ASSETS or
	/// BUILD_FOR_IPAD compiles as dead code, and the compiler may warn that it is unreachable,
	/// while one guarded by SHOULD_SEND_USER_AGENT always runs. Changing a value needs a rebuild,
	/// not a settings change.
	/// </summary>
	public const bool DOWNLOAD_SHIPPING_ASSETS 	= false;
	public const bool BUILD_FOR_IPAD 		   	= false;
	public const bool SHOULD_SEND_USER_AGENT   	= true;
	#endregion
	
	
	/// <summary>
	/// TOTAL_ITEM_COUNT is a plain 2500 with no unit or range given here; a zero-based collection
	/// sized by it holds indices 0 through 2499.
	/// </summary>
	public const int TOTAL_ITEM_COUNT		   					= 2500;
	public const int SERVER_TIME_OUT 			   				= 30; // in second

	public const string SERVER_SECURITY_KEY					   	= "YOUR_SERVER_SECURITY_KEY";
	/// <summary>
	/// Read as origin plus size, the mask rectangle starts at (170, 15) and its far corner is at
	/// (330, 225): 170 + 160 and 15 + 210. No unit is stated for these numbers.
	/// </summary>
	public const int MASK_TOP_X 							   	= 170;
	public const int MASK_TOP_Y 							   	= 15;
	public const int MASK_WIDTH 							   	= 160;
	public const int MASK_HEIGHT 							   	= 210;
	/// <summary>
	/// Guild status values are strings. A status parsed as the number 1 won't equal
	/// GUILD_STATUS_OPEN until it is turned into text or the constant is parsed as an int.
	/// </summary>
	public const string GUILD_STATUS_OPEN 						= "1";
	public const string GUILD_STATUS_BY_REQUEST 				= "2";
	public const string GUILD_STATUS_CLOSE 						= "3";

	//Command types
	public						const int CMD_ADD_ITEM 				= 1;
	/// <summary>
	/// The command codes run from 1 to 3 with no zero, so an int field left at its default of 0
	/// matches none of them.
	/// </summary>
	public						const int CMD_EDIT_ITEM				= 2;
	public						const int CMD_DESTROY_ITEM			= 3;

	//Item types
	public						const int TYPE_DECOR					= 1;
	/// <summary>
	/// Item type codes are ints with gaps: nothing here is 4, 8 to 10, 16 or 25, the later values
	/// jump to 39, 63 and 65 to 68, and TYPE_DENIZENS is 666. Code must not treat the set as a
	/// dense range, and an array indexed by type would need 667 slots, most of them unused.
	/// </summary>
	public						const int TYPE_DEFENSE				= 2;
	public						const int TYPE_GROUNDS				= 3;
	public						const int TYPE_REAL_ESTATE			= 5;
	public						const int TYPE_WEAPONS				= 6;
	public						const int TYPE_ARMOR					= 7;
	public						const int TYPE_EXPAND					= 11;
	public						const int TYPE_BOOSTS					= 12;
	public						const int TYPE_DIAMONDS				= 13;
	public						const int TYPE_LAUNDERING			= 14;
	public						const int TYPE_CROPS					= 15;
	public						const int TYPE_SPLASH					= 17;
	public						const int TYPE_SOLDIERS				= 18;
	public						const int TYPE_FARM_PLOTS			= 19;
	public						const int TYPE_VEHICLE				= 20;
	public						const int TYPE_THUG_UNIT				= 21;
	public						const int TYPE_CITY					= 22;
	public						const int TYPE_JOB					= 23;
	public						const int TYPE_ZONE					= 24;
	public						const int TYPE_REGION					= 26;
	public						const int TYPE_HERO					= 39;
	public						const int TYPE_SKILL					= 63;
	public						const int TYPE_HUB						= 65;	
	public						const int TYPE_STARTER_PACK			= 67;
	public						const int TYPE_ITEM_PACK_SEGMENTED		= 68;
	public						const int TYPE_DENIZENS				= 666;
																																
	//Items order in catalog list
	public						const string COM_COMMAND_TYPE			= "1";
	/// <summary>
	/// COM_COMMAND_TYPE and COM_ITEM_ID use 1 and 2, far below the 100-and-up field keys, so they
	/// never collide with them. Because the keys are strings, text order differs from numeric
	/// order: "1005" sorts before "101", and "1020" before "104". This matters for any code that
	/// sorts or binary-searches them.
	/// </summary>
	public						const string COM_ITEM_ID				= "2";	
	/// <summary>
	/// From COM_MARKET at 100 the keys mostly rise by one in declaration order, but 106, 130, 131,
	/// 135, 140 and 143 are skipped. Entries such as COM_IS_THEMED (1020), COM_ZONE_ID (146) and
	/// COM_CONTINENT_ID (154) are declared away from their numeric neighbours, so position in the
	/// list says nothing about a key's value.
	/// </summary>
	public						const string COM_MARKET					= "100";
	public						const string COM_CATEGORY				= "101";
	public						const string COM_ITEM_TYPE				= "102";
	public						const string COM_ITEM_NAME				= "103";
	public						const string COM_UNLOCK_LEVEL			= "104";
	public						const string COM_WORLD_IMAGE			= "105";
	public						const string COM_GUI_IMAGE				= "107";
	public						const string COM_SPRITE_SHEET			= "108";
	public						const string COM_ANIMATION_FILE			= "109";
	public						const string COM_SHORT_DESC				= "110";
	public						const string COM_LONG_DESC				= "111";
	public						const string COM_COINS					= "112";
	public						const string COM_DIAMONDS				= "113";
	public						const string COM_ATTACK				= "114";
	public						const string COM_DEFENSE				= "115";
	public						const string COM_REPUTATION				= "116";
	public						const string COM_ABILITY_CODE			= "117";
	public						const string COM_APPLE_PRODUCT_ID		= "118";
	public						const string COM_PAPAYA_PRODUCT_ID		= "119";
	public						const string COM_MAP_SIZE				= "120";	
	public						const string COM_BOOST_COUNT			= "121";
	public						const string COM_BOOST_CODE				= "122";
	public						const string COM_PIVOT_MAP				= "123";
	public						const string COM_SPRITE_OFFSET_X		= "124";
	public						const string COM_SPRITE_OFFSET_Y		= "125";	
	public						const string COM_LOOT_PROBABILITY		= "126";
	public						const string COM_MATURITY_TIME			= "127";
	public						const string COM_INCOME					= "128";
	public						const string COM_EXPERIENCE				= "129";
	public						const string COM_IS_PROP				= "132";
	public						const string COM_IS_VISIBLE				= "133";
	public						const string COM_IMAGE					= "134";
	public						const string COM_SPRITE_SHEET_HD		= "136";
	public						const string COM_ANIMATION_FILE_HD		= "137";
	public						const string COM_CROP_HALF_GROWN_IMAGE	= "138";
	public						const string COM_CROP_FULL_GROWN_IMAGE	= "139";
	public						const string COM_IS_THEMED				= "1020";
	public						const string COM_WILT_TIME				= "141";
	public						const string COM_CRATE_CODE             = "142";	
	public						const string COM_OFFER_MAIN_PAGE_IMAGE  = "144";
	public						const string COM_IS_WATER_ENABLED		= "145";
	/// <summary>
	/// The three attempt-count keys are not consecutive: COM_ATTEMPT_COUNT_1 is 147, while _2 and
	/// _3 are 158 and 159. Code that builds these keys by adding an index to the first one would
	/// read the wrong fields, for example 148, which is COM_LOOT_ITEM_ID.
	/// </summary>
	public						const string COM_ATTEMPT_COUNT_1		= "147";
	public						const string COM_LOOT_ITEM_ID			= "148";
	/// <summary>
	/// The required-item keys 149 to 151 and their counts 155 to 157 are each consecutive, so item
	/// n pairs with the count key six higher (149 with 155). The number 154 between them belongs to
	/// COM_CONTINENT_ID.
	/// </summary>
	public						const string COM_REQ_ITEM_1				= "149";
	public						const string COM_REQ_ITEM_2				= "150";
	public						const string COM_REQ_ITEM_3				= "151";
	public						const string COM_REQ_MOB_SIZE			= "152";
	public						const string COM_REQ_ENERGY				= "153";
	public						const string COM_REQ_ITEM_1_COUNT		= "155";
	public						const string COM_REQ_ITEM_2_COUNT		= "156";
	public						const string COM_REQ_ITEM_3_COUNT		= "157";
	public						const string COM_ATTEMPT_COUNT_2		= "158";
	public						const string COM_ATTEMPT_COUNT_3		= "159";
	/// <summary>
	/// The mastery skill keys 160 to 162 are consecutive, so COM_MASTERY_SKILL_1 plus n − 1 gives
	/// skill n. They are followed by 163 to 166 with no gap.
	/// </summary>
	public						const string COM_MASTERY_SKILL_1		= "160";
	public						const string COM_MASTERY_SKILL_2		= "161";
	public						const string COM_MASTERY_SKILL_3		= "162";
	public						const string COM_IS_OVERLAP_ALLOWED		= "163";
	public						const string COM_DEV_STRING				= "164";
	public						const string COM_SORT_ORDER				= "165";
	public						const string COM_MAX_COUNT				= "166";
	/// <summary>
	/// After COM_MAX_COUNT at 166 the numbering jumps to 177. Nothing here uses 167 to 176, 178 or
	/// 187.
	/// </summary>
	public						const string COM_REGION_ID				= "177";
	public						const string COM_TARGET_ITEM			= "179";
	public						const string COM_COMPLETION_COUNT		= "180";
	public						const string COM_REWARD_DIAMONDS		= "181";
	public						const string COM_REWARD_COINS			= "182";
	public						const string COM_REWARD_ITEM			= "183";
	public						const string COM_TARGET_VALUE			= "184";
	public						const string COM_TARGET_LEVEL			= "185";
	public						const string COM_ITEM_SET				= "186";
	public						const string COM_CATEGORY_CODE			= "188";
	/// <summary>
	/// The two 6WAVES product ids are 189 and 195, with the set, layer, capacity and energy keys
	/// 190 to 194 between them, so neither can be derived from the other by adding one.
	/// </summary>
	public						const string COM_6WAVES_APPLE_PRODUCT_ID= "189";
	public						const string COM_ATTACK_SET				= "190";
	public						const string COM_DEFENSE_SET			= "191";
	public						const string COM_ISO_LAYER				= "192";
	public						const string COM_ARMY_CAPACITY			= "193";
	public						const string COM_ENERGY					= "194";
	public						const string COM_6WAVES_APPLE_PRODUCT_ID_HD = "195";
	public						const string COM_QUANTITY				= "196";
	public						const string COM_MASTERY_SKILL_SET		= "197";
	public						const string COM_ATTEMPT_COUNT_SET		= "198";
	public						const string COM_SPAWNABLE				= "199";
	/// <summary>
	/// The probability keys run from 200 to 203, four of them, and the reward item keys from 204 to
	/// 206, three of them. A loop pairing probability n with reward n has no reward for the fourth
	/// probability.
	/// </summary>
	public						const string COM_PROBABLITY_1			= "200";
	public						const string COM_PROBABLITY_2			= "201";
	public						const string COM_PROBABLITY_3			= "202";
	public						const string COM_PROBABLITY_4			= "203";
	public						const string COM_REWARD_ITEM_1			= "204";
	public						const string COM_REWARD_ITEM_2			= "205";
	public						const string COM_REWARD_ITEM_3			= "206";
	/// <summary>
	/// The hero fields move into a four-digit block. COM_HERO_ORDER through COM_HERO_MASTERY are
	/// 1005 to 1010, COM_HERO_SKILL takes 1011 though it is declared much later, and the stage
	/// images run from 1014 to 1017.
	/// </summary>
	public						const string COM_HERO_ORDER				= "1005";
	public						const string COM_HERO_GRADE				= "1006";
	public						const string COM_HERO_LEVEL				= "1007";
	public						const string COM_HERO_XP				= "1008";
	public						const string COM_HERO_EVOLUTION			= "1009";
	public						const string COM_HERO_MASTERY			= "1010";
	public						const string COM_DESCRIPTION			= "1012";
	public						const string COM_HERO_IMAGE_STAGE1		= "1014";
	public						const string COM_HERO_IMAGE_STAGE2		= "1015";
	public						const string COM_HERO_IMAGE_STAGE3		= "1016";
	public						const string COM_HERO_IMAGE_STAGE4		= "1017";
	public						const string COM_HERO_1					= "1029";
	/// <summary>
	/// The four portrait offsets run from 1063 to 1066 in stage order, directly after the hub keys
	/// 1060 to 1062 declared further down.
	/// </summary>
	public						const string COM_FULLPORTRAIT1_OFFSET	= "1063";
	public						const string COM_FULLPORTRAIT2_OFFSET	= "1064";
	public						const string COM_FULLPORTRAIT3_OFFSET	= "1065";
	public						const string COM_FULLPORTRAIT4_OFFSET	= "1066";	
	public						const string COM_HERO_IS_SUMMONABLE	= "1067";
	public						const string COM_CONTINENT_ID			= "154";
	public						const string COM_HERO_DROP_PCT			= "1024";
	public						const string COM_HUB_ID					= "1060";
	public						const string COM_PARENT_HUB				= "1061";
	public						const string COM_JOB_CHEST				= "1062";
	public						const string COM_ZONE_ID				= "146";
	public						const string COM_HERO_SKILL				= "1011";
	public						const string COM_SKILL_TYPE				= "1095";
	/// <summary>
	/// The multilingual name, short description, long description and description keys run from
	/// 1096 to 1099, right after COM_SKILL_TYPE at 1095.
	/// </summary>
	public						const string COM_ITEM_NAME_MULTI_LINGUAL = "1096";
	public						const string COM_SHORT_DESC_MULTI_LINGUAL	= "1097";
	public						const string COM_LONG_DESC_MULTI_LINGUAL	= "1098";
	public						const string COM_DESCRIPTION_MULTI_LINGUAL	= "1099";
	public						const string COM_IS_VIP_ITEM            = "1114";
	public						const string COM_STAMINA                = "1101";
	public						const string COM_PRODUCT_ID				= "1116";
	/// <summary>
	/// Offer items come in pairs: COM_ITEM_n is 1115 + 2n and its count is the next number, so item
	/// 3 is 1121 with count 1122, and item 5 ends at 1126 before COM_OFFER_LIFE_TIME at 1127.
	/// </summary>
	public						const string COM_ITEM_1					= "1117";
	public						const string COM_ITEM_1_COUNT			= "1118";
	public						const string COM_ITEM_2					= "1119";
	public						const string COM_ITEM_2_COUNT			= "1120";
	public						const string COM_ITEM_3					= "1121";
	public						const string COM_ITEM_3_COUNT			= "1122";
	public						const string COM_ITEM_4					= "1123";
	public						const string COM_ITEM_4_COUNT			= "1124";
	public						const string COM_ITEM_5					= "1125";
	public						const string COM_ITEM_5_COUNT			= "1126";
	public						const string COM_OFFER_LIFE_TIME		= "1127";
	public						const string COM_BONUS_TEXT             = "1128";
	/// <summary>
	/// COM_REGEN_INTERVAL and COM_CURRENT_UPGRADE_LEVEL both hold 1129. A lookup by either returns
	/// the same catalog entry, and a switch on the key can hold only one of them as a case.
	/// </summary>
	public						const string COM_REGEN_INTERVAL         = "1129";
	public						const string COM_CURRENT_UPGRADE_LEVEL  = "1129";
	public						const string COM_MIN  = "1130";
	public						const string COM_MAX  = "1131";
	public						const string COM_SELECTED_TYPE  = "1132";
	public						const string COM_SELECTED_FEILD  = "1133";
	public						const string COM_CHAMPION_TYPE  = "1134";
	/// <summary>
	/// The attack range keys count upward in an unusual order: max 2 is 1050, min 2 is 1051, max 1
	/// is 1052 and min 1 is 1053. The chance and mastery limits sit just below, at 1046 to 1048.
	/// </summary>
	public						const string COM_MAX_ATTACK_2  = "1050";
	public						const string COM_MIN_ATTACK_2  = "1051";
	public						const string COM_MAX_ATTACK_1  = "1052";
	public						const string COM_MIN_ATTACK_1  = "1053";
	public						const string COM_MINCHANCEPCT  = "1046";
	public						const string COM_MAXCHANCEPCT  = "1047";
	public						const string COM_MAXMASTERY  = "1048";
	/// <summary>
	/// COM_FEED_XP through COM_REQUIRED_MANA extend the run from COM_MIN (1130) and
	/// COM_CHAMPION_TYPE (1134) without gaps, reaching 1141.
	/// </summary>
	public						const string COM_FEED_XP = "1135";
	public						const string COM_REQUIRED_ATTACK = "1136";
	public						const string COM_REQUIRED_DEFENSE = "1137";
	public						const string COM_MAX_UPGRADE_LEVEL = "1138";
	public						const string COM_HEALTH = "1139";
	public						const string COM_IMAGE_SPRITE = "1140";
	public						const string COM_REQUIRED_MANA = "1141";
	//** SYS MODIFIER (SIGNATURE)
	public const string SYS_SPLASH              = "splash";
	/// <summary>
	/// The SYS_ values are words, not numbers, so they can't clash with COM_ keys; the HD variant
	/// is the plain splash word plus HD.
	/// </summary>
	public const string SYS_COMIC               = "comic";
	public const string SYS_SPLASH_HD           = "splashHD";
	//** Client Works(Reference Keys for CatalogWorks)
	public const string CW_MARKET				= "market";
	/// <summary>
	/// CW_ values are mostly camelCase words, unlike the numeric COM_ keys. Many CW_ names mirror a
	/// COM_ name, as CW_ATTACK and COM_ATTACK do, but no table here links the two families.
	/// </summary>
	public const string CW_CATEGORY				= "category";
	public const string CW_ITEM_TYPE			= "itemType";
	public const string CW_UNLOCK_LEVEL			= "unlockLevel";
	public const string CW_COINS				= "coins";
	public const string CW_DIAMONDS				= "diamonds";
	public const string CW_ATTACK				= "attack";
	public const string CW_DEFENSE				= "defense";
	public const string CW_HEALTH				= "health";
	/// <summary>
	/// The two current-value keys use an underscore suffix (attack_current) unlike their camelCase
	/// neighbours, so code that matches keys must use these exact strings.
	/// </summary>
	public const string CW_CURRENT_ATTACK		= "attack_current";
	public const string CW_CURRENT_DEFENSE		= "defense_current";
	public const string CW_REPUTATION			= "reputation";
	public const string CW_ABILITY_CODE			= "abilityCode";
	public const string CW_APPLE_PRODUCT_ID		= "appleProductId";
	public const string CW_PAPAYA_PRODUCT_ID	= "papayaProductId";
	public const string CW_MAP_SIZE				= "mapSize";
	public const string CW_BOOST_COUNT			= "boostCount";
	public const string CW_BOOST_CODE			= "boostCode";
	public const string CW_SPRITE_OFFSET_X		= "spriteOffsetX";
	public const string CW_SPRITE_OFFSET_Y		= "spriteOffsetY";
	public const string CW_LOOT_PROBABILITY		= "lootProbability";
	public const string CW_MATURITY_TIME		= "maturityTime";
	public const string CW_INCOME				= "income";
	public const string CW_EXPERIENCE			= "experience";
	public const string CW_ANIMATION_TYPE		= "animationType";
	public const string CW_WILT_TIME			= "wiltTime";
	public const string CW_IS_PROP				= "isProp";
	public const string CW_IS_VISIBLE			= "isVisible";
	public const string CW_IS_WATER_ENABLED		= "isWaterEnabled";
	public const string CW_ITEM_NAME			= "itemName";
	public const string CW_SPRITE_SHEET			= "spriteSheet";
	public const string CW_SHORT_DESC			= "shortDesc";
	/// <summary>
	/// The two MULTI_LINGUAL-first names hold the same text as CW_SHORT_DESC_MULTI_LINGUAL and
	/// CW_LONG_DESC_MULTI_LINGUAL declared below, so either name reads and writes the same
	/// dictionary entry.
	/// </summary>
	public const string CW_MULTI_LINGUAL_SHORT_DESC = "shortDescMultiLingual";
	public const string CW_LONG_DESC			= "longDesc";
	public const string CW_MULTI_LINGUAL_LONG_DESC = "longDescMultiLingual";
	public const string CW_PIVOT_MAP			= "pivotMap";
	public const string CW_CRATE_CODE			= "crateCode";
	/// <summary>
	/// MSG_READ and MSG_SHOWN carry their own names as values and are upper case, unlike the CW_
	/// entries around them.
	/// </summary>
	public const string MSG_READ 				= "MSG_READ";
	public const string MSG_SHOWN				= "MSG_SHOWN";
	/// <summary>
	/// The server-prefixed sprite sheet keys (serverSpriteSheet and its HD form) are separate from
	/// CW_SPRITE_SHEET, so one record can hold values under both without overwriting either.
	/// </summary>
	public const string CW_SPRITE_SHEET_SERVER	= "serverSpriteSheet";
	public const string CW_IMAGE				= "image";
	public const string CW_IMAGE_SPRITE			= "imageSprite";
	public const string CW_CROP_HALF_GROWN_IMAGE= "cropHalfGrownImage";
	public const string CW_CROP_FULL_GROWN_IMAGE= "cropFullGrownImage";
	/// <summary>
	/// CW_BUNDLE_NAME and CW_PREFAB_NAME use snake_case values, a third spelling pattern in this
	/// group that lookups must match character for character.
	/// </summary>
	public const string CW_BUNDLE_NAME = "bundle_name";
	public const string CW_PREFAB_NAME = "prefab_name";

	/// <summary>
	/// The four stage image keys end in 1 to 4, the same numbers as the HERO_STAGES enum below. For
	/// example, heroImageStage followed by (int)HERO_STAGES.EVOLVE gives heroImageStage2, the value
	/// of CW_HERO_IMAGE_STAGE2.
	/// </summary>
	public const string CW_HERO_IMAGE_STAGE1	= "heroImageStage1";
	public const string CW_HERO_IMAGE_STAGE2	= "heroImageStage2";
	public const string CW_HERO_IMAGE_STAGE3	= "heroImageStage3";
	public const string CW_HERO_IMAGE_STAGE4	= "heroImageStage4";
	public const string CW_CRATE_BANNER_IMAGE   = "crateBannerImage";
	
	public const string CW_OFFER_MAIN_PAGE_IMAGE= "offerImage";
	public const string CW_SPRITE_SHEET_HD_SERVER= "serverSpriteSheetHD";
	
	#region Hub
	public const string CW_ZONE_ID				= "zoneId";
	/// <summary>
	/// CW_CONTINENT_ID stores its data under cityId, so raw data keyed through it appears under
	/// that word and not under continent.
	/// </summary>
	public const string CW_CONTINENT_ID			= "cityId";
	public const string CW_LOOT_ITEM_ID			= "lootItemId";
	public const string CW_REQ_MOB_SIZE			= "reqMobSize";
	public const string CW_REQ_ENERGY			= "reqEnergy";
	/// <summary>
	/// The required-item keys are reqItem1 to reqItem3, but their counts are named reqCountItem1 to
	/// reqCountItem3, with Count before Item, so the count key can't be built by appending Count to
	/// the item key.
	/// </summary>
	public const string CW_REQ_ITEM_1			= "reqItem1";
	public const string CW_REQ_ITEM_2			= "reqItem2";
	public const string CW_REQ_ITEM_3			= "reqItem3";
	public const string CW_REQ_ITEM_1_COUNT		= "reqCountItem1";
	public const string CW_REQ_ITEM_2_COUNT		= "reqCountItem2";
	public const string CW_REQ_ITEM_3_COUNT		= "reqCountItem3";
	public const string CW_ATTEMPT_COUNT_1		= "attemptCount1";
	public const string CW_ATTEMPT_COUNT_2		= "attemptCount2";
	public const string CW_ATTEMPT_COUNT_3		= "attemptCount3";
	/// <summary>
	/// The stored text is masterSkill1 to masterSkill3, and masterSkillSet for the set key, which
	/// differs from the MASTERY spelling in the constant names; raw data uses the shorter form.
	/// </summary>
	public const string CW_MASTERY_SKILL_1		= "masterSkill1";
	public const string CW_MASTERY_SKILL_2		= "masterSkill2";
	public const string CW_MASTERY_SKILL_3		= "masterSkill3";
	public const string CW_IS_OVERLAP_ALLOWED	= "isOverlapAllowed";
	public const string CW_DEV_STRING			= "devString";
	public const string CW_SORT_ORDER			= "sortOrder";
	public const string CW_MAX_COUNT			= "maxCount";
	public const string CW_REGION_ID			= "regionId";
	public const string CW_HARVEST_ITEM_ID		= "harvestItemId";
	public const string CW_TARGET_ITEM			= "targetItem";
	public const string CW_COMPLETION_COUNT		= "completionCount";
	public const string CW_REWARD_DIAMONDS		= "rewardDiamonds";
	public const string CW_REWARD_COINS			= "rewardCoins";
	public const string CW_REWARD_ITEM			= "rewardItem";
	public const string CW_TARGET_VALUE			= "targetValue";
	public const string CW_TARGET_LEVEL			= "targetLevel";
	public const string CW_ITEM_SET				= "itemSet";
	public const string CW_CATEGORY_CODE		= "categoryCode";
	public const string CW_6WAVES_APPLE_PRODUCT_ID= "sixWavesAppleProductId";
	public const string CW_ATTACK_SET			= "attackSet";
	public const string CW_DEFENSE_SET			= "defenseSet";
	public const string CW_ISO_LAYER			= "isoLayer";
	public const string CW_ARMY_CAPACITY		= "armyCapacity";
	public const string CW_ENERGY				= "energy";
	public const string CW_STAMINA				= "stamina";
	public const string CW_6WAVES_APPLE_PRODUCT_ID_HD = "sixWavesAppleProductIdHD";
	public const string CW_QUANTITY				= "quantity";
	public const string CW_ATTEMPT_COUNT_SET	= "attemptCountSet";
	public const string CW_MASTERY_SKILL_SET	= "masterSkillSet";
	/// <summary>
	/// The probability keys use underscores (probability_1 to probability_4). The three reward item
	/// keys hold rewqrd_item_1 to rewqrd_item_3, which must be matched exactly as written.
	/// </summary>
	public const string CW_PROBABLITY_1			= "probability_1";
	public const string CW_PROBABLITY_2			= "probability_2";
	public const string CW_PROBABLITY_3			= "probability_3";
	public const string CW_PROBABLITY_4			= "probability_4";
	public const string CW_REWARD_ITEM_1		= "rewqrd_item_1";
	public const string CW_REWARD_ITEM_2		= "rewqrd_item_2";
	public const string CW_REWARD_ITEM_3		= "rewqrd_item_3";
	
	/// <summary>
	/// The hero keys are short generic words (level, grade, xp, mastery, evolution, skill), so in
	/// one dictionary they occupy the same entries as any other field of that name. CW_HERO_NAME is
	/// itemName, the same text as CW_ITEM_NAME, so both constants address one entry.
	/// </summary>
	public const string CW_HERO_LEVEL = "level";
	public const string CW_HERO_ORDER = "cardOrder";
	public const string CW_HERO_GRADE = "grade";
	public const string CW_HERO_XP = "xp";
	public const string CW_HERO_MASTERY = "mastery";
	public const string CW_HERO_NAME = "itemName";
	public const string CW_HERO_EVOLUTION = "evolution";
	public const string CW_FULLPORTRAIT1_OFFSET = "fullPortrait1Offset";
	public const string CW_FULLPORTRAIT2_OFFSET = "fullPortrait2Offset";
	public const string CW_FULLPORTRAIT3_OFFSET = "fullPortrait3Offset";
	public const string CW_FULLPORTRAIT4_OFFSET = "fullPortrait4Offset";
	public const string CW_HERO_IS_SUMMONABLE	= "isSummonable";
	public const string CW_HERO_SKILL			= "skill";
	public const string CW_SKILL_TYPE			= "skillType";
	public const string CW_DESCRIPTION			= "description";
	
	/// <summary>
	/// The server portrait keys are serverFullPortrait1 to 4, distinct from the fullPortraitNOffset
	/// keys above, so a record can hold an image and an offset for each stage.
	/// </summary>
	public const string CW_PORTRAIT_1_SERVER = "serverFullPortrait1";
	public const string CW_PORTRAIT_2_SERVER = "serverFullPortrait2";
	public const string CW_PORTRAIT_3_SERVER = "serverFullPortrait3";
	public const string CW_PORTRAIT_4_SERVER = "serverFullPortrait4";
	
	public const string CW_PARENT_HUB			= "parentHub";
	public const string CW_HUB_ID				= "hubId";
	public const string CW_JOB_CHEST			= "jobChest";
	
	public const string CW_HERO_DROP_PCT		= "heroDropPct";
	
	public const string CW_ITEM_NAME_MULTI_LINGUAL = "itemNameMultiLingual";
	public const string CW_SHORT_DESC_MULTI_LINGUAL	= "shortDescMultiLingual";
	public const string CW_LONG_DESC_MULTI_LINGUAL	= "longDescMultiLingual";
	public const string CW_DESCRIPTION_MULTI_LINGUAL = "descriptionMultiLingual";
	/// <summary>
	/// CW_IS_VIP_ITEM holds isVIPItem, the same text as CW_IS_VIPITEM declared near the end of the
	/// class, so the two names are interchangeable in lookups.
	/// </summary>
	public const string CW_IS_VIP_ITEM = "isVIPItem";
	public const string CW_BONUS_TEXT = "bonusText";
	public const string CW_PRODUCT_ID = "productId";
	/// <summary>
	/// Offer item keys pair as itemN and itemNCount for N from 1 to 5, so the count key is the item
	/// key with Count appended.
	/// </summary>
	public const string CW_ITEM_1 = "item1";
	public const string CW_ITEM_1_COUNT  = "item1Count";
	public const string CW_ITEM_2 = "item2";
	public const string CW_ITEM_2_COUNT  = "item2Count";
	public const string CW_ITEM_3 = "item3";
	public const string CW_ITEM_3_COUNT  = "item3Count";
	public const string CW_ITEM_4 = "item4";
	public const string CW_ITEM_4_COUNT  = "item4Count";
	public const string CW_ITEM_5 = "item5";
	public const string CW_ITEM_5_COUNT  = "item5Count";
	public const string CW_OFFER_LIFE_TIME = "offerLifeTime";
	
	public const string CW_CHAMPION_TYPE = "championType";
	public const string CW_SELECTED_TYPE = "selectedType";
	public const string CW_MIN = "min";
	public const string CW_MAX = "max";
	/// <summary>
	/// CW_SELECTED_FEILD stores selectedField, so the raw data and the constant name are spelled
	/// differently.
	/// </summary>
	public const string CW_SELECTED_FEILD = "selectedField";
	/// <summary>
	/// Unlike the COM_ pair that shares 1129, regenInterval and currentUpgradeLevel are different
	/// strings, so on the CW_ side the two values stay in separate entries.
	/// </summary>
	public const string CW_REGEN_INTERVAL         = "regenInterval";
	public const string CW_MAX_UPGRADE_LEVEL = "maxUpgradeLevel";
	public const string CW_CURRENT_UPGRADE_LEVEL = "currentUpgradeLevel";
	/// <summary>
	/// CW_DOWNLOADED_ITEMS is PascalCase (DownloadedItems), unlike the camelCase keys around it. A
	/// case-sensitive dictionary treats downloadedItems as a different key.
	/// </summary>
	public const string CW_IS_DOWNLOADED_IMAGE = "isDownloadedImage";
	public const string CW_DOWNLOADED_ITEMS = "DownloadedItems";
	/// <summary>
	/// The attack range keys pack the slot number before Max or Min (att2Max, att1Min), and the
	/// chance limits end in Pct; all four attack keys need the exact casing shown.
	/// </summary>
	public const string CW_MAX_ATTACK_2 = "att2Max";
	public const string CW_MIN_ATTACK_2 = "att2Min";
	public const string CW_MAX_ATTACK_1 = "att1Max";
	public const string CW_MIN_ATTACK_1 = "att1Min";
	public const string CW_MINCHANCEPCT = "minChancePct";
	public const string CW_MAXCHANCEPCT = "maxChancePct";
	public const string CW_MAXMASTERY = "maxMastery";
	public const string CW_FEED_XP = "feedXp";
	public const string CW_REQUIRED_ATTACK = "requiredAttackScore";
	public const string CW_REQUIRED_DEFENSE = "requiredDefenseScore";
	public const string CW_HERO_1 = "hero1";
	public const string CW_REQUIRED_MANA = "requiredMana";	
	#endregion 

	//** UI Keys
	public const string UI_ITEM_NAME					= "f5";
	/// <summary>
	/// UI_ keys are f plus a number and form their own family, separate from the COM_ and GSI_
	/// numbers. Defense is f12 before attack at f13, while the current values swap that order
	/// (attack f200, defense f201). The hero fields run from f131 to f137, and required mana jumps
	/// to f306.
	/// </summary>
	public const string UI_DEFENSE						= "f12";
	public const string UI_ATTACK						= "f13";
	public const string UI_ATTACK_CURRENT				= "f200";
	public const string UI_DEFENSE_CURRENT				= "f201";
	public const string UI_LEVEL						= "f131";
	public const string UI_ORDER						= "f132";
	public const string UI_GRADE						= "f133";
	public const string UI_XP							= "f134";
	public const string UI_EVOLUTION					= "f135";
	public const string UI_MASTERY						= "f136";
	public const string UI_SKILL						= "f137"; 	
	public const string UI_REQUIRED_MANA				= "f306";

	//** Server Response Keys **//
	public const string GSI_PROCESS_UPDATES		= "i1";
	/// <summary>
	/// GSI_ keys are i plus a decimal number. The first block mostly runs from i1 to i76 in order,
	/// but GSI_ELASTIC_URL (i3426) is declared among them, so numeric neighbours are not always
	/// declared together.
	/// </summary>
	public const string GSI_PROCESS_TEST_UPDATES= "i2";
	public const string GSI_COMMANDS_LIST		= "i3";
	public const string GSI_USER_DATA			= "i4";
	public const string GSI_LIVE_CATALOG_VERSION= "i5";
	public const string GSI_TEST_CATALOG_VERSION= "i6";
	public const string GSI_DOWNLOAD_URL		= "i7";
	public const string GSI_ELASTIC_URL        		= "i3426";
	public const string GSI_TRAN_RESULT			= "i8";
	public const string GSI_ERROR_DETAILS		= "i9";
	public const string GSI_USER_EXISTS			= "i10";
	public const string GSI_DEFAULT_USER		= "i11";
	public const string GSI_FIGHTS_LOST			= "i12";
	public const string GSI_SKILL_ATTACK		= "i13";
	public const string GSI_SKILL_STAMINA		= "i14";
	public const string GSI_MOB_SIZE			= "i15";
	public const string GSI_STAMINA				= "i16";
	public const string GSI_DIAMONDS			= "i17";
	public const string GSI_SKILL_HEALTH		= "i18";
	public const string GSI_SKILL_FARMING		= "i19";
	public const string GSI_HEALTH				= "i20";
	public const string GSI_SKILL_POINTS		= "i21";
	public const string GSI_COINS				= "i22";
	public const string GSI_SKILL_DEFENSE		= "i23";
	public const string GSI_HIT_KILLS			= "i24";
	public const string GSI_HIT_DEATHS			= "i25";
	public const string GSI_REPUTATION			= "i26";
	public const string GSI_FIGHTS_WON			= "i27";
	public const string GSI_LEVEL				= "i28";
	public const string GSI_UID					= "i29";
	public const string GSI_DEVICE_ID			= "i30";
	public const string GSI_USERNAME			= "i31";
	public const string GSI_EXP_CURRENT_LEVEL	= "i32";
	public const string GSI_EXP_NEXT_LEVEL		= "i33";
	public const string GSI_EXPERIENCE			= "i34";
	public const string GSI_DEVICE_TYPE			= "i35";
	public const string GSI_MUST_UPGRADE		= "i36";
	public const string GSI_OPTIONAL_UPGRADE	= "i37";
	public const string GSI_IS_TEST_DEVICE		= "i38";
	public const string GSI_REG_IP				= "i39";
	public const string GSI_DEVICE_EXISTS		= "i40";
	public const string GSI_RECOVER_NAME		= "i41";
	public const string GSI_REG_TIME			= "i42";
	public const string GSI_LC_USERNAME			= "i43";
	public const string GSI_SYNCH_TIME			= "i44";
	/// <summary>
	/// The per-platform version and upgrade keys i45 to i50 are separate from the platform-neutral
	/// ones, i51 to i53; a value stored under one set is not found under the other.
	/// </summary>
	public const string GSI_IPHONE_CURRENT_VERSION = "i45";
	public const string GSI_IPHONE_MANDATORY_VERSION = "i46";
	public const string GSI_ANDROID_CURRENT_VERSION = "i47";
	public const string GSI_ANDROID_MANDATORY_VERSION = "i48";
	public const string GSI_IPHONE_UPGRADE_URL 	= "i49";
	public const string GSI_ANDROID_UPGRADE_URL	= "i50";
	public const string GSI_CURRENT_VERSION		= "i51";
	public const string GSI_MANDATORY_VERSION	= "i52";
	public const string GSI_UPGRADE_URL			= "i53";
	public const string GSI_MAP_LEVEL			= "i54";
	public const string GSI_TRAN_ID				= "i55";
	public const string GSI_ITEM_DATA			= "i56";
	public const string GSI_ITEM_ID				= "i57";
	public const string GSI_INSTANCE_ID			= "i58";
	public const string GSI_TIME_STAMP			= "i59";
	public const string GSI_DISPLAY_INFO		= "i60";
	public const string GSI_STORED				= "i61";
	public const string GSI_INVENTORY_DATA		= "i62";
	public const string GSI_DISP_X				= "i63";
	public const string GSI_DISP_Y				= "i64";
	public const string GSI_DISP_FLIPPED		= "i65";
	public const string GSI_USER_MARKET_DATA	= "i66";
	public const string GSI_ITEM_COUNT			= "i67";
	public const string GSI_SERVER_TIME			= "i68";
	public const string GSI_SERVER_STAMP		= "i69";
	public const string GSI_TEST_NOTICE			= "i70";
	public const string GSI_ONLINE_RAID_LIST	= "i71";
	public const string GSI_ACTIVE_RAID_LIST	= "i72";
	public const string GSI_PASSIVE_RAID_LIST	= "i73";
	public const string GSI_RAID_LIST			= "i74";
	public const string GSI_BUFFER_RAID_LIST	= "i75";
	public const string GSI_SKILL_ENERGY		= "i76";
	/// <summary>
	/// GSI_SAVE_PIN and GSI_EMAIL (i187, i188) are declared before GSI_ENERGY (i99), which opens a
	/// run up to i112; the next run starts at i120.
	/// </summary>
	public const string GSI_SAVE_PIN        	= "i187";
	public const string GSI_EMAIL        		= "i188";
	public const string GSI_ENERGY				= "i99";
	public const string GSI_HEALTH_CAP			= "i100";
	public const string GSI_STAMINA_CAP			= "i101";
	public const string GSI_ENERGY_CAP			= "i102";
	public const string GSI_PVP_DIRTY			= "i103";
	public const string GSI_ONLINE_THRESHOLD	= "i104";
	public const string GSI_ACTIVE_THRESHOLD	= "i105";
	public const string GSI_PASSIVE_THRESHOLD	= "i106";
	public const string GSI_ONLINE_RAID_LIST_SIZE = "i107";
	public const string GSI_ACTIVE_RAID_LIST_SIZE = "i108";
	public const string GSI_LEVEL_VARIANCE		= "i109";
	public const string GSI_MOB_SIZE_VARIANCE	= "i110";
	public const string GSI_WOUNDED_THRESHOLD	= "i111";
	public const string GSI_RAID_INDEX_LIMIT	= "i112";
	public const string GSI_MAX_REPUTATION_BONUS= "i120";
	public const string GSI_HIT_LIST_FEES		= "i121";
	public const string GSI_MINIMUM_BOUNTY		= "i122";
	public const string GSI_BUY_SELL_RATIO		= "i123";
	public const string GSI_BANK_DEPOSIT_CHARGE = "i124";
	public const string GSI_STAMINA_REGEN       = "i125";
	public const string GSI_ENERGY_REGEN		= "i127";
	public const string GSI_SKILL_PER_LEVEL		= "i128";
	public const string GSI_ATTACK_SKILL_UNIT	= "i129";
	public const string GSI_ATTACK_UNIT_BONUS	= "i130";
	public const string GSI_DEFENSE_SKILL_UNIT	= "i131";
	public const string GSI_DEFENSE_UNIT_BONUS	= "i132";
	public const string GSI_STAMINA_SKILL_UNIT	= "i133";
	public const string GSI_STAMINA_UNIT_BONUS	= "i134";
	public const string GSI_HEALTH_SKILL_UNIT	= "i135";
	public const string GSI_HEALTH_UNIT_BONUS	= "i136";
	public const string GSI_PVP_ATTACK_SCORE	= "i137";
	public const string GSI_PVP_DEFENSE_SCORE	= "i138";
	public const string GSI_ATTDEF_DAMPENING	= "i139";
	public const string GSI_NO_STAMINA			= "i140";
	public const string GSI_ATTACKER_WOUNDED	= "i141";
	public const string GSI_DEFENDER_WOUNDED	= "i142";
	public const string GSI_PVP_ATTACK_EQ		= "i143";
	public const string GSI_PVP_DEFENSE_EQ		= "i144";
	public const string GSI_ATTACKER_WINS		= "i146";
	public const string GSI_NEWS				= "i147";
	public const string GSI_CROPS_RAZED			= "i148";
	public const string GSI_ESTATE_VANDALIZED	= "i149";
	public const string GSI_DAMAGED				= "i150";
	public const string GSI_NEWS_TYPE			= "i151";
	public const string GSI_LEVEL_CASH_MULT     = "i152";
	public const string GSI_LEVEL_UP            = "i153";
	public const string GSI_LEVEL_UP_DIAMONDS   = "i154";
	public const string GSI_LEVEL_UP_SKILL      = "i155";
	public const string GSI_KO_THRESHOLD        = "i156";
	public const string GSI_ON_HIT_LIST         = "i157";
	public const string GSI_BOUNTY              = "i158";
	/// <summary>
	/// GSI_HIT_LIST is i160 and GSI_BOUNTY i158. i159 is not defined here, and GSI_HIT_LIST_KO
	/// (i179) is declared further down.
	/// </summary>
	public const string GSI_HIT_LIST            = "i160";
	public const string GSI_NOT_ENOUGH_DELTA_COINS = "i161";
	public const string GSI_BOUNTY_EXISTS       = "i162";
	public const string GSI_NEWS_ID             = "i163";
	public const string GSI_ATTACK_DAMAGE       = "i164";
	public const string GSI_DEFENSE_DAMAGE      = "i165";
	public const string GSI_PVP_REP_MULT      	= "i166";
	public const string GSI_PVP_VILLAIN_DEF     = "i167";
	public const string GSI_PVP_VILLAIN_ATT     = "i168";
	public const string GSI_PVP_BUILDING_DEF    = "i169";
	public const string GSI_PVP_ATTACKER_DAT    = "i170";
	public const string GSI_PVP_DEFENDER_DAT    = "i171";
	public const string GSI_BANK_COINS        	= "i172";
	public const string GSI_ENERGY_SKILL_UNIT   = "i173";
	public const string GSI_ENERGY_UNIT_BONUS   = "i174";
	public const string GSI_REP_CAP             = "i180";
	public const string GSI_NEWS_AVAILABLE      = "i181";
	public const string GSI_POLL_INTERVAL       = "i182";
	public const string GSI_FARM_PLOT_LIMIT     = "i183";
	public const string GSI_FARM_PLOT_NEXT_LEVEL     = "i184";
	public const string GSI_BOOST_CODE     = "i185";
	public const string GSI_SKILL_RESET_COST = "i186";
	
	public const string GSI_HIT_LIST_KO         = "i179";
	public const string GSI_SOLDIER_LIMIT       = "i198";
	public const string GSI_SOLDIER_PRICE       = "i199";
	public const string GSI_ZONE_DATA           = "i201";
	public const string GSI_JOB_ID              = "i202";
	public const string GSI_ATTEMPTS            = "i203";
	public const string GSI_JOB_EXP_VARIANCE    = "i204";
	public const string GSI_JOB_COINS_VARIANCE  = "i205";
	public const string GSI_ZONE_ID             = "i206";
	public const string GSI_REWARD_ITEM         = "i207";
	public const string GSI_REWARD_COINS        = "i208";
	public const string GSI_REWARD_EXP          = "i209";
	public const string GSI_MASTERY_LEVEL       = "i210";
	public const string GSI_JOB_COUNT           = "i211";
	public const string GSI_JOB_NEW_MASTERY     = "i212";
	public const string GSI_ZONE_NEW_MASTERY    = "i213";
	public const string GSI_LOOT_SUCCESS        = "i214";
	public const string GSI_REWARD_SKILL        = "i215";
	public const string GSI_BULK_DATA           = "i216";
	public const string GSI_DIAMONDS_TO_COIN_RATIO = "i217";
	/// <summary>
	/// The five daily bonus keys run from i218 to i222, so bonus n is i followed by 217 + n. The
	/// bonus data key is i230, not i223.
	/// </summary>
	public const string GSI_DAILY_BONUS_1		= "i218";
	public const string GSI_DAILY_BONUS_2		= "i219";
	public const string GSI_DAILY_BONUS_3		= "i220";
	public const string GSI_DAILY_BONUS_4		= "i221";
	public const string GSI_DAILY_BONUS_5		= "i222";
	public const string GSI_DAILY_BONUS_DATA	= "i230";
	/// <summary>
	/// The summon status keys are i3438, i3440, i3442 and i3443, declared out of order; i3439 and
	/// i3441 are not used by any constant here.
	/// </summary>
	public const string GSI_DAILY_SUMMON_REMAINING_TIME        = "i3440";
	public const string GSI_USER_SUMMON_DATA        = "i3438";
	public const string GSI_SUMMON_CURRENT_TIER        = "i3442";
	public const string GSI_SUMMON_CURRENT_TIER_REMAINING_TIME        = "i3443";
		
	
	/// <summary>
	/// The summon tier keys are declared out of numeric order: tier i5008, time i5007 and cost
	/// i5006, then title and description at i5009 and i5010.
	/// </summary>
	public const string GSI_SUMMON_TIER = "i5008";
	public const string GSI_SUMMON_TIER_TIME = "i5007";
	public const string GSI_SUMMON_TIER_COST = "i5006";
	public const string GSI_SUMMON_TIER_TITLE = "i5009";
	public const string GSI_SUMMON_TIER_DESC = "i5010";
	
	/// <summary>
	/// GSI_DAILY_BONUS_TYPE is i355, far from the day and amount keys at i805 and i806 declared on
	/// either side of it.
	/// </summary>
	public const string GSI_CURRENT_BONUS_DAY	= "i805";
	public const string GSI_DAILY_BONUS_TYPE	= "i355";
	public const string GSI_DAILY_BONUS_AMOUNT	= "i806";		
	public const string GSI_STAMINA_MAX_SKILL_POINTS = "i808";
	public const string GSI_HEALTH_MAX_SKILL_POINTS = "i809";
	
	// Market Keys
	public const string GSI_HEALTH_COINS		= "i232";
	public const string GSI_HEALTH_COINS_MULT	= "i233";
	public const string GSI_MARKET_LOCKED_LEVELS = "i235";
	public const string GSI_ECON_JOB_COINS		= "i238";
	public const string GSI_ECON_JOB_EXP		= "i239";
	public const string GSI_ECON_FARM_COINS		= "i241";	
	public const string GSI_ECON_FARM_EXP		= "i242";
	public const string GSI_MAX_CASH_PROPERTY_DAYS = "i269";
	public const string GSI_PUSH_DAYS			= "i277";
	public const string GSI_PUSH_LAUNCH_COUNT	= "i278";
	public const string GSI_WEATHER_CENTER		= "i315";
	/// <summary>
	/// The weather keys cover a centre and four corners. The centre is i315, while the corners take
	/// i3227 to i3230 in the order top-left, bottom-left, top-right, bottom-right, so adding 0 to 3
	/// to i3227 walks the left column first.
	/// </summary>
	public const string GSI_WEATHER_TOP_LEFT	= "i3227";
	public const string GSI_WEATHER_BOTTOM_LEFT	= "i3228";
	public const string GSI_WEATHER_TOP_RIGHT	= "i3229";
	public const string GSI_WEATHER_BOTTOM_RIGHT	= "i3230";
	
	/// <summary>
	/// The three FAD keys are i296, i305 and i289, and the MCLICK pair is i311 and i312, so neither
	/// group can be reached by stepping from its first key.
	/// </summary>
	public const string GSI_FAD_CODE			= "i296";
	public const string GSI_FAD_ON				= "i305";
	public const string GSI_FAD_STAMP			= "i289";
	public const string GSI_MCLICK_CODE			= "i311";
	public const string GSI_MCLICK_STAMP		= "i312";
	
	public const string GSI_MINIMUM_BOUNTY_2	= "i314";
	public const string GSI_OFFER_CODE			= "i282";
	public const string GSI_REGION_ID			= "i280";
	public const string GSI_LEADER_BOARD_DATA	= "i322";
	
	/// <summary>
	/// The social keys are scattered: friends list i323, Facebook id i334, then i337 to i342 and
	/// invite status i344; i343 is not defined here.
	/// </summary>
	public const string GSI_FRIENDS_LIST		= "i323";
	public const string GSI_FACEBOOK_ID			= "i334";
	public const string GSI_FACEBOOK_INVITE_DATA = "i337";
	public const string GSI_FACEBOOK_FRIEND_ID	= "i338";
	public const string GSI_FACEBOOK_CONNECT_COMPLETE = "i339";
	public const string GSI_FACEBOOK_CONNECT_DATA = "i340";
	public const string GSI_SOCIAL_NEWS			= "i341";
	public const string GSI_SOCIAL_NEWS_AVAILABLE = "i342";
	
	public const string GSI_FACEBOOK_INVITE_STATUS = "i344";
	public const string GSI_MIN_RAID_REP		= "i256";
	public const string GSI_ALLOW_WOUNDED		= "i257";
	public const string GSI_NEXT_HEALTH_SECONDS	= "i258";
	public const string GSI_NEXT_STAMINA_SECONDS = "i259";
	public const string GSI_NEXT_ENERGY_SECONDS	= "i260";
	public const string GSI_INVALID_ACCOUNT		= "i266";
	public const string GSI_CLIENT_TIMEOUT		= "i270";
	public const string GSI_REVIEW_URL			= "i273";
	public const string GSI_BOUNTY_DEFENDER_NAME	= "i275";
	
	public const string GSI_NEXT_SOLDIER_LEVEL	= "i300";		
	public const string GSI_CLAIM_SELF_BOUNTY	= "i301";
	public const string GSI_HITLIST_TOO_EARLY	= "i304";
	
	/// <summary>
	/// GSI_QUEST_LOG and GSI_QUEST_DATA are i330 and i331, while the quest gift keys jump to i711
	/// and i712 and the completion keys follow at i332 and i333.
	/// </summary>
	public const string GSI_QUEST_LOG			= "i330";
	public const string GSI_QUEST_DATA			= "i331";
	
	
	public const string GSI_QUEST_GIFT_DATA 		= "i711";
	public const string GSI_QUEST_GIFT_DAY 		= "i712";
	
	
	
	public const string GSI_IS_COMPLETE			= "i332";
	public const string GSI_REWARD_DIAMONDS		= "i333";
	
	public const string GSI_PVP_HERO_DEF = "i345";
	public const string GSI_PVP_HERO_ATT = "i346";
	
	public const string GSI_HERO_LEVEL = "i347";
	public const string GSI_HERO_INFO = "i348";
	public const string GSI_ARMY_CAPACITY = "i349";
	public const string GSI_BUILDING_ENERGY_CAP = "i350";
	
	public const string GSI_MAX_ANIM_CHARACTER_I = "i353";
	public const string GSI_HELP_URL = "i356";
	public const string GSI_NEWS_URL = "i357";
	
	/// <summary>
	/// GSI_SYSTEM_NEWS_CONTENTS holds i359, the same key as GSI_IPAD_REVIEW_URL near the end of the
	/// class, so both names read one response field.
	/// </summary>
	public const string GSI_SYSTEM_NEWS_CONTENTS	 = "i359";
	public const string GSI_SYSTEM_NEWS_COUNTER		 = "i360";
	
	/// <summary>
	/// The ban and chat keys run from i363 to i373 without gaps, and the chat ban settings continue
	/// later from i442 to i450.
	/// </summary>
	public const string GSI_BAN 					= "i363";
	public const string GSI_CHAT_TIME_STAMP			= "i364";
	public const string GSI_CHAT_SPAM_LIMIT			= "i365";
	public const string GSI_CHAT_BUFFER_SIZE		= "i366";
	public const string GSI_CHAT_MAX_LENGTH			= "i367";
	public const string GSI_CHAT_SPAM_DETECTED		= "i368";
	public const string GSI_CHAT_DISPLAY_TIME		= "i369";
	public const string GSI_CHAT_CHANNEL			= "i370";
	public const string GSI_CHAT_MESSAGE			= "i371";
	public const string GSI_CHAT_BLOCK				= "i372";
	public const string GSI_CHAT_POLL_INTERVAL		= "i373";
	
	public const string GSI_PUBLIC_INV_KEY 			= "i402";
	public const string GSI_DUPLICATE_OP			= "i407";
	
	public const string GSI_OP_FLAG			        = "i408";
	public const string GSI_OPS_LIST                = "i409";
	public const string GSI_OP_VALUE                = "i411";
	public const string GSI_DELTA_MOB_SIZE          = "i414";
	public const string GSI_OPS_ENABLED             = "i420";
	
	/// <summary>
	/// The private-message keys run from i430 to i437, skip i438, then resume at i439 and i441;
	/// GSI_PM_RECEIVER_ID sits apart at i509 among the guild keys.
	/// </summary>
	public    const string GSI_PM_TIME_STAMP		    = "i430";
	public    const string GSI_PM_MESSAGE				= "i431";
	public    const string GSI_PM_MESSAGE_MAX_LENGTH	= "i432";
	public    const string GSI_PM_SUBJECT				= "i433";
	public    const string GSI_PM_SUBJECT_MAX_LENGTH	= "i434";
	public    const string GSI_PM_TYPE					= "i435";
	public    const string GSI_PM_SPAM_LIMIT			= "i436";
	public    const string GSI_PM_SPAM_DETECTED		    = "i437";
	public    const string GSI_PM_DISPLAY_TIME		    = "i439";
	
	public    const string GSI_PM_DATA			 	= "i441";
	
	public    const string GSI_CHAT_BAN_VOTING_TIME	= "i442";
	public    const string GSI_CHAT_BAN_VOTE_LIMIT		= "i443";
	public    const string GSI_CHAT_BAN_INTERVAL		= "i444";
	public    const string GSI_CHAT_SYSTEM_USER_NAME	= "i445";
	public    const string GSI_CHAT_SYSTEM_MESSAGE		= "i446";
	public    const string GSI_CHAT_MESSAGE_TYPE		= "i447";
	public    const string GSI_CHAT_ANNOUNCE_INTERVAL	= "i448";
	public    const string GSI_CHAT_BANNED_TIME			= "i449";
	public    const string GSI_CHAT_IGNORE_TIME			= "i450";
	
	/// <summary>
	/// The guild keys mostly climb from i451, with gaps at i462, i467 to i476, i516 and i518 to
	/// i519. Not every number in the range is a defined key, and i509 in the middle belongs to a
	/// private-message key.
	/// </summary>
	public    const string GSI_GUILD_ID = "i451";
	public    const string GSI_GUILD_NAME = "i452";
	public    const string GSI_GUILD_NAME_LC = "i453";
	public    const string GSI_GUILD_DESC = "i454";
	public    const string GSI_GUILD_WAR_POINTS = "i455";
	public    const string GSI_GUILD_MEMBER_COUNT = "i456";
	public    const string GSI_GUILD_LEADER_ID = "i457";
	public    const string GSI_GUILD_LEADER_NAME = "i458";
	public    const string GSI_GUILD_VP_ID = "i459";
	public    const string GSI_GUILD_VP_NAME = "i460";
	public    const string GSI_GUILD_WAR_WINS = "i461";
	public    const string GSI_GUILD_CREATE_TIME = "i463";
	public    const string GSI_GUILD_CREATE_COST = "i464";
	public    const string GSI_GUILD_MIN_CREATE_LEVEL = "i465";
	public    const string GSI_GUILD_INVALID_NAME = "i466";
	public    const string GSI_GUILD_INVALID_DESC = "i477";
	public    const string GSI_GUILD_NAME_MAX_LENGTH = "i478";
	public    const string GSI_GUILD_DESC_MAX_LENGTH = "i479";
	public    const string GSI_GUILD_MAX_MEMBERS = "i480";
	public    const string GSI_GUILD_NAME_PROFANE = "i481";
	public    const string GSI_GUILD_DESC_PROFANE = "i482";
	public    const string GSI_GUILD_NAME_TAKEN = "i483";
	public    const string GSI_GUILD_RANK = "i484";
	public    const string GSI_GUILD_JOIN_TIME = "i485";
	public    const string GSI_GUILD_INFO = "i486";
	public    const string GSI_GUILD_MEMBERS_INFO = "i487";
	public    const string GSI_GUILD_NAME_MIN_LENGTH = "i488";
	public    const string GSI_GUILD_DESC_MIN_LENGTH = "i489";
	public    const string GSI_GUILD_LIST = "i490";
	public    const string GSI_GUILD_PAGE_SIZE = "i491";
	public    const string GSI_GUILD_LAST_PAGE = "i492";
	public    const string GSI_GUILD_RANK_TITLE = "i493";
	public    const string GSI_GUILD_RANK_MIN_WPS = "i494";
	public    const string GSI_GUILD_RANK_SUPPLY_COUNT = "i495";
	public    const string GSI_GUILD_RANK_SUPPLY_QUALITY = "i496";
	public    const string GSI_GUILD_FOUND = "i497";
	public    const string GSI_GUILD_MEMBER_FOUND = "i498";
	public    const string GSI_GUILD_NOT_VALID_MEMBER = "i499";
	public    const string GSI_GUILD_MEMBER_INFO = "i500";
	public    const string GSI_GUILD_VP_PERMISSIONS = "i501";
	public    const string GSI_GUILD_RENAME_COST = "i502";
	public    const string GSI_GUILD_PERMISSION_FAIL = "i503";
	public    const string GSI_GUILD_REQUEST_SPAM_LIMIT = "i504";
	public    const string GSI_GUILD_REQUESTER_ID = "i505";
	public    const string GSI_GUILD_ALREADY_MEMBER = "i506";
	
	public    const string GSI_GUILD_REQUESTS = "i507";
	public    const string GSI_GUILD_REQUEST_TOO_EARLY = "i508";
	public    const string GSI_PM_RECEIVER_ID = "i509";
	public    const string GSI_GUILD_ALREADY_REJECTED = "i510";
	public    const string GSI_GUILD_REQUEST_MISMATCH = "i511";
	public    const string GSI_CACHE_BUSY = "i512";
	public    const string GSI_CHAT_MIN_LEVEL	= "i513";
	public    const string GSI_GUILD_MEMBER_IDS = "i514";
	public    const string GSI_GUILD_MIN_JOIN_LEVEL = "i515";
	public    const string GSI_GUILD_IS_FULL = "i517";
	public    const string GSI_GUILD_REQUEST_ID = "i520";
	public    const string GSI_GUILD_RANK_SETTINGS = "i521";
	public    const string GSI_GUILD_APPLICATION = "i522";
	public    const string GSI_GUILD_REQUEST_CANCELED = "i523";
	public    const string GSI_GUILD_DUPLICATE_APPLICATION = "i524";
	public    const string GSI_USER_NOT_IN_GUILD = "i525";
	public    const string GSI_GUILD_OWNER_KICK_ATTEMPT = "i526";
	public    const string GSI_GUILD_SELF_KICK_ATTEMPT = "i527";
	public    const string GSI_GUILD_ALREADY_VP = "i528";
	public    const string GSI_GUILD_NOT_VP = "i529";
	public    const string GSI_GUILD_DISBANDED = "i530";
	public    const string GSI_GUILD_MAX_VPS = "i531";
	public    const string GSI_GUILD_VP_COUNT = "i532";
	public    const string GSI_GUILD_VPS_FULL = "i533";
	public    const string GSI_ALLIANCE_CHAT_BLOCK = "i534";
	
	/// <summary>
	/// The supply and gift keys run from i535 to i562 with i540 and i541 unused. The send, display
	/// and open limits come in supply/gift pairs on adjacent numbers.
	/// </summary>
	public    const string GSI_SUPPLY_SETTINGS = "i535";
	public    const string GSI_SUPPLY_SETTINGS_MULT_1 = "i536";
	public    const string GSI_SUPPLY_SETTINGS_MULT_2 = "i537";
	public    const string GSI_SUPPLY_SEND_MAX = "i538";
	public    const string GSI_GIFT_SEND_MAX = "i539";
	public    const string GSI_SUPPLY_LIST = "i542";
	public    const string GSI_SUPPLY_TYPE = "i543";
	
	public    const string GSI_SUPPLY_LIMIT_EXCEEDED = "i544";
	public    const string GSI_SUPPLY_DUPLICATE = "i545";
	public    const string GSI_GIFT_LIMIT_EXCEEDED = "i546";
	public    const string GSI_RECEIVER_NAME = "i547";
	public    const string GSI_SENDER_NAME = "i548";
	public    const string GSI_SUPPLY_SEND_COUNT = "i549";
	public    const string GSI_GIFT_SEND_COUNT = "i550";
	public    const string GSI_DAY_COUNTER = "i551";
	public    const string GSI_SUPPLY_DISPLAY_MAX = "i552";
	public    const string GSI_GIFT_DISPLAY_MAX = "i553";
	public    const string GSI_SUPPLY_OPEN_MAX = "i554";
	public    const string GSI_GIFT_OPEN_MAX = "i555";
	public    const string GSI_SUPPLY_OPEN_COUNT = "i556";
	public    const string GSI_GIFT_OPEN_COUNT = "i557";
	public    const string GSI_GIFT_DUPLICATE = "i558";
	public    const string GSI_OPEN_LIMIT_EXCEEDED = "i559";
	public    const string GSI_OPEN_EXPIRED = "i560";
	public    const string GSI_ITEM_LIST = "i561";
	public    const string GSI_RETURN_ID = "i562";
	
	/// <summary>
	/// The war keys climb from i564, but GSI_WAR_START_TIME and GSI_WAR_END_TIME jump to i651 and
	/// i652. i580 in the gap belongs to GSI_ALREADY_AT_WAR, declared much further down.
	/// </summary>
	public    const string GSI_WAR_CHALLENGE_EXPIRY = "i564";
	public    const string GSI_WAR_PREPARE_PERIOD = "i565";
	public    const string GSI_WAR_BATTLE_PERIOD = "i566";
	public    const string GSI_WAR_HISTORY_PERIOD = "i567";
	public    const string GSI_WAR_CHEST_PCT = "i568";
	public    const string GSI_WAR_WINNER_COINS_PCT = "i569";
	public    const string GSI_WAR_LOSER_COINS_PCT = "i570";
	public    const string GSI_WAR_SPLIT_EVEN_PCT = "i571";
	public    const string GSI_WAR_SPLIT_LEVEL_PCT = "i572";
	public    const string GSI_WAR_SPLIT_WP_PCT = "i573";
	public    const string GSI_WAR_COINS_FOR_BONUS_DIAMOND = "i574";
	public    const string GSI_WAR_POINTS_LEVEL_MULT = "i575";
	public    const string GSI_WAR_MIN_MEMBERS = "i576";
	public    const string GSI_ENEMY_GUILD_FOUND = "i577";
	public    const string GSI_ENEMY_ALREADY_AT_WAR = "i578";
	public    const string GSI_NOT_ENOUGH_MEMBERS = "i579";
	public    const string GSI_WAR_ID = "i589";
	public    const string GSI_WAR_TARGET_NAME = "i590";
	public    const string GSI_WAR_TARGET_GUILD_ID = "i591";
	public    const string GSI_WAR_DUPLICATE_CHALLENGE = "i592";
	public    const string GSI_WAR_IDS = "i593";
	public    const string GSI_WAR_STATUS = "i594";
	public    const string GSI_WAR_PREP_START_TIME = "i595";
	public    const string GSI_WAR_START_TIME = "i651";
	public    const string GSI_WAR_END_TIME = "i652";
	public    const string GSI_WAR_DATA = "i596";
	public    const string GSI_GUILD_VP_IDS = "i597";
	public    const string GSI_ENEMY_NOT_ENOUGH_MEMBERS = "i598";
	public    const string GSI_WAR_CHALLENGE_EXPIRED = "i599";
	public    const string GSI_WAR_PLAYERS = "i600";
	public    const string GSI_WAR_LIST = "i601";
	public    const string GSI_WAR_GLOBAL_PAGE_SIZE = "i602";
	public    const string GSI_WAR_CHEST_COINS = "i603";
	public    const string GSI_WAR_CHEST_DIAMONDS = "i604";
	public    const string GSI_WAR_ALREADY_ACCEPTED = "i605";
	public    const string GSI_WAR_STARTER_BATTLES_WON = "i606";
	public    const string GSI_WAR_TARGET_BATTLES_WON = "i607";
	public    const string GSI_WAR_STARTER_WAR_POINTS = "i608";
	public    const string GSI_WAR_TARGET_WAR_POINTS = "i609";
	public    const string GSI_WAR_BATTLES_WON = "i610";
	public    const string GSI_WAR_BATTLES_LOST = "i611";
	public    const string GSI_WAR_STARTER_BATTLES_LOST = "i612";
	public    const string GSI_WAR_TARGET_BATTLES_LOST = "i613";
	public    const string GSI_WAR_WINNER_GUILD = "i614";
	public    const string GSI_WAR_TARGET_GUILD_NAME = "i615";
	public    const string GSI_WPEQ_POTENTIAL = "i623";
	public    const string GSI_WAR_TARGET_LEADER_NAME = "i624";
	public    const string GSI_WAR_COMPLETED = "i625";
	
	/// <summary>
	/// The username length keys are i786 and i787, declared beside unrelated crop and war keys, so
	/// they are found by name rather than by neighbourhood.
	/// </summary>
	public    const string GSI_USERNAME_MIN_LENGTH = "i786";
	public    const string GSI_USERNAME_MAX_LENGTH = "i787";
	public    const string GSI_CROP_ITEM_ID				= "i628";
	public    const string GSI_ILLEGAL_OPERATION			= "i629";
	public    const string GSI_CROP_TIMESTAMP				= "i667";
	public    const string GSI_WAR_TYPE						= "i677";
	public    const string GSI_WAR_STAMINA_CHECK			= "i679";
	public    const string GSI_WAR_TYPE_DD					= "i684";
	public    const string GSI_WAR_SKILL_RESET_LIMIT		= "i691";
	
	/// <summary>
	/// The crop state keys run from i698 to i704 in one unbroken block: already planted, planted,
	/// crop ids, then the four states empty, immature, wilted and processed.
	/// </summary>
	public const string GSI_ALREADY_PLANTED			= "i698";
	public const string GSI_PLANTED					= "i699";
	public const string GSI_CROP_ITEM_IDS			= "i700";
	public const string GSI_EMPTY					= "i701";
	public const string GSI_IMATURE					= "i702";
	public const string GSI_WILTED					= "i703";
	public const string GSI_PROCESSED				= "i704";
	
	public const string	GSI_INVALID_EMAIL_ADDRESS	= "i692";
	public const string GSI_INTERNAL_SERVER_ERROR	= "i693";
	public const string GSI_WAR_PREP_LOCK_FLAG		= "i644";
	public const string GSI_FORCE_WAR_COOLDOWN_DURATION	= "i645";
	public const string GSI_FORCE_WAR_COST			= "i646";
	public const string GSI_FORCE_WAR_PROTECTION_DURATION	= "i647";
	public const string GSI_FW_LAST_SENT_TIMESTAMP	= "i648";
	public const string GSI_FW_LAST_RECEIVED_TIMESTAMP	= "i649";
	public const string GSI_WAR_STAMINA_LIMIT			= "i678";
	public const string GSI_QUEST_EMAIL					= "i695";
	public const string GSI_WIN_COUNT					= "i705";

	public const string GSI_ATTACK_COUNT				= "i709";
	public const string GSI_MAX_LEVEL_CAP 				= "i715";
    
    public const string GSI_SDB_PREDICATE_LIMIT = "i720";
    public const string GSI_CRATE_ID = "i722";
    public const string GSI_ITEM_TYPE = "i727";
    public const string GSI_USER_APP_LANGUAGE = "i773"; 
    
    public const string GSI_CONFIRM_ITEM			= "i759";
    
	public const string GSI_BONUS_ITEM				= "i760";
	public const string GSI_FORCED_CATALOG_UPDATE	= "i766";
	public const string GSI_CATALOG_ITEMS			= "i767";
	
	/// <summary>
	/// GSI_ENABLED_LANGUAGES is i3226, directly before the weather corner keys at i3227, though the
	/// two are declared far apart.
	/// </summary>
	public const string GSI_ENABLED_LANGUAGES = "i3226";
    public const string GSI_SPLASH_IMAGE = "i772";
	
	public const string GSI_PRIVATE_CHAT_BLOCK				= "i788";
	public const string GSI_MESSAGE_ID						= "i780";
	public const string GSI_TUTORIAL_BATTLE_EXPIRY			= "i784";
	
	public const string GSI_EXPIRY_TIME					= "i789";
	
	public const string GSI_USER_RENAME_COST = "i776";
	
    /// <summary>
    /// The leaderboard keys run from i810 to i814 without gaps.
    /// </summary>
    public const string GSI_LB_HONOR_POINTS  = "i810";
    public const string GSI_LB_LEAGUE_TOURNAMENT   = "i811";
    public const string GSI_LB_LEAGUE_STARS        = "i812";
    public const string GSI_LB_PREVIOUS_TOURNAMENT = "i813";
    public const string GSI_LB_ALLIANCE            = "i814";
    
    
    
    /// <summary>
    /// The hero and champion keys start at i2000. The hand, leader and champion slots are i2001,
    /// i2002 and i2005 to i2008, and the settings run from i2011 to i2021, where i2016 is
    /// GSI_NEW_HEROES, declared later.
    /// </summary>
    public const string GSI_HERO_DATA				= "i2000";
	public const string GSI_USER_LEFT_HAND			= "i2001";
	public const string GSI_USER_RIGHT_HAND			= "i2002";
	public const string GSI_USER_BATTLE_LEADER		= "i2005";
	public const string GSI_CHAMPION_ASSIGNMENT_RESULT 	= "i2006";
	public const string GSI_USER_CHAMPIONS 			= "i2007";
	public const string GSI_USER_HEROES				= "i2008";
	
	public const string GSI_ENHANCE_SETTINGS		= "i2011";
	public const string GSI_EVOLUTION_SETTINGS		= "i2012";
	public const string GSI_ALTAROFHERO_SETTINGS	= "i2013";
	public const string GSI_SUMMON_SETTINGS			= "i2014";
	public const string GSI_ENHANCEMENT_TABLE		= "i2015";
	public const string GSI_HERO_EVOLUTION			= "i2017";
	public const string GSI_PURE_ENHANCEMENT		= "i2018";
	public const string GSI_ORDER_MATCH_COUNT		= "i2019";
	public const string GSI_FEEDER_MAX_ENHANCED		= "i2020";
	public const string GSI_TARGET_MAX_ENHANCED		= "i2021";
	/// <summary>
	/// The XP settings use a fixed five-step rarity order (common, uncommon, rare, epic, legendary)
	/// at i3003 to i3007 and again for mastery salvage at i3015 to i3019. The evolution XP keys
	/// i3008 to i3011 follow a four-step base, plus, plus-plus, master order.
	/// </summary>
	public const string GSI_DEFAULT_XP 				= "i3001";
	public const string GSI_CURRENT_XP_SALVAGE_PCT		= "i3002";
	public const string GSI_RARITY_XP_COMMON_PCT		= "i3003";
	public const string GSI_RARITY_XP_UNCOMMON_PCT	= "i3004";
	public const string GSI_RARITYXPRAREPCT			= "i3005";
	public const string GSI_RARITYXPEPICPCT			= "i3006";
	public const string GSI_RARITYXPLEGENDARYPCT		= "i3007";
	public const string GSI_EVOLUTIONXPBASEPCT		= "i3008";
	public const string GSI_EVOLUTIONXPPLUSPCT		= "i3009";
	public const string GSI_EVOLUTIONXPPLUSPLUSPCT	= "i3010";
	public const string GSI_EVOLUTIONXPMASTERPCT		= "i3011";
	public const string GSI_PUREENHANCEMENTBONUSCHANCEPCT		= "i3012";
	public const string GSI_PUREENHANCEMENTBONUSXPPCT			= "i3013";
	public const string GSI_ORDERMATCHBONUSXPPCT		= "i3014";
	public const string GSI_COMMONMASTERYSALVAGEPCT	= "i3015";
	public const string GSI_UNCOMMONMASTERYSALVAGEPCT		= "i3016";
	public const string GSI_RAREMASTERYSALVAGEPCT	= "i3017";
	public const string GSI_EPICMASTERYSALVAGEPCT	= "i3018";
	public const string GSI_LEGENDARYMASTERYSALVAGEPCT	= "i3019";
	public const string GSI_BASECOST 				= "i3020";
	public const string GSI_COSTPERLEVELTIMESFEEDERS	= "i3021";
	public const string GSI_FEEDERSALVAGEAVAILABLEPCT	= "i3022";
	/// <summary>
	/// The max-level and XP tables follow the same rarity order: max levels i3023 to i3027 and XP
	/// i3029 to i3033, with i3028 unused, so rarity index r (0 for common) gives i3023 + r or i3029
	/// + r.
	/// </summary>
	public const string GSI_MAXLEVELCOMMON			= "i3023";
	public const string GSI_MAXLEVELUNCOMMON				= "i3024";
	public const string GSI_MAXLEVELRARE			= "i3025";
	public const string GSI_MAXLEVELEPIC			= "i3026";
	public const string GSI_MAXLEVELLEGENDARY		= "i3027";
	public const string GSI_COMMONXP				= "i3029";
	public const string GSI_UNCOMMONXP				= "i3030";
	public const string GSI_RAREXP					= "i3031";
	public const string GSI_EPICXP					= "i3032";
	public const string GSI_LEGENDARYXP				= "i3033";
	/// <summary>
	/// The mastery caps cover five rarities of four stages each, from i3045 to i3064. With rarity r
	/// (0 for common) and stage s (0 for base, 3 for master), the key is i followed by 3045 + 4r +
	/// s; for example, rare plus is 3045 + 8 + 1 = i3054, and legendary master is i3064.
	/// </summary>
	public const string GSI_COMMONMASTERYCAPBASE				= "i3045";
	public const string GSI_COMMONMASTERYCAPPLUS				= "i3046";
	public const string GSI_COMMONMASTERYCAPPLUSPLUS				= "i3047";
	public const string GSI_COMMONMASTERYCAPMASTER				= "i3048";
	public const string GSI_UNCOMMONMASTERYCAPBASE				= "i3049";
	public const string GSI_UNCOMMONMASTERYCAPPLUS				= "i3050";
	public const string GSI_UNCOMMONMASTERYCAPPLUSPLUS				= "i3051";
	public const string GSI_UNCOMMONMASTERYCAPMASTER				= "i3052";
	public const string GSI_RAREMASTERYCAPBASE				= "i3053";
	public const string GSI_RAREMASTERYCAPPLUS				= "i3054";
	public const string GSI_RAREMASTERYCAPPLUSPLUS				= "i3055";
	public const string GSI_RAREMASTERYCAPMASTER				= "i3056";
	public const string GSI_EPICMASTERYCAPBASE				= "i3057";
	public const string GSI_EPICMASTERYCAPPLUS				= "i3058";
	public const string GSI_EPICMASTERYCAPPLUSPLUS				= "i3059";
	public const string GSI_EPICMASTERYCAPMASTER				= "i3060";
	public const string GSI_LEGENDARYMASTERYCAPBASE				= "i3061";
	public const string GSI_LEGENDARYMASTERYCAPPLUS				= "i3062";
	public const string GSI_LEGENDARYMASTERYCAPPLUSPLUS				= "i3063";
	public const string GSI_LEGENDARYMASTERYCAPMASTER				= "i3064";
	/// <summary>
	/// The four slot unlock levels run from i3065 to i3068 (left hand, right hand, left guardian,
	/// right guardian), and health increase per mob is i3070.
	/// </summary>
	public const string GSI_LEFTHANDUNLOCKLEVEL                     = "i3065";
	public const string GSI_RIGHTHANDUNLOCKLEVEL                    = "i3066";
	public const string GSI_LEFTGUARDIANUNLOCKLEVEL                 = "i3067";
	public const string GSI_RIGHTGUARDIANUNLOCKLEVEL                = "i3068";
	public const string GSI_HEALTHINCPER_MOB						= "i3070";
	/// <summary>
	/// The evolution costs follow the rarity order from i3039 to i3043, with the per-level cost at
	/// i3044 just before the mastery caps begin at i3045.
	/// </summary>
	public const string GSI_COMMON_EVO_COST						= "i3039";
	public const string GSI_UNCOMMON_EVO_COST						= "i3040";
	public const string GSI_RARE_EVO_COST						= "i3041";
	public const string GSI_EPIC_EVO_COST						= "i3042";
	public const string GSI_LEGENDARY_EVO_COST						= "i3043";
	public const string GSI_COST_PER_CARD_LEVEL						= "i3044";
	
	public const string GSI_SUMMON_COST				= "i3132";
	public const string GSI_NEW_HEROES				= "i2016";
	public const string GSI_JOB_ATTEMPT_COUNT		= "i3137";
	public const string GSI_COMPLETED_JOB_COUNT		= "i3138";
	public const string GSI_USER_JOBS				= "i3139";
	public const string GSI_HUB_COMPLETE			= "i3150";
	public const string GSI_COMPLETED_HUBS			= "i3151";
	public const string GSI_ATTEMPTED_JOBS			= "i3152";
	public const string GSI_RECEIVED_HEROES			= "i3160";
	public const string GSI_PRE_ENHANCEMENT_HERO= "i3199";
	public const string GSI_PRE_EVOLUTION_HERO = "i3200";
	public const string GSI_PRE_EVOLUTION_FEEDER = "i3201";

    public const string GSI_SECURITY_ENABLED = "i3203";
    
	/// <summary>
	/// GSI_BATTLE_EXPIRED (i3218) and GSI_BATTLE_EXPIRE (i3244) are different keys despite nearly
	/// identical names, so a typo between them silently reads another field.
	/// </summary>
	public const string GSI_ATTACKER_HEALTH_DAMAGE = "i3212";
	public const string GSI_DEFENDER_HEALTH_DAMAGE = "i3213";
	public const string GSI_BATTLE_EXPIRED = "i3218";
	public const string GSI_USER_PIN_VALID = "i3219";
	public const string GSI_SERVER_OFFLINE = "i3216";
	public const string GSI_ALREADY_AT_WAR = "i580";
	public const string GSI_ALLOW_ONLY_FOR_WAR_OPPONENT = "i3240";
	public const string GSI_WAR_IN_PREP	= "i3241";
	public const string GSI_ALREADY_AT_WAR_ONLY_FOR_WAR_OPPONENT = "i3242";
	public const string GSI_ONLY_FOR_WAR_OPPONENT_DURING_WAR = "i3243";
	public const string GSI_BATTLE_EXPIRE = "i3244";
	
	/// <summary>
	/// The VIP tier settings run from i3248 to i3259. The badge and user VIP keys jump to i3288 to
	/// i3293, and GSI_CURRENCY (i3323) is declared between i3292 and i3293.
	/// </summary>
	public const string GSI_VIP_TIER_NUMBER = "i3248";
	public const string GSI_VIP_DOLLAR_THRESHOLD = "i3249";
	public const string GSI_VIP_ENERGY_TIMER_SPEEDUP = "i3250";
	public const string GSI_VIP_STAMINA_TIMER_SPEEDUP = "i3251";
	public const string GSI_VIP_OPS_COST_DISCOUNT = "i3252";
	public const string GSI_VIP_BONUS_GIFTS_RECEIVABLE_QUANTITY = "i3253";
	public const string GSI_VIP_BONUS_SUPPLIES_RECEIVABLE_QUANTITY = "i3254";
	public const string GSI_VIP_DAILY_BONUS_MULTIPLIER = "i3255";
	public const string GSI_VIP_ONE_TIME_GIFT_ITEM_TYPE = "i3256";
	public const string GSI_VIP_ONE_TIME_GIFT_ITEM_ID = "i3257";
	public const string GSI_VIP_ONE_TIME_GIFT_ITEM_QUANTITY = "i3258";
	public const string GSI_VIP_BADGE_COLOR = "i3259";
	public const string GSI_VIP_SHOW_BADGE_ON_CHAT = "i3288";
	public const string GSI_VIP_SHOW_BADGE_ON_SPY = "i3289";
	public const string GSI_USER_VIP_TIER = "i3290";
	public const string GSI_USER_CUMMULATIVE_USD_SPENDING = "i3291";
	public const string GSI_VIP_TIERS_CLIENT_SPECIFIC_DETAILS = "i3292";
	public const string GSI_CURRENCY = "i3323";
	public const string GSI_VIP_TIER_NUMBER_ATTAINED = "i3293";
    
	/// <summary>
	/// The honour keys are spread out: points i3245, attacker and defender data i3281 and i3282,
	/// win, lose and flee results i3283 to i3285, and the in-battle value i3287, leaving i3286
	/// unused.
	/// </summary>
	public const string GSI_HONOUR_PT = "i3245";
	
	public const string GSI_BUILDING_STAMINA_CAP="i3246";
	public const string GSI_OFFERS="i3260";
	public const string GSI_OFFER_EXPIRE="i3272";
	public const string GSI_ATTACKER_HONOUR_DATA="i3281";
	public const string GSI_DEFENDER_HONOUR_DATA="i3282";
	
	public const string GSI_HONOUR_PT_WIN="i3283";
	public const string GSI_HONOUR_PT_LOSE="i3284";
	public const string GSI_HONOUR_PT_FLEE="i3285";
	
	public const string GSI_HONOUR_PT_DURING_BATTLE="i3287";
	
    public const string GSI_USER_ALREADY_REPORTED = "i3342";
    public const string GSI_USER_VOTES_END = "i3343";
    
    public const string GSI_BASE_HEALTH = "i3348";
    
    public const string GSI_CROP_LAST_FARMED_TIME = "i3300";
    public const string GSI_REWARD_ITEM_COUNT = "i3390";
    
    public const string GSI_USER_CROPS_STOCK = "i3306";
    
	/// <summary>
	/// GSI_GUILD_STATUS is a response key, distinct from the GUILD_STATUS_ strings "1" to "3" near
	/// the top; the latter are the values that key's field can be compared with.
	/// </summary>
	public const string GSI_GUILD_STATUS = "i3295";
	public const string GSI_GUILD_JOIN_FLAG = "i3296";
	public const string GSI_GUILD_HONOUR_PT = "i3298";
	public const string GSI_GUILD_SIGIL_ID = "i3457";
	
	public const string GSI_FLEE_STAMINA_COST			= "i3305";
	
	/// <summary>
	/// The account and session keys run from i3308 to i3314, with GSI_GENDER at i3311 inside that
	/// range, and GSI_REGISTERED_WITH_SAME_EMAIL at i3319 apart from the rest.
	/// </summary>
	public const string GSI_GENDER 						= "i3311";
	public const string GSI_DID							= "i3308";
	public const string GSI_USER_SESSION_DATA			= "i3309";
	public const string GSI_USER_VALID_DID				= "i3310";
	public const string GSI_SESSION_ID					= "i3312";
	public const string GSI_USER_VALID_SESSION			= "i3313";
	public const string GSI_EMAIL_EXISTS				= "i3314";
	public const string GSI_REGISTERED_WITH_SAME_EMAIL	= "i3319";
	
	public const string GSI_CHEST_REWARD_GOLD			= "i3328";
	public const string GSI_COMPLETED_ZONES				= "i3385";
	public const string GSI_USER_JOBS_DATA				= "i3386";
	public const string GSI_ZONE_COMPLETE				= "i3387";
	
	public const string GSI_GIFT_LIMIT_EXCEEDED_PER_PERSON = "i3400";
	public const string GSI_INVALID_USERNAME			= "i3401";
	
    /// <summary>
    /// BATTLE_COMPLETE and BATTLE_INCOMPLETE are ints 1 and 2, while GSV_BATTLE_COMPLETED and
    /// GSV_BATTLE_NOT_COMPLETED further down hold the strings "1" and "2". Equals between a boxed
    /// int 1 and the string "1" is false, so comparisons must use the family whose type matches the
    /// parsed value.
    /// </summary>
    public const int BATTLE_COMPLETE    = 1;
    public const int BATTLE_INCOMPLETE  = 2;
	/// <summary>
	/// The battle participant keys start at i3082, but GSI_PROC (i3084) is declared in the
	/// champions region below. GSI_PROC_LEADER through GSI_PROC_ARMY run from i3087 to i3090 in
	/// leader, hands, guardians, army order.
	/// </summary>
	public const string GSI_ATTACK_SCORE			= "i3082";
	public const string GSI_DEFENSE_SCORE			= "i3083";
	public const string GSI_PROC_HERO				= "i3085";
	public const string GSI_HEALTH_SHIELD			= "i3086";
	public const string GSI_PROC_LEADER				= "i3087";
	public const string GSI_PROC_HANDS				= "i3088";
	public const string GSI_PROC_GUARDIANS			= "i3089";
	public const string GSI_PROC_ARMY				= "i3090";
	public const string GSI_ARMY_TYPE				= "i3091";
	public const string GSI_HERO_TYPE				= "i3093";
	public const string GSI_MODIFIER				= "i3094";
	public const string GSI_NUMBER_INSTANCE			= "i3095";
	public const string GSI_ADDITION_BUFF			= "i3096";
	public const string GSI_DEDUCTION_BUFF			= "i3097";
	public const string GSI_ATTACKER				= "i3098";
	public const string GSI_DEFENDER				= "i3099";
	public const string GSI_SKILL_ID				= "i3100";
	public const string GSI_CURRENT_PLAYER_HEALTH	= "i3102";
	public const string GSI_ENEMY_PLAYER_HEALTH		= "i3103";
	public const string GSI_CURRENT_PLAYER_DAMAGE	= "i3104";
	public const string GSI_ENEMY_PLAYER_DAMAGE		= "i3105";
	public const string GSI_ATTACKER_BUFF			= "i3112";
	public const string GSI_DEFENDER_BUFF			= "i3113";
	public const string GSI_BUFF_COUNT				= "i3114";
	public const string GSI_BUFF_TYPE				= "i3115";
	public const string GSI_BUFF_ID					= "i3116";
	public const string GSI_CURRENT_PLAYER_SKILL	= "i3117";
	public const string GSI_ENEMY_PLAYER_SKILL		= "i3118";
	public const string GSI_PLAYER_HERO_INSTANCE	= "i3121";
	public const string GSI_ENEMY_HERO_INSTANCE		= "i3122";
	public const string GSI_ATTACKER_CHAMPIONS		= "i3124";
	public const string GSI_DEFENDER_CHAMPIONS		= "i3125";
	/// <summary>
	/// The battle step, data and id keys are i3128, i3133 and i3136, and the start and end times
	/// i3156 and i3157, so these are scattered and must be referenced by name.
	/// </summary>
	public const string GSI_BATTLE_STEP				= "i3128";
	public const string GSI_BATTLE_DATA				= "i3133";
	public const string GSI_BATTLE_ID				= "i3136";
	public const string GSI_BATTLE_START_TIME		= "i3156";
	public const string GSI_BATTLE_END_TIME			= "i3157";
	public const string GSI_SKILL_APPLY				= "i3175";
	public const string GSI_ORIGNAL_INSTANCE	    = "i3177";
	
	#region Tutorial Rewards
	/// <summary>
	/// The reward keys pair a single-attack value with a battle value: XP at i3183 and i3184, coins
	/// at i3185 and i3186, and war points at i3187 and i3188. The during/bonus pairs follow from
	/// i3190 to i3195.
	/// </summary>
	public const string GSI_REWARDS					= "i3182";
	public const string GSI_SINGLE_ATTACK_WIN_XP	= "i3183";
	public const string GSI_BATTLE_WIN_XP			= "i3184";
	public const string GSI_SINGLE_ATTACK_WIN_COINS = "i3185";
	public const string GSI_BATTLE_WIN_COINS		= "i3186";
	public const string GSI_SINGLE_ATTACK_WIN_WP	= "i3187";
	public const string GSI_BATTLE_WIN_WP			= "i3188";
	public const string GSI_STATS					= "i3189";
	
	public const string GSI_XP_DURING_BATTLE		= "i3190";
	public const string GSI_XP_BONUS				= "i3191";
	public const string GSI_COINS_DURING_BATTLE		= "i3192";
	public const string GSI_COINS_BONUS				= "i3193";
	public const string GSI_WP_DURING_BATTLE		= "i3194";
	public const string GSI_WP_BONUS				= "i3195";
	public const string GSI_BOUNTY_BONUS			= "i3196";
	/// <summary>
	/// GSI_BATTLE_DURATION is i757, far outside the i3182 to i3197 run it is declared in.
	/// </summary>
	public const string GSI_BATTLE_DURATION			= "i757";
	public const string GSI_BOUNTY_ALREADY_CLAIMED	= "i3197";
	
	#endregion
	
	/// <summary>
	/// GSI_WAR_ATTACK (i3205) is declared after the failure keys i3206 to i3209 that follow it
	/// numerically.
	/// </summary>
	public const string GSI_NOT_VALID_WAR_ATTACK		= "i3206";
	public const string GSI_NOT_ENOUGH_HEALTH			= "i3207";
	public const string GSI_NOT_ENOUGH_MOB_SIZE			= "i3208";
	public const string GSI_NOT_ENOUGH_CHAMPION			= "i3209";
	public const string GSI_WAR_ATTACK					= "i3205";
	/// <summary>
	/// The denizen expansion keys give expansion n (0 to 3) the key i followed by 3235 + n, so
	/// expansion 2 is i3237.
	/// </summary>
	public const string GSI_DENIZENS_COUNT_EXPANSION_0	= "i3235";
	public const string GSI_DENIZENS_COUNT_EXPANSION_1	= "i3236";
	public const string GSI_DENIZENS_COUNT_EXPANSION_2	= "i3237";
	public const string GSI_DENIZENS_COUNT_EXPANSION_3	= "i3238";
	
	public const string GSI_REMOVED_FEEDER_CARDS	= "i3317";
    public const string GSI_REMOVED_INSTANCES = "i3423";
    public const string GSI_STACKED_INSTANCE = "i3424";
    
    
	/// <summary>
	/// GSI_DATA (i3181) sits just below the tutorial reward block that starts at i3182, and
	/// GSI_IN_APP_IMAGE reuses i3406, noted below.
	/// </summary>
	public const string GSI_DATA					= "i3181";
	public const string GSI_VIP_GIFT_LIST			= "i3324";
	public const string GSI_GIFT_LIST				= "i3325";
	public const string GSI_IN_APP_IMAGE			= "i3406";
    
    
    // Power Meter
    public const string GSI_RAW_ATTACK_SCORE	    = "i3333";
    public const string GSI_RAW_DEFENSE_SCORE	    = "i3334";
    
    /// <summary>
    /// The sale keys run from i3349 to i3354; GSI_BASE_HEALTH (i3348), declared elsewhere, sits
    /// just below them.
    /// </summary>
    public const string GSI_SALES_LIST				= "i3349";
	public const string GSI_ENABLE_SALE				= "i3350";
	public const string GSI_SALE_ID					= "i3351";
	public const string GSI_ASSET_DETAILS			= "i3352";
	public const string GSI_SALE_SHOP_IMAGE			= "i3353";
	public const string GSI_SALE_HUD_IMAGE			= "i3354";
	public const string GSI_USER_PREVIOUS_CHAMPIONS = "i3384";
	
	
	
	public const string GSI_ID					= "i3402";
	public const string GSI_NAME				= "i3403";
	public const string GSI_NAME_MULTI_LINGUAL	= "i3404";
	public const string GSI_NAME_MULTI_LINGUAL_TEXT	= "i3405";
	/// <summary>
	/// GSI_GUI_IMAGE_1 holds i3406, the same key as GSI_IN_APP_IMAGE, so both names read one
	/// response field. i3407 is unused and the short description keys start at i3408.
	/// </summary>
	public const string GSI_GUI_IMAGE_1				= "i3406";
	public const string GSI_SHORT_DESCRIPTION	= "i3408";
	public const string GSI_SHORT_DESCRIPTION_MULTI_LINGUAL	= "i3409";
	public const string GSI_SHORT_DESCRIPTION_MULTI_LINGUAL_TEXT	= "i3410";
	/// <summary>
	/// The product fields run from i3411 to i3419, skipping i3414 between price and discount.
	/// </summary>
	public const string GSI_PRODUCT_TYPE		= "i3411";
	public const string GSI_PRODUCT_ID			= "i3412";
	public const string GSI_PRICE				= "i3413";	
	public const string GSI_DISCOUNT			= "i3415";
	public const string GSI_ENABLE				= "i3416";
	public const string GSI_IN_APP_SALE_VARIANTS	= "i3417";
	public const string GSI_IN_APP_PRODUCTS		= "i3418";
	public const string GSI_OFFER_PRODUCTS		= "i3419";
	
	public const string GSI_MIN_BRACKET_SIZE = "i3427";
	public const string GSI_MAX_BRACKET_SIZE = "i3428";
	public const string GSI_CROP_AVAILABLE_COUNT = "i3299";
	public const string GSI_HUB_COMPLETE_REWARDS = "i3430";
	public const string GSI_ALL_STORES_MAINTENANCE_PREP_MODE = "i3431";
	
	public const string GSI_DUPLICATE_RECEIPT		= "i3432";
	
	
	/// <summary>
	/// The league keys run from i3449 to i3474, but i3457 between GSI_LEAGUE_IMAGE and
	/// GSI_LEAGUE_STATUS_IN_FLEE belongs to GSI_GUILD_SIGIL_ID, declared far above. i3451, i3452,
	/// i3466 and i3467 are unused here.
	/// </summary>
	public const string GSI_LEAGUE_BONUS			= "i3449";
	public const string GSI_LEAGUE_STATUS			= "i3450";
	
	public const string GSI_LEAGUE_TOURNAMENT_REWARD = "i3453";
	

	public const string GSI_LEAGUE_CATEGORY			= "i3454";
	public const string GSI_LEAGUE_CATEGORY_SORT_ORDER			= "i3455";
	public const string GSI_LEAGUE_IMAGE			= "i3456";
	public const string GSI_LEAGUE_STATUS_IN_FLEE		= "i3458";
	public const string GSI_LEAGUE_STATUS_IN_WIN		= "i3459";
	public const string GSI_LEAGUE_STATUS_IN_LOSE		= "i3460";
	public const string GSI_USER_CURRENT_LEAGUE		= "i3461";
	public const string GSI_USER_TOURNAMENT_LEAGUE		= "i3462";
	public const string GSI_USER_TOURNAMENT_GROUP		= "i3463";
	public const string GSI_USER_LEAGUE_STARS		= "i3464";
	public const string GSI_LEAGUE_SETTINGS			= "i3465";
	
	public const string GSI_REWARD_LEAGUE_STARS			= "i3468";
	
	public const string GSI_LEAGUE_TOURNAMENT_SETTINGS  = "i3469";
	
	public const string GSI_TOURNAMENT_PENDING_REWARDS = "i3470";
	
	public const string	GSI_USER_POSITION				= "i3471";

	public const string	GSI_IS_IN_PREVIOUS_TOURNAMENT	= "i3472";
	
	public const string GSI_TOURNAMENT_REMAINING_TIME = "i3473";
	public const string GSI_TIME_TO_NEXT_TOURNAMENT = "i3474";
	
	public const string GSI_ITEM_PACK_MIN_LEVEL = "i3502";
	public const string GSI_ITEM_PACK_MAX_LEVEL = "i3503";
	
	public const string GSI_CIRTICAL_STRIKE = "i3508";
	
    /// <summary>
    /// The tournament placings 1 to 3 and the league movement values 0 to 2 reuse the same small
    /// ints, so GSV_PROMOTED and GSV_TOURNAMENT_WINNER_1 are both 1. Only the field being read
    /// tells which meaning applies.
    /// </summary>
    public const int GSV_TOURNAMENT_WINNER_1    = 1;
    public const int GSV_TOURNAMENT_WINNER_2    = 2;
    public const int GSV_TOURNAMENT_WINNER_3    = 3;
    public const int GSV_NO_CHANGE				= 0;
    public const int GSV_PROMOTED				= 1;
    public const int GSV_DEMOTED				= 2;
    
	/// <summary>
	/// The error-related keys use an s prefix instead of i (s1 to s4 and s6, with no s5), so in one
	/// response dictionary they can't collide with any GSI_ i-key.
	/// </summary>
	public const string GSI_SERVER_ERROR				= "s1";
	public const string GSI_SERVER_ERROR_CODE			= "s2";
	public const string GSI_SERVER_ERROR_DETAIL			= "s3";
	public const string GSI_SERVER_RETRY				= "s4";
	public const string GSI_CLIENT_ACTION				= "s6";
	
	public const string GSI_APP_BACKGROUND_RUNTIME		= "i803";
	
	public const string GSI_MESSAGE						= "i3331";
	public const string GSI_ARGS						= "i3332";
	
	/// <summary>
	/// The announcement keys are declared out of order: the container is i3436, while time, title
	/// and description are i3433 to i3435. GSI_CURRENT_UPGRADE_LEVEL follows at i3437.
	/// </summary>
	public const string	GSI_ANNOUNCEMENT					= "i3436";
	public const string	GSI_ANNOUNCEMENT_TIME			= "i3433";
	public const string	GSI_TITLE						= "i3434";
	public const string	GSI_DESC						= "i3435";

	/// <summary>
	/// This key shares its name stem with COM_CURRENT_UPGRADE_LEVEL (1129) and
	/// CW_CURRENT_UPGRADE_LEVEL, but the three live in separate families with unrelated values.
	/// </summary>
	public const string	GSI_CURRENT_UPGRADE_LEVEL		= "i3437";
	
	#region Server Events
	/// <summary>
	/// The server event timing keys run from i5011 to i5017 with i5014 unused, above the summon
	/// tier keys at i5006 to i5010.
	/// </summary>
	public const string GSI_START_TIME						= "i5011";
	public const string GSI_END_TIME						= "i5012";
	public const string GSI_DURATION						= "i5013";
	public const string GSI_GROUP_MEMBERS					= "i5015";
	public const string GSI_NEXT_CYCLE_DURATION				= "i5016";
	public const string GSI_LOCALIZATION_VERSION			= "i5017";
	
	/// <summary>
	/// GSI_EVENT_ID is i682, while the rest of the event keys sit from i3355 up, so the id cannot
	/// be found by stepping from GSI_EVENT_LIST.
	/// </summary>
	public const string GSI_EVENT_ID						= "i682";
	public const string GSI_EVENT_LIST						= "i3355";
	public const string GSI_EVENT_HUD_IMAGE					= "i3356";
	public const string GSI_EVENT_TITLE_IMAGE				= "i3357";
	public const string GSI_EVENT_BANNER_IMAGE				= "i3358";
	public const string GSI_EVENT_HEADING_DESIGN_IMAGE		= "i3359";
	public const string GSI_EVENT_LEADERBOARD_SCORE_IMAGE	= "i3360";
	public const string GSI_FACEBOOK_URL                	= "i3362";
	
	/// <summary>
	/// The reward rank bounds i3366 and i3367 are declared after the prizes they precede
	/// numerically, and i3377 between user rank and user event list is unused.
	/// </summary>
	public const string GSI_TOP_PRIZES                		= "i3368";
	public const string GSI_REWARD_INFO               		= "i3369";
	public const string GSI_EVENT_REWARD_1            		= "i3370";
	public const string GSI_EVENT_REWARD_2            		= "i3371";
	public const string GSI_EVENT_REWARD_3            		= "i3372";
	public const string GSI_EVENT_REWARD_PACKAGE      		= "i3373";
	public const string GSI_EVENT_COLOR               		= "i3374";
	public const string GSI_EVENT_REWARD_LIST         		= "i3375";
	public const string GSI_REWARD_MIN_RANK           		= "i3366";
	public const string GSI_REWARD_MAX_RANK           		= "i3367";
	public const string GSI_EVENT_USER_RANK           		= "i3376";
	public const string GSI_USER_EVENT_LIST           		= "i3378";
	public const string GSI_USER_EVENT_SCORE           		= "i3379";
	#endregion

	#region Champions Keys
	/// <summary>
	/// The mana keys run from i3482 to i3484, and the available attack keys follow at i3485 and
	/// i3486.
	/// </summary>
	public const string GSI_MANA = "i3482";
	public const string GSI_ATTACKER_MANA = "i3483";
	public const string GSI_DEFENDER_MANA = "i3484";
	public const string GSI_AVAILABLE_ARMY_ATTACKS = "i3485";
	public const string GSI_AVAILABLE_HERO_ATTACKS = "i3486";
	/// <summary>
	/// The turn counts cover attacker army, attacker hero, defender army and defender hero in that
	/// order, at i3487 to i3490.
	/// </summary>
	public const string GSI_ATTACKER_ARMY_TURNS = "i3487";
	public const string GSI_ATTACKER_HERO_TURNS = "i3488";
	public const string GSI_DEFENDER_ARMY_TURNS = "i3489";
	public const string GSI_DEFENDER_HERO_TURNS = "i3490";
	public const string GSI_ARMY_DAMAGE = "i3495";
	public const string GSI_WIN_RATIO = "i3480";
	public const string GSI_MY_PROC_RESULT = "i3119";
	public const string GSI_ENEMY_PROC_RESULT = "i3120";
	public const string GSI_ARMY_COUNTER_CHANCE = "i3497";
	public const string GSI_BATTLE_STEP_RESULT_AVAILABLE = "i3478";
	public const string GSI_PROC = "i3084"; //Participation in Battle Mechanism
	public const string GSI_AI_ATTACK_TYPE = "i3106";
	public const string GSI_NEW_STAKS = "i3107";
	public const string GSI_AI_ATTACK_CASE = "i3127";
	/// <summary>
	/// This key and GSI_RESPONSE_FOR_LEFT_HAND both resolve to i2031, so a switch over response
	/// keys can hold only one of them as a case.
	/// </summary>
	public const string GSI_ARMY_ATTACK_CASE = "i2031";
	public const string GSI_HERO_ATTACK_CASE = "i3131";
	public const string GSI_RESPONSE_FOR_ARMY = "i3145";
	public const string GSI_RESPONSE_FOR_HERO = "i3146";
	/// <summary>
	/// The per-slot keys follow the order leader, left hand, right hand, left guardian, right
	/// guardian. Attack cases are i2025 to i2029 and responses i2030 to i2034, so a slot's response
	/// key is its attack case plus 5.
	/// </summary>
	public const string GSI_LEADER_ATTACK_CASE = "i2025";
	public const string GSI_LEFT_HAND_ATTACK_CASE = "i2026";
	public const string GSI_RIGHT_HAND_ATTACK_CASE = "i2027";
	public const string GSI_LEFT_GUARDIAN_ATTACK_CASE = "i2028";
	public const string GSI_RIGHT_GUARDIAN_ATTACK_CASE = "i2029";
	public const string GSI_RESPONSE_FOR_LEADER = "i2030";
	public const string GSI_RESPONSE_FOR_LEFT_HAND = "i2031"; //Same as army attack case
	public const string GSI_RESPONSE_FOR_RIGHT_HAND = "i2032";
	public const string GSI_RESPONSE_FOR_LEFT_GUARDIAN = "i2033";
	public const string GSI_RESPONSE_FOR_RIGHT_GUARDIAN = "i2034";
	public const string GSI_EXTRA_HEROES = "i3076";
	public const string GSI_REWARD_HERO = "i3140";
	public const string GSI_HUB_JOBS = "i3141";
	public const string GSI_WIN_BOUNS_FACTOR = "i3142";
	public const string GSI_BATTLE_ATTACKER_WINS = "i3155";
	public const string GSI_BATTLE_OVER = "i3080";
	/// <summary>
	/// The stat change keys run from i5021 to i5023, next to the event keys; the similar digits in
	/// ERR_SMART_ERROR (5023) are a separate, unprefixed string.
	/// </summary>
	public const string GSI_INCREASE_ATTACK = "i5021";
	public const string GSI_INCREASE_DEFENSE = "i5022";
	public const string GSI_REDUCE_MANA = "i5023";
	
	#endregion
	
	
	/// <summary>
	/// These battle state values are strings "1" to "4". The first two repeat the numbers of the
	/// int BATTLE_COMPLETE pair above, so the type of the parsed field decides which constant to
	/// compare against.
	/// </summary>
	public const string GSV_BATTLE_COMPLETED				= "1";
	public const string GSV_BATTLE_NOT_COMPLETED			= "2";
	public const string GSV_BATTLE_FLEE_ZERO_STEP				= "3";
	public const string GSV_BATTLE_FLEE_NEXT_STEP				= "4";
	
	
	//Cheating Prevention Keys
	public const string GSI_SERVER_IP = "i781";
	
	public const string GSI_BATTLE_STAKE	="i3491";
	
	//Actions
	public const string GSV_ACTION_CONTINUE			= "continue";
	/// <summary>
	/// The client actions are lowercase words, so they compare equal only to lowercase text from
	/// the response.
	/// </summary>
	public const string GSV_ACTION_QUIT				= "quit";
	public const string GSV_ACTION_RECONNECT		= "reconnect";
	//** Server Response Values **//
	//** Boost Types
	//** Values
	public const int GSV_BOOST_INSTA_GROWTH      = 1;
	/// <summary>
	/// The boost type ints run from 1 to 5 with no zero, so an unset int matches no boost.
	/// </summary>
	public const int GSV_BOOST_RE_GROW           = 2;
	public const int GSV_BOOST_ENERGY            = 3;
	public const int GSV_BOOST_STAMINA           = 4;
	public const int GSV_BOOST_HEALTH            = 5;
	//** Offer Types
	//** Values
	public const int GSV_OFFER_FAD               = 1;
	/// <summary>
	/// The offer types are ints 1 and 2, while the matching code and stamp fields travel under the
	/// FAD and MCLICK GSI_ keys above.
	/// </summary>
	public const int GSV_OFFER_MCLICK            = 2;


	//** Wars **//
	public const int GSV_WAR_STATUS_NONE		= 1;
	/// <summary>
	/// War status starts at 1 for none, so 0 is not a named status; the war type, by contrast, uses
	/// 0 for unlimited.
	/// </summary>
	public const int GSV_WAR_STATUS_PREP		= 2;
	public const int GSV_WAR_STATUS_STARTED		= 3;
	public const int GSV_WAR_STATUS_COMPLETED	= 4;

	public const int GSV_WAR_TYPE_UNLIMITED		= 0;
	public const int GSV_WAR_TYPE_LIMITED		= 1;

	//** Values **//
	public const string GSV_DEVICE_IPHONE = "5000";
	/// <summary>
	/// The result and device codes are four-digit strings from 5000. GSV_RESULT_TRUE (5002) and
	/// GSV_RESULT_FALSE (5003) are strings, so a JSON boolean true equals neither; the field must
	/// be compared as text.
	/// </summary>
	public const string GSV_DEVICE_ANDROID = "5001";
	public const string GSV_RESULT_TRUE = "5002";
	public const string GSV_RESULT_FALSE = "5003";
	public const string GSV_RESULT_ERROR = "5004";
	public const string GSV_RESULT_OK = "5005";
	public const string GSV_SDB_ERR = "5006";
	public const string GSV_DATA_ERR = "5007";
	/// <summary>
	/// The news type codes continue the same string series: PvP 5008, hit list 5009, none 5010 and
	/// bounty claimed 5011.
	/// </summary>
	public const string GSV_NEWS_PVP = "5008";
	public const string GSV_NEWS_HIT_LIST = "5009";
	public const string GSV_NONE = "5010";
	
	public const string GSV_NEWS_BOUNTY_CLAIMED = "5011";
	
	public const string GSV_SOCIAL_NEWS_FB_INVITE = "5012";
	
	
	/// <summary>
	/// The guild permission names are lowercase words; accept and reject are shorter than the
	/// constant names suggest, so the raw text is accept, not accept_request.
	/// </summary>
	public const string GSV_GUILD_PERMISSION_KICK = "kick";
	public const string GSV_GUILD_PERMISSION_SET_NAME = "set_name";
	public const string GSV_GUILD_PERMISSION_SET_DESC = "set_desc";
	public const string GSV_GUILD_PERMISSION_MESSAGE_ALL = "message_all";
	public const string GSV_GUILD_PERMISSION_DISBAND = "disband";
	public const string GSV_GUILD_PERMISSION_ACCEPT_REQUEST = "accept";
	public const string GSV_GUILD_PERMISSION_REJECT_REQUEST = "reject";
	/// <summary>
	/// The guild ranks are ints from 1 for owner to 3, with no zero member, so an unset rank of 0
	/// matches none.
	/// </summary>
	public const int GSV_GUILD_RANK_OWNER = 1;
	public const int GSV_GUILD_RANK_VP = 2;
	public const int GSV_GUILD_RANK_DYNAMIC = 3;
	/// <summary>
	/// The supply types run from 1 to 5, and GIFT_FOR_VIP is 4. The GIFT_TYPE enum below numbers
	/// its members differently, so the two can't be cast into each other.
	/// </summary>
	public const int GSV_SUPPLY_TYPE_REGULAR = 1;
	public const int GSV_SUPPLY_TYPE_GIFT = 2;
	public const int GSV_SUPPLY_TYPE_TUTORIAL = 3;
	public const int GSV_SUPPLY_TYPE_GIFT_FOR_VIP = 4;
	public const int GSV_SUPPLY_TYPE_GIFT_RETENTION_INCENTIVE = 5;
	
	/// <summary>
	/// The supply quality ints reuse 1 to 3 for the guild levels and 4 for a gift, overlapping the
	/// supply type numbers, so only the field read tells them apart.
	/// </summary>
	public const int GSV_GUILD_SUPPLY_MEDIUM = 1;
	public const int GSV_GUILD_SUPPLY_GOOD = 2;
	public const int GSV_GUILD_SUPPLY_HIGH = 3;
	public const int GSV_SUPPLY_QUALITY_GIFT = 4;
	
	/// <summary>
	/// The chat channels are ints, while the chat message types further down are strings "0", "2"
	/// and "3", so the two families need different comparisons.
	/// </summary>
	public const int GSV_CHAT_CHANNEL_GLOBAL	= 1;
	public const int GSV_CHAT_CHANNEL_GUILD		= 2;

	/// <summary>
	/// The Facebook invite states take 5013 to 5016 and the three news kinds 5018 to 5020. 5017 is
	/// not defined here, and the illegal-operation flag is 5021.
	/// </summary>
	public const string GSV_FACEBOOK_INVITE_OPEN			= "5013";
	public const string GSV_FACEBOOK_INVITE_ACCEPTED		= "5014";
	public const string GSV_FACEBOOK_INVITE_PLAYING			= "5015";
	public const string GSV_FACEBOOK_INVITE_NONE			= "5016";
	
	public const string GSV_NEWS_ASSASSINATION			= "5018";
	public const string GSV_NEWS_HEIST					= "5019";
	public const string GSV_NEWS_SABOTAGE				= "5020";
	
	public const string GSV_ILLEGAL_OPERATION			= "5021";
	/// <summary>
	/// The private-message types are strings "1" to "19" with no "6". Guild join requests start at
	/// "7", and the GSV_OP_ values "1" to "3" further down are a different family.
	/// </summary>
	public const string GSV_PM_EMAIL							= "1";
	public const string GSV_PM_PAPAYA_INVITE					= "2";
	public const string GSV_PM_PAPAYA_INVITE_REWARD			= "3";
	public const string GSV_PM_FACEBOOK_INVITE				= "4";
	public const string GSV_PM_FACEBOOK_INVITE_REWARD		= "5";

	public const string GSV_PM_GUILD_JOIN_REQUEST			= "7";

	public const string GSV_PM_GUILD_JOIN_REQUEST_DENIED	= "8";

	public const string GSV_PM_GUILD_JOIN_REQUEST_ACCEPTED	= "9";

	public const string GSV_PM_GUILD_MEMBER_KICKED			= "10";

	public const string GSV_PM_GUILD_MEMBER_PROMOTED		= "11";

	public const string GSV_PM_GUILD_MEMBER_DEMOTED			= "12";

	public const string GSV_PM_GUILD_OWNER_APPOINTED		= "13";

	public const string GSV_PM_GUILD_ANNOUNCEMENT			= "14";
	
	public const string GSV_PM_GUILD_DISBANDED				= "15";
	public const string GSV_PM_GUILD_WAR_CHALLENGE			= "16";
	public const string	GSV_PM_ADMIN							= "17";
	public const string GSV_PM_GUILD_WAR_CHALLENGE_ACCEPTED	= "18";
	public const string GSV_PM_WAR_CHEST_LOOT				= "19";

	
	
	#region Announcement
	
	
	/// <summary>
	/// The chat message types are "0", "2" and "3"; no "1" is defined, so a message carrying "1"
	/// matches none of these constants.
	/// </summary>
	public const string GSV_CHAT_MESSAGE_TYPE_GENERAL		= "0";
	public const string GSV_CHAT_MESSAGE_TYPE_SYSTEM		= "2";
	public const string GSV_CHAT_MESSAGE_TYPE_ANNOUNCE		= "3";

	#endregion
	
	
	#region Illegal Operation
	
	/// <summary>
	/// The operation codes are strings "1" to "3", separate from the news codes GSV_NEWS_HEIST and
	/// GSV_NEWS_SABOTAGE (5019, 5020), which have similar names.
	/// </summary>
	public const string GSV_OP_HEIST						= "1";
	public const string GSV_OP_SABOTAGE						= "2";
	public const string GSV_OP_ASSASSINATE					= "3";
	#endregion
	
	/// <summary>
	/// These two lowercase words select between two versions of some value; comparisons must match
	/// them exactly.
	/// </summary>
	public const string GSV_PREVIOUS						= "previous";
	public const string GSV_CURRENT							= "current";	
    
    public enum REQUEST_TYPE 
    {
        /// <summary>
        /// Every member has an explicit value and None is 0, so default(REQUEST_TYPE) is None and
        /// adding a member can't shift the existing numbers.
        /// </summary>
        None = 0,
        Poller = 1,
        Chat = 2,
        EC = 3,
        RD = 4,
        RA = 5,
    }
    
    public enum ServerQueue
    {
		/// <summary>
		/// ServerQueue also pins every value explicitly, with None at 0 as the default; the other
		/// members run from 1 to 4 in declaration order.
		/// </summary>
		None = 0,
		CQ = 1,
		URQ = 2,
		HKQ = 3,
		UECQ = 4,
    }
    // SERVER_CONFIG_CODES
	public enum SERVER_ERROR 
	{
		/// <summary>
		/// The explicit codes 0 to 9 cover network, timeout, signature, identity, JSON and
		/// server-down cases; None at 0 is what an unset field holds.
		/// </summary>
		None = 0,
		InternetError = 1,
		RequestTimeOut = 2,
		InvalidSignature = 3,
		InvalidUser = 4,
		InvalidDictionary = 5,
		InvalidDeviceId = 6,
		InvalidSessionId = 7,
		InvalidJson = 8,
		ServerDown = 9,
	}


	/// <summary>
	/// Only None is pinned; each later member is one more than the previous, so S_HashError is 1,
	/// S_ClockOutOfSync 10, C_HashError 11, U_Exception 19 and W_BattleHealth 20. Inserting a
	/// member mid-list shifts every value after it, which breaks any stored or transmitted number.
	/// </summary>
	public enum ErrorType
	{
		None = 0,
		S_HashError,
		S_InvalidDevice,
		S_InvalidSession,
		S_UserBanned,
		S_ServerOffline,
		S_NotEnoughMoney,
		S_SmartError,
		S_InvalidUser,
		S_RequestInProcess,
		S_ClockOutOfSync,
		C_HashError,
		C_WWWIsNull,
		C_HttpError,
		C_InvalidJason,
		C_TimeOut,
		C_TextNull,
		C_DownloadImageError,
		C_InvalidTransaction,
		U_Exception,
        W_BattleHealth,	
	}
	
	/// <summary>
	/// Here GIFT is 0 and SUPPLY is 1, but in GSV_SUPPLY_TYPE a regular supply is 1 and a gift is
	/// 2. So (int)GIFT_TYPE.SUPPLY equals GSV_SUPPLY_TYPE_REGULAR, while (int)GIFT_TYPE.GIFT
	/// matches no supply type.
	/// </summary>
	public enum GIFT_TYPE
    {
		GIFT = 0,
		SUPPLY = 1,
		VIP_GIFT = 2,
    }
	
	/// <summary>
	/// NONE is 0 and the rest count up implicitly, so NEW is 1, PM 2 and ALLIANCE_JOIN_REQUEST 3;
	/// these are not the GSV_PM_ strings.
	/// </summary>
	public enum MESSAGE_TYPE
	{
        NONE = 0,
		NEW,
		PM,
		ALLIANCE_JOIN_REQUEST,
	}
	
	/// <summary>
	/// The stages start at 1, so default(HERO_STAGES) is 0, which names no member; Enum.IsDefined
	/// returns false for it, and ToString gives "0".
	/// </summary>
	public enum HERO_STAGES
	{		
		BASIC = 1,
		EVOLVE = 2,
		EVOLVE_PLUS = 3,
		MASTER = 4,
	}
	
	
	/// <summary>
	/// The gender ints use 0 for none, so an unset field reads as GSV_GENDER_NONE.
	/// </summary>
	public const int GSV_GENDER_NONE = 0;
	public const int GSV_GENDER_MALE = 1;
	public const int GSV_GENDER_FEMALE = 2;

	/// <summary>
	/// The reward kinds are coin 1, gem 2, item 3 and hero 4, with 0 for no reward, so an unset int
	/// reads as GSV_NO_REWARD.
	/// </summary>
	public const int GSV_COIN  = 1;
	public const int GSV_GEM   = 2;
	public const int GSV_ITEM   = 3;
	public const int GSV_HERO   = 4;
	public const int GSV_NO_REWARD          = 0;

	/// <summary>
	/// The UDK_ keys name locally stored settings. Changing a string loses access to values already
	/// saved under the old text. Spellings are mixed (appVersion under UDK_APP_VERISON, dotted
	/// upper case for the guiding knight flag, snake_case for the news and tutorial keys) and must
	/// be used as written.
	/// </summary>
	public const string UDK_APP_VERISON = "appVersion";
	public const string UDK_PLIST_DIRTY = "plistDirty";
	public const string UDK_SETUP_COMPLETE = "setupComplete";
	public const string UDK_CATALOG_VERSION = "catalogVersion";
	public const string UDK_REVIEW_URL = "ReviewURL";
	public const string UDK_GAME_LAUNCH_COUNT = "GameLaunchCount";
	public const string UDK_ENABLE_TEST_MODE = "enableTestMode";
	/// <summary>
	/// DOWNLOAD_ASSETS_COMPLETE lacks the UDK_ prefix but sits in the same group of stored keys,
	/// with DownloadAssets as its text.
	/// </summary>
	public const string DOWNLOAD_ASSETS_COMPLETE = "DownloadAssets";
	public const string UDK_SYSTEM_NEWS_COUNT = "systemNewCount";
	public const string UDK_NEW_MAIL_COUNT = "newMailCount";
	public const string UDK_UNREAD_NEWS_COUNT = "unreadNewsCount";
	public const string UDK_LATEST_TIME_STAMP = "LatestTimeStamp";
	public const string UDK_SHOW_GUIDING_KNIGHT = "SHOW.GUIDING.KNIGHT";
	public const string UDK_FIRST_QUEST_DONE = "FIRST_QUEST_DONE";
	public const string UDK_RAIDS_NEWS_IDS_TRACK = "raids_news_ids";
	public const string UDK_SAVED_TUTORIAL_STEP = "saved_tutorial_step";
	public const string UDK_SERVER_LB_IP = "serverLbIP";
	public const string UDK_DONOT_REMIND_EMAIL_REG = "donotRemindEmailReg";
	public const string UDK_CURRENT_CONTINENT = "currentContinent";
	public const string UDK_CURRENT_ZONE = "currentZone";
	public const string UDK_CURRENT_HUB = "currentHub";
	public const string UDK_ARE_JOBS_OPENED_PREVIOUSLY = "areJobsOpenedPreviously";
	public const string UDK_PURCHASING_OFFER_ID = "purchasingOfferID";
	public const string UDK_CHARACTER_POSITION_HUB_ARRAY = "characterPositionHubArray";
	public const string UDK_WECHAT_QUEST_COMPLETE = "wechatQuestComplete";
	public const string UDK_DEVICE_ID = "deviceID";

	/// <summary>
	/// The music types are ints from 1 to 6 with no zero, so an unset int selects no track type.
	/// </summary>
	public const int MUSIC_TYPE_GAME_LOADER = 1;
	public const int MUSIC_TYPE_FARM_BG = 2;
	public const int MUSIC_TYPE_RAIDS_BG = 3;
	public const int MUSIC_TYPE_JOBS_BG = 4;
	public const int MUSIC_TYPE_ALTAR_BG = 5;
	public const int MUSIC_TYPE_BATTLE_BG = 6;

	/// <summary>
	/// LOADING_STRING_0 and LOADING_STRING_3 hold identical text.
	/// </summary>
	public const string LOADING_STRING_0 = "Loading Kingdom...";
	public const string LOADING_STRING_CHINA_0 = "å¤§åœ°æ\u00AD£åœ¨ä¼¸å±•..";
	public const string LOADING_STRING_3 = "Loading Kingdom...";
	public const string LOADING_CHINA_STRING_3 = "å¤§åœ°æ\u00AD£åœ¨ä¼¸å±•...";

	/// <summary>
	/// The dialog ids count from 1 and continue without a prefix through INVALID_EMAIL (53) to
	/// REGISTERED_WITH_SAME_EMAIL (59), so those unprefixed names share the guild numbering.
	/// </summary>
	public const int GUILD_DIALOG_SHORT_NAME = 1;
	public const int GUILD_DIALOG_SHORT_DESC = 2;
	public const int GUILD_DIALOG_MIN_CREATE_LEVEL = 3;
	public const int GUILD_DIALOG_INVALID_MEMBER = 4;
	public const int GUILD_DIALOG_NAME_CHANGED = 5;
	public const int GUILD_DIALOG_DESC_CHANGED = 6;
	public const int GUILD_DIALOG_INVALID_MEMBER2 = 7;
	public const int GUILD_DIALOG_NOT_AUTHORISED = 8;
	public const int GUILD_DIALOG_GUILD_CREATED = 9;
	public const int GUILD_DIALOG_ALREADY_MEMBER = 10;
	public const int GUILD_DIALOG_DUPLICATED_REQUEST = 11;
	public const int GUILD_DIALOG_REQUEST_SEND = 12;
	public const int GUILD_DIALOG_NO_GUILD_FOUND = 13;
	public const int GUILD_DIALOG_REQUEST_ACCEPTED = 14;
	public const int GUILD_DIALOG_REQUEST_REJECTED = 15;
	public const int GUILD_DIALOG_SERVER_BUSY = 16;
	public const int GUILD_DIALOG_REQUEST_CANCELED = 17;
	public const int GUILD_DIALOG_LEAVE_SUCCESSFUL = 18;
	public const int GUILD_DIALOG_KICKED = 19;
	public const int GUILD_DIALOG_PROMOTED = 20;
	public const int GUILD_DIALOG_DEMOTED = 21;
	public const int GUILD_DIALOG_APPOINT_OWNER = 22;
	public const int GUILD_DIALOG_ACCEPT_DONE = 23;
	public const int GUILD_DIALOG_REJECT_DONE = 24;
	public const int GUILD_DIALOG_NOT_IN_GUILD = 25;
	public const int GUILD_DIALOG_KICK_DONE = 26;
	public const int GUILD_DIALOG_VP_FULL = 27;
	public const int GUILD_DIALOG_ALREADY_VP = 28;
	public const int GUILD_DIALOG_MAX_MEMBER_COUNT = 29;
	public const int GUILD_DIALOG_DISBAND_SUCCESSFULL = 30;
	public const int GUILD_DIALOG_GUILD_DISBAND = 31;
	public const int GUILD_DIALOG_EXCEEDED_SUPPLY_LIMIT = 32;
	public const int GUILD_DIALOG_SUCCESS_SUPPLY_SENT = 33;
	public const int GUILD_DIALOG_SUPPLY_DUPLICATE = 34;
	public const int GUILD_DIALOG_GIFT_DUPLICATE = 35;
	public const int GUILD_DIALOG_GIFT_LIMIT_EXCEEDED = 36;
	public const int GUILD_DIALOG_GIFT_SENT_SUCCESS = 37;
	public const int GUILD_DIALOG_NOT_ENOUGH_MEMBERS = 38;
	public const int GUILD_DIALOG_ALREADY_AT_WAR = 39;
	public const int GUILD_DIALOG_WAR_DUPLICATE_CHALLENGE = 40;
	public const int GUILD_DIALOG_SEND_CHALLENGE_SUCCESS = 41;
	public const int GUILD_DIALOG_WAR_CHALLENGE_EXPIRED = 42;
	public const int GUILD_DIALOG_WAR_ALREADY_ACCEPTED = 43;
	public const int GUILD_DIALOG_ENEMY_ALREADY_AT_WAR = 44;
	public const int GUILD_DIALOG_ACCEPT_CHALLENGE_SUCCESS = 45;
	public const int GUILD_DIALOG_WAR_IN_PREP_STATE = 46;
	public const int GUILD_DIALOG_NOT_AT_WAR = 47;
	public const int GUILD_DIALOG_NO_OPS_IN_WAR = 48;
	/// <summary>
	/// GUILD_DIALOG_NO_OPS_IN_SAME_WAR and GUILD_DIALOG_LEVEL_REQUIRED are both 56. Code receiving
	/// 56 can't tell them apart, and a switch can hold only one of them as a case.
	/// </summary>
	public const int GUILD_DIALOG_NO_OPS_IN_SAME_WAR = 56;
	public const int GUILD_DIALOG_NO_ASSASSINATION = 49;
	public const int GUILD_DIALOG_YOUR_ALLIANCE_AT_WAR = 50;
	public const int GUILD_DIALOG_WAR_DECLARED = 51;
	public const int GUILD_DIALOG_STAIMINA_LIMIT_REACHED = 52;
	public const int INVALID_EMAIL = 53;
	public const int INTERNAL_ERROR = 54;
	public const int INVALID_USERNAME = 55;
	public const int GUILD_DIALOG_LEVEL_REQUIRED = 56;
	public const int EMAIL_ID_ALREADY_EXISTS_DIALOG = 57;
	public const int GUILD_DIALOG_GIFT_LIMIT_EXCEEDED_PER_PERSON = 58;
	public const int REGISTERED_WITH_SAME_EMAIL = 59;

	/// <summary>
	/// The skill ids form four groups of six, each ending in a TestOf skill at 6, 12, 18 and 24,
	/// followed by KPurity at 25. For ids 1 to 24, (id − 1) / 6 gives the group, 0 to 3; for
	/// example, KCripple 15 gives 2. KPurity gives 4.
	/// </summary>
	public const int KFireStrike = 1;
	public const int KFlamingWeapons = 2;
	public const int KBurningTouch = 3;
	public const int KFireLust = 4;
	public const int KHellfire = 5;
	public const int KTestOfFire = 6;
	public const int KFrostArmor = 7;
	public const int KFrostShield = 8;
	public const int KFrostFrenzy = 9;
	public const int KIceStorm = 10;
	public const int KFrostbite = 11;
	public const int KTestOfFrost = 12;
	public const int KFear = 13;
	public const int KShadowWord = 14;
	public const int KCripple = 15;
	public const int KLifesteal = 16;
	public const int KFatalWind = 17;
	public const int KTestOfMagic = 18;
	public const int KHeroicStrike = 19;
	public const int KBattleShout = 20;
	public const int KHealingWave = 21;
	public const int KHeroicCall = 22;
	public const int KBladeFury = 23;
	public const int KTestOfStrength = 24;
	public const int KPurity = 25;

	/// <summary>
	/// These CW_ keys extend the earlier group. CW_IS_VIPITEM repeats isVIPItem, shared with
	/// CW_IS_VIP_ITEM, and CW_Item_Id uses mixed casing in its name though its text is plain
	/// itemId.
	/// </summary>
	public const string CW_IS_VIPITEM = "isVIPItem";
	public const string CW_Item_Id = "itemId";
	public const string CW_SPAWNABLE = "spawnAble";
	public const string CW_IS_THEMED = "themed";
	public const string CW_ITEM_OWNED_COUNT = "ownedCount";
	public const string CW_TIME_STAMP = "timeStamp";
	public const string CW_CROP_ITEM_ID = "cropItemID";
	public const string CW_CROP_TIME_STAMP = "cropTimeStamp";
	/// <summary>
	/// CW_HEROLEVEL stores heroLevel, which is not the level text of CW_HERO_LEVEL, so the two
	/// constants address different entries despite their near-identical names.
	/// </summary>
	public const string CW_HEROLEVEL = "heroLevel";
	public const string CW_DISPLAY_INFO = "displayInfo";
	public const string CW_IS_STORED = "isStored";
	public const string CW_OPS_APPLIED = "opsApplied";
	public const string CW_ATTACKER_NAME = "attackerName";
	public const string CW_STEAL_AMOUNT = "stealAmount";
	public const string CW_CATALOG_NAME = "catalogName";
	public const string CW_FLIPPED = "flipped";

	/// <summary>
	/// GSI_IPAD_REVIEW_URL holds i359, the same key as GSI_SYSTEM_NEWS_CONTENTS, while
	/// GSI_REVIEW_URL is i273; reading it therefore returns whatever the response carries under
	/// i359.
	/// </summary>
	public const string GSI_IPAD_REVIEW_URL = "i359";
	/// <summary>
	/// The purchase retry count is 1, and the news cap of 20 is a plain count with no unit
	/// attached.
	/// </summary>
	public const int PENDING_PURCHASE_RETRY_COUNT = 1;
	public const int KEY_MAX_NEWS_COUNT = 20;

	/// <summary>
	/// The quest email states are strings "0" to "3" (none, registered, verified, completed) and
	/// must be compared as text.
	/// </summary>
	public const string GSV_QUEST_EMAIL_NONE = "0";
	public const string GSV_QUEST_EMAIL_REG = "1";
	public const string GSV_QUEST_EMAIL_VERIFIED = "2";
	public const string GSV_QUEST_EMAIL_COMPLETED = "3";

	public const string GSI_IS_FREE_RENAME_AVAILABLE = "i3475";
	public const string GSI_RETENTION_INCENTIVE_GIFT_LIST = "i3476";

	/// <summary>
	/// retryAttemptsLimit is an int and internetRetryTime a float, so multiplying them gives a
	/// float. If a caller waits internetRetryTime before each of the attempts, the waits add up to
	/// 4 × 2f = 8 in whatever unit that caller uses.
	/// </summary>
	public const int retryAttemptsLimit = 4;
	public const float internetRetryTime = 2f;

	/// <summary>
	/// Most server codes are E- plus a number, and the client codes are C-1 to C-8. ERR_SMART_ERROR
	/// is a bare 5023, so a prefix test on E- misses it. ErrorType's S_ and C_ members carry
	/// similar names, but the order differs (C_InvalidJason is the fourth C_ member while its code
	/// is C-2), and nothing here maps codes to enum values.
	/// </summary>
	public const string ERR_INVALID_USER = "E-3";
	public const string ERR_USER_BANNED = "E-121";
	public const string ERR_INVALID_HASH = "E-166";
	public const string ERR_SERVER_OFFLINE = "E-187";
	public const string ERR_NOT_ENOUGH_MONEY = "E-45";
	public const string ERR_INVALID_SESSIONID = "E-238";
	public const string ERR_INVALID_DEVICEID = "E-239";
	public const string ERR_SMART_ERROR = "5023";
	public const string ERR_REQUEST_IN_PROCESS = "E-178";
	public const string ERR_CLOCK_OUT_OF_SYNC = "E-253";
	public const string ERR_INVALID_CLIENT_HASH = "C-1";
	public const string ERR_INVALID_JASON = "C-2";
	public const string ERR_WWW_NULL = "C-3";
	public const string ERR_HTTP = "C-4";
	public const string ERR_TEXT_NULL = "C-5";
	public const string ERR_DOWNLOAD_IMAGE = "C-6";
	public const string ERR_TIMEOUT = "C-7";
	public const string ERR_INVALID_TRANSACTIONAL = "C-8";

}

#endregion
