/*
 * Inspector-wired NGUI references for the feeder selector screen: title, tip, cost and
 * feeder-count labels, the reset and done buttons, the scroll view, and per-rarity lists of name
 * labels, cell objects, and no-heroes labels and backgrounds.
 */
using UnityEngine;
using System.Collections.Generic;

public class rFeederSelectorScreen: MonoBehaviour 
{
	public UILabel titleLabel;
	public UILabel tipHeaderLabel;
	public UILabel tipLabel;
	public UILabel resetButtonLabel;
	public UILabel doneButtonLabel;
	public UILabel enhancementCostLabel;
	public UILabel enhancementCostValueLabel;
	public UILabel noOfFeedersLabel;
	public UILabel feederCountLabel;
	public UILabel noHeroesAvailableLabel;
	public List<UILabel> rarityNameList;
	public List<UILabel> noRarityHeroesLabelList;
	public List<GameObject> CellList;
	public List<UISprite> noRarityHeroesBackgroundList;
	public UIScrollView scrollView;
	public UISprite noHeroesAvailableBackground;
	public UIButton doneButton;
	public UIButton resetButton;
}
