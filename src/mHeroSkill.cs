/*
 * Holds one hero skill, read either from the catalog by the second constructor or built up from
 * battle steps through updateData. The copy constructor carries every field of another instance
 * across. updateData sets the skill id and type only while the skill has no id, but overwrites the
 * instance id and modifier on every call.
 */
using System.Collections.Generic;

/// <summary>
/// A hero skill: the catalog definition (id, type, names) plus, in battle, what one cast did
/// (instance id and modifier) read from a step's skill dictionary.
/// </summary>
public class mHeroSkill
{
    private string skillID;
    private int skillType;
    private string skillName;
    private Dictionary<string, object> localizedSkillNameDictionary;
    private string description;
    private Dictionary<string, object> localizedDescriptionDictionary;
    private string instanceID;
    private float modifier;

    /// <summary>
    /// Starting from empty strings rather than null keeps the string.IsNullOrEmpty test in
    /// updateData meaningful, so the first step that names a skill sets the id.
    /// </summary>
    public mHeroSkill()
    {
        skillID = string.Empty;
        instanceID = string.Empty;
    }

    public mHeroSkill(Dictionary<string, object> catalogSkillDictionary, string skillID)
    {
        this.skillID = skillID;
        skillType = GenericHelper.GetInt("skillType", catalogSkillDictionary);
        skillName = GenericHelper.GetString("itemName", catalogSkillDictionary);
        localizedSkillNameDictionary = GenericHelper.GetDictionary("itemNameMultiLingual", catalogSkillDictionary);
        description = GenericHelper.GetString("description", catalogSkillDictionary);
        localizedDescriptionDictionary = GenericHelper.GetDictionary("descriptionMultiLingual", catalogSkillDictionary);
        instanceID = string.Empty;
    }

    /// <summary>
    /// Copies the catalog definition; a null source gives an empty skill.
    /// </summary>
    public mHeroSkill(mHeroSkill source) : this()
    {
        // The call to this() has already run, so a null source leaves an empty skill with empty id
        // strings.
        if (source != null)
        {
            skillID = source.skillID;
            skillType = source.skillType;
            skillName = source.skillName;
            // Dictionary is a reference type, so the copy and the source share the same localized
            // dictionaries.
            localizedSkillNameDictionary = source.localizedSkillNameDictionary;
            description = source.description;
            localizedDescriptionDictionary = source.localizedDescriptionDictionary;
            instanceID = source.instanceID;
            modifier = source.modifier;
        }
    }

    /// <summary>
    /// Reads one cast from a battle step: its instance id and the modifier it applied.
    /// </summary>
    public void updateData(Dictionary<string, object> dict)
    {
        string id = GenericHelper.GetString("i3100", dict);
        // A skill that already has an id keeps it, even if the step names another one. In that
        // case only the instance id and modifier change.
        if (!string.IsNullOrEmpty(id) && string.IsNullOrEmpty(skillID))
        {
            skillID = id;
            skillType = GenericHelper.GetSkillType(GenericHelper.IntValue(id));
        }
        // Both values are replaced on every call, whether or not the step contains these keys,
        // with whatever GenericHelper returns for them.
        instanceID = GenericHelper.GetString("i3116", dict);
        modifier = GenericHelper.GetFloat("i3094", dict);
    }

    public string SkillID
    {
        get { return skillID; }
    }

    public int SkillType
    {
        get { return skillType; }
        set { skillType = value; }
    }

    public string SkillName
    {
        get { return skillName; }
    }

    public Dictionary<string, object> LocalizedSkillNameDictionary
    {
        get { return localizedSkillNameDictionary; }
    }

    public string Description
    {
        get { return description; }
    }

    public Dictionary<string, object> LocalizedDescriptionDictionary
    {
        get { return localizedDescriptionDictionary; }
    }

    public string InstanceID
    {
        get { return instanceID; }
        set { instanceID = value; }
    }

    public float Modifier
    {
        get { return modifier; }
        set { modifier = value; }
    }
}
