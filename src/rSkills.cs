/*
 * Holds the UI references for the skills panel as inspector-assigned public fields. Each of the
 * five skills has a title label, a current value label, a skill-point label and an add button.
 * Health and stamina also have cost and maxed-out labels. Reallocation, save and undo have their
 * own controls.
 */
using UnityEngine;

public class rSkills : MonoBehaviour
{
	public UILabel currentText;

	public UILabel bonusText;

	public UILabel attackText;

	public UILabel currentAttackPerSoldier;

	public UILabel attackSkillPointsLabel;

	public UILabel defenceText;

	public UILabel currentDefencePerSoldier;

	public UILabel defenceSkillPointsLabel;

	public UILabel healthText;

	/// <summary>
	/// Health and stamina have separate maxed-out labels; attack, defence and energy have none.
	/// </summary>
	public UILabel maxedOutHealthText;

	public UILabel currentHealthPerSoldier;

	public UILabel healthSkillPointsLabel;

	public UILabel healthCost;

	public UILabel energyText;

	public UILabel currentEnergy;

	public UILabel energySkillPointsLabel;

	public UILabel energyRecommentationLbl;

	public UILabel staminaText;

	public UILabel maxedOutStaminaText;

	public UILabel currentStamina;

	public UILabel staminaSkillPointsLabel;

	public UILabel staminaCost;

	public UILabel skillPointsTitle;

	public UILabel currentSkillPoints;

	public UILabel availableSkillPointsText;

	public UILabel reallocateText;

	public UILabel reallocationCost;

	/// <summary>
	/// The reallocation button sits next to its text and cost labels.
	/// </summary>
	public UIButton reallocationBtn;

	public UILabel saveText;

	public UIButton attackBtn;

	public UIButton defenceBtn;

	public UIButton healthBtn;

	public UIButton energyBtn;

	public UIButton staminaBtn;

	public UIButton saveBtn;

	public UIButton undoBtn;

	public UILabel bottomDescLbl;

	/// <summary>
	/// Two separate objects for the active and inactive look of the available-skill-points
	/// indicator.
	/// </summary>
	public GameObject skillsAvailableActive;

	public GameObject skillsAvailableDeactive;
}
