/*
 * Fills the leagues info dialog from the game's league table. Open creates the panel if needed,
 * then refills every card each time. Card i gets the leagues of category i + 1 sorted by division,
 * and the player's current league places the pointers, the lit division and the bonus loot.
 * FlipCard animates a card between its info face and its summary face, keeping the face in
 * isSummaryCardShowing. Close pops and destroys the panel.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The leagues explained: one card per league category with its honor range, which flips to the
/// divisions' honor limits and bonus loot, and a pointer at the player's own league.
/// </summary>
public class cLeaguesInfoPanel : Singleton<cLeaguesInfoPanel>
{
	private GameObject leaguesInfoPanel;
	private rLeaguesInfoPanel leaguesInfoRef;

	protected cLeaguesInfoPanel()
	{
	}

	public void Open()
	{
		// An already open panel is reused; only its labels and cards are refilled.
		if (leaguesInfoPanel == null)
		{
			leaguesInfoPanel = Instantiate(Resources.Load("LeaguesInfoPanel")) as GameObject;
			leaguesInfoPanel.name = "LeaguesInfoPanel";
			Singleton<cViewStack>.Instance.PushView(leaguesInfoPanel, Close, ViewScreen.Dialog);
			leaguesInfoPanel.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
			leaguesInfoPanel.transform.localPosition = Vector3.zero;
			leaguesInfoPanel.transform.localScale = Vector3.one;
			leaguesInfoRef = leaguesInfoPanel.GetComponent<rLeaguesInfoPanel>();
		}
		Singleton<cLocale>.Instance.SetLabelString("KEY_LEAGUES_INFO_DESC_1", leaguesInfoRef.topDesc1);
		Singleton<cLocale>.Instance.SetLabelString("KEY_LEAGUES_INFO_DESC_2", leaguesInfoRef.topDesc2);
		Singleton<cLocale>.Instance.SetLabelString("KEY_BONUS_LOOT", leaguesInfoRef.bonusLootText);
		Singleton<cLocale>.Instance.SetLabelString("KEY_YOUR_LEAGUE", leaguesInfoRef.yourLeagueLabel);

		for (int i = 0; i < leaguesInfoRef.leagueInfoList.Length; i++)
		{
			// Cards map to categories by position: card 0 gets category 1, card 1 category 2, and
			// so on.
			FillLeagueCard(leaguesInfoRef.leagueInfoList[i], LeaguesOfCategory(i + 1));
		}
		ShowPlayerLeague();
	}

	/// <summary>
	/// The leagues of one category, by division.
	/// </summary>
	private List<mLeague> LeaguesOfCategory(int category)
	{
		List<mLeague> leagues = new List<mLeague>();
		foreach (KeyValuePair<string, mLeague> pair in Singleton<cData>.Instance.GameData.LeaguesData)
		{
			if (pair.Value.Category == category)
			{
				leagues.Add(pair.Value);
			}
		}
		// Ascending division, so index 0 is division 1 when the table has it.
		leagues.Sort((a, b) => a.Division.CompareTo(b.Division));
		return leagues;
	}

	private void FillLeagueCard(rLeagueInfo card, List<mLeague> leagues)
	{
		// A card is reset to its info face at full width, whatever state an earlier flip left it
		// in.
		card.isSummaryCardShowing = false;
		card.transform.localScale = Vector3.one;
		NGUITools.SetActive(card.leagueInfoCard, true);
		NGUITools.SetActive(card.leagueSummaryCard, false);
		Singleton<cLocale>.Instance.SetLabelString("KEY_DIV", card.divLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_HONOR", card.honorLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_BONUS", card.bonusLabel);
		// A category without leagues in the table has no card.
		NGUITools.SetActive(card.gameObject, leagues.Count > 0);
		if (leagues.Count == 0)
		{
			return;
		}
		mLeague lowest = leagues[0];
		mLeague highest = leagues[leagues.Count - 1];
		card.badge.mainTexture = Singleton<cCatalog>.Instance.GetImage(lowest.ImageDic);
		card.leagueNameLabel.text = lowest.Name;
		card.leagueNameLabel.color = kLeaderboard.LEAGUE_BADGE_COLORS[lowest.Category - 1];
		// The range spans the whole category. With divisions 100-199, 200-299 and 300-399, the
		// label reads "100 - 399".
		card.honorPointsRangeLabel.text = lowest.MinHonor + " - " + highest.MaxHonor;
		// Label slots beyond the category's league count are hidden. The honor and bonus lists may
		// be shorter than the division list, hence their own bounds checks.
		for (int i = 0; i < card.divisionsLabelList.Count; i++)
		{
			bool hasDivision = i < leagues.Count;
			NGUITools.SetActive(card.divisionsLabelList[i].gameObject, hasDivision);
			if (i < card.honorLimitLabelList.Count)
			{
				NGUITools.SetActive(card.honorLimitLabelList[i].gameObject, hasDivision);
			}
			if (i < card.bonusLabelList.Count)
			{
				NGUITools.SetActive(card.bonusLabelList[i].gameObject, hasDivision);
			}
			if (!hasDivision)
			{
				continue;
			}
			mLeague league = leagues[i];
			// Division 1 takes the table's first numeral, division 2 the second.
			card.divisionsLabelList[i].text = kLeaderboard.ROMAN_NUMERALS[league.Division - 1];
			if (i < card.honorLimitLabelList.Count)
			{
				card.honorLimitLabelList[i].text = league.MinHonor + " - " + league.MaxHonor;
			}
			if (i < card.bonusLabelList.Count)
			{
				card.bonusLabelList[i].text = league.BonusCoins.ToString();
			}
		}
	}

	/// <summary>
	/// The pointer under the player's league category, its division lit, and its bonus loot.
	/// </summary>
	private void ShowPlayerLeague()
	{
		// The player's league is looked up by the key PlayerData.CurrentLeague. If that lookup
		// finds nothing, the pointer is hidden and the loot reads 0.
		mLeague league = GenericHelper.GetValue<string, mLeague>(Singleton<cData>.Instance.GameData.LeaguesData, Singleton<cData>.Instance.PlayerData.CurrentLeague);
		if (league == null)
		{
			NGUITools.SetActive(leaguesInfoRef.yourLeaguePointer.gameObject, false);
			leaguesInfoRef.bonusLootValue.text = "0";
			return;
		}
		// Both pointers share the x offset for the category, indexed from 0 for category 1.
		float x = kLeaderboard.ARROW_POSITION[league.Category - 1];
		GenericHelper.SetLocalPositionX(leaguesInfoRef.yourLeaguePointer.transform, x);
		GenericHelper.SetLocalPositionX(leaguesInfoRef.pointer.transform, x);
		leaguesInfoRef.bonusLootValue.text = league.BonusCoins.ToString();
		for (int i = 0; i < leaguesInfoRef.divNumberingList.Count; i++)
		{
			leaguesInfoRef.divNumberingList[i].text = kLeaderboard.ROMAN_NUMERALS[i];
			if (i < leaguesInfoRef.divNumberingGlowList.Count)
			{
				// Only the player's division glows; division 2 lights index 1.
				NGUITools.SetActive(leaguesInfoRef.divNumberingGlowList[i].gameObject, i == league.Division - 1);
			}
		}
	}

	/// <summary>
	/// Turns a card over: it shrinks to an edge, swaps its face, and grows back.
	/// </summary>
	public void FlipCard(rLeagueInfo card)
	{
		// Kills any flip still running on this card, found by the id set below. A fast second tap
		// therefore starts a fresh flip from the current scale.
		DOTween.Kill(card);
		bool showSummary = !card.isSummaryCardShowing;
		// The state flips at once, so a tap during the animation turns the card back.
		card.isSummaryCardShowing = showSummary;
		Sequence sequence = DOTween.Sequence();
		sequence.Append(card.transform.DOScaleX(0f, 0.15f))
			.AppendCallback(() =>
			{
				// Runs at the midpoint, when the card is zero wide, so the face swap is not seen.
				// The whole flip takes 0.3 seconds.
				NGUITools.SetActive(card.leagueInfoCard, !showSummary);
				NGUITools.SetActive(card.leagueSummaryCard, showSummary);
			})
			.Append(card.transform.DOScaleX(1f, 0.15f));
		sequence.SetId(card);
		sequence.Play();
	}

	public void Close()
	{
		if (leaguesInfoPanel == null)
		{
			return;
		}
		Singleton<cViewStack>.Instance.PopView(leaguesInfoPanel);
		Destroy(leaguesInfoPanel);
		leaguesInfoPanel = null;
		leaguesInfoRef = null;
	}
}
