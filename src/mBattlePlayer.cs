/*
 * Holds one side's battle state: hero card slots, health and shield values, buffs, army modifiers,
 * mana, and how many hero and army turns are left. The isAttacker flag, fixed in the constructor,
 * sets which side it is. CanArmyAttack and CanHeroAttack combine this object's remaining turn
 * counts with the turn, mode and current step that they read live from the cBattleStepHelper
 * singleton on each call. Their answers therefore change whenever that singleton advances, with no
 * call needed on this object. Setting Hp clamps values below zero and records the old value in
 * PreviousHealth. The constructor leaves all card slots null, so callers fill them afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

public class mBattlePlayer
{
    /// <summary>
    /// Values start at 1, so the default enum value 0 is not one of the named slots.
    /// </summary>
    public enum Slot { Leader = 1, LHand = 2, RHand = 3 }

    //Shared fields
    private string name;
    private int level;
    private int attackScore;
    private int defenseScore;
    private int openCoins;
    private int def_vaultCoins;
    private int def_minRaidLoot;
    private int hp;
    private int healthCap;
    private int armyDamage;
    private int armyDamageModifier = 0;
    private int armyCounterChance;
    private int armyCounterChanceModifier;
    private int mod_HPShield;
    private int initialHPShield;
    private bool resetHPFlagForUI;
    private mCardSlot leaderSlot;
    private mCardSlot rHandSlot;
    private mCardSlot lHandSlot;
    private mCardSlot lGuardSlot;
    private mCardSlot rGuardSlot;
    private List<mPlayerBuff> buffs;
    private int previousHealth;
    private int healthIncrement;
    /// <summary>
    /// The sign matters: a positive count adds one extra unit to positive increments, and a
    /// negative count subtracts one from negative increments, one call at a time in
    /// getAdjustedHealthIncrement.
    /// </summary>
    private int remainingAdjustmentHealth;
    private int deltaHealthAmount;
    private bool isAttacker;
    private int numberOfHeroTurns;
    private int numberOfArmyTurns;
    private int maxNumberOfHeroTurns;
    private int maxNumberOfArmyTurns;
    private Dictionary<string, GameObject> buffSpritesDic;
    private Dictionary<string, mHero> heroDic;
    /// <summary>
    /// mana is not set in the constructor, so it starts at 0 while maxMana is 8.
    /// </summary>
    private int mana;
    private int maxMana;
    //Methods
    public mBattlePlayer(bool isAttacker)
    {
        // Turn counts start at their maxima, which gives 2 hero turns and 3 army turns. Mana,
        // healthCap and all card slots keep their defaults of 0 or null.
        this.isAttacker=isAttacker;
        this.ResetHPFlagForUI = false;
        this.InitialHPShield = 0;
        this.Level = 1;
        this.AttackScore = 0;
        this.DefenseScore = 0;
        OpenCoins = 0;
        Def_vaultCoins = 0;
        Def_minRaidLoot = 0;
        // This goes through the Hp setter, so PreviousHealth is also written as 0 here.
        this.Hp = 0;
        this.Mod_HPShield = 0;
        buffs = new List<mPlayerBuff>();
        PreviousHealth = 0;
        HealthIncrement = 0;
        RemainingAdjustmentHealth = 0;
        buffSpritesDic = new Dictionary<string, GameObject>();
        heroDic = new Dictionary<string, mHero>();
        // The maxima are set only here and have no setters, so they stay at 2, 3 and 8 for the
        // whole life of the object.
        maxNumberOfHeroTurns = 2;
        maxNumberOfArmyTurns = 3;
        maxMana = 8;
        this.numberOfHeroTurns = maxNumberOfHeroTurns;
        this.numberOfArmyTurns = maxNumberOfArmyTurns;
    }
    #region Army Modifier attribute

    //armyDamage
    //armyDamageModifier
    //armyCounterChance
    //armyCounterChanceModifier
    public int ArmyDamage
    {
        get { return armyDamage; }
        set { armyDamage = value; }
    }

    public int ArmyDamageModifier
    {
        get { return armyDamageModifier; }
        set { armyDamageModifier = value; }
    }

    public int ArmyCounterChance
    {
        get { return armyCounterChance; }
        set { armyCounterChance = value; }
    }

    public int ArmyCounterChanceModifier
    {
        get { return armyCounterChanceModifier; }
        set { armyCounterChanceModifier = value; }
    }
    #endregion

    /// <summary>
    /// No bounds check. Any value of 0 or below makes IsHeroTurnAvailable false.
    /// </summary>
    public int NumberOfHeroTurns
    {
        get { return numberOfHeroTurns; }
        set { numberOfHeroTurns = value; }
    }

    public int NumberOfArmyTurns
    {
        get { return numberOfArmyTurns; }
        set { numberOfArmyTurns = value; }
    }

    public int MaxNumberOfHeroTurns
    {
        get { return maxNumberOfHeroTurns; }
    }

    public int MaxNumberOfArmyTurns
    {
        get { return maxNumberOfArmyTurns; }
    }

    public Dictionary<string,mHero> HeroDic
    {
        get { return heroDic; }
        set { heroDic = value; }
    }

    /// <summary>
    /// Nothing here clamps Mana to MaxMana or to zero.
    /// </summary>
    public int Mana
    {
        get { return mana; }
        set { mana = value; }
    }

    public int MaxMana
    {
        get { return maxMana; }
    }

    private bool IsHeroTurnAvailable()
    {
        return numberOfHeroTurns>0;
    }

    private bool IsArmyTurnAvailable()
    {
        return numberOfArmyTurns > 0;
    }

    /// <summary>
    /// Army attack checks only the side, the turn owner and the army turns left. Unlike hero
    /// attack, it ignores the turn mode. For example, an attacker on the Attacker turn with
    /// NumberOfArmyTurns 0 gets false.
    /// </summary>
    public bool CanArmyAttack()
    {
        // In tutorial mode the tutorial's IsArmyAttack flag must be set, or army attack is refused
        // whatever the turn counts are.
        if (Singleton<cTutorialNew>.Instance.IsTutorialMode() && !Singleton<cTutorialNew>.Instance.IsArmyAttack)
            return false;
        
        if (isAttacker&&CurrentTurn==cBattleStepHelper.CurrentTurn.Attacker && IsArmyTurnAvailable())
        {
            return true;
        }
        if(!isAttacker && CurrentTurn == cBattleStepHelper.CurrentTurn.Defender && IsArmyTurnAvailable())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each side has two routes to true. The first is on its own turn, in its own Move mode, with
    /// hero turns left. The second is on the opponent's turn, in its own Selection mode, when the
    /// opponent's slot in the current step is not 6.
    /// </summary>
    public bool CanHeroAttack()
    {
        if (isAttacker)
        {
            if(CurrentTurn == cBattleStepHelper.CurrentTurn.Attacker && IsHeroTurnAvailable()&&CurrentTurnMode==cBattleStepHelper.TurnMode.AttackerMove)
            {
                return true;
            }
            // This route does not consult the hero turn count, so a side with no hero turns left
            // can still answer here.
            if (CurrentTurn == cBattleStepHelper.CurrentTurn.Defender && CurrentStep.DefenderSlot!=6 && CurrentTurnMode == cBattleStepHelper.TurnMode.AttackerSelection)
            {
                return true;
            }
        }
        else
        {
            if (CurrentTurn == cBattleStepHelper.CurrentTurn.Defender && IsHeroTurnAvailable() && CurrentTurnMode == cBattleStepHelper.TurnMode.DefenderMove)
            {
                return true;
            }
            if (CurrentTurn == cBattleStepHelper.CurrentTurn.Attacker && CurrentStep.AttackerSlot != 6 && CurrentTurnMode == cBattleStepHelper.TurnMode.DefenderSelection)
            {
                return true;
            }
        }
        return false;
    }
    #region Player Modifier attribute
    public string Name
    {
        get { return name; }
        set { name = value; }
    }
    
    public int Level
    {
        get { return level; }
        set { level = value; }
    }
    
    public int AttackScore
    {
        get { return attackScore; }
        set { attackScore = value; }
    }
    
    public int DefenseScore
    {
        get { return defenseScore; }
        set { defenseScore = value; }
    }
    
    public int OpenCoins
    {
        get { return openCoins; }
        set { openCoins = value; }
    }

    public int Def_vaultCoins
    {
        get { return def_vaultCoins; }
        set { def_vaultCoins = value; }
    }

    public int Def_minRaidLoot
    {
        get { return def_minRaidLoot; }
        set { def_minRaidLoot = value; }
    }

    /// <summary>
    /// Negative values become 0. For example, setting -5 when hp is 10 leaves hp 0 and
    /// PreviousHealth 10. There is no upper clamp against HealthCap.
    /// </summary>
    public int Hp
    {
        get { return hp; }
        set {
            if (value < 0)
                value = 0;
            // The old value must be captured before hp is overwritten, or PreviousHealth would
            // equal the new value.
            PreviousHealth = hp;
            hp = value;
        }
    }
    public int HealthCap
    {
        get { return healthCap; }
        set { healthCap = value; }
    }
    
    public int Mod_HPShield
    {
        get { return mod_HPShield; }
        set { mod_HPShield = value; }
    }

    /// <summary>
    /// It has no stored value of its own and simply returns HealthCap, so it reads 0 until
    /// HealthCap is set.
    /// </summary>
    public int InitialHp
    {
        get { return this.HealthCap; }
    }

    public int InitialHPShield
    {
        get { return initialHPShield; }
        set { initialHPShield = value; }
    }

    public bool ResetHPFlagForUI
    {
        get { return resetHPFlagForUI; }
        set { resetHPFlagForUI = value; }
    }
    #endregion

    #region Card Slots
    public mCardSlot LeaderSlot
    {
        get { return leaderSlot; }
        set { leaderSlot = value; }
    }
    
    public mCardSlot RHandSlot
    {
        get { return rHandSlot; }
        set { rHandSlot = value; }
    }
    
    public mCardSlot LHandSlot
    {
        get { return lHandSlot; }
        set { lHandSlot = value; }
    }

    public mCardSlot LGuardSlot
    {
        get { return lGuardSlot; }
        set { lGuardSlot = value; }
    }

    public mCardSlot RGuardSlot
    {
        get { return rGuardSlot; }
        set { rGuardSlot = value; }
    }
    #endregion

    #region Hero Buff and Debuff

    public List<mPlayerBuff> Buffs
    {
        get { return buffs; }
        set { buffs = value; }
    }
    #endregion

    #region Hero Healths

    public int PreviousHealth
    {
        get { return previousHealth; }
        set { previousHealth = value; }
    }

    public int HealthIncrement
    {
        get { return healthIncrement; }
        set { healthIncrement = value; }
    }

    public int RemainingAdjustmentHealth
    {
        get { return remainingAdjustmentHealth; }
        set { remainingAdjustmentHealth = value; }
    }

    /// <summary>
    /// While the signs of HealthIncrement and RemainingAdjustmentHealth match, each call moves one
    /// unit of the remainder into the result. For example, increment 4 with remaining 2 returns 5,
    /// then 5, then 4. Increment -3 with remaining -1 returns -4, then -3. If the signs differ, or
    /// either value is zero, it returns HealthIncrement and leaves the remainder unchanged.
    /// </summary>
    public int getAdjustedHealthIncrement()
    {
        if (this.HealthIncrement > 0 && this.RemainingAdjustmentHealth > 0)
        {
            this.RemainingAdjustmentHealth--;
            return this.HealthIncrement + 1;
        }
        if (this.HealthIncrement < 0 && this.RemainingAdjustmentHealth < 0)
        {
            this.RemainingAdjustmentHealth++;
            return this.HealthIncrement - 1;
        }
        return this.HealthIncrement;
    }

    #endregion

    public int DeltaHealthAmount
    {
        get { return deltaHealthAmount; }
        set { deltaHealthAmount = value; }
    }

    public Dictionary<string,GameObject> BuffSpritesDic
    {
        get { return buffSpritesDic; }
        set { buffSpritesDic = value; }
    }
    /// <summary>
    /// This reads the singleton on every access, so it always reflects the helper's current step
    /// rather than a copy.
    /// </summary>
    public mBattleStep CurrentStep
    {
        get
        {
            return Singleton<cBattleStepHelper>.Instance.CurrentStep;
        }
    }

    private cBattleStepHelper.CurrentTurn CurrentTurn
    {
        get
        {
            return Singleton<cBattleStepHelper>.Instance.Turn;
        }
    }

    private cBattleStepHelper.TurnMode CurrentTurnMode
    {
        get
        {
            return Singleton<cBattleStepHelper>.Instance.Mode;
        }
    }



}
