/*
 * Inspector-wired NGUI references for the hero selector screen: title and no-heroes widgets,
 * per-rarity lists, the scroll view and grid, and a tutorial blocker object.
 */
using UnityEngine;
using System.Collections.Generic;

public class rHeroSelectorScreen: MonoBehaviour 
{
    public UILabel titleLabel;
    public UILabel noHeroesAvailableLabel;
    public UIWidget heroSelectorScreenContainer;
    public List<UILabel> rarityNameList;
    public List<UILabel> noRarityHeroesLabelList;
    public List<GameObject> CellList;
    public List<UISprite> noRarityHeroesBackgroundList;
    public UIScrollView scrollView;
    public UISprite noHeroesAvailableBackground;
    public GameObject tutorialBlocker;
    public UIGrid grid;

    protected rHeroSelectorScreen() {}
}
