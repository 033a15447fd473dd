/*
 * A plain container for what one battle puts at stake: win XP, coins and WP, a bounty, honour
 * point gain, loss and loss on flee, and a league bonus. Every field starts at zero. The
 * properties read and write the fields with no checks or derived values, so whatever code fills
 * the object decides every amount.
 */
using UnityEngine;

public class mBattleStake 
{
    private int battle_Win_XP;
    private int battle_Win_Coins;
    private int bountyAmount;
    private int honourPtsGain;
    private int honourPtsLoss;
    /// <summary>
    /// This is kept apart from honourPtsLoss, so fleeing and losing can carry different amounts.
    /// </summary>
    private int honourPtsLossOnFlee;
    private int battle_Win_WP;
    private int leagueBonus;


    public mBattleStake()
    {
        this.battle_Win_XP = 0;
        this.battle_Win_Coins = 0;
        this.bountyAmount = 0;
        this.honourPtsGain = 0;
        this.honourPtsLoss = 0;
        this.honourPtsLossOnFlee = 0;
        this.battle_Win_WP = 0;
        this.leagueBonus = 0;
    }

    public int Battle_Win_XP
    {
        get { return battle_Win_XP; }
        set { battle_Win_XP = value; }
    }

    public int Battle_Win_Coins
    {
        get { return battle_Win_Coins; }
        set { battle_Win_Coins = value; }
    }

    public int BountyAmount
    {
        get { return bountyAmount; }
        set { bountyAmount = value; }
    }

    public int HonourPtsGain
    {
        get { return honourPtsGain; }
        set { honourPtsGain = value; }
    }

    public int HonourPtsLoss
    {
        get { return honourPtsLoss; }
        set { honourPtsLoss = value; }
    }

    public int HonourPtsLossOnFlee
    {
        get { return honourPtsLossOnFlee; }
        set { honourPtsLossOnFlee = value; }
    }

    public int Battle_Win_WP
    {
        get { return battle_Win_WP; }
        set { battle_Win_WP = value; }
    }

    public int LeagueBonus
    {
        get { return leagueBonus; }
        set { leagueBonus = value; }
    }
}
