/*
 * Holds a champion thumbnail's NGUI name label and foreground sprite, wired in the inspector.
 */
using UnityEngine;

public class rChampionThumbnail: MonoBehaviour 
{
	public UILabel championName;
	public UISprite disablingForeground;
}
