/*
 * Shows a championship reward and lets the player claim it once. Open fills the panel from an
 * mLeagueReward, and creates and pushes it only when none is shown. ClaimReward sends the claim to
 * cLeaderboardServer. ShowClaimedRewards, called on the server's answer, swaps the claimable
 * container for the claimed one and starts an endless glow spin. The isClaiming and isClaimed
 * flags link these calls to Close, which kills the spin by its id and decides whether the HUD
 * keeps its leaderboard glow.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The reward of the last championship the player placed in: the place, league, stars and gems,
/// claimed from the server; once claimed the panel shows the gems received.
/// </summary>
public class cChampionshipRewardPanel : Singleton<cChampionshipRewardPanel>
{
	/// <summary>
	/// Created by the first Open and destroyed by Close. Open reuses it while it exists, so the
	/// view stack gets one push per panel.
	/// </summary>
	private GameObject rewardPanel;
	private rChampionshipRewardPanel rewardPanelRef;
	private mLeagueReward leagueReward;
	/// <summary>
	/// isClaiming blocks a second claim while a request is out. isClaimed blocks any claim after
	/// the answer and stops Close from lighting the leaderboard glow again.
	/// </summary>
	private bool isClaiming;
	private bool isClaimed;

	protected cChampionshipRewardPanel()
	{
	}

	public void Open(mLeagueReward reward)
	{
		leagueReward = reward;
		// Each Open resets both flags, so a panel opened again for a new reward can be claimed.
		isClaiming = false;
		isClaimed = false;
		if (rewardPanel == null)
		{
			rewardPanel = Instantiate(Resources.Load("ChampionshipRewardPanel")) as GameObject;
			rewardPanel.name = "ChampionshipRewardPanel";
			Singleton<cViewStack>.Instance.PushView(rewardPanel, Close, ViewScreen.Dialog);
			rewardPanel.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
			rewardPanel.transform.localPosition = Vector3.zero;
			rewardPanel.transform.localScale = Vector3.one;
			rewardPanelRef = rewardPanel.GetComponent<rChampionshipRewardPanel>();
		}
		NGUITools.SetActive(rewardPanelRef.claimableRewardsContainer.gameObject, true);
		NGUITools.SetActive(rewardPanelRef.claimedRewardsContainer.gameObject, false);

		Dictionary<string, string> formatDict = new Dictionary<string, string>();
		formatDict.Add("FMT_RANK", reward.position.ToString());
		// An unknown tournament id leaves the league name empty in the place text; the panel still
		// opens.
		mLeague league = GenericHelper.GetValue<string, mLeague>(Singleton<cData>.Instance.GameData.LeaguesData, reward.tournamentId);
		formatDict.Add("FMT_LEAGUE", (league != null) ? league.Name : string.Empty);
		Singleton<cLocale>.Instance.SetLabelString("KEY_CONGRATULATIONS", rewardPanelRef.titleLabel);
		rewardPanelRef.winnerPlaceDetailLabel.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_CHAMPIONSHIP_PLACE", formatDict);
		Singleton<cLocale>.Instance.SetLabelString("KEY_REWARDS", rewardPanelRef.rewardLabel);
		rewardPanelRef.starRewardLabel.text = reward.Stars.ToString();
		rewardPanelRef.gemRewardLabel.text = reward.Gems.ToString();
		Singleton<cLocale>.Instance.SetLabelString("KEY_CLAIM", rewardPanelRef.claimButtonLabel);
	}

	/// <summary>
	/// One request at a time; the server's answer calls ShowClaimedRewards.
	/// </summary>
	public void ClaimReward()
	{
		if (isClaiming || isClaimed || leagueReward == null)
		{
			return;
		}
		isClaiming = true;
		Singleton<cLeaderboardServer>.Instance.ClaimReward(leagueReward.tournamentId);
	}

	public void ShowClaimedRewards()
	{
		// The flags change before the null check, so an answer that arrives after Close still
		// marks the reward claimed.
		isClaiming = false;
		isClaimed = true;
		if (rewardPanelRef == null)
		{
			return;
		}
		NGUITools.SetActive(rewardPanelRef.claimableRewardsContainer.gameObject, false);
		NGUITools.SetActive(rewardPanelRef.claimedRewardsContainer.gameObject, true);
		rewardPanelRef.rewardedGemsLabel.text = "+" + leagueReward.Gems;
		Sequence sequence = DOTween.Sequence();
		// Adds -360 degrees over 25 seconds at constant speed. With SetLoops(-1) the glow makes
		// one turn every 25 seconds until Close kills the sequence by this id.
		sequence.Append(rewardPanelRef.glow.transform.DORotate(new Vector3(0f, 0f, -360f), 25f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear));
		sequence.SetLoops(-1);
		sequence.id = kLeaderboard.CHAMPIONSHIP_REWARD_ANIMATION + "_PANEL";
		sequence.Play();
	}

	/// <summary>
	/// A reward left unclaimed keeps the glow on the HUD's leaderboard button.
	/// </summary>
	public void Close()
	{
		if (rewardPanel == null)
		{
			return;
		}
		// The id is the one ShowClaimedRewards gives the sequence, so only the panel's own spin is
		// killed.
		DOTween.Kill(kLeaderboard.CHAMPIONSHIP_REWARD_ANIMATION + "_PANEL");
		Singleton<cViewStack>.Instance.PopView(rewardPanel);
		Destroy(rewardPanel);
		rewardPanel = null;
		rewardPanelRef = null;
		if (!isClaimed)
		{
			Singleton<cHUD>.Instance.ShowGlowOnLeaderboard(true);
		}
	}
}
