/*
 * Applies a battle skill's effect, picked by an integer skill type, to the hero or army stat
 * modifiers shown in the battle UI. ResolveSkillsInUI routes each type to a resolver. Hero
 * resolvers change the mHero on the attacker or defender card from cBattleSharedAnimations, then
 * redraw it through cHeroes.UpdateHeroStats. Army resolvers change mBattlePlayer modifiers in
 * cBattle's battleData and use isAdding to apply or take back the effect; the switch then
 * refreshes the affected side through cArmyStatsView.UpdateArmyStats. Every amount is a fraction
 * of a base stat rounded up with Mathf.Ceil.
 */
using UnityEngine;

public class cSkillsHelper : Singleton<cSkillsHelper>
{

    public cSkillsHelper() { }
    /// <summary>
    /// modifier is a fraction of a base stat. isAdding reaches only the four army cases; the hero
    /// cases apply their change on every call. Type 17, the listed unimplemented types and any
    /// unlisted type change nothing.
    /// </summary>
    public void ResolveSkillsInUI(int skillType, float modifier, bool isAdding, bool isAttacker)
    {
        switch (skillType)
        {
            // attacker only skills

            case 1: // KILL! Inspiring precide strikes so fierce
                ResolveFireStrike(isAttacker, modifier);
                break;

            case 19: // STRUMM! Inspiring precide strikes so fierce
                ResolveHeroicStrike(isAttacker, modifier);
                break;

            
            // defender only skills

            case 9: // RUMBLE!
                ResolveFrostFrenzy(isAttacker, modifier);
                break;

            case 4: // CRACK!
                ResolveFireLust(isAttacker, modifier);
                break;

            case 22: // BAM!
                ResolveHeroesCall(isAttacker, modifier);
                break;


            // attacker or defender skills

            case 17: // EXPLODE!
                break;

            case 11: // BLAHM!
                ResolveFrostBite(isAttacker, modifier);
                break;

            case 15: // BLAST!
                ResolveCripple(isAttacker, modifier);
                break;

            case 2: // BOOM! Flaming Weapons
                ResolveFlamingWeapons(isAttacker, modifier, isAdding);
                Singleton<cArmyStatsView>.Instance.UpdateArmyStats(isAttacker, isAdding);
                break;

            case 7: // BOOM! Frost Armor
                ResolveFrostArmor(isAttacker, modifier, isAdding);
                Singleton<cArmyStatsView>.Instance.UpdateArmyStats(isAttacker, isAdding);
                break;


            case 13: // BOOM! Fear
                ResolveFear(isAttacker, modifier, isAdding);
                // When adding, Fear changes the opposing side, so the refresh targets !isAttacker.
                // When removing, it changes the side named by isAttacker, and that side is
                // refreshed.
                Singleton<cArmyStatsView>.Instance.UpdateArmyStats(isAdding ? !isAttacker : isAttacker, isAdding);
                break;

            case 20: // BOOM! Battleshout
                ResolveBattleShout(isAttacker, modifier, isAdding);
                Singleton<cArmyStatsView>.Instance.UpdateArmyStats(isAttacker, isAdding);
                break;

            



            // not implemented, or should be visible later
            case 3: // BOOOOOOM! Flaming Arrows
            case 5: // BOOOOOOM! Burning Strikes
            case 8: // BOOOOOOM! Frost Shield 
            case 10: // BOOOOOOM! Frost Striked
            case 14: // DUMM! Cripple
            case 16: // POP! Steal Army
            case 21: // BOOOM! Battle Cry
            case 23: // POP! surrender
                break;
        }
    }

    #region skill resolver UI

    #region hero skills

    /// <summary>
    /// Adds a share of the chosen hero's Attack: modifier 0.25 on Attack 10 gives 2.5, rounded up
    /// to 3. Nothing is ever subtracted, so two calls add 6.
    /// </summary>
    private void ResolveFireStrike(bool isAttacker, float modifier) {

        mAnimatedCard card = isAttacker ? AttackerCard : DefenderCard;

        float amount = modifier * card.hero.Attack;
        card.hero.AttackModifier += (int)Mathf.Ceil(amount);

        // UpdateHeroStats redraws the rHero component found on the card's parent, using the
        // changed hero.
        rHero rHero = card.parent.GetComponent<rHero>();
        cHeroes.Instance.UpdateHeroStats(rHero, card.hero);
    }

    /// <summary>
    /// Raises both modifiers by the same fraction of their own base stat: modifier 0.1 with Attack
    /// 12 and Defense 7 gives 1.2 and 0.7, which round up to 2 and 1.
    /// </summary>
    private void ResolveHeroesCall(bool isAttacker, float modifier) {

        mAnimatedCard card = isAttacker ? AttackerCard : DefenderCard;

        float amount = modifier * card.hero.Attack;
        card.hero.AttackModifier += (int)Mathf.Ceil(amount);

        float amount2 = modifier * card.hero.Defense;
        card.hero.DefenceModifier += (int)Mathf.Ceil(amount2);

        rHero rHero = card.parent.GetComponent<rHero>();
        cHeroes.Instance.UpdateHeroStats(rHero, card.hero);


    }

    /// <summary>
    /// Makes the same two raises as ResolveHeroesCall on the same card.
    /// </summary>
    private void ResolveHeroicStrike(bool isAttacker, float modifier)
    {

        mAnimatedCard card = isAttacker ? AttackerCard : DefenderCard;

        float amount = modifier * card.hero.Attack;
        card.hero.AttackModifier += (int)Mathf.Ceil(amount);

        float amount2 = modifier * card.hero.Defense;
        card.hero.DefenceModifier += (int)Mathf.Ceil(amount2);

        rHero rHero = card.parent.GetComponent<rHero>();
        cHeroes.Instance.UpdateHeroStats(rHero, card.hero);
    }

    /// <summary>
    /// Raises only DefenceModifier: modifier 0.3 on Defense 5 gives 1.5, rounded up to 2.
    /// </summary>
    private void ResolveFrostFrenzy(bool isAttacker, float modifier) {
        mAnimatedCard card = isAttacker ? AttackerCard : DefenderCard;

        float amount = modifier * card.hero.Defense;
        card.hero.DefenceModifier += (int)Mathf.Ceil(amount);

        rHero rHero = card.parent.GetComponent<rHero>();
        cHeroes.Instance.UpdateHeroStats(rHero, card.hero);
    }

    /// <summary>
    /// Moves a share of the opposing hero's Defense into the caster's attack. With modifier 0.1 and
    /// opposing Defense 25, 2.5 rounds up to 3: the opponent loses 3 defence and the caster gains 3
    /// attack. Both heroes are redrawn because both changed.
    /// </summary>
    private void ResolveFireLust(bool isAttacker, float modifier) {
        mAnimatedCard card = isAttacker ? AttackerCard : DefenderCard;
        mAnimatedCard card2 = isAttacker ? DefenderCard : AttackerCard;

        float amount = modifier * card2.hero.Defense;
        int modifier2 = (int)Mathf.Ceil(amount);

        card2.hero.DefenceModifier -= modifier2;
        card.hero.AttackModifier += modifier2;

        rHero rHero = card.parent.GetComponent<rHero>();
        cHeroes.Instance.UpdateHeroStats(rHero, card.hero);

        rHero = card2.parent.GetComponent<rHero>();
        cHeroes.Instance.UpdateHeroStats(rHero, card2.hero);
    }

    /// <summary>
    /// card is the opposing hero, the defender when isAttacker is true. Both its modifiers drop:
    /// modifier 0.2 on Attack 9 gives 1.8, so AttackModifier falls by 2.
    /// </summary>
    private void ResolveFrostBite(bool isAttacker, float modifier)
    {
        mAnimatedCard card = isAttacker ? DefenderCard : AttackerCard;

        int attackMod = (int)Mathf.Ceil(modifier * card.hero.Attack);
        int deffMod = (int)Mathf.Ceil(modifier * card.hero.Defense);

        card.hero.AttackModifier -= attackMod;
        card.hero.DefenceModifier -= deffMod;

        rHero rHero = card.parent.GetComponent<rHero>();
        cHeroes.Instance.UpdateHeroStats(rHero, card.hero);
    }

    /// <summary>
    /// Makes the same two reductions as ResolveFrostBite on the opposing hero.
    /// </summary>
    private void ResolveCripple(bool isAttacker, float modifier)
    {
        mAnimatedCard card = isAttacker ? DefenderCard : AttackerCard;

        int attackMod = (int)Mathf.Ceil(modifier * card.hero.Attack);
        int deffMod = (int)Mathf.Ceil(modifier * card.hero.Defense);

        card.hero.AttackModifier -= attackMod;
        card.hero.DefenceModifier -= deffMod;

        rHero rHero = card.parent.GetComponent<rHero>();
        cHeroes.Instance.UpdateHeroStats(rHero, card.hero);
    }

    #endregion hero skills

    #region army skills

    /// <summary>
    /// Uses the side's own ArmyDamage: modifier 0.1 on 37 gives 3.7, rounded up to 4, which is
    /// added when isAdding is true and subtracted otherwise.
    /// </summary>
    private void ResolveFlamingWeapons(bool isAttacker, float modifier, bool isAdding) {

        mBattlePlayer attackerPlayer = isAttacker ? 
            Singleton<cBattle>.Instance.battleData.AttackerPlayer :
            Singleton<cBattle>.Instance.battleData.DefenderPlayer;

        float flamingArrows = Mathf.Ceil(attackerPlayer.ArmyDamage * modifier);

        if (isAdding)
        {
            attackerPlayer.ArmyDamageModifier += (int)flamingArrows;
        }
        else
        {
            attackerPlayer.ArmyDamageModifier -= (int)flamingArrows;
        }

    }

    private void ResolveFrostArmor(bool isAttacker, float modifier, bool isAdding)
    {

        mBattlePlayer attackerPlayer = isAttacker ?
            Singleton<cBattle>.Instance.battleData.AttackerPlayer :
            Singleton<cBattle>.Instance.battleData.DefenderPlayer;

        // Counter chance moves in whole percentage points taken from modifier alone, with no base
        // stat: modifier 0.15 gives 15.
        float frostShield = Mathf.Ceil(modifier * 100);

        if (isAdding)
        {
            attackerPlayer.ArmyCounterChanceModifier += (int)frostShield;
        }
        else
        {
            attackerPlayer.ArmyCounterChanceModifier -= (int)frostShield;
        }
    }

    /// <summary>
    /// Adding weakens the caster's opponent. Removing acts on the side named by isAttacker, so the
    /// earlier change is undone only when isAttacker then names the weakened side.
    /// </summary>
    private void ResolveFear(bool isAttacker, float modifier, bool isAdding)
    {

        mBattlePlayer battlePlayer = null;

        if (isAdding)
        {
            battlePlayer = isAttacker ? 
                Singleton<cBattle>.Instance.battleData.DefenderPlayer :
                Singleton<cBattle>.Instance.battleData.AttackerPlayer;
            
        }
        else
        {
            battlePlayer = isAttacker ?
               Singleton<cBattle>.Instance.battleData.AttackerPlayer :
                Singleton<cBattle>.Instance.battleData.DefenderPlayer;
        }

        // Example: modifier 0.2 with ArmyDamage 50 gives 20 counter points and 10 damage.
        float counterPercModifier = Mathf.Ceil(100f * modifier);
        float damageModifier = Mathf.Ceil(battlePlayer.ArmyDamage * modifier);

        if (isAdding)
        {
            battlePlayer.ArmyCounterChanceModifier -= (int)counterPercModifier;
            battlePlayer.ArmyDamageModifier -= (int)damageModifier;
        }
        else
        {
            battlePlayer.ArmyCounterChanceModifier += (int)counterPercModifier;
            battlePlayer.ArmyDamageModifier += (int)damageModifier;
        }
    }

    /// <summary>
    /// Uses the same amounts as Fear, but on the caster's own side and with the opposite sign:
    /// adding raises counter chance and damage, removing lowers them.
    /// </summary>
    private void ResolveBattleShout(bool isAttacker, float modifier, bool isAdding) {

        mBattlePlayer battlePlayer = isAttacker ?
            Singleton<cBattle>.Instance.battleData.AttackerPlayer : 
            Singleton<cBattle>.Instance.battleData.DefenderPlayer ;

        float counterPercModifier = Mathf.Ceil(100f * modifier);
        float damageModifier = Mathf.Ceil(battlePlayer.ArmyDamage * modifier);

        if (isAdding)
        {
            battlePlayer.ArmyCounterChanceModifier += (int)counterPercModifier;
            battlePlayer.ArmyDamageModifier += (int)damageModifier;
        }
        else
        {
            battlePlayer.ArmyCounterChanceModifier -= (int)counterPercModifier;
            battlePlayer.ArmyDamageModifier -= (int)damageModifier;
        }
    }

  

    #endregion army skills

    #endregion skill resolver UI

    /// <summary>
    /// Read from cBattleSharedAnimations on each access, so resolvers act on whichever cards it
    /// holds at call time.
    /// </summary>
    private mAnimatedCard AttackerCard { get { return cBattleSharedAnimations.Instance.AttackerCard; } }
    private mAnimatedCard DefenderCard { get { return cBattleSharedAnimations.Instance.DefenderCard; } }
    private mBattleStep CurrentStep { get { return Singleton<cBattleStepHelper>.Instance.CurrentStep; } }
}
