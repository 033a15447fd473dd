/*
 * Inspector-wired NGUI references for the evolution feeder selector screen: title and tip labels,
 * a cell object, the scroll view, and the rarity header and no-heroes widgets.
 */
using UnityEngine;

public class rEvolutionFeederSelectorScreen: MonoBehaviour 
{
	public UILabel titleLabel;
	
	public UILabel tipHeaderLabel;
	public UILabel tipLabel;

	public GameObject Cell;
	public UISprite noRarityHeroesBackground;
	public UIScrollView scrollView;

	public UILabel rarityNameLabel;
	public UILabel noRarityHeroesLabel;
	public UISprite rarityBackground;
	public UISprite rarityHeader;

	protected rEvolutionFeederSelectorScreen() {}
}
