/*
 * Drives the skill-point screen: it copies the player's unspent points into a working balance.
 * Each Add method moves one unit, a game-data amount, of that balance into a pending counter for
 * its stat, then redraws the labels, the buttons and the stats badge. Nothing reaches the player
 * data until AssignSkills sends the five counters through cSkillsServer. The reply returns in
 * AssignSkillsResponse, which clears the counters through ResetData. Open must run after cStats
 * has loaded its view, because skillsRef comes from cStats.statsRef.
 */
using System.Collections.Generic;

public class cSkills : Singleton<cSkills>
{
	private rSkills skillsRef;
	/// <summary>
	/// Pending points per stat, counted in skill points rather than units. Each Add method raises
	/// one counter by its unit, and the counters go to the server only through AssignSkills.
	/// </summary>
	private int addedAttackSkills;
	private int addedDefenceSkills;
	private int addedHealthSkills;
	private int addedEnergySkills;
	private int addedStaminaSkills;
	/// <summary>
	/// Working balance, equal to saved SkillPoints minus everything pending. The buttons are
	/// enabled against this value, not against the saved total.
	/// </summary>
	private int playerSkills;
	private mGameData gameData;
	private mPlayer playerData;
	/// <summary>
	/// cStats.Close clears this flag. cStats.LoadSkillsTab reads it to skip Open, which keeps the
	/// pending counters across tab switches.
	/// </summary>
	public bool isOpen;

	protected cSkills()
	{
	}

	/// <summary>
	/// The counters are zeroed before SetData so the pending labels read 0. cSkillsView.Open runs
	/// first because it writes the stamina cost text that SetMaxedOutLabelsState then shows or
	/// hides.
	/// </summary>
	public void Open()
	{
		this.gameData = Singleton<cData>.Instance.GameData;
		this.playerData = Singleton<cData>.Instance.PlayerData;
		this.playerSkills = this.playerData.SkillPoints;
		this.skillsRef = Singleton<cStats>.Instance.statsRef.skillsViewRef;
		this.addedAttackSkills = 0;
		this.addedDefenceSkills = 0;
		this.addedHealthSkills = 0;
		this.addedEnergySkills = 0;
		this.addedStaminaSkills = 0;
		Singleton<cSkillsView>.Instance.Open();
		this.SetData();
		this.SetSkillsButtonsState();
		this.skillsRef.undoBtn.isEnabled = false;
		this.skillsRef.saveBtn.isEnabled = false;
		this.isOpen = true;
    }

	public void UndoChanges()
	{
		this.ResetData();
	}

	/// <summary>
	/// Also runs after a successful save or reallocation, so the screen rebuilds from playerData
	/// with nothing pending. That is why the badge uses the saved SkillPoints.
	/// </summary>
	private void ResetData()
	{
		this.addedAttackSkills = 0;
		this.addedDefenceSkills = 0;
		this.addedHealthSkills = 0;
		this.addedEnergySkills = 0;
		this.addedStaminaSkills = 0;
		this.playerSkills = this.playerData.SkillPoints;
		this.SetData();
		this.SetSkillsButtonsState();
		this.skillsRef.undoBtn.isEnabled = false;
		this.skillsRef.saveBtn.isEnabled = false;
		Singleton<cStats>.Instance.SetSkillNotifications(this.playerData.SkillPoints);
	}

    /// <summary>
    /// Only shows the loader and sends the request; the counters stay as they are until
    /// AssignSkillsResponse arrives. shouldClose passes through cSkillsServer and comes back
    /// unchanged.
    /// </summary>
    public void AssignSkills(bool shouldClose = false)
	{
		Singleton<SNSLoader>.Instance.Show(false);
		Singleton<cSkillsServer>.Instance.AssignSkillPoints(this.addedAttackSkills, this.addedDefenceSkills, this.addedHealthSkills, this.addedEnergySkills, this.addedStaminaSkills, shouldClose);
	}

	/// <summary>
	/// cSkillsServer calls this after UpdateUserData. In tutorial mode the screen closes with no
	/// dialog. Otherwise shouldClose decides whether OK on the success dialog also closes the
	/// screen, which is the exit-save path from cStats.CheckToClose.
	/// </summary>
	public void AssignSkillsResponse(bool shouldClose)
	{
		this.ResetData();
		Singleton<SNSLoader>.Instance.Hide();
		Singleton<cHUD>.Instance.RefreshHudLabels();
		if (Singleton<cTutorialNew>.Instance.IsTutorialMode())
		{
			Singleton<cTutorialNew>.Instance.SkillSaved();
			Singleton<cStats>.Instance.Close();
		}
		else if (shouldClose)
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_SUCCESS", "KEY_SKILL_POINTS_SUCC_ALLOC", cCommonDialog.dialogButtonType.Ok, new cCommonDialog.CallBackDelegate(Singleton<cStats>.Instance.Close));
		}
		else
		{
			Singleton<cCommonDialog>.Instance.Show("KEY_SUCCESS", "KEY_SKILL_POINTS_SUCC_ALLOC", cCommonDialog.dialogButtonType.Ok, null);
		}
	}

	public void ConfirmSkillReallocation()
	{
		Singleton<cYesNoDialog>.Instance.Show("KEY_CONFIRMATION", "KEY_ARE_YOU_SURE_REALLOCATION", "KEY_YES", "KEY_NO", new cYesNoDialog.CallBackYesDelegate(this.ReallocateSkills), new cYesNoDialog.CallBackNoDelegate(this.CancelReallocation), true, this.gameData.SkillResetCost);
	}

	public void ReallocateSkills()
	{
		// Gems are checked locally first, so no request is sent when they are short. The server
		// reply can still report the same condition.
		if (this.playerData.Gems < this.gameData.SkillResetCost)
		{
			Singleton<cNeedCurrency>.Instance.ShowNeedDiamondsDlg(false);
			return;
		}
		Singleton<cSkillsServer>.Instance.ReallocateSkillPoints();
	}

	public void CancelReallocation()
	{
	}

	public void ReallocationComplete(Dictionary<string, object> dictionary)
	{
		this.ResetData();
		Singleton<cCommonDialog>.Instance.Show("KEY_SUCCESS", "KEY_REALLOCATION_SUCCESFULL", cCommonDialog.dialogButtonType.Ok, null);
		Singleton<cHUD>.Instance.RefreshHudLabels();
	}

	/// <summary>
	/// There is no balance check here. The button is enabled only while playerSkills is at least
	/// AttackSkillUnit, and that keeps the balance from going negative.
	/// </summary>
	public void AddAttackSkill()
	{
		this.addedAttackSkills += this.gameData.AttackSkillUnit;
		this.playerSkills -= this.gameData.AttackSkillUnit;
		this.SetSkillPointTextAndState();
		this.skillsRef.attackSkillPointsLabel.text = this.addedAttackSkills.ToString();
		// Integer division of total attack points by the unit. For example, SkillAttack 6, added 2
		// and unit 2 give (6+2)/2 = 4.
		this.skillsRef.currentAttackPerSoldier.text = ((this.playerData.SkillAttack + this.addedAttackSkills) / this.gameData.AttackSkillUnit).ToString();
		this.SetSkillsButtonsState();
		Singleton<cStats>.Instance.SetSkillNotifications(this.GetRemainingSkills());
		this.skillsRef.undoBtn.isEnabled = true;
		this.skillsRef.saveBtn.isEnabled = true;
	}

	private void SetSkillPointTextAndState()
	{
		this.skillsRef.currentSkillPoints.text = this.playerSkills.ToString();
		if (this.playerSkills > 0)
		{
			this.skillsRef.skillsAvailableActive.SetActive(true);
			this.skillsRef.skillsAvailableDeactive.SetActive(false);
		}
		else
		{
			this.skillsRef.skillsAvailableDeactive.SetActive(true);
			this.skillsRef.skillsAvailableActive.SetActive(false);
		}
	}

	public void AddDefenceSkill()
	{
		this.addedDefenceSkills += this.gameData.DefenseSkillUnit;
		this.playerSkills -= this.gameData.DefenseSkillUnit;
		this.SetSkillPointTextAndState();
		this.skillsRef.defenceSkillPointsLabel.text = this.addedDefenceSkills.ToString();
		this.skillsRef.currentDefencePerSoldier.text = ((this.playerData.SkillDefense + this.addedDefenceSkills) / this.gameData.DefenseSkillUnit).ToString();
		this.SetSkillsButtonsState();
		Singleton<cStats>.Instance.SetSkillNotifications(this.GetRemainingSkills());
		this.skillsRef.undoBtn.isEnabled = true;
		this.skillsRef.saveBtn.isEnabled = true;
	}

	public void AddHealthSkill()
	{
		// The cap test runs before adding, against saved plus pending health. For example, 18
		// against a cap of 20 passes, and a unit of 5 takes the total to 23. Stamina follows the
		// same rule.
		if (this.playerData.SkillHealth + this.addedHealthSkills >= this.gameData.HealthSkillCap)
		{
			this.skillsRef.healthBtn.isEnabled = false;
			return;
		}
		this.addedHealthSkills += this.gameData.HealthSkillUnit;
		this.playerSkills -= this.gameData.HealthSkillUnit;
		this.SetSkillPointTextAndState();
		this.skillsRef.healthSkillPointsLabel.text = this.addedHealthSkills.ToString();
		this.skillsRef.currentHealthPerSoldier.text = (this.playerData.HealthFromSkills(this.addedHealthSkills) + this.gameData.HealthPerSoldier).ToString();
		this.SetSkillsButtonsState();
		Singleton<cStats>.Instance.SetSkillNotifications(this.GetRemainingSkills());
		this.skillsRef.undoBtn.isEnabled = true;
		this.skillsRef.saveBtn.isEnabled = true;
		this.SetMaxedOutLabelsState();
	}

	public void AddEnergySkill()
	{
		// In tutorial mode one tap moves the whole remaining balance into energy, leaving
		// playerSkills at 0.
		if (Singleton<cTutorialNew>.Instance.IsTutorialMode())
		{
			this.addedEnergySkills += this.playerSkills;
			this.playerSkills = 0;
			Singleton<cTutorialNew>.Instance.SkillsAssigned();
		}
		else
		{
			this.addedEnergySkills += this.gameData.EnergySkillUnit;
			this.playerSkills -= this.gameData.EnergySkillUnit;
		}
		this.SetSkillPointTextAndState();
		this.skillsRef.energySkillPointsLabel.text = this.addedEnergySkills.ToString();
		// Multiplies before dividing. For example, cap 50, added 4, bonus 5 and unit 2 give 50 +
		// 20/2 = 60.
		this.skillsRef.currentEnergy.text = (this.playerData.EnergyCap + this.addedEnergySkills * this.gameData.EnergyUnitBonus / this.gameData.EnergySkillUnit).ToString();
		this.SetSkillsButtonsState();
		Singleton<cStats>.Instance.SetSkillNotifications(this.GetRemainingSkills());
		this.skillsRef.undoBtn.isEnabled = true;
		this.skillsRef.saveBtn.isEnabled = true;
	}

	public void AddStaminaSkill()
	{
		if (this.playerData.SkillStamina + this.addedStaminaSkills >= this.gameData.StaminaSkillCap)
		{
			this.skillsRef.staminaBtn.isEnabled = false;
			return;
		}
		this.addedStaminaSkills += this.gameData.StaminaSkillUnit;
		this.playerSkills -= this.gameData.StaminaSkillUnit;
		this.SetSkillPointTextAndState();
		this.skillsRef.staminaSkillPointsLabel.text = this.addedStaminaSkills.ToString();
		this.skillsRef.currentStamina.text = (this.playerData.StaminaCap + this.addedStaminaSkills * this.gameData.StaminaUnitBonus / this.gameData.StaminaSkillUnit).ToString();
		this.SetSkillsButtonsState();
		Singleton<cStats>.Instance.SetSkillNotifications(this.GetRemainingSkills());
		this.skillsRef.undoBtn.isEnabled = true;
		this.skillsRef.saveBtn.isEnabled = true;
		this.SetMaxedOutLabelsState();
	}

	/// <summary>
	/// The per-soldier and cap labels show saved values only and ignore the pending counters. Call
	/// this only once the counters are zero; SetLabelsOnTabSwitch includes pending points.
	/// </summary>
	public void SetData()
	{
		this.skillsRef.reallocationCost.text = this.gameData.SkillResetCost.ToString();
		this.SetSkillPointTextAndState();
		this.skillsRef.currentAttackPerSoldier.text = (this.playerData.SkillAttack / this.gameData.AttackSkillUnit).ToString();
		this.skillsRef.currentDefencePerSoldier.text = (this.playerData.SkillDefense / this.gameData.DefenseSkillUnit).ToString();
		this.skillsRef.currentHealthPerSoldier.text = (this.playerData.HealthFromSkills(0) + this.gameData.HealthPerSoldier).ToString();
		this.skillsRef.currentEnergy.text = this.playerData.EnergyCap.ToString();
		this.skillsRef.currentStamina.text = this.playerData.StaminaCap.ToString();
		this.SetSkillPointTextAndState();
		this.skillsRef.attackSkillPointsLabel.text = this.addedAttackSkills.ToString();
		this.skillsRef.defenceSkillPointsLabel.text = this.addedDefenceSkills.ToString();
		this.skillsRef.healthSkillPointsLabel.text = this.addedHealthSkills.ToString();
		this.skillsRef.energySkillPointsLabel.text = this.addedEnergySkills.ToString();
		this.skillsRef.staminaSkillPointsLabel.text = this.addedStaminaSkills.ToString();
		this.SetMaxedOutLabelsState();
	}

	/// <summary>
	/// For stamina, the cost text is swapped for the maxed-out text at the cap. For health, only
	/// the maxed-out text is toggled.
	/// </summary>
	private void SetMaxedOutLabelsState()
	{
		if (this.playerData.SkillStamina + this.addedStaminaSkills >= this.gameData.StaminaSkillCap)
		{
			NGUITools.SetActive(this.skillsRef.staminaCost.gameObject, false);
			NGUITools.SetActive(this.skillsRef.maxedOutStaminaText.gameObject, true);
		}
		else
		{
			NGUITools.SetActive(this.skillsRef.staminaCost.gameObject, true);
			NGUITools.SetActive(this.skillsRef.maxedOutStaminaText.gameObject, false);
		}
		if (this.playerData.SkillHealth + this.addedHealthSkills >= this.gameData.HealthSkillCap)
		{
			NGUITools.SetActive(this.skillsRef.maxedOutHealthText.gameObject, true);
		}
		else
		{
			NGUITools.SetActive(this.skillsRef.maxedOutHealthText.gameObject, false);
		}
	}

	/// <summary>
	/// Each stat button needs at least one unit of balance; health and stamina also need saved plus
	/// pending below their cap. Reallocation looks only at saved skill values, so it is disabled
	/// when they sum to zero or less, even while points are pending.
	/// </summary>
	public void SetSkillsButtonsState()
	{
		this.skillsRef.attackBtn.isEnabled = ((this.playerSkills >= this.gameData.AttackSkillUnit) ?  true :  false);
		this.skillsRef.defenceBtn.isEnabled = ((this.playerSkills >= this.gameData.DefenseSkillUnit) ?  true :  false);
		this.skillsRef.healthBtn.isEnabled = ((this.playerSkills >= this.gameData.HealthSkillUnit && this.playerData.SkillHealth + this.addedHealthSkills < this.gameData.HealthSkillCap) ?  true :  false);
		this.skillsRef.energyBtn.isEnabled = ((this.playerSkills >= this.gameData.EnergySkillUnit) ?  true :  false);
		this.skillsRef.staminaBtn.isEnabled = ((this.playerSkills >= this.gameData.StaminaSkillUnit && this.playerData.SkillStamina + this.addedStaminaSkills < this.gameData.StaminaSkillCap) ?  true :  false);
		if (this.playerData.SkillAttack + this.playerData.SkillDefense + this.playerData.SkillHealth + this.playerData.SkillEnergy + this.playerData.SkillStamina <= 0)
		{
			this.skillsRef.reallocationBtn.isEnabled = false;
		}
		else
		{
			this.skillsRef.reallocationBtn.isEnabled = true;
		}
	}

	/// <summary>
	/// Uses the same formulas as the Add methods, with pending counters included, so coming back
	/// from the armory shows unsaved choices.
	/// </summary>
	public void SetLabelsOnTabSwitch()
	{
		this.skillsRef.attackSkillPointsLabel.text = this.addedAttackSkills.ToString();
		this.skillsRef.defenceSkillPointsLabel.text = this.addedDefenceSkills.ToString();
		this.skillsRef.currentAttackPerSoldier.text = ((this.playerData.SkillAttack + this.addedAttackSkills) / this.gameData.AttackSkillUnit).ToString();
		this.skillsRef.currentDefencePerSoldier.text = ((this.playerData.SkillDefense + this.addedDefenceSkills) / this.gameData.DefenseSkillUnit).ToString();
		int num = this.playerData.HealthFromSkills(this.addedHealthSkills);
		this.skillsRef.healthSkillPointsLabel.text = this.addedHealthSkills.ToString();
		this.skillsRef.currentHealthPerSoldier.text = (num + this.gameData.HealthPerSoldier).ToString();
		this.skillsRef.energySkillPointsLabel.text = this.addedEnergySkills.ToString();
		this.skillsRef.currentEnergy.text = (this.playerData.EnergyCap + this.addedEnergySkills * this.gameData.EnergyUnitBonus / this.gameData.EnergySkillUnit).ToString();
		this.skillsRef.staminaSkillPointsLabel.text = this.addedStaminaSkills.ToString();
		this.skillsRef.currentStamina.text = (this.playerData.StaminaCap + this.addedStaminaSkills * this.gameData.StaminaUnitBonus / this.gameData.StaminaSkillUnit).ToString();
		this.SetSkillPointTextAndState();
		this.SetSkillsButtonsState();
	}

	/// <summary>
	/// True when any pending counter is positive. cStats.CheckToClose uses this to offer saving on
	/// exit.
	/// </summary>
	public bool HasUpdatedSkills()
	{
		if (this.addedAttackSkills <= 0 && this.addedDefenceSkills <= 0 && this.addedHealthSkills <= 0 && this.addedEnergySkills <= 0)
		{
			return this.addedStaminaSkills > 0;
		}
		return true;
	}

	/// <summary>
	/// Worked out from saved SkillPoints rather than from playerSkills. The two agree while every
	/// balance change goes through the Add methods.
	/// </summary>
	private int GetRemainingSkills()
	{
		return this.playerData.SkillPoints - this.addedAttackSkills - this.addedDefenceSkills - this.addedHealthSkills - this.addedEnergySkills - this.addedStaminaSkills;
	}
}
