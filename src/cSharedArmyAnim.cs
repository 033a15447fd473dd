/*
 * Switches every soldier sprite on one army side to an animation state and sets what runs when it
 * ends. SwitchSoldierAnimation stores the state on cGroundArmy and picks a sprite-name prefix and
 * frame rate for that state. It then restarts each sprite in that side's list and passes
 * end-of-animation handlers to the first sprite (return to breathing) and to the second (end of a
 * Defend run). PlayArmyBreathingAnimForFirstTime is a coroutine that starts already prepared
 * sprites two per frame.
 */
using UnityEngine;
using DG.Tweening;

public class cSharedArmyAnim : Singleton<cSharedArmyAnim>
{
    /// <summary>
    /// Each state maps to one prefix per side, and that prefix is written to namePrefix on every
    /// sprite of the side.
    /// </summary>
    private const string PREFIX_ATTACKER_MOVE1 = "attacker_attackmove1_";
    private const string PREFIX_ATTACKER_MOVE2 = "attacker_attackmove2_";
    private const string PREFIX_ATTACKER_MOVE3 = "attacker_attackmove3_";
    private const string PREFIX_ATTACKER_BREATHING = "attacker_stillbreathing_";
    private const string PREFIX_ATTACKER_TAKING_DAMAGE = "attacker_takingdamage_";
    private const string PREFIX_ATTACKER_BLOCK = "attacker_block_";
    
    private const string PREFIX_DEFENDER_MOVE1 = "defender_attackmove1_";
    private const string PREFIX_DEFENDER_MOVE2 = "defender_attackmove2_";
    private const string PREFIX_DEFENDER_MOVE3 = "defender_attackmove3_";
    private const string PREFIX_DEFENDER_BREATHING = "defender_stillbreathing_";
    private const string PREFIX_DEFENDER_TAKING_DAMAGE = "defender_takingdamage_";
    private const string PREFIX_DEFENDER_BLOCK = "defender_block_";

    /// <summary>
    /// Both lists are fetched from cGroundArmy.Instance on every access.
    /// </summary>
    private System.Collections.Generic.List<SNSUISpriteAnimation> AttackerArmySprites { get { return cGroundArmy.Instance.AttackerArmySprites; } }
    private System.Collections.Generic.List<SNSUISpriteAnimation> DefenderArmySprites { get { return cGroundArmy.Instance.DefenderArmySprites; } }

    public void SwitchSoldierAnimation(bool isAttacker,cGroundArmy.ArmyState state, bool play = true)
    {
        if(isAttacker)
        {
            cGroundArmy.Instance.attackerArmyState = state;
        }
        else
        {
            cGroundArmy.Instance.defenderArmyState = state;
        }

        // Stays empty for any state the switch does not list, and that empty prefix is still
        // written to every sprite.
        string prefix = string.Empty;
        string prefix_move1 = isAttacker ? PREFIX_ATTACKER_MOVE1 : PREFIX_DEFENDER_MOVE1;
        string prefix_move2 = isAttacker ? PREFIX_ATTACKER_MOVE2 : PREFIX_DEFENDER_MOVE2;
        string prefix_move3 = isAttacker ? PREFIX_ATTACKER_MOVE3 : PREFIX_DEFENDER_MOVE3;
        string prefix_breath = isAttacker ? PREFIX_ATTACKER_BREATHING : PREFIX_DEFENDER_BREATHING;
        string prefix_block = isAttacker ? PREFIX_ATTACKER_BLOCK : PREFIX_DEFENDER_BLOCK;
        string prefix_takingDamage = isAttacker ? PREFIX_ATTACKER_TAKING_DAMAGE : PREFIX_DEFENDER_TAKING_DAMAGE;
        int framePerSeployerAttacker = 15;

        int framePerSeployerBreathe = 5;
        int framePerSeployerDefender = 15;
        int framePerSeployerSwordman_move3 = 15;

        int frameRandom = 5;

        int framePerSoldierTakeDamage = 10;

        // Default rate: Defend sets no rate in the switch, so it runs at 10, the same as Hit,
        // while the three attack moves use 15.
        int currentFramePerSecond = 10;

        System.Collections.Generic.List<SNSUISpriteAnimation> armyAnimationList = isAttacker ? AttackerArmySprites : DefenderArmySprites;

        switch (state)
        {
            case cGroundArmy.ArmyState.AttackingMove1:
                prefix = prefix_move1;
                currentFramePerSecond = framePerSeployerAttacker;
                break;
            case cGroundArmy.ArmyState.AttackingMove2:
                prefix = prefix_move2;
                currentFramePerSecond = framePerSeployerDefender;
                break;
            case cGroundArmy.ArmyState.AttackingMove3:
                prefix = prefix_move3;
                currentFramePerSecond = framePerSeployerSwordman_move3;
                break;
            case cGroundArmy.ArmyState.Breathing:
                prefix = prefix_breath;
                currentFramePerSecond = framePerSeployerBreathe;
                break;
            case cGroundArmy.ArmyState.Defend:
                prefix = prefix_block;
                break;
            case cGroundArmy.ArmyState.Hit:
                prefix = prefix_takingDamage;
                currentFramePerSecond = framePerSoldierTakeDamage;
                break;
        }
        for (int iList = 0; iList < armyAnimationList.Count; iList++)
        {
            int iFps = 0;
            if (state == cGroundArmy.ArmyState.Breathing)
            {
                // Random.Range with int bounds excludes the maximum, so the offset is 0 to 4 and
                // each breathing sprite runs at 5 to 9 frames per second.
                iFps = Random.Range(0, frameRandom);
                armyAnimationList[iList].loop = true;
            }
            else
            {
                armyAnimationList[iList].loop = false;
            }

            armyAnimationList[iList].enabled = true;

            armyAnimationList[iList].framesPerSecond = currentFramePerSecond + iFps;
            armyAnimationList[iList].namePrefix = prefix;
            // Every sprite is rewound and passed nulls through onComplete here; only the first two
            // entries receive handlers after the loop.
            armyAnimationList[iList].ResetToBeginning();
            armyAnimationList[iList].onComplete(null, null);

            // With play false the sprites are prepared and rewound but not started.
            if (play)
                armyAnimationList[iList].Play();
        }

        // Attacker Winning
        if (state != cGroundArmy.ArmyState.Breathing && Singleton<cBattleView>.Instance.CurrentStep.AttackerWon)
        {
            // The attacker side gets its breathing handler for every non-Breathing state except
            // Defend; the defender side always gets its own. Both use armyAnimationList[0], so the
            // list needs at least one sprite.
            if (isAttacker)
            {
                if (state != cGroundArmy.ArmyState.Defend)
                {
                    armyAnimationList[0].onComplete(cAttackerArmy.Instance.SwitchAttackerToBreathing, null);
                }
            }
            else
            {
                armyAnimationList[0].onComplete(cDefenderArmy.Instance.SwitchDefenderToBreathing, null);
            }
        }
        // Attacker Loosing
        else if(Singleton<cBattleView>.Instance.CurrentStep != null && !Singleton<cBattleView>.Instance.CurrentStep.AttackerWon)
        {
            // Runs whenever a current step exists and AttackerWon is false, passing the attacker's
            // breathing handler whatever isAttacker or state is.
            armyAnimationList[0].onComplete(cAttackerArmy.Instance.SwitchAttackerToBreathing, null);
        }

        // Defend uses armyAnimationList[1], so a side switched to Defend needs at least two
        // sprites.
        if (state == cGroundArmy.ArmyState.Defend)
        {
            if (isAttacker)
            {
                armyAnimationList[1].onComplete(cGroundArmy.Instance.EndRunDefend_Attacker, null);
            }
            else
            {
                armyAnimationList[1].onComplete(cGroundArmy.Instance.EndRunDefend_Defender, null);
            }
        }
    }

    public System.Collections.IEnumerator PlayArmyBreathingAnimForFirstTime()
    {
        // A frame is yielded before each even index: with five sprites, 0 and 1 start on the first
        // resumed frame, 2 and 3 on the next, 4 on the third. The defender loop also opens with a
        // yield.
        for (int iList = 0; iList < AttackerArmySprites.Count; iList++)
        {
            if (iList % 2 == 0)
                yield return null;

            AttackerArmySprites[iList].Play();
        }

        for (int iList = 0; iList < DefenderArmySprites.Count; iList++)
        {
            if (iList % 2 == 0)
                yield return null;

            DefenderArmySprites[iList].Play();
        }
    }

    /// <summary>
    /// Read from cGroundArmy.Instance on each access.
    /// </summary>
    private rGroundArmy rGroundArmy { get { return cGroundArmy.Instance.rGroundArmy; } }
}
