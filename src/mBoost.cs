/*
 * Adds boost fields on top of mCMSItem's shared item data: short description, per-language long
 * description, code, count, quantity and image name. These are plain get/set properties, and none
 * is initialized here, so the strings and the dictionary stay null until set. mCMSItem's
 * constructor still fills the base fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class mBoost : mCMSItem
{
    protected string shortDesc;
    protected Dictionary<string, object> multiLingualLongDesc;
    protected int boostCode;
    protected int boostCount;
    protected int boostQuantity;
    protected string guiImage;

    public string ShortDesc
    {
        get { return shortDesc; }
        set { shortDesc = value; }
    }

    public Dictionary<string, object> MultiLingualLongDesc
    {
        get { return multiLingualLongDesc; }
        set { multiLingualLongDesc = value; }
    }

    public int BoostCode
    {
        get { return boostCode; }
        set { boostCode = value; }
    }

    public int BoostCount
    {
        get { return boostCount; }
        set { boostCount = value; }
    }

    public int BoostQuantity
    {
        get { return boostQuantity; }
        set { boostQuantity = value; }
    }

    public string GuiImage
    {
        get { return guiImage; }
        set { guiImage = value; }
    }
}
