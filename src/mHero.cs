/*
 * Builds one hero card in layers: catalog values from mHeroBase come first, then each server key
 * found in the dictionary overrides its field, evolution is raised to at least the base stage, and
 * the skill is looked up in the game data's skills dictionary. The getters turn the numeric grade,
 * order, evolution and champion slot into text through cLocale. They also read level and
 * experience caps from the game data's enhancement settings. Champion state and the attack and
 * defence modifiers are never read from the dictionary; they change only through AssignChampion,
 * RemoveChampion and the setters.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One hero card: its catalog type (mHeroBase) plus what the server says about this copy (level,
/// experience, evolution, attack, defense, skill). Built with a null dictionary it is the type's
/// own starting card. Champion slot and battle modifiers are kept on the client.
/// </summary>
public class mHero
{
    /// <summary>
    /// Returned by GetHeroSkillType: None when the card has no skill, HealerPurity for the Purity
    /// skill, Battle for any other skill.
    /// </summary>
    public enum SkillType
    {
        None,
        Battle,
        HealerPurity
    }

    private mHeroBase heroBase;
    private string heroInstanceID;
    private int heroID;
    private int grade;
    private int order;
    private int level;
    private int exp;
    private int evolution;
    private int attack;
    private int defense;
    private int attackModifier;
    private int defenceModifier;
    private int requiredMana;
    private mHeroSkill skill;
    /// <summary>
    /// isChampion and championType are changed together by AssignChampion and RemoveChampion, and
    /// championType 0 means no slot. GetChampionName compares championType with the kAltarOfHeroes
    /// slot constants, while GetFullChampionName compares it with ChampionType values.
    /// </summary>
    private bool isChampion;
    private int championType;

    /// <summary>
    /// Either argument may be null. With both null, every number stays 0 except evolution, which is
    /// raised to BASE_LEVEL, and there is no skill. heroInstanceID is stored as given.
    /// </summary>
    public mHero(Dictionary<string, object> heroDictionary, mHeroBase heroBase, string heroInstanceID)
    {
        this.heroBase = heroBase;
        this.heroInstanceID = heroInstanceID;

        // Starts null so that, when neither the catalog nor the server names a skill, no lookup
        // happens.
        string skillID = null;
        if (heroBase != null)
        {
            heroID = heroBase.HeroID;
            grade = heroBase.Grade;
            order = heroBase.Order;
            level = heroBase.Level;
            exp = heroBase.Exp;
            evolution = heroBase.Evolution;
            attack = heroBase.BaseAttack;
            defense = heroBase.BaseDefense;
            requiredMana = heroBase.RequiredMana;
            skillID = heroBase.SkillID;
        }

        // Fields are overridden one key at a time through ReadInt, so a partial dictionary keeps
        // the catalog value for every key it lacks. For example, a dictionary holding only f131
        // changes the level and nothing else.
        if (heroDictionary != null)
        {
            heroID = ReadInt("i57", heroDictionary, heroID);
            grade = ReadInt("f133", heroDictionary, grade);
            order = ReadInt("f132", heroDictionary, order);
            level = ReadInt("f131", heroDictionary, level);
            exp = ReadInt("f134", heroDictionary, exp);
            evolution = ReadInt("f135", heroDictionary, evolution);
            attack = ReadInt("f13", heroDictionary, attack);
            defense = ReadInt("f12", heroDictionary, defense);
            requiredMana = ReadInt("f306", heroDictionary, requiredMana);
            // The server's skill id replaces the catalog one only when it is non-empty; an empty
            // or missing f137 keeps the catalog skill.
            string dictSkillID = GenericHelper.GetString("f137", heroDictionary);
            if (!string.IsNullOrEmpty(dictSkillID))
                skillID = dictSkillID;
        }

        // Evolution stages run from 1 (base) to 4 (master).
        if (evolution < kHero.BASE_LEVEL)
            evolution = kHero.BASE_LEVEL;

        // "0" counts as no skill, like null or empty. When the id is not in SkillsDictionary,
        // skill stays null. Otherwise the card gets a new mHeroSkill built from the catalog entry.
        if (!string.IsNullOrEmpty(skillID) && skillID != "0")
        {
            mHeroSkill catalogSkill = GenericHelper.GetValue<string, mHeroSkill>(Singleton<cData>.Instance.GameData.SkillsDictionary, skillID);
            if (catalogSkill != null)
                skill = new mHeroSkill(catalogSkill);
        }
    }

    /// <summary>
    /// Falls back to defaultValue only when the key is absent; when the key is present, whatever
    /// GenericHelper.GetInt returns is used.
    /// </summary>
    private static int ReadInt(string key, Dictionary<string, object> dictionary, int defaultValue)
    {
        return dictionary.ContainsKey(key) ? GenericHelper.GetInt(key, dictionary) : defaultValue;
    }

    /* Champion slot */

    /// <summary>
    /// championType is the slot: 1 leader, 2 left hand, 3 right hand.
    /// </summary>
    public void AssignChampion(int championType)
    {
        // The slot value is stored without any check.
        isChampion = true;
        this.championType = championType;
    }

    public void RemoveChampion()
    {
        isChampion = false;
        championType = 0;
    }

    /* Names */

    public string GetHeroName()
    {
        // Without a catalog type there is no name to localize, so the result is empty.
        if (heroBase == null)
            return string.Empty;
        return Singleton<cLocale>.Instance.GetLocalizedDynamicString(heroBase.LocalizedHeroNameDictionary, heroBase.HeroName);
    }

    /// <summary>
    /// The name with its evolution mark: "+" for plus, "++" for plus-plus, a master prefix for
    /// master.
    /// </summary>
    public string GetModifiedHeroName()
    {
        // Appends the evolution mark to the localized name, e.g. PLUS_LEVEL gives "name+". Base or
        // any unlisted stage returns the name unchanged.
        string name = GetHeroName();
        switch (evolution)
        {
            case kHero.PLUS_LEVEL:
                return name + "+";
            case kHero.PLUS_PLUS_LEVEL:
                return name + "++";
            case kHero.MASTER_LEVEL:
                return Singleton<cLocale>.Instance.GetString("KEY_MASTER") + " " + name;
            default:
                return name;
        }
    }

    public string GetChampionName()
    {
        switch (championType)
        {
            case kAltarOfHeroes.LEADER:
                return Singleton<cLocale>.Instance.GetString("KEY_LEADER");
            case kAltarOfHeroes.LEFT_HAND:
                return Singleton<cLocale>.Instance.GetString("KEY_LEFT_HAND");
            case kAltarOfHeroes.RIGHT_HAND:
                return Singleton<cLocale>.Instance.GetString("KEY_RIGHT_HAND");
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// The champion class and its slot, e.g. "Paladin Leader".
    /// </summary>
    public string GetFullChampionName()
    {
        // Only the three listed champion classes produce text. For example, a Paladin value gives
        // the KEY_PALADIN text, a space, then GetChampionName(). Any other championType, including
        // 0, returns an empty string before the slot is looked up.
        string className;
        switch (championType)
        {
            case (int)global::ChampionType.Paladin:
                className = Singleton<cLocale>.Instance.GetString("KEY_PALADIN");
                break;
            case (int)global::ChampionType.ArcaneMage:
                className = Singleton<cLocale>.Instance.GetString("KEY_ARCANE_MAGE");
                break;
            case (int)global::ChampionType.Cleric:
                className = Singleton<cLocale>.Instance.GetString("KEY_CLERIC");
                break;
            default:
                return string.Empty;
        }
        return className + " " + GetChampionName();
    }

    public string GetGradeName()
    {
        // An unlisted grade returns an empty string rather than a label.
        switch (grade)
        {
            case kHero.COMMON_HERO:
                return Singleton<cLocale>.Instance.GetString("KEY_COMMON");
            case kHero.UNCOMMON_HERO:
                return Singleton<cLocale>.Instance.GetString("KEY_UNCOMMON");
            case kHero.RARE_HERO:
                return Singleton<cLocale>.Instance.GetString("KEY_RARE");
            case kHero.EPIC_HERO:
                return Singleton<cLocale>.Instance.GetString("KEY_EPIC");
            case kHero.LEGENDARY_HERO:
                return Singleton<cLocale>.Instance.GetString("KEY_LEGENDARY");
            case kHero.CHAMPION_HERO:
                return Singleton<cLocale>.Instance.GetString("KEY_CHAMPION");
            default:
                return string.Empty;
        }
    }

    public string GetHeroEvoGradeName()
    {
        // Every stage not listed below, including base and any value set through the Evolution
        // setter, is labelled with KEY_BASE.
        switch (evolution)
        {
            case kHero.PLUS_LEVEL:
                return Singleton<cLocale>.Instance.GetString("KEY_PLUS");
            case kHero.PLUS_PLUS_LEVEL:
                return Singleton<cLocale>.Instance.GetString("KEY_PLUS_PLUS");
            case kHero.MASTER_LEVEL:
                return Singleton<cLocale>.Instance.GetString("KEY_MASTER");
            default:
                return Singleton<cLocale>.Instance.GetString("KEY_BASE");
        }
    }

    public string GetOrderName()
    {
        // An unlisted order value returns an empty string.
        switch (order)
        {
            case kHero.FIRE_HERO:
                return Singleton<cLocale>.Instance.GetString("KEY_FIRE");
            case kHero.ICE_HERO:
                return Singleton<cLocale>.Instance.GetString("KEY_ICE");
            case kHero.ARCANE_HERO:
                return Singleton<cLocale>.Instance.GetString("KEY_ARCANE");
            case kHero.STRENGTH_HERO:
                return Singleton<cLocale>.Instance.GetString("KEY_STRENGTH");
            default:
                return string.Empty;
        }
    }

    public string GetHeroSkillName()
    {
        if (skill == null)
            return string.Empty;
        return Singleton<cLocale>.Instance.GetLocalizedDynamicString(skill.LocalizedSkillNameDictionary, skill.SkillName);
    }

    public string GetHeroSkillDescription()
    {
        if (skill == null)
            return string.Empty;
        return Singleton<cLocale>.Instance.GetLocalizedDynamicString(skill.LocalizedDescriptionDictionary, skill.Description);
    }

    public string GetHeroDescription()
    {
        if (heroBase == null)
            return string.Empty;
        return Singleton<cLocale>.Instance.GetLocalizedDynamicString(heroBase.LocalizedDescriptionDictionary, heroBase.Description);
    }

    /// <summary>
    /// Purity (the guardian skill) makes a pure feeder; every other skill is a battle skill.
    /// </summary>
    public SkillType GetHeroSkillType()
    {
        // The skill type is decided only from the skill's SkillType; with no skill the result is
        // None.
        if (skill == null)
            return SkillType.None;
        if (skill.SkillType == kHeroSkill.Purity)
            return SkillType.HealerPurity;
        return SkillType.Battle;
    }

    /* Levels and experience (enhancement settings) */

    /// <summary>
    /// Highest enhancement level of this rarity: i3023 (common) to i3027 (legendary).
    /// </summary>
    public int GetMaxLevel()
    {
        // Any grade outside common to legendary is clamped to the nearest end before the key is
        // built. The key is "i" + (3022 + rarity), so a rarity of 3 reads i3025.
        int rarity = Mathf.Clamp(grade, kHero.COMMON_HERO, kHero.LEGENDARY_HERO);
        return GenericHelper.GetInt("i" + (3022 + rarity), Singleton<cData>.Instance.GameData.EnhancementSettings);
    }

    /// <summary>
    /// Total experience a hero needs to complete the given level, from the enhancement table
    /// (i2015) keyed by level.
    /// </summary>
    public int GetExpCap(string heroLevel)
    {
        // The caller passes the level as text, because the table is keyed by the string form of
        // the level, e.g. "12".
        Dictionary<string, object> table = GenericHelper.GetDictionary("i2015", Singleton<cData>.Instance.GameData.EnhancementSettings);
        return GenericHelper.GetInt(heroLevel, table);
    }

    /* Images */

    public Texture GetImageNameAccToEvolution()
    {
        // The image follows the current evolution through heroBase.GetHeroImageStage. Without a
        // catalog type there is no image and null is returned.
        if (heroBase == null)
            return null;
        return Singleton<cCatalog>.Instance.GetHeroImage(heroBase.GetHeroImageStage(evolution), heroBase.IsDownloadedImage);
    }

    public Vector2 GetImageOffsetsAccToEvolution()
    {
        // Without a catalog type the portrait has no offset.
        if (heroBase == null)
            return Vector2.zero;
        return heroBase.GetPortraitOffset(evolution);
    }

    /* Properties */

    public mHeroBase HeroBase
    {
        get { return heroBase; }
    }

    public string HeroInstanceID
    {
        get { return heroInstanceID; }
    }

    public int HeroID
    {
        get { return heroID; }
    }

    public int Grade
    {
        get { return grade; }
    }

    public int Order
    {
        get { return order; }
    }

    public int Level
    {
        get { return level; }
    }

    public int Exp
    {
        get { return exp; }
    }

    public int Evolution
    {
        get { return evolution; }
        // Unlike the constructor, this setter does not raise the value to BASE_LEVEL. The name,
        // evolution label and image all follow the new value.
        set { evolution = value; }
    }

    public int Attack
    {
        get { return attack; }
    }

    public int Defense
    {
        get { return defense; }
    }

    public int AttackModifier
    {
        // The constructor never sets the modifiers, so both start at 0 until client code assigns
        // them.
        get { return attackModifier; }
        set { attackModifier = value; }
    }

    public int DefenceModifier
    {
        get { return defenceModifier; }
        set { defenceModifier = value; }
    }

    public int RequiredMana
    {
        get { return requiredMana; }
        // Assigning here replaces the mana value that came from the catalog or from the server's
        // f306.
        set { requiredMana = value; }
    }

    public mHeroSkill Skill
    {
        // Null when the card has no skill; the skill name and description getters then return
        // empty strings.
        get { return skill; }
    }

    public bool IsChampion
    {
        get { return isChampion; }
    }

    public int ChampionType
    {
        get { return championType; }
    }
}
