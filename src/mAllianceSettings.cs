/*
 * Holds alliance and alliance-war tuning values as plain get/set properties with no range checks,
 * plus a list of per-rank entries that getOpenSupplyCount reads. The constructor sets every
 * numeric value to zero except AllianceMinJoinLevel, which starts at -1, and sets
 * AlliancePrepLockFlag to null. getOpenSupplyCount treats the first two rank entries as fixed
 * ranks 1 and 2, and scans the remaining entries as war-point tiers for rank 3.
 */
using UnityEngine;
using System.Collections.Generic;

public class mAllianceSettings{

    protected int allianceNameLength;  
    protected int allianceDescLength;  
    protected int allianceNameMinLength;  
    protected int allianceDescMinLength;    
    protected int allianceCreateCost; 
    protected int allianceMinCreateLevel; 
    protected int allianceMinJoinLevel; 
    protected int allianceMaxMembers; 
    protected int allianceMaxVpCount; 
    protected int allianceRenameCost; 
    protected int alliancePageSize; 
    protected int allianceGiftSendMax; 
    protected int allianceGiftOpenMax; 
    protected int allianceGiftExpireMin; 
    protected int allianceSupplyExpireMin;
    /// <summary>
    /// The three war periods and the two force-war timing values are floats. This class attaches no
    /// unit to them.
    /// </summary>
    protected float warPreparePeriod;
    protected float warBattlePeriod;
    protected float warHistoryPeriod;
    protected int goldToGems;
    protected int allianceMinMemberForWar;
    /// <summary>
    /// betaFlag has no property, so it is set only in the constructor and is unreadable from
    /// outside the class or its subclasses.
    /// </summary>
    protected int betaFlag;
    /// <summary>
    /// The prep lock flag is a string rather than a bool, and it stays null until assigned.
    /// </summary>
    protected string alliancePrepLockFlag;
    protected int allianceForceWarCost;
    protected int allianceWarStaminaLimit;
    protected float allianceForceWarCooldownDuration;
    protected float allianceWarProtectionTime;
    /// <summary>
    /// Entries are plain objects. Index 0 is rank 1, index 1 is rank 2, and index 2 onward are
    /// rank-3 tiers. getOpenSupplyCount casts each entry to Dictionary&lt;string, object&gt; and
    /// ignores any entry that is not one.
    /// </summary>
    protected List<object> allianceRanksSettingArray = new List<object>();


    public mAllianceSettings()
    {
        // Assignments go through the properties, which only store the value, so order does not
        // matter here.
        AllianceNameLength = 0;   
        AllianceDescLength = 0;   
        AllianceNameMinLength = 0;   
        AllianceDescMinLength = 0;   
        AllianceCreateCost = 0;  
        AllianceMinCreateLevel = 0;  
        // This is the only negative default in the class.
        AllianceMinJoinLevel = -1;  
        AllianceMaxMembers = 0;  
        AllianceMaxVpCount = 0;
        AllianceRenameCost = 0;  
        AlliancePageSize = 0;  
        AllianceGiftSendMax = 0;  
        AllianceGiftOpenMax = 0;  
        AllianceGiftExpireMin =0;  
        AllianceSupplyExpireMin = 0;
        // This replaces the empty list made by the field initializer with another empty list, so
        // the list is never null after construction unless a setter assigns null.
        AllianceRanksSettingArray = new List<object>();
        WarPreparePeriod = 0;
        WarBattlePeriod = 0;
        WarHistoryPeriod = 0;
        GoldToGems = 0;
        AllianceMinMemberForWar = 0;
        // Assigned to the field directly because betaFlag has no property.
        betaFlag = 0;
        AlliancePrepLockFlag = null;
        AllianceForceWarCost = 0;
        AllianceWarStaminaLimit = 0;
        AllianceForceWarCooldownDuration = 0;
        AllianceWarProtectionTime = 0;
    }

    /// <summary>
    /// Every property below is a pass-through with no checks, so negative or out-of-range values
    /// are stored as given.
    /// </summary>
    public int AllianceDescMinLength 
    {
        get
        {
            return this.allianceDescMinLength;
        }
        set
        {
            this.allianceDescMinLength = value;
        }
    }
    public int AllianceCreateCost 
    {
        get
        {
            return this.allianceCreateCost;
        }
        set
        {
            this.allianceCreateCost = value;
        }
    }     
    public int AllianceMinCreateLevel 
    {
        get
        {
            return this.allianceMinCreateLevel;
        }
        set
        {
            this.allianceMinCreateLevel = value;
        }
    }
    public int AllianceNameLength 
    {
        get
        {
            return this.allianceNameLength;
        }
        set
        {
            this.allianceNameLength = value;
        }
    }
    public float AllianceWarProtectionTime {
        get
        {
            return this.allianceWarProtectionTime;
        }
        set
        {
            this.allianceWarProtectionTime = value;
        }
    }
    public float AllianceForceWarCooldownDuration {
        get
        {
            return this.allianceForceWarCooldownDuration;
        }
        set
        {
            this.allianceForceWarCooldownDuration = value;
        }
    }
    public int AllianceWarStaminaLimit {
        get
        {
            return this.allianceWarStaminaLimit;
        }
        set
        {
            this.allianceWarStaminaLimit = value;
        }
    }
    public int AllianceForceWarCost {
        get
        {
            return this.allianceForceWarCost;
        }
        set
        {
            this.allianceForceWarCost = value;
        }
    }
    public string AlliancePrepLockFlag
    {
        get
        {
            return this.alliancePrepLockFlag;
        }
        set
        {
            this.alliancePrepLockFlag = value;
        }
    }
    public float WarPreparePeriod
    {
        get
        {
            return warPreparePeriod;
        }
        set
        {
            this.warPreparePeriod = value;
        }
    }    
    public int AllianceMinMemberForWar
    {
        get
        {
            return this.allianceMinMemberForWar;
        }
        set
        {
            this.allianceMinMemberForWar = value;
        }
    }
    public int AllianceMaxVpCount
    {
        get
        {
            return this.allianceMaxVpCount;
        }
        set
        {
            this.allianceMaxVpCount = value;
        }
    }
    public int GoldToGems{
        get
        {
            return this.goldToGems;
        }
        set
        {
            this.goldToGems = value;
        }
    }
    public float WarHistoryPeriod
    {
        get
        {
            return warHistoryPeriod;
        }
        set
        {
            this.warHistoryPeriod = value;
        }
    }        
    public float WarBattlePeriod
    {
        get
        {
            return warBattlePeriod;
        }
        set
        {
            this.warBattlePeriod = value;
        }
    }
    public int AllianceSupplyExpireMin 
    {
        get
        {
            return this.allianceSupplyExpireMin;
        }
        set
        {
            this.allianceSupplyExpireMin = value;
        }
    }
    /// <summary>
    /// The setter swaps the whole list reference, so getOpenSupplyCount always reads the most
    /// recently assigned list.
    /// </summary>
    public List<object> AllianceRanksSettingArray
    {
        get
        {
            return allianceRanksSettingArray;
        }
        set
        {
            this.allianceRanksSettingArray = value;
        }
    }     
    public int AllianceMaxMembers 
    {
        get
        {
            return this.allianceMaxMembers;
        }
        set
        {
            this.allianceMaxMembers = value;
        }
    }     
    public int AllianceGiftExpireMin 
    {
        get
        {
            return this.allianceGiftExpireMin;
        }
        set
        {
            this.allianceGiftExpireMin = value;
        }
    }    
    public int AllianceGiftOpenMax 
    {
        get
        {
            return this.allianceGiftOpenMax;
        }
        set
        {
            this.allianceGiftOpenMax = value;
        }
    }      
    public int AllianceDescLength 
    {
        get
        {
            return this.allianceDescLength;
        }
        set
        {
            this.allianceDescLength = value;
        }
    }
    public int AllianceGiftSendMax 
    {
        get
        {
            return this.allianceGiftSendMax;
        }
        set
        {
            this.allianceGiftSendMax = value;
        }
    }
    public int AlliancePageSize 
    {
        get
        {
            return this.alliancePageSize;
        }
        set
        {
            this.alliancePageSize = value;
        }
    } 
    public int AllianceRenameCost 
    {
        get
        {
            return this.allianceRenameCost;
        }
        set
        {
            this.allianceRenameCost = value;
        }
    }     
    public int AllianceNameMinLength 
    {
        get
        {
            return this.allianceNameMinLength;
        }
        set
        {
            this.allianceNameMinLength = value;
        }
    }     
    public int AllianceMinJoinLevel 
    {
        get
        {
            return this.allianceMinJoinLevel;
        }
        set
        {
            this.allianceMinJoinLevel = value;
        }
    }    

    /// <summary>
    /// Returns the open-supply count for a rank, or 0 when no entry applies. Ranks other than 1, 2
    /// or 3 fall through every branch and return 0. Only rank 3 uses warPoints.
    /// </summary>
    public int getOpenSupplyCount(int rank, int warPoints){
        
        int openSupply = 0;
        
        if(rank == 1){
            // Rank 1 reads index 0, so the list must hold at least one entry for this call.
            Dictionary<string, object> rankA = allianceRanksSettingArray[0] as Dictionary<string, object>;
            // The as-cast yields null for an entry that is not a dictionary, which leaves the
            // result at 0.
            if(rankA != null){
                openSupply = GenericHelper.GetInt("i554",rankA);
            }
        }
        else if(rank == 2)
        {
            // Rank 2 reads index 1, so the list must hold at least two entries.
            Dictionary<string, object> rankB = allianceRanksSettingArray[1] as Dictionary<string, object>;
            if(rankB != null){
                openSupply = GenericHelper.GetInt("i554",rankB);
            }
        }
        else if(rank == 3){
            if(allianceRanksSettingArray.Count > 0){
                // The scan starts at index 2 because the first two entries belong to ranks 1 and
                // 2. A list of two or fewer entries gives rank 3 a result of 0.
                for(int i=2; i< allianceRanksSettingArray.Count; i++)
                {
                    Dictionary<string, object> rankC = allianceRanksSettingArray[i] as Dictionary<string, object>;
                    if(rankC != null)
                    {                                                                                
                        // Each tier's "i494" value is the war-point threshold for that tier.
                        int expectedWarPoints = GenericHelper.GetInt("i494", rankC);
                        // The first tier whose threshold is at most warPoints wins. For example,
                        // with tiers 300, 200 and 100 and warPoints 250, the scan skips 300 and
                        // takes the 200 tier's "i554". A tier list in descending order therefore
                        // gives the highest tier reached, and warPoints below every threshold
                        // return 0.
                        if(warPoints >= expectedWarPoints){
                            openSupply = GenericHelper.GetInt("i554", rankC);
                            break;
                        }
                    }
                }
                
            }
        }
        
        return openSupply;

    }

}
