/*
 * Inspector-wired references for the heroes dialog. cViewYourHeroesDialog sets titleLabel and
 * parents every header and card under scrollView.
 */
using UnityEngine;
using System.Collections.Generic;

public class rViewYourHeroesDialog: MonoBehaviour 
{
	public UILabel titleLabel;
	public List<UILabel> rarityNameList;
	public List<UILabel> noRarityHeroesLabelList;
	public List<GameObject> CellList;
	public List<UISprite> noRarityHeroesBackgroundList;
	public UIScrollView scrollView;
	public UIGrid grid;

}
