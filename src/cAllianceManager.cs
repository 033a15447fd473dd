using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The alliance screen: a player without an alliance gets the join and create tabs, a member the
/// my-alliance, scan and (leader only) options tabs. Each tab shows one group of the screen and
/// hands it to that group's controller; the info, welcome, guide, message, sigil and member menu
/// panels open over the groups.
/// </summary>
public class cAllianceManager : Singleton<cAllianceManager>
{
	public const string LAYOUT = "AllianceMenu";

	/// <summary>
	/// While true, an answer saying the player is in no alliance is explained with a dialog;
	/// callers that explain it themselves clear it first.
	/// </summary>
	public bool showdisbandOrkickNotification = true;

	private GameObject managerView;
	private rAllianceManager managerRef;

	protected cAllianceManager()
	{
	}

	public rAllianceManager ManagerRef
	{
		get { return managerRef; }
	}

	public bool IsOpen
	{
		get { return managerView != null; }
	}

	public bool IsInAlliance
	{
		get { return !string.IsNullOrEmpty(Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceId); }
	}

	public void Open()
	{
		if (!CreateView())
		{
			return;
		}
		ShowDefaultTab();
	}

	/// <summary>
	/// Opens an alliance's info; from the leaderboard the screen opens for it alone and Back
	/// closes it again.
	/// </summary>
	public void OpenAllianceInfo(string allianceId, cAllianceInfoUpdated.PreviousView previousView)
	{
		CreateView();
		ShowGroup(managerRef.allianceInfoGrpRef.gameObject);
		Singleton<cAllianceInfoUpdated>.Instance.Open(allianceId, previousView);
	}

	private bool CreateView()
	{
		if (managerView != null)
		{
			return false;
		}
		managerView = Singleton<cViewCache>.Instance.GetView(LAYOUT);
		managerView.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		managerView.transform.localPosition = Vector3.zero;
		managerView.transform.localScale = Vector3.one;
		managerRef = managerView.GetComponent<rAllianceManager>();
		Singleton<cViewStack>.Instance.PushView(managerView, Close, ViewScreen.FullScreen);
		Singleton<cHUD>.Instance.DisableHud();
		Singleton<cChat>.Instance.HideChatPanel();

		LocalizeTabs();
		HidePanels();
		ShowTabs();
		return true;
	}

	private void LocalizeTabs()
	{
		Singleton<cLocale>.Instance.SetLabelString("KEY_JOIN", managerRef.joinTabLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_CREATE", managerRef.createTabLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_MY_ALLIANCE", managerRef.myAllianceTabLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_SCAN", managerRef.scanTabLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_OPTIONS", managerRef.optionsTabLbl);
	}

	/// <summary>
	/// The tab set follows the player's membership; only the leader has the options tab.
	/// </summary>
	public void ShowTabs()
	{
		if (managerRef == null)
		{
			return;
		}
		bool inAlliance = IsInAlliance;
		managerRef.MyAllianceViewTabsGrp.SetActive(inAlliance);
		managerRef.createOrJoinViewTabsGrp.SetActive(!inAlliance);
		managerRef.optionsTab.gameObject.SetActive(inAlliance && Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceRank == kServer.GSV_GUILD_RANK_OWNER);
	}

	private void ShowDefaultTab()
	{
		if (IsInAlliance)
		{
			LoadMyAlliance();
		}
		else
		{
			LoadJoinView();
		}
	}

	/// <summary>
	/// After joining, creating, leaving or disbanding: the tabs and the first tab are shown anew.
	/// </summary>
	public void OnMembershipChanged()
	{
		if (managerRef == null)
		{
			return;
		}
		HidePanels();
		ShowTabs();
		ShowDefaultTab();
	}

	public void LoadJoinView()
	{
		SelectTab(managerRef.joinTab);
		ShowGroup(managerRef.joinAllianceGrpRef.gameObject);
		Singleton<cSearchAllianceUpdated>.Instance.Open(managerRef.joinAllianceGrpRef);
	}

	public void LoadCreateView()
	{
		SelectTab(managerRef.createTab);
		ShowGroup(managerRef.createAllinaceRefs.gameObject);
		Singleton<cCreateAllianceUpdated>.Instance.Open(managerRef.createAllinaceRefs);
	}

	public void LoadMyAlliance()
	{
		SelectTab(managerRef.myAllianceTab);
		ShowGroup(managerRef.myAllianceGrpRefs.gameObject);
		Singleton<cMyAllianceUpdated>.Instance.Open(managerRef.myAllianceGrpRefs);
	}

	public void LoadScan()
	{
		SelectTab(managerRef.scanTab);
		ShowGroup(managerRef.joinAllianceGrpRef.gameObject);
		Singleton<cSearchAllianceUpdated>.Instance.Open(managerRef.joinAllianceGrpRef);
	}

	public void LoadOptions()
	{
		SelectTab(managerRef.optionsTab);
		ShowGroup(managerRef.manageAllianceGrpRefs.gameObject);
		Singleton<cManageAllianceUpdated>.Instance.Open(managerRef.manageAllianceGrpRefs);
	}

	/// <summary>
	/// Back from an alliance's info to the search list of the player's tab set.
	/// </summary>
	public void ShowSearch()
	{
		if (IsInAlliance)
		{
			LoadScan();
		}
		else
		{
			LoadJoinView();
		}
	}

	private void SelectTab(UIButton selected)
	{
		UIButton[] tabs = { managerRef.joinTab, managerRef.createTab, managerRef.myAllianceTab, managerRef.scanTab, managerRef.optionsTab };
		UILabel[] labels = { managerRef.joinTabLbl, managerRef.createTabLbl, managerRef.myAllianceTabLbl, managerRef.scanTabLbl, managerRef.optionsTabLbl };
		for (int i = 0; i < tabs.Length; i++)
		{
			if (tabs[i] == selected)
			{
				GenericHelper.SetSelectedTabTextColor(labels[i]);
			}
			else
			{
				GenericHelper.SetUnselectedTabTextColor(labels[i]);
			}
		}
	}

	/// <summary>
	/// One group at a time; the panels over the groups close with it.
	/// </summary>
	private void ShowGroup(GameObject group)
	{
		CloseGroups();
		group.SetActive(true);
	}

	private void CloseGroups()
	{
		Singleton<cSearchAllianceUpdated>.Instance.Close();
		Singleton<cCreateAllianceUpdated>.Instance.Close();
		Singleton<cMyAllianceUpdated>.Instance.Close();
		Singleton<cManageAllianceUpdated>.Instance.Close();
		Singleton<cAllianceInfoUpdated>.Instance.Hide();
		managerRef.joinAllianceGrpRef.gameObject.SetActive(false);
		managerRef.allianceInfoGrpRef.gameObject.SetActive(false);
		managerRef.createAllinaceRefs.gameObject.SetActive(false);
		managerRef.myAllianceGrpRefs.gameObject.SetActive(false);
		managerRef.manageAllianceGrpRefs.gameObject.SetActive(false);
		Singleton<cAllianceSubMenu>.Instance.Close();
		Singleton<cSelectSigil>.Instance.Close();
	}

	private void HidePanels()
	{
		CloseGroups();
		Singleton<cWelcomeToAlliance>.Instance.Close();
		Singleton<cAllianceGuideView>.Instance.Close();
		Singleton<cSendAllianceMessage>.Instance.Close();
		managerRef.welcometoAllianceRef.gameObject.SetActive(false);
		managerRef.guideGrpRefs.gameObject.SetActive(false);
		managerRef.sendAllianceRequestRef.gameObject.SetActive(false);
		managerRef.selectSigilRefs.gameObject.SetActive(false);
		managerRef.allianceSubMenu.gameObject.SetActive(false);
	}

	public void Close()
	{
		if (managerView == null)
		{
			return;
		}
		HidePanels();
		Singleton<cViewStack>.Instance.PopView(managerView);
		Object.Destroy(managerView);
		managerView = null;
		managerRef = null;
		if (!Singleton<cLeaderboard>.Instance.IsOpen)
		{
			Singleton<cHUD>.Instance.EnableHud();
			Singleton<cChat>.Instance.CloseChatPanel();
		}
	}

	/// <summary>
	/// Shared handling of an answer saying the player belongs to no alliance: true when the answer
	/// said so (the player is then taken out of the alliance, after the dialog when it is shown).
	/// </summary>
	public bool CheckNotInAlliance(Dictionary<string, object> responseDict)
	{
		if (!Singleton<cAllianceUtills>.Instance.IsTrue(kServer.GSI_USER_NOT_IN_GUILD, responseDict))
		{
			return false;
		}
		if (showdisbandOrkickNotification)
		{
			showdisbandOrkickNotification = false;
			Singleton<cCommonDialog>.Instance.Show("KEY_SORRY", "KEY_YOU_NOT_MEMBER_ANY_ALLIANCE",
				cCommonDialog.dialogButtonType.Ok, Singleton<cAllianceUtills>.Instance.AllianceDisbandedOrPlayerKicked);
		}
		return true;
	}

	/// <summary>
	/// A list cell made from its layout under the given grid.
	/// </summary>
	public GameObject CreateCell(Transform parent, string layout)
	{
		GameObject cell = Object.Instantiate(Resources.Load(layout)) as GameObject;
		cell.transform.parent = parent;
		cell.transform.localPosition = Vector3.zero;
		cell.transform.localScale = Vector3.one;
		return cell;
	}

	/// <summary>
	/// The request helpers every alliance controller uses: the loader shows until the answer.
	/// </summary>
	public void SendGet(string url, cServer.CallBackSuccessDelegate onSuccess)
	{
		SNSLoader.Instance.Show(false);
		Singleton<cServer>.Instance.SendGetRequest(url, delegate(Dictionary<string, object> responseDict) {
			SNSLoader.Instance.Hide();
			onSuccess(responseDict);
		}, RequestFailed, kServer.REQUEST_TYPE.None, false);
	}

	public void SendPost(string url, Dictionary<string, string> parameters, cServer.CallBackSuccessDelegate onSuccess)
	{
		SNSLoader.Instance.Show(false);
		parameters["uid"] = Singleton<cData>.Instance.GameData.UniqueId;
		Singleton<cServer>.Instance.SendPostRequest(url, parameters, delegate(Dictionary<string, object> responseDict) {
			SNSLoader.Instance.Hide();
			onSuccess(responseDict);
		}, RequestFailed, kServer.REQUEST_TYPE.None, false);
	}

	private void RequestFailed()
	{
		SNSLoader.Instance.Hide();
	}
}
