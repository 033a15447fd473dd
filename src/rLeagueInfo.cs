/*
 * Inspector-set references for one league info card. The front shows the badge, name and honor
 * range; the summary shows per-division label lists. eLeagueInfo passes this component to
 * cLeaguesInfoPanel.FlipCard.
 */
using UnityEngine;
using System.Collections.Generic;

public class rLeagueInfo : MonoBehaviour {
	public GameObject leagueInfoCard;
	public bool isSummaryCardShowing;

	public UITexture badge;
	public UILabel leagueNameLabel;
	public UILabel honorPointsRangeLabel;

	public GameObject leagueSummaryCard;
	public UILabel divLabel;
	public UILabel honorLabel;
	public UILabel bonusLabel;

	public List<UILabel> divisionsLabelList;
	public List<UILabel> honorLimitLabelList;
	public List<UILabel> bonusLabelList;
}
