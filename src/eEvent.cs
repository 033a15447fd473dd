/*
 * Button handlers for the event leaderboard screen. Each method takes no arguments and forwards a
 * click to the shared cEventLeaderboard singleton, passing a fixed zero-based index where the
 * target needs one.
 */
using UnityEngine;

public class eEvent : MonoBehaviour

{
	/// <summary>
	/// The league buttons pass indices 0 to 5 in order. That index is the only thing that tells
	/// ChangeEvent which tab was pressed.
	/// </summary>
	public void EventLeagueOneClicked()
	{
		Singleton<cEventLeaderboard>.Instance.ChangeEvent(0);
	}
	
	public void EventLeagueTwoClicked()
	{
		Singleton<cEventLeaderboard>.Instance.ChangeEvent(1);
	}
	
	public void EventLeagueThreeClicked()
	{
		Singleton<cEventLeaderboard>.Instance.ChangeEvent(2);
	}
	
	public void EventLeagueFourClicked()
	{
		Singleton<cEventLeaderboard>.Instance.ChangeEvent(3);
	}
	
	public void EventLeagueFiveClicked()
	{
		Singleton<cEventLeaderboard>.Instance.ChangeEvent(4);
	}

	public void EventLeagueSixClicked()
	{
		Singleton<cEventLeaderboard>.Instance.ChangeEvent(5);
	}

	public void FacebookClicked()
	{
		Singleton<cEventLeaderboard>.Instance.OpenEventFacebookPage ();
	}
	
	/// <summary>
	/// The prize buttons pass 0 to 4 to OpenHeroDetailView, which is one slot fewer than the league
	/// buttons.
	/// </summary>
	public void EventPrizeOneClicked()
	{
		Singleton<cEventLeaderboard>.Instance.OpenHeroDetailView (0);
	}

	public void EventPrizeTwoClicked()
	{
		Singleton<cEventLeaderboard>.Instance.OpenHeroDetailView (1);
	}

	public void EventPrizeThreeClicked()
	{
		Singleton<cEventLeaderboard>.Instance.OpenHeroDetailView (2);
	}

	public void EventPrizeFourClicked()
	{
		Singleton<cEventLeaderboard>.Instance.OpenHeroDetailView (3);
	}

	public void EventPrizeFiveClicked()
	{
		Singleton<cEventLeaderboard>.Instance.OpenHeroDetailView (4);
	}

	public void CloseClicked()
	{
		Singleton<cEventLeaderboard>.Instance.Close();
	}
}
