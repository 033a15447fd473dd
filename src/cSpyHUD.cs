using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The HUD shown instead of the normal one while scouting another player's town: who is scouted,
/// an attack button and the way back to the own town.
/// </summary>
public class cSpyHUD : Singleton<cSpyHUD>
{
	private const string SPY_HUD = "SpyHUD";

	private GameObject spyHUD;
	private rSpyHUD spyHUDRef;
	private string playerName;

	protected cSpyHUD ()
	{
	}

	/// <summary>
	/// spyState is the scouted player's user data.
	/// </summary>
	public void Open (Dictionary<string, object> spyState)
	{
		Close ();
		playerName = GenericHelper.GetString (kServer.GSI_USERNAME, spyState);
		spyHUD = Object.Instantiate (Resources.Load (SPY_HUD)) as GameObject;
		spyHUD.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		spyHUD.transform.localPosition = Vector3.zero;
		spyHUD.transform.localScale = Vector3.one;
		spyHUDRef = spyHUD.GetComponent<rSpyHUD> ();
		spyHUDRef.playerNameLabel.text = playerName;
		spyHUDRef.levelLabel.text = Singleton<cLocale>.Instance.GetString ("KEY_LEVEL") + " " + GenericHelper.GetInt (kServer.GSI_LEVEL, spyState);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_ATTACK", spyHUDRef.attackLabel);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_BACK", spyHUDRef.backLabel);
		Singleton<cViewStack>.Instance.PushView (spyHUD, BackClicked, ViewScreen.FullScreen);
	}

	/// <summary>
	/// Safe to call when the spy HUD is not open.
	/// </summary>
	public void Close ()
	{
		if (spyHUD == null) {
			return;
		}
		Singleton<cViewStack>.Instance.PopView (spyHUD);
		Object.Destroy (spyHUD);
		spyHUD = null;
		spyHUDRef = null;
	}

	/// <summary>
	/// Leaves the scouted town for the own one.
	/// </summary>
	public void BackClicked ()
	{
		Close ();
		Singleton<cIso>.Instance.LeaveSpyMode ();
		Singleton<cHUD>.Instance.EnableHud ();
	}

	public void AttackClicked ()
	{
		Singleton<cBattle>.Instance.PerformBattle (playerName, typeof(cSpyHUD));
	}
}
