using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Class holding all references of a hub map prefab, NEVER define methods here. Every quest list
/// is indexed by the quest's place in the hub (sorted quest order).
/// </summary>
public class rHubMapPanel : MonoBehaviour
{
	public UITexture map;
	public UISprite cloudsContainer;

	public List<UIButton> questTileList;
	public List<UILabel> questNameLabelList;
	public List<UISprite> questCompletedIconList;
	public List<UISprite> questLockedIconList;

	public UISprite selectedTileGlow;
	public UISprite character;

	public UISprite progressBarBackground;
	public UISprite progressBar;

	public UISprite goldDrop;
	public UILabel goldDropLabel;
	public UISprite expDrop;
	public UILabel expDropLabel;
	public UISprite chest;
	public UISprite energyFX;
}
