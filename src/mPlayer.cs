/*
 * Builds one player's state from a server dictionary keyed by string codes, reading each stat once
 * in the constructor through GenericHelper and then exposing it through plain get/set properties
 * for the rest of the game to read and update. A small counter class keeps integer tallies per
 * item ID, and each player owns a fresh instance of it. Collections such as heroes, inbox and news
 * start empty and the three equipped heroes start null, so later code must fill them before use.
 * The stored reward list is taken from cPlayerPrefs and written back there when a reward is added.
 * The Energy and Stamina setters clamp to their caps, but changing a cap does not re-clamp the
 * current value.
 */
using System.Collections.Generic;

/* This is my item counter*/
public class mItemCounter
{
    /// <summary>
    /// Maps an item ID to its running count. Keys are added only by Increment or Create and removed
    /// only by Clear.
    /// </summary>
    private Dictionary<int, int> itemCounterDic;

    public mItemCounter()
    {
        itemCounterDic = new Dictionary<int, int>();
    }

    //Increments the counter value by passed value, if ID doesn't exists, new ID is created
    public void Increment(int itemID, int value)
    {
        // A missing ID starts at the passed value, which equals adding to zero. For example,
        // Increment(7, 3) called twice gives 6. A negative value lowers the count, and nothing
        // stops it going below zero.
        if (itemCounterDic.TryGetValue(itemID, out int count))
        { itemCounterDic[itemID] += value; }
        else
        { itemCounterDic[itemID] = value; }
    }

    //Creates new entry into the counter dictionary, if ID already exists will assign new value to id instead of incrementing
    public void Create(int itemID, int value)
    {
        itemCounterDic[itemID] = value;
    }

    //Returns the value for passed item counter ID
    public int GetValue(int itemID)
    {
        // An unknown ID returns 0, so a caller cannot tell an absent item from one stored with a
        // count of 0.
        if (itemCounterDic.TryGetValue(itemID, out int count))
        { return itemCounterDic[itemID]; }

        return 0;
    }

    //Clears all stored counters
    public void Clear()
    {
        // Removes every key, so GetValue returns 0 for all IDs until counts are added again.
        itemCounterDic.Clear();
    }
}

/// <summary>
/// Holds one player's stats. The fields are protected, so subclasses can write them directly and
/// bypass the clamping done by the Energy and Stamina setters.
/// </summary>
public class mPlayer
{
    protected int gold;
    protected int gems;
    protected int experience;
    protected int reputation;
    protected int level;
    protected int health;
    protected int baseHealth;
    protected int stamina;
    protected int energy;
    protected int skillAttack;
    protected int skillDefense;
    protected int skillEnergy;
    protected int skillHealth;
    protected int skillStamina;
    protected int skillFarming;
    protected int skillPoints;
    protected int fightsWon;
    protected int fightsLost;
    protected int hitKills;
    protected int hitDeaths;
    protected int mapLevel;
    protected int armyCount;
    protected int bankCoins;
    protected int remainingStaminaCount;
    protected int isSpyPersonIsWarOpponent;
    protected int energyCap;
    protected int staminaCap;
    protected int healthCap;
    protected int reputationCap;
    protected int honourPts;
    protected int leagueStars;
    protected int gender;
    protected string playername;
    protected string emailID;
    protected string emailQuestStatus; //"5008" invites from another player,"5009" Requested by user, "5010" be considered as invalid/none (this is the default value)
    protected int sendGiftCount;
    protected int openGiftCount;
    protected int suppliesSentCount;
    protected int suppliesOpenedCount;
    protected string warId;
    protected int warStatus;
    protected int warType;  //0: alliance, 1:pvp, 2:barbarian, 3:alliance for reinforce ,4:pvp for reinforce, 5: void territory heist, 6: public hideout ,7 : void territory war
    /// <summary>
    /// The constructor never sets the three equipped heroes, so they stay null until assigned
    /// through LeftHand, Leader and RightHand.
    /// </summary>
    protected mHero leftHand;
    protected mHero leader;
    protected mHero rightHand;
    /// <summary>
    /// Heroes keyed by a string ID. The dictionary starts empty in the constructor.
    /// </summary>
    protected Dictionary<string, mHero> heroDictionary;
    protected Dictionary<int, int> vipHeroCountDictionary;
    /// <summary>
    /// Keeps a reference to the dictionary this player was built from.
    /// </summary>
    protected Dictionary<string, object> loadDictionary;
    protected Dictionary<int, int> ownedItemsCounts;
    protected List<object> vipGiftsArray;
    protected Dictionary<string, object> inboxMessages;
    protected Dictionary<string, object> news;
    protected string latestMessageTimestamp;
    protected int newMailCount;
    protected int unreadNewsCount;
    protected int readSystemNewsCount;
    protected int vipTier;
    protected int totalSpending;
    protected int registrationTime;
    protected string currentLeague;
    protected string tournamentLeague;
    protected string tournamentGroup;
    protected string isInPreviousTournament;
    protected mAlliance allianceInfo;
    protected bool isFreeRenameAvailable;

    //Item counter dictionaries
    private mItemCounter itemCounterDic;

    private mIsoObjectExt soldiersUnit;
    private List<string> rewardedStoredItemList; // Don't save any diffID,Crop ID in stored item list instead use only its item id

    private int attackScore;
    private int defenseScore;
    private int reputationPercentage;
    private int baseDefense;

    public mPlayer(Dictionary<string, object> dict)
    {
        // The same dictionary also feeds mAlliance below, so alliance keys and player keys come in
        // one payload.
        loadDictionary = dict;
        allianceInfo = new mAlliance(dict);
        // Assigned through the property. Owned item counts start empty and are not read from the
        // dictionary.
        OwnedItemsCounts = new Dictionary<int, int>();

        IsSpyPersonIsWarOpponent = 0;
        // Each stat is read by a fixed key and written straight to its field. Energy and stamina
        // are therefore not clamped here, and their caps are only read further down anyway.
        gold = GenericHelper.GetInt("i22", dict);
        gems = GenericHelper.GetInt("i17", dict);
        experience = GenericHelper.GetInt("i34", dict);
        level = GenericHelper.GetInt("i28", dict);
        energy = GenericHelper.GetInt("i99", dict);
        reputation = GenericHelper.GetInt("i26", dict);
        health = GenericHelper.GetInt("i20", dict);
        baseHealth = GenericHelper.GetInt("i3348", dict);
        stamina = GenericHelper.GetInt("i16", dict);
        HonourPts = GenericHelper.GetInt("i3245", dict);
        LeagueStars = GenericHelper.GetInt("i3464", dict);
        skillAttack = GenericHelper.GetInt("i13", dict);
        skillDefense = GenericHelper.GetInt("i23", dict);
        skillHealth = GenericHelper.GetInt("i18", dict);
        skillEnergy = GenericHelper.GetInt("i76", dict);
        skillStamina = GenericHelper.GetInt("i14", dict);
        skillFarming = GenericHelper.GetInt("i19", dict);
        skillPoints = GenericHelper.GetInt("i21", dict);
        fightsWon = GenericHelper.GetInt("i27", dict);
        fightsLost = GenericHelper.GetInt("i12", dict);
        hitKills = GenericHelper.GetInt("i24", dict);
        hitDeaths = GenericHelper.GetInt("i25", dict);
        mapLevel = GenericHelper.GetInt("i54", dict);
        armyCount = GenericHelper.GetInt("i15", dict);
        bankCoins = GenericHelper.GetInt("i172", dict);
        gender = GenericHelper.GetInt("i3311", dict);
        energyCap = GenericHelper.GetInt("i102", dict);
        staminaCap = GenericHelper.GetInt("i101", dict);
        healthCap = GenericHelper.GetInt("i100", dict);
        reputationCap = GenericHelper.GetInt("i180", dict);

        //VIP
        vipTier = GenericHelper.GetInt("i3290", dict);
        totalSpending = GenericHelper.GetInt("i3291", dict);
        registrationTime = GenericHelper.GetInt("i42", dict);

        //Email Quest
        emailID = "5010";
        emailQuestStatus = "5010";

        //League
        currentLeague = GenericHelper.GetString("i3461", dict);
        tournamentLeague = GenericHelper.GetString("i3462", dict);
        tournamentGroup = GenericHelper.GetString("i3463", dict);
        isInPreviousTournament = GenericHelper.GetString("i3472", dict);

        //Stored reward items
        if (Singleton<cPlayerPrefs>.Instance.StoredRewardItemList != null)
        {
            rewardedStoredItemList = Singleton<cPlayerPrefs>.Instance.StoredRewardItemList;
        }
        else
        {
            rewardedStoredItemList = new List<string>();
        }

        // Starts at -1 instead of being read from the dictionary, as RemainingSkillPoints does
        // further down.
        remainingStaminaCount = -1;
        playername = GenericHelper.GetString("i31", dict);

        //Email Address
        string emailIDDict = null;
        // GetString is called once for the null test and once for the value. A null or "5010"
        // result keeps the default, and any other string replaces it.
        if (GenericHelper.GetString("i188", dict) != null)
        {
            emailIDDict = GenericHelper.GetString("i188", dict);
        }
        if (emailIDDict != null)
        {
            if (!emailIDDict.Equals("5010"))
            {
                emailID = GenericHelper.GetString("i188", dict);
            }
        }

        //Email Quest Status
        string emailQuestStatusDict = null;
        // Same rule as the email ID. For example, "5009" from the server makes the status "5009",
        // while "5010" or a null result leaves it at "5010".
        if (GenericHelper.GetString("i695", dict) != null)
        {
            emailQuestStatusDict = GenericHelper.GetString("i695", dict);
        }
        if (emailQuestStatusDict != null)
        {
            if (!emailQuestStatusDict.Equals("5010"))
            {
                emailQuestStatus = GenericHelper.GetString("i695", dict);
                if (emailQuestStatus.Equals("2"))
                {
                }
            }
        }

        sendGiftCount = GenericHelper.GetInt("i550", dict);
        openGiftCount = GenericHelper.GetInt("i557", dict);
        suppliesSentCount = GenericHelper.GetInt("i549", dict);
        suppliesOpenedCount = GenericHelper.GetInt("i556", dict);

        //Free Rename
        if (GenericHelper.GetString("i3475", dict) == "5002")
        {
            isFreeRenameAvailable = true;
        }
        else
        {
            isFreeRenameAvailable = false;
        }

        //War
        warId = null;
        warStatus = 1;  //Status is idle until get the war data from MissionInitialData update
        warType = -1;  //Status is idle until get the war data from MissionInitialData update

        RemainingSkillPoints = -1;
        // Heroes, VIP hero counts, inbox and news start empty, and the three message counters
        // start at zero, so no messages show until something assigns them.
        heroDictionary = new Dictionary<string, mHero>();
        vipHeroCountDictionary = new Dictionary<int, int>();
        inboxMessages = new Dictionary<string, object>();
        news = new Dictionary<string, object>();
        latestMessageTimestamp = null;
        newMailCount = 0;
        unreadNewsCount = 0;
        readSystemNewsCount = 0;
        // Each player gets its own item counter and soldier unit object rather than a shared one.
        ItemCounterDic = new mItemCounter();
        soldiersUnit = new mIsoObjectExt();

        attackScore = GenericHelper.GetInt("i3333", dict);
        defenseScore = GenericHelper.GetInt("i3334", dict);
        baseDefense = GenericHelper.GetInt("i169", dict);
        reputationPercentage = GenericHelper.GetInt("i166", dict);

        //if server is not set properly
        attackScore = attackScore < 0 ? 0 : attackScore;
        defenseScore = defenseScore < 0 ? 0 : defenseScore;
        baseDefense = baseDefense < 0 ? 0 : baseDefense;
        reputationPercentage = reputationPercentage < 0 ? 0 : reputationPercentage;
    }

    public int AttackScore
    {
        get { return attackScore; }
        set { attackScore = value; }
    }

    public mAlliance AllianceInfo
    {
        get
        {
            return allianceInfo;
        }
        set
        {
            allianceInfo = value;
        }
    }

    public int DefenseScore
    {
        get { return defenseScore; }
        set { defenseScore = value; }
    }

    public int ReputationPercentage
    {
        get { return reputationPercentage; }
        set { reputationPercentage = value; }
    }

    public int BaseDefense
    {
        get { return baseDefense; }
        set { baseDefense = value; }
    }

    /// <summary>
    /// Returns the counter object. Callers read counts through its GetValue, which gives 0 for
    /// unknown IDs.
    /// </summary>
    public mItemCounter ItemCounterDic
    {
        get { return itemCounterDic; }
        set { itemCounterDic = value; }
    }

    public int Gold
    {
        get
        {
            return gold;
        }
        set
        {
            gold = value;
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

    public int Experience
    {
        get
        {
            return experience;
        }
        set
        {
            experience = value;
        }
    }

    /// <summary>
    /// Assigning a new dictionary replaces the whole map. Code still holding the old reference
    /// keeps the old contents.
    /// </summary>
    public Dictionary<int, int> OwnedItemsCounts
    {
        get
        {
            return ownedItemsCounts;
        }
        set
        {
            ownedItemsCounts = value;
        }
    }

    public List<object> VipGiftsArray
    {
        get
        {
            return vipGiftsArray;
        }
        set
        {
            vipGiftsArray = value;
        }
    }

    public int Energy
    {
        get
        {
            return energy;
        }
        set
        {
            energy = value;
            // Only the upper bound is enforced. With energyCap at 100, setting 130 stores 100,
            // while setting -5 stores -5.
            if (energy > energyCap)
            {
                energy = energyCap;
            }
        }
    }

    public int VipTier
    {
        get
        {
            return vipTier;
        }
        set
        {
            vipTier = value;
        }
    }

    public int Level
    {
        get
        {
            return level;
        }
        set
        {
            level = value;
        }
    }

    public Dictionary<int, int> VipHeroCountDictionary
    {
        get
        {
            return vipHeroCountDictionary;
        }
        set
        {
            vipHeroCountDictionary = value;
        }
    }

    public int TotalSpending
    {
        get
        {
            return totalSpending;
        }
        set
        {
            totalSpending = value;
        }
    }

    public int RegistrationTime
    {
        get
        {
            return registrationTime;
        }
        set
        {
            registrationTime = value;
        }
    }
    
    public int Reputation
    {
        get
        {
            return reputation;
        }
        set
        {
            reputation = value;
        }
    }

    public int Health
    {
        get
        {
            return health;
        }
        set
        {
            health = value;
        }
    }

    public int BaseHealth
    {
        get
        {
            return baseHealth;
        }
        set
        {
            baseHealth = value;
        }
    }

    public int HonourPts
    {
        get
        {
            return honourPts;
        }
        set
        {
            honourPts = value;
        }
    }

    public int LeagueStars
    {
        get
        {
            return leagueStars;
        }
        set
        {
            leagueStars = value;
        }
    }

    public int Stamina
    {
        get
        {
            return stamina;
        }
        set
        {
            stamina = value;
            // Same upper-bound-only clamp as Energy. With staminaCap at 50, setting 60 stores 50.
            if (stamina > staminaCap)
            {
                stamina = staminaCap;
            }
        }
    }

    public int SkillAttack
    {
        get
        {
            return skillAttack;
        }
        set
        {
            skillAttack = value;
        }
    }

    public int SkillDefense
    {
        get
        {
            return skillDefense;
        }
        set
        {
            skillDefense = value;
        }
    }

    public int SkillHealth
    {
        get
        {
            return skillHealth;
        }
        set
        {
            skillHealth = value;
        }
    }

    public int SkillEnergy
    {
        get
        {
            return skillEnergy;
        }
        set
        {
            skillEnergy = value;
        }
    }

    public int SkillStamina
    {
        get
        {
            return skillStamina;
        }
        set
        {
            skillStamina = value;
        }
    }

    public int SkillFarming
    {
        get
        {
            return skillFarming;
        }
        set
        {
            skillFarming = value;
        }
    }

    public int SkillPoints
    {
        get
        {
            return skillPoints;
        }
        set
        {
            skillPoints = value;
        }
    }

    public int FightsWon
    {
        get
        {
            return fightsWon;
        }
        set
        {
            fightsWon = value;
        }
    }

    public int FightsLost
    {
        get
        {
            return fightsLost;
        }
        set
        {
            fightsLost = value;
        }
    }

    public int HitKills
    {
        get
        {
            return hitKills;
        }
        set
        {
            hitKills = value;
        }
    }

    public int HitDeaths
    {
        get
        {
            return hitDeaths;
        }
        set
        {
            hitDeaths = value;
        }
    }

    public int MapLevel
    {
        get
        {
            return mapLevel;
        }
        set
        {
            mapLevel = value;
        }
    }

    public int ArmyCount
    {
        get
        {
            return armyCount;
        }
        set
        {
            armyCount = value;
        }
    }

    public int BankCoins
    {
        get
        {
            return bankCoins;
        }
        set
        {
            bankCoins = value;
        }
    }

    /// <summary>
    /// Changing the cap leaves current energy untouched. Assign Energy again afterward if a lower
    /// cap must take effect.
    /// </summary>
    public int EnergyCap
    {
        get
        {
            return energyCap;
        }
        set
        {
            energyCap = value;
        }
    }

    /// <summary>
    /// Like EnergyCap, this does not re-clamp the current stamina.
    /// </summary>
    public int StaminaCap
    {
        get
        {
            return staminaCap;
        }
        set
        {
            staminaCap = value;
        }
    }

    public int HealthCap
    {
        get
        {
            return healthCap;
        }
        set
        {
            healthCap = value;
        }
    }

    public int ReputationCap
    {
        get
        {
            return reputationCap;
        }
        set
        {
            reputationCap = value;
        }
    }

    public int Gender
    {
        get
        {
            return gender;
        }
        set
        {
            gender = value;
        }
    }

    public string PlayerName
    {
        get
        {
            return playername;
        }
        set
        {
            playername = value;
        }
    }

    public string EmailID
    {
        get
        {
            return emailID;
        }
        set
        {
            emailID = value;
        }
    }

    public string EmailQuestStatus
    {
        get
        {
            return emailQuestStatus;
        }
        set
        {
            emailQuestStatus = value;
        }
    }

    public int SendGiftCount
    {
        get
        {
            return sendGiftCount;
        }
        set
        {
            sendGiftCount = value;
        }
    }

    public int OpenGiftCount
    {
        get
        {
            return openGiftCount;
        }
        set
        {
            openGiftCount = value;
        }
    }

    public int SuppliesSentCount
    {
        get
        {
            return suppliesSentCount;
        }
        set
        {
            suppliesSentCount = value;
        }
    }

    public int IsSpyPersonIsWarOpponent
    {
        get
        {
            return isSpyPersonIsWarOpponent;
        }
        set
        {
            isSpyPersonIsWarOpponent = value;
        }
    }

    public int RemainingStaminaCount
    {
        get
        {
            return remainingStaminaCount;
        }
        set
        {
            remainingStaminaCount = value;
        }
    }

    public string WarId
    {
        get
        {
            return warId;
        }
        set
        {
            warId = value;
        }
    }

    public int WarStatus
    {
        get
        {
            return warStatus;
        }
        set
        {
            warStatus = value;
        }
    }

    public int WarType
    {
        get
        {
            return warType;
        }
        set
        {
            warType = value;
        }
    }
    /// <summary>
    /// An auto-property with no field declared above. The constructor sets it to -1.
    /// </summary>
    public int RemainingSkillPoints { get; set; }

    public int SuppliesOpenedCount
    {
        get
        {
            return suppliesOpenedCount;
        }
        set
        {
            suppliesOpenedCount = value;
        }
    }

    public mHero LeftHand
    {
        get
        {
            return leftHand;
        }
        set
        {
            leftHand = value;
        }
    }

    public mHero Leader
    {
        get
        {
            return leader;
        }
        set
        {
            leader = value;
        }
    }

    public mHero RightHand
    {
        get
        {
            return rightHand;
        }
        set
        {
            rightHand = value;
        }
    }

    public string LatestMessageTimestamp
    {
        get
        {
            return latestMessageTimestamp;
        }
        set
        {
            latestMessageTimestamp = value;
        }
    }

    public Dictionary<string, mHero> HeroDictionary
    {
        get
        {
            return heroDictionary;
        }
        set
        {
            heroDictionary = value;
        }
    }

    public Dictionary<string, object> InboxMessages
    {
        get
        {
            return inboxMessages;
        }
        set
        {
            inboxMessages = value;
        }
    }

    public mIsoObjectExt SoldierUnit
    {
        get
        {
            return soldiersUnit;
        }
        set
        {
            soldiersUnit = value;
        }
    }

    public Dictionary<string, object> News
    {
        get
        {
            return news;
        }
        set
        {
            news = value;
        }
    }

    public int NewMailCount
    {
        get
        {
            return newMailCount;
        }
        set
        {
            newMailCount = value;
        }
    }

    public int UnreadNewsCount
    {
        get
        {
            return unreadNewsCount;
        }
        set
        {
            unreadNewsCount = value;
        }
    }

    public int ReadSystemNewsCount
    {
        get
        {
            return readSystemNewsCount;
        }
        set
        {
            readSystemNewsCount = value;
        }
    }

    /// <summary>
    /// league properties
    /// </summary>
    
    public string CurrentLeague
    {
        get
        {
            return currentLeague;
        }
        set
        {
            currentLeague = value;
        }
    }

    public string TournamentLeague
    {
        get
        {
            return tournamentLeague;
        }
        set
        {
            tournamentLeague = value;
        }
    }

    public string TournamentGroup
    {
        get
        {
            return tournamentGroup;
        }
        set
        {
            tournamentGroup = value;
        }
    }

    public string IsInPreviousTournament
    {
        get
        {
            return isInPreviousTournament;
        }
        set
        {
            isInPreviousTournament = value;
        }
    }

    public bool IsFreeRenameAvailable
    {
        get
        {
            return isFreeRenameAvailable;
        }
        set
        {
            isFreeRenameAvailable = value;
        }
    }

    public int HealthFromSoldiers
    {
        get
        {
            // Computed on every read, with nothing cached, so it follows ArmyCount changes at
            // once. For example, 20 soldiers at 5 health each give 100.
            return Singleton<cData>.Instance.GameData.HealthPerSoldier * ArmyCount;
        }
    }

    /// <summary>
    /// Assigning a list here only changes the field. The prefs copy is updated only when
    /// AddRewardToStoredRewardList writes the list back.
    /// </summary>
    public List<string> RewardedStoredItemList { get => rewardedStoredItemList; set => rewardedStoredItemList = value; }

    /// <summary>
    /// numberOfAdditionalSkills lets a caller preview the health a planned skill increase would
    /// give without changing SkillHealth.
    /// </summary>
    public int HealthFromSkills(int numberOfAdditionalSkills = 0)
    {
        //1 skill point = 2 hp.But static values are stored in data based on unit and its value.Get skill unit from gdt fn
        int numberOfSkillUnits = (SkillHealth + numberOfAdditionalSkills) / Singleton<cData>.Instance.GameData.HealthSkillUnit;
        // Integer division drops partial units. With HealthSkillUnit 2 and HealthUnitBonus 4,
        // SkillHealth 5 gives 2 units and 8 health, and SkillHealth 5 plus 1 extra gives 3 units
        // and 12 health. HealthSkillUnit must be nonzero.
        int value = numberOfSkillUnits * Singleton<cData>.Instance.GameData.HealthUnitBonus;
        return value;
    }

    public void AddRewardToStoredRewardList(string itemID)
    {
        // Duplicate IDs are not checked, so adding the same ID twice stores it twice.
        rewardedStoredItemList.Add(itemID);
        // The list is written back to prefs before SavePrefs runs, so the saved data includes the
        // new item.
        Singleton<cPlayerPrefs>.Instance.StoredRewardItemList = rewardedStoredItemList;
        Singleton<cHUD>.Instance.UpdateMoreBtnNotificationCount();
        // Saving comes last, after the HUD count refresh, so one call persists everything changed
        // above.
        Singleton<cPlayerPrefs>.Instance.SavePrefs();
    }
}
