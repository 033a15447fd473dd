using UnityEngine;

/// <summary>
/// Controller for Battle
/// </summary>
public class eHero : MonoBehaviour {

	public kHero.HeroId heroId;

	/// <summary>
	/// The hero id is set in the inspector and tells which hero the click selects.
	/// </summary>
	public void OnClick()
	{
		Singleton<cHeroes>.Instance.HeroClicked(heroId);
	}
}
