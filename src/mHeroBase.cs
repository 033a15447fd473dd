/*
 * Turns one catalog item dictionary into a read-only hero definition. The constructor reads every
 * scalar value out of the dictionary once and gathers the per-stage image and portrait-offset
 * dictionaries into two lists indexed by stage minus one. GetHeroImageStage and GetPortraitOffset
 * both clamp the requested stage to 1..4 before indexing those lists. The image lookup falls back
 * to lower stages, while the offset lookup falls back straight to zero. No field changes after
 * construction.
 */
using System.Collections.Generic;

/// <summary>
/// A hero type as the catalog defines it (catalog item of type 39): name, rarity, order, skill,
/// starting stats, portraits per evolution stage and its market data.
/// </summary>
public class mHeroBase
{
    private int heroID;
    private string heroName;
    private Dictionary<string, object> localizedHeroNameDictionary;
    private string description;
    private Dictionary<string, object> localizedDescriptionDictionary;
    private int grade;
    private int order;
    private int level;
    private int exp;
    private int evolution;
    private string skillID;
    private int requiredMana;
    private int baseAttack;
    private int baseDefense;
    private int gems;
    private int unlockLevel;
    private int maxCount;
    private bool isVip;
    private bool isSummonable;
    private bool isDownloadedImage;
    /// <summary>
    /// Holds exactly four entries, at index stage - 1. An entry may be null, which
    /// GetHeroImageStage treats as no image for that stage.
    /// </summary>
    private List<Dictionary<string, object>> heroImageStages;
    /// <summary>
    /// Uses the same four-entry indexing. A null entry makes GetPortraitOffset return Vector2.zero.
    /// </summary>
    private List<Dictionary<string, object>> portraitOffsets;

    public mHeroBase(Dictionary<string, object> catalogItemDictionary, int itemID)
    {
        heroID = itemID;
        heroName = GenericHelper.GetString("itemName", catalogItemDictionary);
        localizedHeroNameDictionary = GenericHelper.GetDictionary("itemNameMultiLingual", catalogItemDictionary);
        description = GenericHelper.GetString("description", catalogItemDictionary);
        localizedDescriptionDictionary = GenericHelper.GetDictionary("descriptionMultiLingual", catalogItemDictionary);
        grade = GenericHelper.GetInt("grade", catalogItemDictionary);
        order = GenericHelper.GetInt("cardOrder", catalogItemDictionary);
        level = GenericHelper.GetInt("level", catalogItemDictionary);
        exp = GenericHelper.GetInt("xp", catalogItemDictionary);
        evolution = GenericHelper.GetInt("evolution", catalogItemDictionary);
        skillID = GenericHelper.GetString("skill", catalogItemDictionary);
        requiredMana = GenericHelper.GetInt("requiredMana", catalogItemDictionary);
        baseAttack = GenericHelper.GetInt("attack", catalogItemDictionary);
        baseDefense = GenericHelper.GetInt("defense", catalogItemDictionary);
        gems = GenericHelper.GetInt("diamonds", catalogItemDictionary);
        unlockLevel = GenericHelper.GetInt("unlockLevel", catalogItemDictionary);
        maxCount = GenericHelper.GetInt("maxCount", catalogItemDictionary);
        // Only the value 1 counts as true; 0, 2 or any other number gives false. The next two
        // flags follow the same rule.
        isVip = GenericHelper.GetInt("isVIPItem", catalogItemDictionary) == 1;
        isSummonable = GenericHelper.GetInt("isSummonable", catalogItemDictionary) == 1;
        isDownloadedImage = GenericHelper.GetInt("isDownloadedImage", catalogItemDictionary) == 1;

        heroImageStages = new List<Dictionary<string, object>>();
        portraitOffsets = new List<Dictionary<string, object>>();
        // Each pass adds one entry to each list, so both lists hold four entries whatever the
        // dictionary contains, and the clamped indexing in the getters cannot go out of range.
        // Keys are built from the stage number: pass 2 reads "heroImageStage2" and
        // "fullPortrait2Offset".
        for (int stage = 1; stage <= 4; stage++)
        {
            heroImageStages.Add(GenericHelper.GetDictionary("heroImageStage" + stage, catalogItemDictionary));
            portraitOffsets.Add(GenericHelper.GetDictionary("fullPortrait" + stage + "Offset", catalogItemDictionary));
        }
    }

    /// <summary>
    /// The portrait of an evolution stage (1 to 4); a stage without its own image uses the nearest
    /// lower one.
    /// </summary>
    public Dictionary<string, object> GetHeroImageStage(int stage)
    {
        // Clamping keeps any int in range: 0 or -3 start at stage 1, and 9 starts at stage 4.
        // Because the loop scans down, a request for stage 3 where stage 3 is null but stage 2 is
        // set returns the stage 2 dictionary.
        for (int i = UnityEngine.Mathf.Clamp(stage, 1, 4) - 1; i >= 0; i--)
        {
            if (heroImageStages[i] != null)
                return heroImageStages[i];
        }
        // Reached only when every stage from 1 up to the clamped one is null.
        return null;
    }

    /// <summary>
    /// Offset of the full portrait of an evolution stage, {"x":..,"y":..}; zero when not given.
    /// </summary>
    public UnityEngine.Vector2 GetPortraitOffset(int stage)
    {
        // Unlike the image lookup, there is no fallback to a lower stage: a missing offset for
        // stage 3 gives zero even when stage 2 has one.
        Dictionary<string, object> offset = portraitOffsets[UnityEngine.Mathf.Clamp(stage, 1, 4) - 1];
        if (offset == null)
            return UnityEngine.Vector2.zero;
        return new UnityEngine.Vector2(GenericHelper.GetFloat("x", offset), GenericHelper.GetFloat("y", offset));
    }

    public int HeroID { get { return heroID; } }
    public string HeroName { get { return heroName; } }
    public Dictionary<string, object> LocalizedHeroNameDictionary { get { return localizedHeroNameDictionary; } }
    public string Description { get { return description; } }
    public Dictionary<string, object> LocalizedDescriptionDictionary { get { return localizedDescriptionDictionary; } }
    public int Grade { get { return grade; } }
    public int Order { get { return order; } }
    public int Level { get { return level; } }
    public int Exp { get { return exp; } }
    public int Evolution { get { return evolution; } }
    public string SkillID { get { return skillID; } }
    public int RequiredMana { get { return requiredMana; } }
    public int BaseAttack { get { return baseAttack; } }
    public int BaseDefense { get { return baseDefense; } }
    public int Gems { get { return gems; } }
    public int UnlockLevel { get { return unlockLevel; } }
    public int MaxCount { get { return maxCount; } }
    public bool IsVip { get { return isVip; } }
    public bool IsSummonable { get { return isSummonable; } }
    public bool IsDownloadedImage { get { return isDownloadedImage; } }
    /// <summary>
    /// Stage 1 is the lowest, so this has nothing to fall back to and returns null when stage 1 has
    /// no image.
    /// </summary>
    public Dictionary<string, object> HeroImageStage1 { get { return GetHeroImageStage(1); } }
}
