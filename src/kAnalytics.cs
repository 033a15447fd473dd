/*
 * Lists the analytics event names and the values tied to them. Colon-separated tags follow
 * area:element:action, such as hud:gems:tap, and GameAnalytics treats each colon as a level of a
 * design event. ADJUST_TOKENS gives seven names an Adjust token; cAnalyticsProcessor.LogEvent
 * forwards those names to Adjust, except the gem purchase success name, which only LogTransaction
 * sends there. LEVEL_EVENTS must stay in ascending order, because GetLevelUpEvent takes the first
 * limit at or above the elapsed time. For example, 5000 skips D1 (3600) and gives D2 (7200), and
 * anything past 1296000 gives M_INF.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This is the constant class for Analytics
/// </summary>

public static class kAnalytics
{
    /// <summary>
    /// Some Common Constants.
    /// </summary>
    public const string CATEGORY_TUTORIAL = "tutorial";
    /// <summary>
    /// The formatter appends the step number to this sub-category, giving parts such as step03.
    /// </summary>
    public const string SUB_CATEGORY_STEP = "step";
    public const string OUTCOME_START = "start";
    public const string OUTCOME_COMPLETE = "complete";

    /// <summary>
    /// Backend Event Strings.
    /// </summary>

    // Generic Event Tags for GA reporting
    public const string GAME_LAUNCH = "gameLaunch";
    /// <summary>
    /// These names are also keys of ADJUST_TOKENS, so LogEvent forwards them to Adjust too.
    /// </summary>
    public const string TUTORIAL_START = "tutorialStart";
    public const string TUTORIAL_END = "tutorialEnd";
    public const string DOMINION_LOAD = "dominionLoad";
    public const string GEM_MARKET_OPEN = "gemMarketOpen";
    public const string GEM_PURCHASE_ATTEMPT = "gemPurchaseAttempt";
    /// <summary>
    /// LogTransaction reads this key's token through the indexer, so removing it from ADJUST_TOKENS
    /// makes every transaction throw KeyNotFoundException.
    /// </summary>
    public const string GEM_PURCHASE_SUCCESS = "gemPurchaseSuccess";

    // Menu Bar Interactions
    public const string HUD_LEVEL_BAR_TAP = "hud:LevelBar:tap";
    /// <summary>
    /// None of the HUD tap tags has an Adjust token, so they reach only GameAnalytics and Unity.
    /// </summary>
    public const string HUD_ENERGY_BAR_TAP = "hud:energyBar:tap";
    public const string HUD_STAMINA_BAR_TAP = "hud:staminaBar:tap";
    public const string HUD_GOLD_TAP = "hud:gold:tap";
    public const string HUD_GEMS_TAP = "hud:gems:tap";
    public const string HUD_INBOX_TAP = "hud:inbox:tap";
    public const string HUD_ALLIANCES_TAP = "hud:alliances:tap";
    public const string HUD_FEEDBACK_TAP = "hud:feedback:tap";
    public const string HUD_FAQ_TAP = "hud:faq:tap";

    // Primary Bar Interactions
    public const string HUD_MARKET_ALTAR_TAP = "hud:marketAltar:tap";
    /// <summary>
    /// Primary bar taps keep the same hud:element:tap shape.
    /// </summary>
    public const string HUD_MARKET_ARMY_TAP = "hud:marketArmy:tap";
    public const string HUD_MARKET_BASE_TAP = "hud:marketBase:tap";
    public const string HUD_MARKET_GEMS_AND_GOLD_TAP = "hud:marketGemsAndGold:tap";
    public const string HUD_MARKET_POTIONS_TAP = "hud:marketPotions:tap";
    public const string HUD_MARKET_VIP_TAP = "hud:marketVip:tap";
    public const string HUD_BATTLE_TAP = "hud:battle:tap";
    public const string HUD_QUESTS_TAP = "hud:quests:tap";
    public const string HUD_MORE_TAP = "hud:more:tap";

    // Secondary Bar Interactions
    public const string HUD_DOMINION_TAP = "hud:dominion:tap";
    public const string HUD_VAULT_TAP = "hud:vault:tap";
    public const string HUD_ARMY_TAP = "hud:army:tap";
    public const string HUD_PROFILE_TAP = "hud:profile:tap";
    public const string HUD_SETTINGS_TAP = "hud:settings:tap";
    public const string HUD_GOALS_TAP = "hud:goals:tap";
    public const string HUD_CHAT_TAP = "hud:chat:tap";
    public const string HUD_LEADERBOARDS_TAP = "hud:leaderboards:tap";

    // Dominion Metrics
    public const string DOMINION_BUILDING_ALTAR_TAP = "dominion:buildingAltar:tap";
    /// <summary>
    /// Building taps use dominion instead of hud as the first level.
    /// </summary>
    public const string DOMINION_BUILDING_ALLIANCE_TAP = "dominion:buildingAlliance:tap";
    public const string DOMINION_BUILDING_SUPPLIES_TAP = "dominion:buildingSupplies:tap";
    public const string DOMINION_BUILDING_GIFTS_TAP = "dominion:buildingGifts:tap";

    // Store Item Interactions
    public const string HUD_FREE_SUMMON_DISPLAY = "hud:freeSummon:display";
    /// <summary>
    /// Offers come in display and tap pairs that share the middle segment, such as freeSummon.
    /// </summary>
    public const string HUD_FREE_SUMMON_TAP = "hud:freeSummon:tap";

    public const string HUD_LEADERBOARDS_EVENT_DISPLAY = "hud:leaderboardsEvent:display";
    public const string HUD_LEADERBOARDS_EVENT_TAP = "hud:leaderboardsEvent:tap";

    public const string HUD_GEMS_SALE_DISPLAY = "hud:gemsSale:display";
    public const string HUD_GEMS_SALE_TAP = "hud:gemsSale:tap";

    public const string HUD_STARTER_PACK_DISPLAY = "hud:starterPack:display";
    public const string HUD_STARTER_PACK_TAP = "hud:starterPack:tap";
    /// <summary>
    /// Pack purchases use itemPack as the first level and are not revenue events in Adjust.
    /// </summary>
    public const string ITEM_PACK_STARTER_PACK_PURCHASE_ATTEMPT = "itemPack:starterPack:purchaseAttempt";
    public const string ITEM_PACK_STARTER_PACK_PURCHASE_SUCCESS = "itemPack:starterPack:purchaseSuccess";

    public const string HUD_SPECIAL_PACK_DISPLAY = "hud:specialPack:display";
    public const string HUD_SPECIAL_PACK_TAP = "hud:specialPack:tap";
    public const string ITEM_PACK_SPECIAL_PACK_PURCHASE_ATTEMPT = "itemPack:specialPack:purchaseAttempt";
    public const string ITEM_PACK_SPECIAL_PACK_PURCHASE_SUCCESS = "itemPack:specialPack:purchaseSuccess";

    // BATTLE
    public const string BATTLE_START = "battleStart";

    // Alliances Interactions
    public const string ALLIANCES_SUPPLY_SEND = "alliances:supply:send";
    /// <summary>
    /// Alliance tags end in send rather than tap.
    /// </summary>
    public const string ALLIANCES_GIFT_SEND = "alliances:gift:send";

    /// <summary>
    /// Strings for Analytics.
    /// </summary>
    public const string CURRENCY_USD = "USD";
    /// <summary>
    /// LogTransaction passes these fixed values, with CURRENCY_USD, to every GameAnalytics business
    /// event.
    /// </summary>
    public const string CART_STANDARD = "standardCart";
    public const string PRODUCT_TYPE_STANDARD = "standardProduct";
    public const string INVALID_PRODUCT_ID = "invalidProductId";

    // Adjust Analytics
    public static readonly Dictionary<string, string> ADJUST_TOKENS = new Dictionary<string, string>
    {
        { GAME_LAUNCH, "ADJUST_EVENT_TOKEN_GAME_LAUNCH" },
        { TUTORIAL_START, "ADJUST_EVENT_TOKEN_TUTORIAL_START" },
        { TUTORIAL_END, "ADJUST_EVENT_TOKEN_TUTORIAL_END" },

        { DOMINION_LOAD, "ADJUST_EVENT_TOKEN_DOMINION_LOAD" },
        { GEM_MARKET_OPEN, "ADJUST_EVENT_TOKEN_GEM_MARKET_OPEN" },
        { GEM_PURCHASE_ATTEMPT, "ADJUST_EVENT_TOKEN_GEM_PURCHASE_ATTEMPT" },
        { GEM_PURCHASE_SUCCESS, "ADJUST_EVENT_TOKEN_GEM_PURCHASE_SUCCESS" }
    };

    // Level Up Events
    public static readonly KeyValuePair<string, float>[] LEVEL_EVENTS = new KeyValuePair<string, float>[]
    {
        new KeyValuePair<string, float>("D1", 3600f),
        new KeyValuePair<string, float>("D2", 7200f),
        new KeyValuePair<string, float>("D3", 10800f),
        new KeyValuePair<string, float>("D4", 14400f),
        new KeyValuePair<string, float>("D5", 18000f),
        new KeyValuePair<string, float>("D6", 21600f),
        new KeyValuePair<string, float>("D7", 25200f),
        new KeyValuePair<string, float>("W2", 50400f),
        new KeyValuePair<string, float>("W3", 75600f),
        new KeyValuePair<string, float>("W4", 100800f),
        new KeyValuePair<string, float>("M2", 216000f),
        new KeyValuePair<string, float>("M3", 324000f),
        new KeyValuePair<string, float>("M4", 432000f),
        new KeyValuePair<string, float>("M5", 540000f),
        new KeyValuePair<string, float>("M6", 648000f),
        new KeyValuePair<string, float>("M7", 756000f),
        new KeyValuePair<string, float>("M8", 864000f),
        new KeyValuePair<string, float>("M9", 972000f),
        new KeyValuePair<string, float>("M10", 1080000f),
        new KeyValuePair<string, float>("M11", 1188000f),
        new KeyValuePair<string, float>("M12", 1296000f),
        new KeyValuePair<string, float>("M_INF", float.PositiveInfinity)
    };
}
