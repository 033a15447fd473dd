/*
 * Holds the state of one battle: the two players, equipment lists and raw data per side,
 * string-keyed battle steps, outcome flags and league values. Fields are private behind plain
 * get/set properties. The constructor fills the equipment lists, players, step dictionary and
 * stake, so these are non-null on a new instance. The raw data dictionaries, UID and cached step
 * start unset.
 */
using System.Collections.Generic;
using UnityEngine;

public class mBattle
{
    private string battleUID;

    private mBattlePlayer attackerPlayer;
    private mBattlePlayer defenderPlayer;

    private Dictionary<string, mBattleStep> battleSteps;
    private List<mIsoObjectExt> attackerEquipmentArray;
    private List<mIsoObjectExt> defenderEquipmentArray;
    private Dictionary<string, object> attacker_data;
    private Dictionary<string, object> defender_data;
    private int attackerTotalEuipmentUsed;
    private int defenderTotalEuipmentUsed;
    private int totalBattleSteps;

    private bool attackerWon;
    private bool cachedAttackerWon;
    private bool attackerFlees;
    private int battleTime;
    private int leagueStatusInWin;
    private int leagueStatusInLose;
    private int leagueDemotedInCaseFlee;

    private mBattleStake battleStake;

    private mBattleStep cachedAttackerArmyStep;

    /// <summary>
    /// Players are built with true for the attacker and false for the defender.
    /// </summary>
    public mBattle()
    {
        AttackerEquipmentArray = new List<mIsoObjectExt>();
        DefenderEquipmentArray = new List<mIsoObjectExt>();
        AttackerPlayer = new mBattlePlayer(true);
        DefenderPlayer = new mBattlePlayer(false);
        battleSteps = new Dictionary<string, mBattleStep>();
        battleStake = new mBattleStake();
    }

    /// <summary>
    /// Stored apart from AttackerWon; the two flags are set independently.
    /// </summary>
    public bool CachedAttackerWon { get { return cachedAttackerWon; } set { cachedAttackerWon = value; } }

    public int LeagueStatusInWin { get { return leagueStatusInWin; } set { leagueStatusInWin = value; } }
    public int LeagueStatusInLose { get { return leagueStatusInLose; } set { leagueStatusInLose = value; } }

    public mBattleStake BattleStake { get { return battleStake; } set { battleStake = value; } }

    public mBattleStep CachedAttackerArmyStep { get { return cachedAttackerArmyStep; } set { cachedAttackerArmyStep = value; } }

    /// <summary>
    /// Dictionary.Add throws ArgumentException if the key is already present, so each step key must
    /// be unique. TotalBattleSteps is not updated here.
    /// </summary>
    public void AddStep(string key, mBattleStep step)
    {
        battleSteps.Add(key, step);
    }

    /// <summary>
    /// Returns the live dictionary and has no setter; changes to its contents affect this battle
    /// directly.
    /// </summary>
    public Dictionary<string, mBattleStep> BattleSteps { get { return battleSteps; } }
    public string BattleUID { get { return battleUID; } set { battleUID = value; } }
    /// <summary>
    /// The setters replace a list entirely rather than copying its items.
    /// </summary>
    public List<mIsoObjectExt> AttackerEquipmentArray { get { return attackerEquipmentArray; } set { attackerEquipmentArray = value; } }
    public List<mIsoObjectExt> DefenderEquipmentArray { get { return defenderEquipmentArray; } set { defenderEquipmentArray = value; } }
    public mBattlePlayer AttackerPlayer { get { return attackerPlayer; } set { attackerPlayer = value; } }
    public mBattlePlayer DefenderPlayer { get { return defenderPlayer; } set { defenderPlayer = value; } }
    public Dictionary<string, object> Attacker_data { get { return attacker_data; } set { attacker_data = value; } }
    public Dictionary<string, object> Defender_data { get { return defender_data; } set { defender_data = value; } }
    public int AttackerTotalEuipmentUsed { get { return attackerTotalEuipmentUsed; } set { attackerTotalEuipmentUsed = value; } }
    public int DefenderTotalEuipmentUsed { get { return defenderTotalEuipmentUsed; } set { defenderTotalEuipmentUsed = value; } }
    public int TotalBattleSteps { get { return totalBattleSteps; } set { totalBattleSteps = value; } }
    public bool AttackerWon { get { return attackerWon; } set { attackerWon = value; } }
    public bool AttackerFlees { get { return attackerFlees; } set { attackerFlees = value; } }
    public int BattleTime { get { return battleTime; } set { battleTime = value; } }
    public int LeagueDemotedInCaseFlee { get { return leagueDemotedInCaseFlee; } set { leagueDemotedInCaseFlee = value; } }
}
