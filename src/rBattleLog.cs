/*
 * References for the battle log: a scroll view, the log panel, title and intro labels, and one
 * label, icon and line widget.
 */
using UnityEngine;

public class rBattleLog : MonoBehaviour 
{
	public UIScrollView scroll;
	public GameObject battleLogView;
	public UILabel titleLabel;
	public UILabel introLabel;
	public UILabel cachedLabel;
	public UISprite cachedIcon;
	public UISprite cachedLine;
}
