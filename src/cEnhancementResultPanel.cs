using DG.Tweening;
using UnityEngine;

/// <summary>
/// The result screen after an enhancement or an evolution: the hero as it is now, with its level,
/// experience, attack and defense before and after, and the enhancement bonuses. It is built
/// hidden while the animation runs and shown at its end; closing it resets the panel it came from.
/// </summary>
public class cEnhancementResultPanel : Singleton<cEnhancementResultPanel>
{
	private GameObject resultPanel;
	private rEnhancementResultPanel resultPanelRef;

	protected cEnhancementResultPanel() {}

	/// <summary>
	/// pureEnhancement is "5002" when a pure feeder's bonus was applied; orderAlignment is the
	/// number of feeders of the hero's own order.
	/// </summary>
	public void LoadHidden(mHero postHero, mHero preHero, string pureEnhancement, string orderAlignment, int feederCount, bool isFeederWithPuritySkill)
	{
		Discard();
		resultPanel = Instantiate(Resources.Load("EnhancementResultPanel")) as GameObject;
		resultPanel.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		resultPanel.transform.localPosition = Vector3.zero;
		resultPanel.transform.localScale = Vector3.one;
		resultPanelRef = resultPanel.GetComponent<rEnhancementResultPanel>();
		resultPanel.SetActive(false);

		bool isEvolution = postHero.Evolution > preHero.Evolution;
		Singleton<cLocale>.Instance.SetLabelString(isEvolution ? "KEY_EVOLUTION_COMPLETE" : "KEY_ENHANCEMENT_COMPLETE", resultPanelRef.titleLabel);

		resultPanelRef.rarityBackground.color = kAltarOfHeroes.GLOW_COLORS[postHero.Grade - 1];
		resultPanelRef.orderIcon.spriteName = kHero.ORDER_ICONS[postHero.Order - 1];
		resultPanelRef.heroImage.mainTexture = postHero.GetImageNameAccToEvolution();
		resultPanelRef.heroNameLabel.text = postHero.GetModifiedHeroName();
		for (int i = 0; i < resultPanelRef.evolutionStarList.Count; i++)
		{
			NGUITools.SetActive(resultPanelRef.evolutionStarList[i].gameObject, i < postHero.Evolution);
		}

		resultPanelRef.levelLabel.text = Singleton<cLocale>.Instance.GetString("KEY_LVL") + " " + Change(preHero.Level, postHero.Level);
		resultPanelRef.expLabel.text = "XP: " + Change(preHero.Exp, postHero.Exp);
		resultPanelRef.attackLabel.text = Change(preHero.Attack, postHero.Attack);
		resultPanelRef.defenseLabel.text = Change(preHero.Defense, postHero.Defense);
		resultPanelRef.evolutionLabel.text = postHero.GetHeroEvoGradeName();
		resultPanelRef.feedersLabel.text = Singleton<cLocale>.Instance.GetString("KEY_CARDS") + ": " + feederCount.ToString();

		string bonus = string.Empty;
		if (pureEnhancement != null && pureEnhancement.Equals("5002"))
		{
			bonus = Singleton<cLocale>.Instance.GetString("KEY_PURE_ENHANCEMENT");
		}
		else if (isFeederWithPuritySkill)
		{
			bonus = Singleton<cLocale>.Instance.GetString("KEY_PURE");
		}
		int orderMatches = orderAlignment != null ? GenericHelper.IntValue(orderAlignment) : 0;
		if (orderMatches > 0)
		{
			bonus = (bonus.Length > 0 ? bonus + "\n" : string.Empty) + Singleton<cLocale>.Instance.GetString("KEY_ORDER_ALIGNMENT") + " x" + orderMatches.ToString();
		}
		resultPanelRef.bonusLabel.text = bonus;
	}

	private static string Change(int before, int after)
	{
		return before == after ? after.ToString() : before.ToString() + " > " + after.ToString();
	}

	public void UnhideEnhancementResultScreen()
	{
		if (resultPanel == null)
		{
			return;
		}
		resultPanel.SetActive(true);
		Singleton<cViewStack>.Instance.PushView(resultPanel, Close, ViewScreen.Dialog);
		resultPanelRef.closeButton.isEnabled = false;
		resultPanelRef.popupContainer.transform.localScale = Vector3.zero;
		DOTween.Sequence()
			.Append(resultPanelRef.popupContainer.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack))
			.AppendCallback(() => { if (resultPanelRef != null) resultPanelRef.closeButton.isEnabled = true; })
			.Play();

		if (Singleton<cEnhancePanel>.Instance.IsEnhanceScreenOpen)
		{
			Singleton<cEnhancePanel>.Instance.PostEnhancementResultOpeningAnimation();
		}
		else if (Singleton<cEvolvePanel>.Instance.IsEvolveScreenOpen)
		{
			Singleton<cEvolvePanel>.Instance.PostEvolutionResultOpeningAnimation();
		}
	}

	/// <summary>
	/// Closing the result returns the enhance or evolve panel to its hero-selection state.
	/// </summary>
	public void Close()
	{
		if (resultPanel == null)
		{
			return;
		}
		Discard();
		if (Singleton<cEnhancePanel>.Instance.IsEnhanceScreenOpen)
		{
			Singleton<cEnhancePanel>.Instance.ResetEnhancementView();
		}
		else if (Singleton<cEvolvePanel>.Instance.IsEvolveScreenOpen)
		{
			Singleton<cEvolvePanel>.Instance.ResetEvolutionView();
		}
	}

	private void Discard()
	{
		if (resultPanel == null)
		{
			return;
		}
		if (resultPanel.activeSelf)
		{
			Singleton<cViewStack>.Instance.PopView(resultPanel);
		}
		Destroy(resultPanel);
		resultPanel = null;
		resultPanelRef = null;
	}
}
