/*
 * A tap-handler component: each method forwards a button tap to the cAltarMainPanel controller,
 * except FinishTweenScale, which asks the view to reverse both summon scale tweens.
 */
using UnityEngine;

public class eAltarMainPanel : MonoBehaviour
{
	public void AssignButtonTapped()
	{
		Singleton<cAltarMainPanel>.Instance.OpenAssignTab();
	}

	public void EnhanceButtonTapped()
	{
		Singleton<cAltarMainPanel>.Instance.OpenEnhanceTab();
	}

	public void EvolveButtonTapped()
	{
		Singleton<cAltarMainPanel>.Instance.OpenEvolveTab();
	}

	public void SummonButtonTapped()
	{
		Singleton<cAltarMainPanel>.Instance.OpenSummonTab();
	}

	public void ViewHeroesButtonTapped()
	{
		Singleton<cAltarMainPanel>.Instance.OpenViewAllHeroes();
	}

	public void FreeSummonButtonTapped()
	{
		Singleton<cAltarMainPanel>.Instance.FreeSummonTap();
	}

	public void FinishTweenScale()
	{
		Singleton<cAltarMainPanelView>.Instance.DisableSummonScaleTween();
	}

	public void CloseButtonTapped()
	{
		Singleton<cAltarMainPanel>.Instance.CloseAltarOfHeroes();
	}
}
