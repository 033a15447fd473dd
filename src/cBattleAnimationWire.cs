/*
 * Runs the turn-by-turn battle sequence between an attacker and a defender. It gates player
 * clicks, starts each step from the step data held by cBattleStepHelper, and chains animation
 * callbacks until the step ends. After that it either ends the battle or refreshes turn counts and
 * respawns heroes for the next turn. Control passes from one callback to the next: a click leads
 * to ExecuteAttackerTurn, then SimulateStep, then the move, skill, hit and skirmish animations,
 * then AttackCompleted and SpawningComplete. Apart from castSpell, all shared state lives in other
 * singletons and is read live through the properties at the end.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class cBattleAnimationWire : Singleton<cBattleAnimationWire>
{
    /// <summary>
    /// When set, a hero click counts as a spell cast, so CanHeroProceed also requires CanCastSpell.
    /// It is cleared when a hero click is refused for lack of hero turns or spell conditions, and
    /// again in SpawningComplete.
    /// </summary>
    public bool castSpell;

    public cBattleAnimationWire()
    {
    }

    /// <summary>
    /// Initialises the step helper, view, log, mana and frame singletons. The view is opened before
    /// CheckAndInitializeBattlePrefab runs on it.
    /// </summary>
    public void Init()
    {
        Singleton<cBattleStepHelper>.Instance.Init();
        Singleton<cBattleView>.Instance.Open();
        Singleton<cBattleView>.Instance.CheckAndInitializeBattlePrefab();
        Singleton<cBattleLogView>.Instance.Init();
        Singleton<cMana>.Instance.Init();
        Singleton<cFramesView>.Instance.Init();
    }

    /// <summary>
    /// Blocks new input while a step is animating, and for good once AttackCompleted has marked the
    /// battle completed.
    /// </summary>
    private bool IsAttackInProgress()
    {
        if (Singleton<cBattleView>.Instance.IsAttackInProgress || Singleton<cBattleView>.Instance.battleCompleted)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The tutorial is told a hero was chosen only after every check in CanHeroProceed has passed.
    /// </summary>
    public void HeroAttackClicked(kHero.HeroId attackType)
    {
        if (this.CanHeroProceed(attackType))
        {
            if (Singleton<cTutorialNew>.Instance.IsTutorialMode())
            {
                Singleton<cTutorialNew>.Instance.HeroSelectedToAttack();
            }
            this.ContinueAttackClicked(attackType);
        }
    }

    /// <summary>
    /// Checks run in a fixed order, and the first failure refuses the click. In tutorial mode only
    /// the leader may attack, and only while IsHeroAttack is true. For example, AttackerLHand is
    /// refused there even when mana and turns suffice.
    /// </summary>
    private bool CanHeroProceed(kHero.HeroId attackType)
    {
        if (this.IsAttackInProgress())
        {
            return false;
        }
        if (!this.AttackerPlayer.CanHeroAttack())
        {
            // Disarms the spell so a refused cast does not stay armed for the next click.
            Singleton<cBattleAnimationWire>.Instance.castSpell = false;
            return false;
        }
        if (Singleton<cBattleAnimationWire>.Instance.castSpell && !this.CanCastSpell(attackType))
        {
            Singleton<cBattleAnimationWire>.Instance.castSpell = false;
            return false;
        }
        if (Singleton<cTutorialNew>.Instance.IsTutorialMode() && (attackType != kHero.HeroId.AttackerLeader || !Singleton<cTutorialNew>.Instance.IsHeroAttack))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Army clicks skip the spell and tutorial hero rules. They need only an idle battle and
    /// CanArmyAttack.
    /// </summary>
    public void ArmyAttackClicked(kHero.HeroId attackType)
    {
        if (this.IsAttackInProgress())
        {
            return;
        }
        if (this.AttackerPlayer.CanArmyAttack())
        {
            if (Singleton<cTutorialNew>.Instance.IsTutorialMode())
            {
                Singleton<cTutorialNew>.Instance.ArmyAttackBtnClicked();
            }
            this.ContinueAttackClicked(attackType);
        }
    }

    /// <summary>
    /// Maps the attack type to the attacker's leader, left-hand or right-hand slot. A grade 1 hero
    /// can never cast. Otherwise mana must cover RequiredMana: with Mana 5, RequiredMana 5 passes
    /// and RequiredMana 6 fails.
    /// </summary>
    private bool CanCastSpell(kHero.HeroId attackType)
    {
        mHero battleHero = null;
        switch (attackType)
        {
            case kHero.HeroId.AttackerLeader:
                battleHero = this.AttackerPlayer.LeaderSlot.BattleHero;
                break;
            case kHero.HeroId.AttackerLHand:
                battleHero = this.AttackerPlayer.LHandSlot.BattleHero;
                break;
            case kHero.HeroId.AttackerRHand:
                battleHero = this.AttackerPlayer.RHandSlot.BattleHero;
                break;
        }
        if (battleHero.Grade == 1)
        {
            return false;
        }
        var requiredMana = battleHero.RequiredMana;
        if (this.AttackerPlayer.Mana >= requiredMana)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The in-progress flag is set first, so IsAttackInProgress ignores repeated clicks. Health
    /// deltas and both animation states are then reset before the new step runs.
    /// </summary>
    private void ContinueAttackClicked(kHero.HeroId attackType)
    {
        Singleton<cBattleView>.Instance.SetAttackInProgress(true);
        this.ResetStates();
        this.ExecuteAttackerTurn(attackType);
    }

    private void ResetStates()
    {
        Singleton<cBattleView>.Instance.ResetHealthDeltas();
        Singleton<cAttackerAnimation>.Instance.Reset();
        Singleton<cDefenderAnimation>.Instance.Reset();
    }

    /// <summary>
    /// Requests the attacker's step, then starts SimulateStep after a zero-length wait;
    /// SimulateStep reads CurrentStep. The flee cost label is filled from game data here, which
    /// replaces the "0" set when the info panel opens.
    /// </summary>
    public void ExecuteAttackerTurn(kHero.HeroId attackType)
    {
        Singleton<cBattleStepHelper>.Instance.GetAttackerTurnFromServer(attackType);
        this.StartCoroutine(SimulateStep(0));
        this.rBattleInfo.fleeCostLbl.text = Singleton<cData>.Instance.GameData.FleeStaminaCost.ToString();
    }

    /// <summary>
    /// Called from SpawningComplete after an attacker turn. The mode is set to DefenderMove before
    /// the defender is notified and the step is requested.
    /// </summary>
    public void GetDefenderTurn()
    {
        Singleton<cBattleStepHelper>.Instance.Mode = cBattleStepHelper.TurnMode.DefenderMove;
        this.ResetStates();
        Singleton<cDefenderAnimation>.Instance.NotifyDefenderMove();
        Singleton<cBattleStepHelper>.Instance.GetDefenderTurn();
    }

    /// <summary>
    /// An AttackerSlot of 6 takes the army branch: the ground army attacks on the attacker's turn,
    /// otherwise the defender stops deciding. Any other slot moves cards, and mana is consumed only
    /// in AttackerMove mode. The buff glow check runs after either branch.
    /// </summary>
    private IEnumerator SimulateStep(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        if (this.CurrentStep.AttackerSlot == 6)
        {
            if (this.CurrentTurn == cBattleStepHelper.CurrentTurn.Attacker)
            {
                this.ContinueArmyAttack();
            }
            else
            {
                Singleton<cDefenderAnimation>.Instance.StopDecidingForArmyAttack();
            }
        }
        else
        {
            this.TranslateCards();
            if (Singleton<cBattleStepHelper>.Instance.Mode == cBattleStepHelper.TurnMode.AttackerMove)
            {
                Singleton<cMana>.Instance.ConsumeAttackerMana();
            }
        }
        Singleton<cBuffsHelper>.Instance.GlowIfExistingBuffIsAppliedInCurrentAttack();
    }

    public void ContinueArmyAttack()
    {
        var armyTransitionTime = Singleton<cBattleView>.Instance.CheckAndShowLastAttack();
        Singleton<cGroundArmy>.Instance.ArmyAttack(armyTransitionTime);
    }

    /// <summary>
    /// Only the side whose turn it is acts. The attacker card is moved, while the defender is only
    /// flagged as able to move.
    /// </summary>
    private void TranslateCards()
    {
        if (this.AttackerCard != null && this.CurrentTurn == cBattleStepHelper.CurrentTurn.Attacker)
        {
            this.MoveAttackerHero();
        }
        if (this.DefenderCard != null && this.CurrentTurn == cBattleStepHelper.CurrentTurn.Defender)
        {
            Singleton<cDefenderAnimation>.Instance.SetDefenderCanMove();
        }
    }

    /// <summary>
    /// Ignored unless it is the defender's turn. For a defender army step (DefenderSlot 6), the
    /// cached army step is parsed before the step is simulated.
    /// </summary>
    public void GetDefenderTurnResponseReceived()
    {
        if (this.CurrentTurn == cBattleStepHelper.CurrentTurn.Defender)
        {
            Singleton<cBattleStepHelper>.Instance.GetDefenderTurnResponseReceived();
            if (this.CurrentStep.DefenderSlot == 6)
            {
                Singleton<cBattleParserV2>.Instance.ParseCachedArmyStep();
            }
            this.StartCoroutine(SimulateStep(0));
        }
    }

    /// <summary>
    /// Returns early on the defender's turn, with no step, or on an army step. If a defender card
    /// exists, the defender is allowed to move and the glows switch. Otherwise
    /// DefenderMovedToCenter runs at once, which applies the attacker's skill.
    /// </summary>
    public void GetAttackerTurnComplete()
    {
        if (this.CurrentTurn == cBattleStepHelper.CurrentTurn.Defender || this.CurrentStep == null || this.CurrentStep.AttackerSlot == 6)
        {
            return;
        }
        Singleton<cBattleStepHelper>.Instance.GetAttackerTurnComplete();
        if (this.CurrentTurn == cBattleStepHelper.CurrentTurn.Attacker && this.DefenderCard != null)
        {
            Singleton<cDefenderAnimation>.Instance.SetDefenderCanMove();
            this.ToggleState(true);
        }
        else
        {
            this.DefenderMovedToCenter();
        }
    }

    /// <summary>
    /// Glows follow CurrentTurn. On the attacker's turn attacker heroes dim and defender heroes
    /// light up. On an army step only the army stats glow changes. The defender's turn mirrors
    /// this.
    /// </summary>
    private void ToggleState(bool isAttacker)
    {
        if (this.CurrentTurn == cBattleStepHelper.CurrentTurn.Attacker)
        {
            Singleton<cAttackerAnimation>.Instance.GlowHeroes(false, 0.3f, 0);
            if (this.CurrentStep.AttackerSlot == 6)
            {
                Singleton<cArmyStatsView>.Instance.GlowStateToggle(false, true, 1, 0);
                return;
            }
            Singleton<cDefenderAnimation>.Instance.GlowHeroes(true, 1, 0, false);
            Singleton<cArmyStatsView>.Instance.GlowStateToggle(true, false, 0.3f, 0);
            Singleton<cArmyStatsView>.Instance.GlowStateToggle(false, false, 0.3f, 0);
            return;
        }
        Singleton<cDefenderAnimation>.Instance.GlowHeroes(false, 0.1f, 0, false);
        if (this.CurrentStep.DefenderSlot == 6)
        {
            Singleton<cArmyStatsView>.Instance.GlowStateToggle(true, true, 1, 0);
            return;
        }
        Singleton<cAttackerAnimation>.Instance.GlowHeroes(true, 1, 0);
        Singleton<cArmyStatsView>.Instance.GlowStateToggle(false, false, 0.3f, 0);
    }

    public void MySelectionResponseReceived()
    {
        this.ApplyDefenderSkill();
    }

    /// <summary>
    /// Uses the same gate as a hero click but skips ResetStates. It sends the selection and moves
    /// the attacker at once, consuming mana here instead of in SimulateStep.
    /// </summary>
    public void MoveAttackerHeroOnMySelection(kHero.HeroId attackType)
    {
        if (!this.CanHeroProceed(attackType))
        {
            return;
        }
        Singleton<cBattleView>.Instance.SetAttackInProgress(true);
        Singleton<cBattleStepHelper>.Instance.ExecuteMySelection(attackType);
        Singleton<cAttackerAnimation>.Instance.Move();
        Singleton<cMana>.Instance.ConsumeAttackerMana();
    }

    public void MoveAttackerHero()
    {
        Singleton<cAttackerAnimation>.Instance.Move();
    }

    public void MoveDefenderHero()
    {
        Singleton<cDefenderAnimation>.Instance.NotifyDefenderMove();
    }

    /// <summary>
    /// On the defender's turn, the attacker reaching the center is the cue to try the defender's
    /// skill. On the attacker's turn, play passes to DefenderSelection and the enemy label is
    /// refreshed.
    /// </summary>
    public void AttackerMovedToCenter()
    {
        if (this.CurrentTurn == cBattleStepHelper.CurrentTurn.Defender)
        {
            this.ApplyDefenderSkill();
        }
        if (this.CurrentTurn == cBattleStepHelper.CurrentTurn.Attacker)
        {
            Singleton<cBattleStepHelper>.Instance.Mode = cBattleStepHelper.TurnMode.DefenderSelection;
            Singleton<cDefenderAnimation>.Instance.NotifyDefenderMove();
            this.ToggleHeroTurnLabel(false, false);
        }
    }

    /// <summary>
    /// On the attacker's turn this leads to the attacker's skill. On the defender's turn, a step
    /// with a result goes straight to the defender's skill. Without one, the battle waits for the
    /// player to pick a defender: the mode becomes AttackerSelection, the in-progress flag is
    /// cleared so clicks pass, the frames expand and the labels switch.
    /// </summary>
    public void DefenderMovedToCenter()
    {
        if (this.CurrentTurn == cBattleStepHelper.CurrentTurn.Attacker)
        {
            Singleton<cAttackerAnimation>.Instance.ApplySkill();
        }
        if (this.CurrentTurn == cBattleStepHelper.CurrentTurn.Defender)
        {
            if (this.CurrentStep.BattleStepResultAvailable)
            {
                this.ApplyDefenderSkill();
                return;
            }
            Singleton<cBattleStepHelper>.Instance.Mode = cBattleStepHelper.TurnMode.AttackerSelection;
            Singleton<cBattleView>.Instance.SetAttackInProgress(false);
            Singleton<cFramesView>.Instance.Expand(true, true);
            this.ToggleState(false);
            this.ToggleHeroTurnLabel(true, false);
            Singleton<cBattleView>.Instance.ToggleArmyButton();
        }
    }

    /// <summary>
    /// Chooses between the defend tags and the turn label for one side. In AttackerSelection each
    /// occupied attacker slot shows its defend tag and myHeroTurn is hidden. In AttackerMove this
    /// flips. An army step during selection leaves the labels as they are, and forceShowTurnLabel
    /// always shows the turn label.
    /// </summary>
    public void ToggleHeroTurnLabel(bool isAttacker, bool forceShowTurnLabel = false)
    {
        if (isAttacker)
        {
            var showDefend = false;
            if (forceShowTurnLabel)
            {
                this.ShowDefendLabel(this.AttackerPlayer.LeaderSlot, showDefend);
                this.ShowDefendLabel(this.AttackerPlayer.LHandSlot, showDefend);
                this.ShowDefendLabel(this.AttackerPlayer.RHandSlot, showDefend);
                this.rBattle.myHeroTurn.gameObject.SetActive(!showDefend);
                return;
            }
            if (Singleton<cBattleStepHelper>.Instance.Mode == cBattleStepHelper.TurnMode.AttackerSelection)
            {
                if (this.CurrentStep.AttackerSlot == 6)
                {
                    return;
                }
                showDefend = true;
            }
            if (Singleton<cBattleStepHelper>.Instance.Mode == cBattleStepHelper.TurnMode.AttackerMove)
            {
                showDefend = false;
            }
            this.ShowDefendLabel(this.AttackerPlayer.LeaderSlot, showDefend);
            this.ShowDefendLabel(this.AttackerPlayer.LHandSlot, showDefend);
            this.ShowDefendLabel(this.AttackerPlayer.RHandSlot, showDefend);
            this.rBattle.myHeroTurn.gameObject.SetActive(!showDefend);
            return;
        }
        var flag = false;
        if (forceShowTurnLabel)
        {
            this.rBattle.enemyHeroDefend.SetActive(flag);
            this.rBattle.enemyHeroTurn.gameObject.SetActive(!flag);
            return;
        }
        if (Singleton<cBattleStepHelper>.Instance.Mode == cBattleStepHelper.TurnMode.DefenderSelection)
        {
            if (this.CurrentStep.DefenderSlot == 6)
            {
                return;
            }
            flag = true;
        }
        if (Singleton<cBattleStepHelper>.Instance.Mode == cBattleStepHelper.TurnMode.DefenderMove)
        {
            flag = false;
        }
        this.rBattle.enemyHeroDefend.SetActive(flag);
        this.rBattle.enemyHeroTurn.gameObject.SetActive(!flag);
    }

    /// <summary>
    /// Empty slots are skipped. The tag lives on the rHero component of the animated card's parent.
    /// </summary>
    private void ShowDefendLabel(mCardSlot slot, bool show)
    {
        if (slot.BattleHero != null)
        {
            var component = slot.AnimCard.parent.GetComponent<rHero>();
            var gameObject = component.defendTag;
            gameObject.SetActive(show);
        }
    }

    /// <summary>
    /// Called from several points. It does nothing while an attacker selection request is pending,
    /// or while the attacker has not reached the center and the step has no result. It acts only on
    /// the defender's turn.
    /// </summary>
    private void ApplyDefenderSkill()
    {
        if (Singleton<cBattleServer>.Instance.getAttakerSelctionInProgress || (!Singleton<cAttackerAnimation>.Instance.isMovedToCenter && !this.CurrentStep.BattleStepResultAvailable))
        {
            return;
        }
        if (this.CurrentTurn == cBattleStepHelper.CurrentTurn.Defender)
        {
            Singleton<cDefenderAnimation>.Instance.ApplySkill();
        }
    }

    /// <summary>
    /// Skill animations hand off in turn order. On the attacker's turn the attacker's skill is
    /// followed by the defender's, then DoHeroAttack. DefenderIsDoneWithSkillAnim covers the
    /// reverse order.
    /// </summary>
    public void AttackerIsDoneWithSkillAnim()
    {
        if (this.CurrentTurn == cBattleStepHelper.CurrentTurn.Attacker)
        {
            Singleton<cDefenderAnimation>.Instance.ApplySkill();
        }
        if (this.CurrentTurn == cBattleStepHelper.CurrentTurn.Defender)
        {
            this.StartCoroutine(DoHeroAttack());
        }
    }

    public void DefenderIsDoneWithSkillAnim()
    {
        if (this.CurrentTurn == cBattleStepHelper.CurrentTurn.Attacker)
        {
            this.StartCoroutine(DoHeroAttack());
        }
        if (this.CurrentTurn == cBattleStepHelper.CurrentTurn.Defender)
        {
            Singleton<cAttackerAnimation>.Instance.ApplySkill();
        }
    }

    /// <summary>
    /// Waits for the delay returned by CheckAndShowLastAttack. A skill of type 17 marks a slot as
    /// shattered, and the attacker's skill is checked first. The acting side's card then attacks
    /// and the other side reacts. With no card, the army paths run instead.
    /// </summary>
    private IEnumerator DoHeroAttack()
    {
        var delayTime = Singleton<cBattleView>.Instance.CheckAndShowLastAttack();
        yield return new WaitForSeconds(delayTime);
        if (this.CurrentStep.AttackerSkill != null && this.CurrentStep.AttackerSkill.SkillType == 17)
        {
            var slot = Singleton<cBattleView>.Instance.GetHeroCardSlotBySlotType(this.CurrentStep.AttackerSlot, false);
            slot.IsShattered = true;
        }
        else if (this.CurrentStep.DefenderSkill != null && this.CurrentStep.DefenderSkill.SkillType == 17)
        {
            var slot = Singleton<cBattleView>.Instance.GetHeroCardSlotBySlotType(this.CurrentStep.DefenderSlot, true);
            slot.IsShattered = true;
        }
        if (this.CurrentTurn == cBattleStepHelper.CurrentTurn.Attacker)
        {
            if (this.AttackerCard != null)
            {
                Singleton<cAttackerAnimation>.Instance.Attack();
                Singleton<cDefenderAnimation>.Instance.CardReaction();
            }
            else
            {
                Singleton<cDefenderAnimation>.Instance.CardAttackToArmy();
            }
        }
        if (this.CurrentTurn == cBattleStepHelper.CurrentTurn.Defender)
        {
            if (this.DefenderCard != null)
            {
                Singleton<cDefenderAnimation>.Instance.Attack();
                Singleton<cAttackerAnimation>.Instance.CardReaction();
                yield break;
            }
            // A defender turn with no defender card ends in an army hit.
            Singleton<cBattleAnimationWire>.Instance.ArmyHit();
        }
    }

    /// <summary>
    /// RunHit and SkirmishEnds are both inserted at 0.43 s into the same sequence.
    /// </summary>
    public void ArmyHit()
    {
        var startTime = 0.43f;
        var s = DOTween.Sequence();
        s.InsertCallback(startTime, RunHit);
        s.InsertCallback(startTime, SkirmishEnds);
        s.Play();
    }

    /// <summary>
    /// The second audio flag is set only when no turns remain. Without a defender card, the
    /// defender army takes the hit instead.
    /// </summary>
    public void RunHit()
    {
        if (this.HasMoreTurns())
        {
            Singleton<cBattleView>.Instance.PlayHitAudio(true, false);
        }
        else
        {
            Singleton<cBattleView>.Instance.PlayHitAudio(true, true);
        }
        Singleton<cBattleView>.Instance.TintBackGroundInLastAttack();
        Singleton<cBattleSharedAnimations>.Instance.CheckForExplodingOrb(false);
        if (this.DefenderCard == null)
        {
            Singleton<cDefenderArmy>.Instance.RunDefenderHitIfNoHeroCard();
            return;
        }
        // The hit effect is parented to the defender card and reset to the local origin at unit
        // scale. HP loss is shown at x 126 (134 minus 8). The sprite animation hides the effect
        // when it completes, and EndRunHit follows 0.9 s after RunHit.
        var showHealthLossPosition = new Vector3(134f, 0, 0);
        var orderSpecificHit = Singleton<cBattleView>.Instance.getOrderSpecificHit(Singleton<cBattleView>.Instance.GetHeroDataBySlotType(this.CurrentStep.AttackerSlot, true));
        orderSpecificHit.transform.parent = this.DefenderCard.card.transform;
        orderSpecificHit.transform.localPosition = Vector3.zero;
        orderSpecificHit.transform.localScale =Vector3.one;
        Singleton<cBattleView>.Instance.ShowHpLoss(new Vector3(showHealthLossPosition.x - 8f, showHealthLossPosition.y, showHealthLossPosition.z));
        NGUITools.SetActive(orderSpecificHit, true);
        var component = orderSpecificHit.GetComponent<SNSUISpriteAnimation>();
        component.enabled = true;
        component.onComplete(new SNSUISpriteAnimation.OnCompleteDelegate(Singleton<cBattleView>.Instance.hideGameObject), orderSpecificHit);
        component.Play();
        DOTween.Sequence().InsertCallback(0.9f, EndRunHit).Play();
    }

    /// <summary>
    /// An attacker army step also ends the ground skirmish. The DOT glow fires at 0.5 s and the
    /// buff count adjusts at 1.0 s, but CheckAndEndLastAttack runs immediately rather than after
    /// them.
    /// </summary>
    public void EndRunHit()
    {
        if (this.CurrentStep.AttackerSlot == 6)
        {
            Singleton<cGroundArmy>.Instance.ArmySkirmishEnds();
        }
        DOTween.Sequence()
            .AppendInterval(0.5f)
            .AppendCallback(Singleton<cBuffsHelper>.Instance.AddGlowForDOT)
            .AppendInterval(0.5f)
            .AppendCallback(Singleton<cBuffsHelper>.Instance.AdjustBuffCountIfRequired)
            .Play();
        Singleton<cBattleView>.Instance.CheckAndEndLastAttack();
    }

    public void CheckForBattleEnd()
    {
        this.StartCoroutine("AttackCompleted");
    }

    /// <summary>
    /// Waits 1 s and reapplies health. If no turns remain, the battle is marked completed, input
    /// stays blocked through IsAttackInProgress, and the end process starts. Otherwise the next
    /// turn is prepared.
    /// </summary>
    private IEnumerator AttackCompleted()
    {
        var delayTime = 1f;
        yield return new WaitForSeconds(delayTime);
        Singleton<cBattleView>.Instance.SetHealthAgainToAvoidError();
        if (!this.HasMoreTurns())
        {
            Singleton<cBattleView>.Instance.battleCompleted = true;
            Singleton<cBattleView>.Instance.SetAttackInProgress(false);
            Singleton<cBattleView>.Instance.StartBattleEndProcess();
        }
        else
        {
            this.AddElementsAndContinueTurn();
        }
    }

    /// <summary>
    /// Turn counts and mana for both players are copied from the finished step before labels and
    /// mana are refreshed. A side's frames expand only if it has hero turns left, and heroes
    /// respawn after 0.3 s.
    /// </summary>
    private void AddElementsAndContinueTurn()
    {
        this.AttackerPlayer.NumberOfArmyTurns = this.CurrentStep.AttackerArmyTurns;
        this.AttackerPlayer.NumberOfHeroTurns = this.CurrentStep.AttackerHeroTurns;
        this.DefenderPlayer.NumberOfArmyTurns = this.CurrentStep.DefenderArmyTurns;
        this.DefenderPlayer.NumberOfHeroTurns = this.CurrentStep.DefenderHeroTurns;
        this.AttackerPlayer.Mana = this.CurrentStep.AttackerMana;
        this.DefenderPlayer.Mana = this.CurrentStep.DefenderMana;
        Singleton<cBattleView>.Instance.SetTurnLables();
        Singleton<cMana>.Instance.AddMana();
        if (this.AttackerPlayer.NumberOfHeroTurns > 0)
        {
            Singleton<cFramesView>.Instance.Expand(true, false);
        }
        if (this.DefenderPlayer.NumberOfHeroTurns > 0)
        {
            Singleton<cFramesView>.Instance.Expand(false, false);
        }
        this.StartCoroutine(Singleton<cHeroes>.Instance.SpawnHeroes(0.3f));
    }

    /// <summary>
    /// Flips the turn. After an attacker turn the defender's step is requested. After a defender
    /// turn the helper is set for attacker input. Both labels are then refreshed, and any side with
    /// no hero turns has its frames collapsed.
    /// </summary>
    public void SpawningComplete()
    {
        this.castSpell = false;
        if (this.CurrentTurn == cBattleStepHelper.CurrentTurn.Attacker)
        {
            this.GetDefenderTurn();
            Singleton<cBattleView>.Instance.ToggleTurn(false, false);
        }
        else
        {
            Singleton<cBattleStepHelper>.Instance.Turn = cBattleStepHelper.CurrentTurn.Attacker;
            Singleton<cBattleStepHelper>.Instance.Mode = cBattleStepHelper.TurnMode.AttackerMove;
            Singleton<cBattleView>.Instance.ToggleTurn(true, false);
        }
        this.ToggleHeroTurnLabel(true, false);
        this.ToggleHeroTurnLabel(false, false);
        var flag = this.CollapseHeroesIfTurnsAreOut(true);
        flag = this.CollapseHeroesIfTurnsAreOut(false);
    }

    /// <summary>
    /// For example, NumberOfHeroTurns of 0 collapses that side's frames and returns true; 1 or more
    /// leaves them and returns false.
    /// </summary>
    private bool CollapseHeroesIfTurnsAreOut(bool isAttacker)
    {
        var battlePlayer = isAttacker ? this.AttackerPlayer : this.DefenderPlayer;
        if (battlePlayer.NumberOfHeroTurns < 1)
        {
            Singleton<cFramesView>.Instance.Collapse(isAttacker, false);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns false only when all five attacker slots, guards included, are used or empty. A
    /// single unused hero in any slot makes it true.
    /// </summary>
    public bool IsHeroAttackAvailable()
    {
        if ((this.AttackerPlayer.LeaderSlot.IsUsed || this.AttackerPlayer.LeaderSlot.BattleHero == null) && (this.AttackerPlayer.LHandSlot.IsUsed || this.AttackerPlayer.LHandSlot.BattleHero == null) && (this.AttackerPlayer.RHandSlot.IsUsed || this.AttackerPlayer.RHandSlot.BattleHero == null) && (this.AttackerPlayer.LGuardSlot.IsUsed || this.AttackerPlayer.LGuardSlot.BattleHero == null) && (this.AttackerPlayer.RGuardSlot.IsUsed || this.AttackerPlayer.RGuardSlot.BattleHero == null))
        {
            return false;
        }
        return true;
    }

    public bool HasMoreTurns()
    {
        return Singleton<cBattleStepHelper>.Instance.HasMoreTurns();
    }

    public void TakeHitComplete()
    {
        this.SkirmishEnds();
    }

    public void RunHitOnAttacker()
    {
        Singleton<cAttackerAnimation>.Instance.RunHitOnAttacker();
    }

    /// <summary>
    /// Fades start at 1.13 s and last 0.3 s, and the hide callbacks fire at 1.43 s. The attacker
    /// card fades only if the attacker won but is hidden either way. If the attacker won, the
    /// defender's sequence is replaced by one that only hides the defender.
    /// </summary>
    public void SkirmishEnds()
    {
        var animationTime = 1.13f;
        var fadeTime = 0.3f;
        if (this.AttackerCard != null)
        {
            var s = DOTween.Sequence();
            if (this.CurrentStep.AttackerWon)
            {
                s.Insert(animationTime, DOTween.ToAlpha(() => this.AttackerCard.tex.color, x => this.AttackerCard.tex.color = x, 0, fadeTime));
                s.Insert(animationTime, this.AttackerCard.card.DOScale(new Vector2(0, 0), fadeTime));
            }
            s.InsertCallback(animationTime + fadeTime, Singleton<cAttackerAnimation>.Instance.HideHero);
            // CheckForBattleEnd is scheduled once per skirmish: on the attacker's sequence when an
            // attacker card exists, otherwise on the defender's.
            s.InsertCallback(animationTime + fadeTime, CheckForBattleEnd);
            s.Play();
        }
        if (this.DefenderCard != null)
        {
            var ss = DOTween.Sequence();
            ss.Insert(animationTime, DOTween.ToAlpha(() => this.DefenderCard.tex.color, x => this.DefenderCard.tex.color = x, 0, fadeTime));
            ss.Insert(animationTime, this.DefenderCard.card.DOScale(new Vector2(0, 0), fadeTime));
            ss.InsertCallback(animationTime + fadeTime, Singleton<cDefenderAnimation>.Instance.HideHero);
            if (CurrentStep.AttackerWon)
            {
                ss = DOTween.Sequence().InsertCallback(animationTime + fadeTime, Singleton<cDefenderAnimation>.Instance.HideHero);
            }
            if (this.AttackerCard != null)
            {
                ss.Play();
                return;
            }
            ss.InsertCallback(animationTime + fadeTime, CheckForBattleEnd);
            ss.Play();
        }
    }

    public void AttackBack(bool isAttacker)
    {
        if (isAttacker)
        {
            Singleton<cAttackerAnimation>.Instance.Attack();
            Singleton<cBattleSharedAnimations>.Instance.TakeHit(false);
            return;
        }
        Singleton<cDefenderAnimation>.Instance.Attack();
        Singleton<cBattleSharedAnimations>.Instance.TakeHit(true);
    }

    /// <summary>
    /// These properties cache nothing. Each read goes to the owning singleton, so they always
    /// reflect the current step, players and cards.
    /// </summary>
    public mBattleStep CurrentStep
    {
        get
        {
            return Singleton<cBattleStepHelper>.Instance.CurrentStep;
        }
    }

    public mBattlePlayer AttackerPlayer
    {
        get
        {
            return Singleton<cBattle>.Instance.battleData.AttackerPlayer;
        }
    }

    public mBattlePlayer DefenderPlayer
    {
        get
        {
            return Singleton<cBattle>.Instance.battleData.DefenderPlayer;
        }
    }

    private mAnimatedCard AttackerCard
    {
        get
        {
            return Singleton<cBattleSharedAnimations>.Instance.AttackerCard;
        }
    }

    private mAnimatedCard DefenderCard
    {
        get
        {
            return Singleton<cBattleSharedAnimations>.Instance.DefenderCard;
        }
    }

    private rBattle rBattle
    {
        get
        {
            return Singleton<cBattleView>.Instance.rBattle;
        }
    }

    private rBattleInfo rBattleInfo
    {
        get
        {
            return Singleton<cBattleInfo>.Instance.rBattleInfo;
        }
    }

    private cBattleStepHelper.CurrentTurn CurrentTurn
    {
        get
        {
            return Singleton<cBattleStepHelper>.Instance.Turn;
        }
    }
}
