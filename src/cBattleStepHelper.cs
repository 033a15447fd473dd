/// <summary>
/// Tracks turn-by-turn battle state: whose turn it is, a step counter, and the latest attacker and
/// defender steps. Requests go out through cBattleServer, and the completion callbacks ask
/// cBattleParserV2 to parse the reply into the step for the side whose turn is set. Turn is set
/// before each request because the callbacks ignore replies for the other side. CurrentStep and
/// HasMoreTurns read the step that matches Turn.
/// </summary>
public class cBattleStepHelper : Singleton<cBattleStepHelper>
{
	public enum CurrentTurn
	{
		None,
		Attacker,
		Defender
	}

	public enum TurnMode
	{
		None,
		AttackerMove,
		DefenderSelection,
		DefenderMove,
		AttackerSelection
	}

	private mBattleStep attackerStep;

	private mBattleStep defenderStep;

	private int battleStepsCounter;

	private kHero.HeroId attackerAttackType;

	public cBattleStepHelper.CurrentTurn Turn;

	public cBattleStepHelper.TurnMode Mode;

	public void Init()
	{
		this.battleStepsCounter = 0;
		this.Turn = cBattleStepHelper.CurrentTurn.Attacker;
		this.Mode = cBattleStepHelper.TurnMode.None;
	}

	public bool HasMoreTurns()
	{
		// Play continues while at least 1 unit of battle time remains, or at any time in tutorial
		// mode, unless the current step is over; it reads CurrentStep, so a step must exist for
		// the current Turn.
		return (Singleton<cBattle>.Instance.battleData.BattleTime >= 1 || Singleton<cTutorialNew>.Instance.IsTutorialMode()) && !this.CurrentStep.IsBattleOver;
	}

	public mBattleStep CurrentStep
	{
		get
		{
			// Any Turn other than Attacker, including None, yields the defender step.
			return (this.Turn != cBattleStepHelper.CurrentTurn.Attacker) ? this.defenderStep : this.attackerStep;
		}
	}

	public int BattleStepsCounter
	{
		get
		{
			return this.battleStepsCounter;
		}
	}

	private void IncrementBattleStepCounter()
	{
		this.battleStepsCounter++;
	}

	public void GetAttackerTurnFromServer(kHero.HeroId attackType)
	{
		this.IncrementBattleStepCounter();
		this.Turn = cBattleStepHelper.CurrentTurn.Attacker;
		this.attackerAttackType = attackType;
		// AttackerArmy reuses the cached step and copies the cached win flag; any other hero gets
		// a fresh step that stores the hero id as its slot number.
		if (attackType == kHero.HeroId.AttackerArmy)
		{
			this.attackerStep = Singleton<cBattle>.Instance.battleData.CachedAttackerArmyStep;
			Singleton<cBattle>.Instance.battleData.AttackerWon = Singleton<cBattle>.Instance.battleData.CachedAttackerWon;
		}
		else
		{
			this.attackerStep = new mBattleStep();
			this.attackerStep.AttackerSlot = (int)attackType;
		}
		this.GetAttackerTurnFromServer();
	}

	private void GetAttackerTurnFromServer()
	{
		string attackType = GenericHelper.IntValue(this.attackerAttackType).ToString();
		Singleton<cBattleServer>.Instance.GetAttackerTurn(attackType);
	}

	public void ExecuteMySelection(kHero.HeroId attackType)
	{
		this.attackerAttackType = attackType;
		string attackType2 = GenericHelper.IntValue(this.attackerAttackType).ToString();
		// defenderStep must already be set, normally by SetDefenderTurn.
		this.defenderStep.AttackerSlot = (int)attackType;
		Singleton<cBattleServer>.Instance.MySelection(attackType2);
	}

	public void GetAttackerTurnComplete()
	{
		if (this.Turn == cBattleStepHelper.CurrentTurn.Attacker)
		{
			this.SetAttackerTurn();
		}
	}

	public void GetDefenderTurnResponseReceived()
	{
		if (this.Turn == cBattleStepHelper.CurrentTurn.Defender)
		{
			this.SetDefenderTurn();
		}
	}

	private void SetAttackerTurn()
	{
		this.attackerStep = Singleton<cBattleParserV2>.Instance.ParseTurn(true);
	}

	private void SetDefenderTurn()
	{
		this.defenderStep = Singleton<cBattleParserV2>.Instance.ParseDefenderChoiceOnDefenderTurn();
	}

	public void SetDefenderTurnAfterMySelection()
	{
		// Unlike SetDefenderTurn, this parses a full turn rather than only the defender's choice.
		this.defenderStep = Singleton<cBattleParserV2>.Instance.ParseTurn(false);
	}

	public void GetDefenderTurn()
	{
		this.Turn = cBattleStepHelper.CurrentTurn.Defender;
		Singleton<cBattleServer>.Instance.GetDefenderTurn();
	}

	public void Close()
	{
		// Turn and Mode stay as they are; Init resets them.
		this.attackerStep = null;
		this.defenderStep = null;
		this.battleStepsCounter = 0;
	}
}
