/*
 * Sets up the fixed parts of the skills tab: localized captions, cost texts, the disabled-button
 * colour and a looping pulse on the energy recommendation label. cSkills.Open calls Open each time
 * the tab opens, before the numbers are filled in. skillsRef is read from cStats, so the stats
 * view must already be loaded.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class cSkillsView : Singleton<cSkillsView>
{
	private rSkills skillsRef;
	private mGameData gameData;
	private mPlayer playerData;

	protected cSkillsView()
	{
	}

	public void Open()
	{
		this.skillsRef = Singleton<cStats>.Instance.statsRef.skillsViewRef;
		this.gameData = Singleton<cData>.Instance.GameData;
		this.playerData = Singleton<cData>.Instance.PlayerData;
		this.LocalizeSkillsView();
		this.skillsRef.saveBtn.disabledColor = Singleton<cStats>.Instance.disableStateColor;
		this.skillsRef.undoBtn.disabledColor = Singleton<cStats>.Instance.disableStateColor;
		this.skillsRef.reallocationBtn.disabledColor = Singleton<cStats>.Instance.disableStateColor;
		this.AnimateRecommendedLabel();
	}

	public void LocalizeSkillsView()
	{
		Singleton<cLocale>.Instance.SetLabelString("KEY_CURRENT", this.skillsRef.currentText);
		Singleton<cLocale>.Instance.SetLabelString("KEY_BONUS", this.skillsRef.bonusText);
		Singleton<cLocale>.Instance.SetLabelString("KEY_ATTACK", this.skillsRef.attackText);
		Singleton<cLocale>.Instance.SetLabelString("KEY_DEFENSE", this.skillsRef.defenceText);
		Singleton<cLocale>.Instance.SetLabelString("KEY_HEALTH", this.skillsRef.healthText);
		Singleton<cLocale>.Instance.SetLabelString("KEY_MAX_ENERGY", this.skillsRef.energyText);
		Singleton<cLocale>.Instance.SetLabelString("KEY_RECOMMENDED", this.skillsRef.energyRecommentationLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_MAX_STAMINA", this.skillsRef.staminaText);
		Singleton<cLocale>.Instance.SetLabelString("KEY_SKILL_POINTS", this.skillsRef.skillPointsTitle);
		Singleton<cLocale>.Instance.SetLabelString("KEY_REALLOCATE", this.skillsRef.reallocateText);
		Singleton<cLocale>.Instance.SetLabelString("KEY_SKILL_POINTS_AVAILABLE", this.skillsRef.availableSkillPointsText);
		Singleton<cLocale>.Instance.SetLabelString("KEY_SAVE", this.skillsRef.saveText);
		Singleton<cLocale>.Instance.SetLabelString("KEY_CURRENT", this.skillsRef.currentText);
		Singleton<cLocale>.Instance.SetLabelString("KEY_SKILLS_BOTTOM_DESC", this.skillsRef.bottomDescLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_MAXED_OUT", this.skillsRef.maxedOutHealthText);
		Singleton<cLocale>.Instance.SetLabelString("KEY_MAXED_OUT", this.skillsRef.maxedOutStaminaText);
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary.Add("FMT_SKILL_POINTS", this.gameData.StaminaSkillUnit.ToString());
		// The unit size goes into FMT_SKILL_POINTS and the text is prefixed with an asterisk.
		// cSkills later decides whether the stamina cost text is visible.
		this.skillsRef.staminaCost.text = "*" + Singleton<cLocale>.Instance.GetStringWithFormat("KEY_STAMINA_SP_COST", dictionary);
		Dictionary<string, string> dictionary2 = new Dictionary<string, string>();
		dictionary2.Add("FMT_SKILL_POINTS", this.gameData.HealthSkillUnit.ToString());
		this.skillsRef.healthCost.text = "*" + Singleton<cLocale>.Instance.GetStringWithFormat("KEY_HEALTH_SP_COST", dictionary2);
		// The recommendation shows only up to level 20: level 20 shows it and level 21 hides it.
		NGUITools.SetActive(this.skillsRef.energyRecommentationLbl.gameObject, (this.playerData.Level > 20) ?  false :  true);
	}

	public void AnimateRecommendedLabel()
	{
		Transform labelTransform = this.skillsRef.energyRecommentationLbl.transform;
		// One cycle waits 1 s, grows to 1.17 scale over 0.5 s, settles back over 0.5 s and holds
		// for 3 s. AnimationCompleted then builds a new sequence, so the pulse repeats every 5 s.
		DOTween.Sequence()
			.Insert(1f, labelTransform.DOScale(new Vector3(1.17f, 1.17f, 1.17f), 0.5f).SetEase(Ease.OutQuad))
			.Append(labelTransform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack))
			.AppendInterval(3f)
			.AppendCallback(new TweenCallback(this.AnimationCompleted))
			.Play();
	}

	public void AnimationCompleted()
	{
		this.AnimateRecommendedLabel();
	}

	public void RefreshLabels()
	{
		// Writes scores into the same labels that cSkills fills with per-unit values, so whichever
		// runs last decides what is shown.
		this.skillsRef.currentAttackPerSoldier.text = this.playerData.AttackScore.ToString();
		this.skillsRef.currentDefencePerSoldier.text = this.playerData.DefenseScore.ToString();
	}
}
