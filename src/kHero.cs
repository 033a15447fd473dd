/// <summary>
/// Constants for heroes: slot names as strings, hero ids for attacker and defender positions with
/// role aliases, rarity tiers 1 to 6, element orders 1 to 4 with their icon sprite names, upgrade
/// levels, and numbered slots for the user's battle setup.
/// </summary>
public class kHero
{
    public const string CHAMPION_LEFT_GUARDIAN = "leftGuardian";
    public const string CHAMPION_LEFT_HAND = "leftHand";
    public const string CHAMPION_LEADER = "leader";
    public const string CHAMPION_RIGHT_HAND = "rightHand";
    public const string CHAMPION_RIGHT_GUARDIAN = "rightGuardian";
    
    public enum HeroId
    {
        /// <summary>
        /// The ids skip 4 and 5, so the attacker army is 6 and the defender positions run from 7 to
        /// 9.
        /// </summary>
        AttackerLeader = 1,
        AttackerLHand = 2,
        AttackerRHand = 3, 
        AttackerArmy = 6, 
        DefenderLHand = 7,
        DefenderLeader =8,
        DefenderRHand = 9,
        /// <summary>
        /// The aliases share values with the positions, so Tactician equals AttackerLeader equals
        /// 1. A switch cannot use both names of a pair as separate cases.
        /// </summary>
        Tactician = AttackerLeader,
        HeroLeft = AttackerLHand,
        HeroRight = AttackerRHand,
        Commander = DefenderLeader,
        DirectiveLeft = DefenderLHand,
        DirectiveRight = DefenderRHand,
    }

    public const int COMMON_HERO = 1;
    public const int UNCOMMON_HERO = 2;
    public const int RARE_HERO = 3;
    public const int EPIC_HERO = 4;
    public const int LEGENDARY_HERO = 5;
    public const int CHAMPION_HERO = 6;

    public const int FIRE_HERO = 1;
    public const int ICE_HERO = 2;
    public const int ARCANE_HERO = 3;
    public const int STRENGTH_HERO = 4;


    public const string FIRE_ICON = "fireIcon";
    public const string ICE_ICON = "iceIcon";
    public const string ARCANE_ICON = "arcaneIcon";
    public const string STRENGTH_ICON = "strengthIcon";

    /// <summary>
    /// The array follows element order, so ORDER_ICONS[n - 1] is the icon for order n. For example,
    /// ICE_HERO is 2, which gives ORDER_ICONS[1], "iceIcon".
    /// </summary>
    public readonly static string[] ORDER_ICONS = new string [] {
            FIRE_ICON,
            ICE_ICON,
            ARCANE_ICON,
            STRENGTH_ICON
        };

    public const int BASE_LEVEL = 1;
    public const int PLUS_LEVEL = 2;
    public const int PLUS_PLUS_LEVEL = 3;
    public const int MASTER_LEVEL = 4;
    public const int NOT_SET = -1;
    /// <summary>
    /// These slot numbers are the same values as the attacker HeroId entries: leader 1, left hand
    /// 2, right hand 3, army 6.
    /// </summary>
    public const int GSV_USER_LEFT_HAND = 2;
    public const int GSV_USER_BATTLE_LEADER = 1;
    public const int GSV_USER_RIGHT_HAND = 3;
    public const int GSV_USER_BATTLE_ARMY = 6;

    public static class ChampionType
    {
        public const int Leader = 1, LeftHand = 2, RightHand = 3;
    }

    public static class HeroSkillType
    {
        public const mHero.SkillType Pure = mHero.SkillType.HealerPurity;
    }
}
