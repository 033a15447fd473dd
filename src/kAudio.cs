/// <summary>
/// Holds the string keys the audio helpers pass to cAudio: the playlist controller and playlist
/// names for music, sound group names, and variation names within groups, plus timing values for
/// intro and tutorial audio. Values are passed on as plain strings, so they have to match the names
/// cAudio resolves them against. Only a constant's value matters there; several names differ from
/// their values. Group and variation strings combine: a variation is always sent together with the
/// group that holds it.
/// </summary>
public static class kAudio
{
	#region constants (playlist controller)

	/// <summary>
	/// This is the first argument of every music call in cAudioUtilities, whether it plays, stops
	/// or fades, so all music goes through this one controller.
	/// </summary>
	public const string PLAYLIST_CONTROLLER_BGM = "PlaylistController";

	/// <summary>
	/// Each playlist name is used by exactly one PlayBgm method; the string is what gets matched,
	/// for example PLAYLIST_ITEM_PACK sends "ItemPacks".
	/// </summary>
	public const string PLAYLIST_ALTAR = "Altar";
	public const string PLAYLIST_BATTLE = "Battle";
	public const string PLAYLIST_ISOMAP = "Isomap";
	public const string PLAYLIST_LOADING = "Loading";
	public const string PLAYLIST_QUEST = "Quest";
	public const string PLAYLIST_RAID = "Raid";
	public const string PLAYLIST_LEADERBOARDS = "Leaderboards";
	public const string PLAYLIST_ALLIANCES = "Alliances";
	public const string PLAYLIST_ITEM_PACK = "ItemPacks";

	#endregion


	#region constants (sfx)

	/// <summary>
	/// Group names are the first argument to PlaySfx, StopSfx and FadeSfxToVolume.
	/// </summary>
	public const string GROUP_BATTLE_LOSS = "BattleLoss";
	public const string GROUP_BATTLE_SKILL = "BattleSkill";
	/// <summary>
	/// This value is identical to VARIATION_BATTLE_SKILL_PROC, and PlaySfxBattleSkillProc passes
	/// the two together as group and variation.
	/// </summary>
	public const string GROUP_BATTLE_SKILL_PROC = "BattleSkillProc";
	public const string GROUP_BATTLE_WIN = "BattleWin";
	public const string GROUP_BATTLE_ARMY_SLASH = "BattleArmySlash";
	public const string GROUP_BATTLE_ARMY_SLASH_ECHO = "BattleArmySlashEcho";
	public const string GROUP_BATTLE_DEFEND = "BattleDefend";
	public const string GROUP_BATTLE_DEFEND_ECHO = "BattleDefendEcho";
	public const string GROUP_BATTLE_CARD_SWOOSH = "BattleCardSwoosh";
	public const string GROUP_BATTLE_CARD_SCALE = "BattleCardScale";
	public const string GROUP_BATTLE_HERO_SLASHES = "BattleHeroSlashes";
	/// <summary>
	/// The strings sent for my turn and enemy turn are "YourTurn" and "EnemyTurn", not the constant
	/// names.
	/// </summary>
	public const string GROUP_BATTLE_MY_TURN = "YourTurn";
	public const string GROUP_BATTLE_ENEMY_TURN = "EnemyTurn";

	/// <summary>
	/// These four variations are chosen inside GROUP_BATTLE_HERO_SLASHES by the slash methods,
	/// never used as groups on their own.
	/// </summary>
	public const string VARIATION_BATTLE_SLASH_ARCANE = "HeroArcaneSlash";
	public const string VARIATION_BATTLE_SLASH_FIRE = "HeroFireSlash";
	public const string VARIATION_BATTLE_SLASH_STRENGTH = "HeroStrengthSlash";
	public const string VARIATION_BATTLE_SLASH_ICE = "HeroIceSlash";

	public const string GROUP_BUTTON_PRESS = "ButtonPress";
	public const string GROUP_BUY_SOLDIER = "BuySoldier";
	/// <summary>
	/// This group is separate from GROUP_BATTLE_CARD_SWOOSH; PlaySfxCardSwoosh stops it before each
	/// play.
	/// </summary>
	public const string GROUP_CARD_SWOOSH = "CardSwoosh";
	public const string GROUP_CHAMPION_SELECTION = "ChampionSelection";
	public const string GROUP_COINS = "Coins";
	public const string GROUP_DAILY_BONUS = "DailyBonus";
	public const string GROUP_DO_QUEST = "DoQuest";
	public const string GROUP_ENHANCEMENT = "Enhancement";
	public const string GROUP_ENHANCE_STEP_1 = "EnhanceStep1";
	public const string GROUP_ENHANCE_STEP_2 = "EnhanceStep2";
	public const string GROUP_EVOLUTION_RESULT = "EvolutionResult";
	public const string GROUP_EVOLVE_STEP_1 = "EvolveStep1";
	public const string GROUP_EVOLVE_STEP_2 = "EvolveStep2";
	public const string GROUP_FARMING = "Farming";
	public const string GROUP_FOOTSTEPS = "Footsteps";
	public const string GROUP_GIFT_SENT = "GiftSent";
	/// <summary>
	/// Holds the IntroScreen variations, and StopSfxIntroStory stops the group as a whole.
	/// </summary>
	public const string GROUP_INTRO_STORY = "IntroStory";
	public const string GROUP_MAIL_SENT = "MailSent";
	public const string GROUP_MISSION_MASTERED = "MissionMastered";
	public const string GROUP_NOTIFICATION = "Notification";
	public const string GROUP_OPEN_GIFT = "OpenGift";
	public const string GROUP_POTION_DRINK = "PotionDrink";
	public const string GROUP_QUEST_ATTEMPT = "QuestAttempt";
	public const string GROUP_QUEST_CHEST_FALL = "QuestChestFall";
	public const string GROUP_QUEST_CHEST_DROP = "QuestChestDrop";
	public const string GROUP_QUEST_COIN_BAG = "QuestCoinBag";
	public const string GROUP_QUEST_GET_HERO = "QuestGetHero";
	public const string GROUP_REVIVE_FARM = "ReviveFarm";
	public const string GROUP_SUMMMON = "Summon";
	public const string GROUP_USER_LEVEL_UP = "UserLevelUp";
	public const string GROUP_VAULT_TRANSACTION = "VaultTransaction";
	public const string GROUP_GOAL_COMPLETION = "GoalComplete";
	public const string GROUP_ANNOUNCEMENT = "Announcement";

	public const string GROUP_HUB_COMPLETION = "HubCompletion";
	public const string GROUP_HUB_COMPLETION_REWARD_GEMS = "HubCompletionRewardGems";
	public const string GROUP_HUB_COMPLETION_REWARD_ITEM = "HubCompletionRewardItem";

	/// <summary>
	/// Summon ambience is the group with play, stop and fade calls in cAudioUtilities.
	/// </summary>
	public const string GROUP_SUMMON_AMBIENCE = "SummonAmbience";
	public const string GROUP_SUMMON_CHEST_OPEN = "SummonOpenChest";
	public const string GROUP_SUMMON_SLIDE_IN = "SummonSlideIn";
	public const string GROUP_SUMMON_CARD_ABSORB = "SummonCardAbsorb";
	public const string GROUP_SUMMON_CARD_DETAIL_OPEN = "SummonCardDetailOpen";
	public const string GROUP_SUMMON_CHEST_CLICK = "SummonChestClick";

	public const string GROUP_BLOB = "Blob";

	public const string GROUP_ALLIACNE_JOINED = "AllianceJoined";

	/// <summary>
	/// Stone grind is the one raid group with a stop call, StopSfxStoneGrind.
	/// </summary>
	public const string GROUP_RAIDS_STONE_GRIND = "RaidsStoneGrind";
	public const string GROUP_RAIDS_WHEEL_LOCK = "RaidsWheelLock";
	public const string GROUP_RAIDS_SEARCH_COMPLETE = "RaidsSearchComplete";

    public const string GROUP_STAMP = "Stamp";
    public const string GROUP_TUTORIAL_COMPLETED = "TutorialCompleted";


    #endregion


    #region constants (intro story)

    public const string VARIATION_INTRO_SCREEN_1 = "IntroScreen1";
	public const string VARIATION_INTRO_SCREEN_2 = "IntroScreen2";
	public const string VARIATION_INTRO_SCREEN_3 = "IntroScreen3";
	public const string VARIATION_INTRO_SCREEN_4 = "IntroScreen4";
	public const string VARIATION_INTRO_SCREEN_5 = "IntroScreen5";
	public const string VARIATION_INTRO_SCREEN_6 = "IntroScreen6";

	/// <summary>
	/// PlaySfxIntroStory indexes this array by screen number. Order matters: index 0 is
	/// IntroScreen1 and index 5 is IntroScreen6, so inserting a screen shifts every later index by
	/// one.
	/// </summary>
	public static string[] VARIATION_INTRO_SCREENS = { VARIATION_INTRO_SCREEN_1, VARIATION_INTRO_SCREEN_2, VARIATION_INTRO_SCREEN_3, VARIATION_INTRO_SCREEN_4, VARIATION_INTRO_SCREEN_5, VARIATION_INTRO_SCREEN_6 };

	public const float INTRO_STORY_AUDIO_START_DELAY = 0.5f;      // to have a margin for "screen transition out" sfx
	public const float INTRO_STORY_AUDIO_END_DELAY = 0.5f;

	#endregion


	#region constants (tutorial)

	public const string VARIATION_TUTORIAL_ASSISTANT_INTRO = "TutorialAssistantIntro";
	public const string VARIATION_TUTORIAL_WAR_IS_COMING = "TutorialWarIsComing";
	public const string VARIATION_TUTORIAL_PLANT_CROP = "TutorialPlantCrop";
	public const string VARIATION_TUTORIAL_CROP_PLANTED = "TutorialCropPlanted";
	public const string VARIATION_TUTORIAL_COLLECT_COINS = "TutorialCollectCoins";
	public const string VARIATION_TUTORIAL_SELECT_SOLDIER = "TutorialSelectSoldier";
	public const string VARIATION_TUTORIAL_SELECT_WEAPON = "TutorialSelectWeapon";
	public const string VARIATION_TUTORIAL_SELECT_QUEST = "TutorialSelectQuest";
	public const string VARIATION_TUTORIAL_GO_TO_ALTAR = "TutorialGoToAltar";
	public const string VARIATION_TUTORIAL_ASSIGN_CHAMPION = "TutorialAssignChampion";
	public const string VARIATION_TUTORIAL_CLOSE_ALTAR = "TutorialCloseAltar";
	public const string VARIATION_TUTORIAL_ATTACK = "TutorialAttack";
	public const string VARIATION_TUTORIAL_SCOUT = "TutorialScout";
	public const string VARIATION_TUTORIAL_BATTLE = "TutorialBattle";
	public const string VARIATION_TUTORIAL_BATTLE_COMPLETE = "TutorialBattleComplete";

	public const float TUTORIAL_AUDIO_START_DELAY = 0.5f;     // to have a margin for "screen transition out" sfx
	public const float TUTORIAL_AUDIO_LENGTH = 5.0f;

	#endregion


	#region constants (battle skill)

	/// <summary>
	/// Variations within GROUP_BATTLE_SKILL, each selected by one PlaySfxBattleSkill method.
	/// VARIATION_BATTLE_SKILL_BUFF_PROC is also sent under GROUP_BATTLE_SKILL.
	/// </summary>
	public const string VARIATION_BATTLE_SKILL_BLADE_FURY = "BattleBladeFury";
	public const string VARIATION_BATTLE_SKILL_BUFF_PROC = "BattleBuffProc";
	public const string VARIATION_BATTLE_SKILL_CRIPPLE = "BattleCripple";
	public const string VARIATION_BATTLE_SKILL_FATAL_WIND = "BattleFatalWind";
	public const string VARIATION_BATTLE_SKILL_FIRE_LUST = "BattleFireLust";
	public const string VARIATION_BATTLE_SKILL_FIRE_STRIKE = "BattleFireStrike";
	public const string VARIATION_BATTLE_SKILL_FROST_BITE = "BattleFrostBite";
	public const string VARIATION_BATTLE_SKILL_HEALING_WAVE = "BattleHealingWave";
	public const string VARIATION_BATTLE_SKILL_HELL_FIRE = "BattleHellFire";
	public const string VARIATION_BATTLE_SKILL_HEROIC_STRIKE = "BattleHeroicStrike";
	public const string VARIATION_BATTLE_SKILL_ICE_STORM = "BattleIceStorm";
	public const string VARIATION_BATTLE_SKILL_LIFE_STEAL = "BattleLifeSteal";
	/// <summary>
	/// This variation is sent under GROUP_BATTLE_SKILL_PROC, not GROUP_BATTLE_SKILL, and shares its
	/// string with that group.
	/// </summary>
	public const string VARIATION_BATTLE_SKILL_PROC = "BattleSkillProc";

	#endregion
}
