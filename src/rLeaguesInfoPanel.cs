/*
 * Inspector-set references for the leagues info panel: description and bonus labels, pointer
 * sprites, division numbering lists and an array of rLeagueInfo cards.
 */
using UnityEngine;
using System.Collections.Generic;

public class rLeaguesInfoPanel : MonoBehaviour {
	public UILabel topDesc1;
	public UILabel topDesc2;
	public UILabel bonusLootText;
	public UILabel bonusLootValue;
	public UILabel yourLeagueLabel;
	public UISprite pointer;
	public UISprite bracket;
	public UISprite yourLeaguePointer;

	public List<UILabel> divNumberingList;
	public List<UISprite> divNumberingGlowList;

	public rLeagueInfo[] leagueInfoList;	
}
