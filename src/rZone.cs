/*
 * Holds the zone map prefab's UI references as Unity-serialized fields. cZoneView indexes every
 * per-hub list by the same hub position, so the lists must line up entry for entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class rZone : MonoBehaviour {
	public UITexture	mapItems;
	public UISprite		path1;
	public UISprite		path2;
	
	public List<UISprite>	hubIconList;
	public List<UISprite>	hubBlueGlowList;
	public List<UISprite>	hubProgressBarList;
	public List<UISprite>	hubProgressBarHolderList;
	public List<UISprite>	hubCompletedIconList;
	public List<UISprite>	hubBuildingIconList;
	
	public List<UIButton>	hubButtonList;
	
	public List<UILabel>	hubNameLabel;
	public List<UILabel>	hubProgressPercentageLabelList;
}
