/*
 * Base record for catalogue items, used by mBoost among others. It holds id, name, per-language
 * names, category, type, unlock level, coin and gem prices, market and visibility flags as plain
 * get/set properties. The constructor sets every numeric value to zero, the flags to false except
 * visibility, and the name dictionary to a new empty one.
 */
using System.Collections.Generic;

public  class mCMSItem
{
   
    protected  string  itemName;
    protected Dictionary<string, object> multiLingualItemName;
    protected  int       itemID;
    protected int       category;
    protected int       itemType;
    protected int       unlockLevel;
    protected int       coins;
    protected int       gems;
    protected int       market;
    protected bool isVip;
    protected bool isVisible;
    /// <summary>
    /// Backing field for IsBlackItem. No property has this field's name.
    /// </summary>
    protected bool acs;

    public mCMSItem()
    {
        ItemID = 0;
        Market = 0;
        Category = 0;
        ItemType = 0;
        UnlockLevel = 0;
        Coins = 0;
        Gems = 0;
        // ItemName starts null while MultiLingualItemName starts empty, so readers must allow for
        // a missing plain name but can look up languages without a null check.
        ItemName = null;
        MultiLingualItemName = new Dictionary<string, object>();
        IsVip = false;
        // This is the only default of true, so a new item is visible until told otherwise.
        IsVisible = true;
        IsBlackItem = false;
    }

    public bool IsVip
    {
        get { return isVip; }
        set { isVip = value; }
    }

    public int ItemID
    {
        get
        {
            return itemID;
        }
        set
        {
            itemID = value;
        }
    }

    public string ItemName
    {
        get
        {
            return itemName;
        }
        set
        {
            itemName = value;
        }
    }
    public Dictionary<string, object> MultiLingualItemName
    {
        get
        {
            return multiLingualItemName;
        }
        set
        {
            multiLingualItemName = value;
        }
    }

    public int Category
    {
        get
        {
            return category;
        }
        set
        {
            category = value;
        }
    }

    public int ItemType
    {
        get
        {
            return itemType;
        }
        set
        {
            itemType = value;
        }
    }

    public int UnlockLevel
    {
        get
        {
            return unlockLevel;
        }
        set
        {
            unlockLevel = value;
        }
    }

    public int Coins
    {
        get
        {
            return coins;
        }
        set
        {
            coins = value;
        }
    }

    public int Gems
    {
        get
        {
            return gems;
        }
        set
        {
            gems = value;
        }
    }

    public int Market
    {
        get
        {
            return market;
        }
        set
        {
            market = value;
        }
    }  

    public bool IsVisible
    {
        get
        {
            return isVisible;
        }
        set
        {
            isVisible = value;
        }
    }
    /// <summary>
    /// Reads and writes the acs field.
    /// </summary>
    public bool IsBlackItem
    {
        get
        {
            return acs;
        }
        set
        {
            acs = value;
        }
    }
}
