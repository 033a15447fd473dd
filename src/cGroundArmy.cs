/*
 * Sets up and coordinates both ground armies in a battle. Open collects each army's sprite
 * animations, resets both armies' states and starts the breathing idle. ArmyAttack then runs
 * SimulateArmyAttack after a delay, and it branches on whose turn it is and whether the attacker
 * won. The movement callbacks then send control to cBattleAnimationWire, which ends the exchange.
 * The public attackerArmyState and defenderArmyState fields are shared state that other classes
 * read, for example cDefenderArmy checks whether the defender is already breathing.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class cGroundArmy : Singleton<cGroundArmy> 
{
	List<SNSUISpriteAnimation> attackerArmySprites;
	List<SNSUISpriteAnimation> defenderArmySprites;

	public rGroundArmy rGroundArmy;

	/// <summary>
	/// Both start as None and are reset to None on every Open.
	/// </summary>
	public ArmyState attackerArmyState = ArmyState.None;
	public ArmyState defenderArmyState = ArmyState.None;

	public List<SNSUISpriteAnimation> AttackerArmySprites
	{
		get{ return attackerArmySprites; }
	}

	public List<SNSUISpriteAnimation> DefenderArmySprites
	{
		get{ return defenderArmySprites; }
	}

	/// <summary>
	/// The lists must be created before DisplayArmies, because AddArrayToList adds into them.
	/// </summary>
	public void Open(rArmyLevels rArmyLevels, rGroundArmy rGroundArmy)
	{
		attackerArmySprites = new List<SNSUISpriteAnimation>();
		defenderArmySprites = new List<SNSUISpriteAnimation>();

		this.rGroundArmy = rGroundArmy;
		DisplayArmies();

		attackerArmyState = ArmyState.None;
		defenderArmyState = ArmyState.None;

		Singleton<cSharedArmyAnim>.Instance.SwitchSoldierAnimation(true,ArmyState.Breathing,false);
		Singleton<cSharedArmyAnim>.Instance.SwitchSoldierAnimation(false,ArmyState.Breathing,false);	
		// The coroutine runs on this MonoBehaviour after both sides have been switched to
		// Breathing.
		StartCoroutine(Singleton<cSharedArmyAnim>.Instance.PlayArmyBreathingAnimForFirstTime());
	}

	public void ArmySkirmishEnds()
	{
		Singleton<cBattleAnimationWire>.Instance.CheckForBattleEnd();
	}

	/// <summary>
	/// Uses a DOTween interval as a delay timer, so the attack starts delayTime seconds later.
	/// </summary>
	public void ArmyAttack(float delayTime)
	{
		DG.Tweening.DOTween.Sequence()
			.AppendInterval(delayTime)
				.AppendCallback(SimulateArmyAttack)
					.Play();
		
	}

	public void SimulateArmyAttack_old()
	{
		Singleton<cAttackerArmy>.Instance.RunArmySlash();
		Singleton<cAttackerArmy>.Instance.MoveAttackerTowardsDefender();
		if(Singleton<cBattleView>.Instance.CurrentStep.AttackerWon)
		{
			StartCoroutine(Singleton<cDefenderArmy>.Instance.RunDefenderHitCoroutine(0.17f));
		}
		else
		{
			StartCoroutine(Singleton<cDefenderArmy>.Instance.RunDefenderDefend(0.17f));
		}
	}

	/// <summary>
	/// On the attacker's turn, the attacker slashes and lunges, and after 0.17 s the defender is
	/// hit or defends, depending on AttackerWon. On the defender's turn, the defender lunges and
	/// the attacker defends if the attacker won, or is hit otherwise.
	/// </summary>
	public void SimulateArmyAttack()
	{
		if(CurrentTurn == cBattleStepHelper.CurrentTurn.Attacker)
		{
			Singleton<cAttackerArmy>.Instance.RunArmySlash();
			Singleton<cAttackerArmy>.Instance.MoveAttackerTowardsDefender();
			if(Singleton<cBattleView>.Instance.CurrentStep.AttackerWon)
			{
				StartCoroutine(Singleton<cDefenderArmy>.Instance.RunDefenderHitCoroutine(0.17f));
			}
			else
			{
				StartCoroutine(Singleton<cDefenderArmy>.Instance.RunDefenderDefend(0.17f));
			}
		}
		else
		{
			Singleton<cDefenderArmy>.Instance.MoveDefenderTowardsAttacker();
			if(Singleton<cBattleView>.Instance.CurrentStep.AttackerWon)
			{
				StartCoroutine(Singleton<cAttackerArmy>.Instance.RunAttackerDefend());
			}
			else
			{
				StartCoroutine(Singleton<cAttackerArmy>.Instance.RunAttackerHit());
			}
		}
	}

	/// <summary>
	/// On the attacker's turn, the hit only ends here when the attacker won. On the defender's turn
	/// it always ends.
	/// </summary>
	public void AttackerMovedTowardsDefender()
	{
		if(CurrentTurn == cBattleStepHelper.CurrentTurn.Attacker)
		{
			if(Singleton<cBattleView>.Instance.CurrentStep.AttackerWon )
			{
				Singleton<cBattleAnimationWire>.Instance.EndRunHit();
			}
		}
		else
		{
			Singleton<cBattleAnimationWire>.Instance.EndRunHit();
		}
	}

	public void EndRunDefend_Attacker(object obj = null)
	{
		Singleton<cAttackerArmy>.Instance.RunArmySlash();
		Singleton<cAttackerArmy>.Instance.MoveAttackerTowardsDefender();
		if(Singleton<cBattleView>.Instance.CurrentStep.AttackerWon)
		{
			StartCoroutine(Singleton<cDefenderArmy>.Instance.RunDefenderHitCoroutine(0.17f));
		}
	}

	public void EndRunDefend_Defender(object obj = null)
	{
		Singleton<cDefenderArmy>.Instance.EndRunDefend();
	}

	/// <summary>
	/// Runs as the last callback of cDefenderArmy.MoveDefenderTowardsAttacker, after the defender
	/// is back in breathing.
	/// </summary>
	public void DefenderMovedTowardsAttacker()
	{
		if(Singleton<cBattleView>.Instance.CurrentStep.AttackerWon)
		{
			Singleton<cAttackerArmy>.Instance.RunAttackerDefend();
		}
		else
		{
			Singleton<cBattleAnimationWire>.Instance.EndRunHit();
		}
	}

	public void EndRunHit()
	{
		Singleton<cBattleAnimationWire>.Instance.EndRunHit();
	}

	public void DisplayArmies()
	{
		AddArrayToList(attackerArmySprites,this.rGroundArmy.attackerArmy);
		AddArrayToList(defenderArmySprites,this.rGroundArmy.defenderArmy);
	}

	/// <summary>
	/// The object is activated first because GetComponentsInChildren skips inactive objects by
	/// default, and their sprites would otherwise be missed.
	/// </summary>
	private void AddArrayToList(List<SNSUISpriteAnimation> spritesList,GameObject level)
	{
		NGUITools.SetActive(level,true);
		SNSUISpriteAnimation[] sprites = level.GetComponentsInChildren<SNSUISpriteAnimation>();
		for(int i=0;i<sprites.Length;i++)
		{
			spritesList.Add(sprites[i]);
		}
	}

	private cBattleStepHelper.CurrentTurn CurrentTurn
	{
		get{ return Singleton<cBattleStepHelper>.Instance.Turn; }
	}

	public void Close ()
	{
		attackerArmySprites = null;
	}

	/// <summary>
	/// None is the reset value set in Open. The others name the soldier animation that each army is
	/// switched to.
	/// </summary>
	public enum ArmyState
	{
		None,
		Breathing,
		AttackingMove1,
		AttackingMove2,
		AttackingMove3,
		Defend,
		Hit
	}
}
