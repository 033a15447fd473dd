/*
 * Holds the widgets that cContinentView reaches through this component on the instantiated
 * Continents prefab. Most lists have one entry per continent and are indexed by
 * cContinent.ContinentIndex. The zone-1 locked sprite, unlock-level label, unlock-level value and
 * locked shadow lists are indexed by continent index minus one, because zone 1 of continent 0 is
 * never shown as locked. Each zone field comes in four numbered sets, matching the first four
 * zones of the sorted zone list.
 */
using System.Collections.Generic;

public class rContinent : UnityEngine.MonoBehaviour
{
    public List<UnityEngine.GameObject> continents;
    public List<UITexture> continentMaps;
    public List<UISprite> continentMapItemContainer;
    /// <summary>
    /// A single sprite shared by all continents. It fades out on zoom-in and back in on zoom-out or
    /// continent load.
    /// </summary>
    public UISprite directionalButtonsContainer;
    public UISprite disablingBackground;

    public UITexture titleTexture;
    public UIButton previousButton;
    public UIButton nextButton;

    public List<UILabel> zone1NameLabelList;
    public List<UILabel> zone2NameLabelList;
    public List<UILabel> zone3NameLabelList;
    public List<UILabel> zone4NameLabelList;

    public List<UILabel> zone1UnlockLevelLabelList;
    public List<UILabel> zone2UnlockLevelLabelList;
    public List<UILabel> zone3UnlockLevelLabelList;
    public List<UILabel> zone4UnlockLevelLabelList;

    public List<UILabel> zone1UnlockLevelValueLabelList;
    public List<UILabel> zone2UnlockLevelValueLabelList;
    public List<UILabel> zone3UnlockLevelValueLabelList;
    public List<UILabel> zone4UnlockLevelValueLabelList;

    public List<UIButton> zone1ButtonList;
    public List<UIButton> zone2ButtonList;
    public List<UIButton> zone3ButtonList;
    public List<UIButton> zone4ButtonList;

    public List<UISprite> zone1LockedSpriteList;
    public List<UISprite> zone2LockedSpriteList;
    public List<UISprite> zone3LockedSpriteList;
    public List<UISprite> zone4LockedSpriteList;

    public List<UISprite> zone1UnlockedSpriteList;
    public List<UISprite> zone2UnlockedSpriteList;
    public List<UISprite> zone3UnlockedSpriteList;
    public List<UISprite> zone4UnlockedSpriteList;

    public List<UISprite> zone1CompletedIconList;
    public List<UISprite> zone2CompletedIconList;
    public List<UISprite> zone3CompletedIconList;
    public List<UISprite> zone4CompletedIconList;

    public List<UITexture> zone1LockedShadowList;
    public List<UITexture> zone2LockedShadowList;
    public List<UITexture> zone3LockedShadowList;
    public List<UITexture> zone4LockedShadowList;

    /// <summary>
    /// Paths leading into zones 2, 3 and 4; each is hidden while the zone it leads to is locked.
    /// </summary>
    public List<UIWidget> zone1To2PathList;
    public List<UIWidget> zone2To3PathList;
    public List<UIWidget> zone3To4PathList;
}
