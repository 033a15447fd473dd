/*
 * Sets the castSpell flag before forwarding the hero click, so the flag is already true when
 * HeroClicked runs.
 */
using UnityEngine;

public class eHeroCast : MonoBehaviour
{
	public kHero.HeroId heroId;

	public void OnClick()
	{
		CastSpell();
	}

	void CastSpell()
	{
		Singleton<cBattleAnimationWire>.Instance.castSpell = true;
		Singleton<cHeroes>.Instance.HeroClicked(heroId);
	}
}
