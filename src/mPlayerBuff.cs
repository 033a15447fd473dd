/*
 * A read-only buff built from a keyed dictionary. The constructor pulls the instance id, instance
 * count, original instance count and modifier through GenericHelper lookups, and maps the raw
 * skill number with GenericHelper.GetSkillType. There are no setters, so every value is fixed
 * after construction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class mPlayerBuff
{
    private string instanceID;
    private int skillType;
    private int numberOfInstances;
    private float modifier;
    private bool appliedInCurrentStep;
    private int originalInstanceCount;

    public mPlayerBuff(Dictionary<string, object> dict)
    {
        instanceID = GenericHelper.GetString("i3116", dict);
        numberOfInstances = GenericHelper.GetInt("i3095", dict);
        skillType = GenericHelper.GetSkillType(GenericHelper.GetInt("i3100", dict));
        string type = GenericHelper.GetString("i3175", dict);
        modifier = GenericHelper.GetFloat("i3094", dict);
        // appliedInCurrentStep is true only when the type string equals "5002". Any other string
        // gives false.
        if (type.Equals("5002"))
            appliedInCurrentStep = true;
        else
            appliedInCurrentStep = false;
        originalInstanceCount = GenericHelper.GetInt("i3177", dict);
    }
    
    //Properties
    public string InstanceID
    {
        get { return instanceID; }
    }

    public int SkillType
    {
        get { return skillType; }
    }

    public int NumberOfInstances
    {
        get { return numberOfInstances; }
    }

    public float Modifier
    {
        get { return modifier; }
    }

    public bool AppliedInCurrentStep
    {
        get { return appliedInCurrentStep; }
    }
    public int OriginalInstanceCount
    {
        get { return originalInstanceCount; }
    }
}
