/*
 * Records the data of one battle step. It holds the slot each side used, the hero instances next
 * in line, and the damage, frost shield damage and resulting health for both sides. It also keeps
 * the skills and hero stats used for animation, buff and debuff lists, the remaining turns and
 * mana per side, and flags for a win, a critical strike and the end of the battle. Only the
 * constructor sets non-default values, so unset ints read 0 and unset bools read false.
 * mBattlePlayer.CanHeroAttack reads AttackerSlot and DefenderSlot from the step held by
 * cBattleStepHelper.
 */
using System.Collections.Generic;
using UnityEngine;

public class mBattleStep
{
    /// <summary>
    /// The constructor sets both slots to -1. That is not 6, so the slot test in
    /// mBattlePlayer.CanHeroAttack passes on a fresh step.
    /// </summary>
    private int attackerSlot;
    private int defenderSlot;
    /// <summary>
    /// These start as empty strings, not null.
    /// </summary>
    private string nextAttackerHeroInstance;
    private string nextDefenderHeroInstance;

    private bool attackerWon;
    private int attackerDamage;
    /// <summary>
    /// Frost shield damage is stored separately from attackerDamage and defenderDamage.
    /// </summary>
    private int attackerFrostShieldDamage;
    private int defenderDamage;
    private int defenderFrostShieldDamage;
    private int attackerHealth;
    private int defenderHealth;

    //data for animation
    private mHeroSkill attackerSkill;
    private int attackerHeroAttk;
    private int attackerHeroDef;
    private mHeroSkill defenderSkill;
    private int defenderHeroAttk;
    private int defenderHeroDef;
    private bool isBattleOver;
    /// <summary>
    /// Both lists are created in the constructor, so they are non-null unless a caller assigns null
    /// through the setters.
    /// </summary>
    private List<mPlayerBuff> attackerBuffsAndDebuffs;
    private List<mPlayerBuff> defenderBuffsAndDebuffs;
    
    /// <summary>
    /// These are the per-side turn and mana values carried in the step. This class does not copy
    /// them to or from any mBattlePlayer.
    /// </summary>
    private int attackerArmyTurns;
    private int attackerHeroTurns;
    private int attackerMana;
    private int defenderArmyTurns;
    private int defenderHeroTurns;
    private int defenderMana;
    private bool battleStepResultAvailable;
    private bool isCriticalStrike;

    //Methods
    public mBattleStep()
    {
        attackerBuffsAndDebuffs = new List<mPlayerBuff>();
        defenderBuffsAndDebuffs = new List<mPlayerBuff>();
        
        // Fresh mHeroSkill objects mean both skills are non-null on a new step.
        attackerSkill = new mHeroSkill();
        defenderSkill = new mHeroSkill();
        nextAttackerHeroInstance = string.Empty;
        nextDefenderHeroInstance = string.Empty;
        attackerSlot = -1;
        defenderSlot = -1;
        // This stays false until a caller sets it.
        battleStepResultAvailable = false;
    }

    public string NextAttackerHeroInstance
    {
        get { return nextAttackerHeroInstance; }
        set { nextAttackerHeroInstance = value; }
    }

    public string NextDefenderHeroInstance
    {
        get { return nextDefenderHeroInstance; }
        set { nextDefenderHeroInstance = value; }
    }

    public int AttackerArmyTurns
    {
        get { return attackerArmyTurns; }
        set { attackerArmyTurns = value; }
    }

    public int AttackerHeroTurns
    {
        get { return attackerHeroTurns; }
        set { attackerHeroTurns = value; }
    }

    public int AttackerMana
    {
        get { return attackerMana; }
        set { attackerMana = value; }
    }

    public int DefenderArmyTurns
    {
        get { return defenderArmyTurns; }
        set { defenderArmyTurns = value; }
    }

    public int DefenderHeroTurns
    {
        get { return defenderHeroTurns; }
        set { defenderHeroTurns = value; }
    }

    public int DefenderMana
    {
        get { return defenderMana; }
        set { defenderMana = value; }
    }

    public bool BattleStepResultAvailable
    {
        get { return battleStepResultAvailable; }
        set { battleStepResultAvailable = value; }
    }

    /// <summary>
    /// The setter accepts any int. The constructor uses -1 as the unset value.
    /// </summary>
    public int AttackerSlot
    {
        get { return attackerSlot; }
        set { attackerSlot = value; }
    }

    public int DefenderSlot
    {
        get { return defenderSlot; }
        set { defenderSlot = value; }
    }

    public bool AttackerWon
    {
        get { return attackerWon; }
        set { attackerWon = value; }
    }

    public int AttackerDamage
    {
        get { return attackerDamage; }
        set { attackerDamage = value; }
    }

    public int AttackerFrostShieldDamage
    {
        get { return attackerFrostShieldDamage; }
        set { attackerFrostShieldDamage = value; }
    }

    public int DefenderDamage
    {
        get { return defenderDamage; }
        set { defenderDamage = value; }
    }

    public int DefenderFrostShieldDamage
    {
        get { return defenderFrostShieldDamage; }
        set { defenderFrostShieldDamage = value; }
    }

    public int AttackerHealth
    {
        get { return attackerHealth; }
        set { attackerHealth = value; }
    }

    public int DefenderHealth
    {
        get { return defenderHealth; }
        set { defenderHealth = value; }
    }

    public mHeroSkill AttackerSkill
    {
        get { return attackerSkill; }
        set { attackerSkill = value; }
    }

    public int AttackerHeroAttk
    {
        get { return attackerHeroAttk; }
        set { attackerHeroAttk = value; }
    }

    public int AttackerHeroDef
    {
        get { return attackerHeroDef; }
        set { attackerHeroDef = value; }
    }

    public mHeroSkill DefenderSkill
    {
        get { return defenderSkill; }
        set { defenderSkill = value; }
    }

    public int DefenderHeroAttk
    {
        get { return defenderHeroAttk; }
        set { defenderHeroAttk = value; }
    }

    public int DefenderHeroDef
    {
        get { return defenderHeroDef; }
        set { defenderHeroDef = value; }
    }

    public List<mPlayerBuff> AttackerBuffsAndDebuffs
    {
        get { return attackerBuffsAndDebuffs; }
        set { attackerBuffsAndDebuffs = value; }
    }

    public List<mPlayerBuff> DefenderBuffsAndDebuffs
    {
        get { return defenderBuffsAndDebuffs; }
        set { defenderBuffsAndDebuffs = value; }
    }

    public bool IsBattleOver
    {
        get { return isBattleOver; }
        set { isBattleOver = value; }
    }

    public bool IsCriticalStrike
    {
        get { return isCriticalStrike; }
        set { isCriticalStrike = value; }
    }

}
