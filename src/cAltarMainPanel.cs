using UnityEngine;

/// <summary>
/// Controller of the altar of heroes: opens the panel on a tab, switches between the assign,
/// enhance, evolve and summon jobs (one job panel open at a time), runs the free summon chest and
/// closes everything again.
/// </summary>
public class cAltarMainPanel : Singleton<cAltarMainPanel>
{
	public enum CurrentTab
	{
		None,
		Assign,
		Enhance,
		Evolve,
		Summon
	}

	public bool freeSummonAvailable;
	public bool dailySummonStarted;

	private bool isOpen;
	private bool isOpenedFromMarket;
	private CurrentTab currentTab;

	protected cAltarMainPanel()
	{
	}

	/// <summary>
	/// Opens the altar on the tab asked for (None opens the champions). isFreeSummonClicked comes
	/// from the HUD's free summon icon: the chest is made ready to tap at once.
	/// </summary>
	public void OpenAltarOfHeroes(bool isFromMarket, CurrentTab tab, bool isFreeSummonClicked = false, bool shouldToggleHUD = false)
	{
		if (isOpen)
		{
			return;
		}
		isOpen = true;
		isOpenedFromMarket = isFromMarket;
		currentTab = CurrentTab.None;
		dailySummonStarted = false;

		Singleton<cAltarMainPanelView>.Instance.Open(shouldToggleHUD);
		UpdateFreeSummonChest(isFreeSummonClicked);

		switch (tab)
		{
			case CurrentTab.Enhance:
				OpenEnhanceTab();
				break;
			case CurrentTab.Evolve:
				OpenEvolveTab();
				break;
			case CurrentTab.Summon:
				OpenSummonTab();
				break;
			default:
				OpenAssignTab();
				break;
		}
	}

	public void OpenAssignTab()
	{
		if (currentTab == CurrentTab.Assign)
		{
			return;
		}
		CloseCurrentTab();
		currentTab = CurrentTab.Assign;
		Singleton<cAltarMainPanelView>.Instance.ShowAssignBackground();
		Singleton<cChampionsPanel>.Instance.OpenChampionsPanel();
	}

	public void OpenEnhanceTab()
	{
		if (currentTab == CurrentTab.Enhance)
		{
			return;
		}
		CloseCurrentTab();
		currentTab = CurrentTab.Enhance;
		Singleton<cAltarMainPanelView>.Instance.ShowEnhanceBackground();
		Singleton<cEnhancePanel>.Instance.Open();
	}

	public void OpenEvolveTab()
	{
		if (currentTab == CurrentTab.Evolve)
		{
			return;
		}
		CloseCurrentTab();
		currentTab = CurrentTab.Evolve;
		Singleton<cAltarMainPanelView>.Instance.ShowEvolveBackground();
		Singleton<cEvolvePanel>.Instance.Open();
	}

	/// <summary>
	/// The first tap shows the summon tab; a tap while it is shown summons a hero.
	/// </summary>
	public void OpenSummonTab()
	{
		if (currentTab == CurrentTab.Summon)
		{
			Singleton<cSummon>.Instance.Summon();
			return;
		}
		CloseCurrentTab();
		currentTab = CurrentTab.Summon;
		Singleton<cAltarMainPanelView>.Instance.ShowSummonBackground();
		Singleton<cAltarMainPanelView>.Instance.AnimateSummonTapBtn();
	}

	public void OpenViewAllHeroes()
	{
		Singleton<cViewYourHeroesDialog>.Instance.Open();
	}

	/// <summary>
	/// The chest only answers while a free summon is available and none is on its way.
	/// </summary>
	public void FreeSummonTap()
	{
		if (!freeSummonAvailable || dailySummonStarted)
		{
			return;
		}
		dailySummonStarted = true;
		EnableAllAltarButtons(false);
		Singleton<cAltarMainPanelView>.Instance.ChestShakeAnimationStart();
		Singleton<cSummon>.Instance.FreeSummon();
	}

	/// <summary>
	/// Called by cSummon with the summoned hero (null when the server refused): the chest opens and
	/// the hero's card is shown.
	/// </summary>
	public void HeroSummoned(mHero hero, bool isFreeSummon)
	{
		if (!isOpen)
		{
			return;
		}
		EnableAllAltarButtons(true);
		dailySummonStarted = false;
		if (isFreeSummon)
		{
			if (hero != null)
			{
				Singleton<cAltarMainPanelView>.Instance.ChestOpenAnimationStart();
			}
			UpdateFreeSummonChest(false);
		}
		if (hero != null)
		{
			Singleton<cHeroDetailView>.Instance.Open(hero, Vector3.zero, Vector3.one);
		}
	}

	/// <summary>
	/// Shows the chest as the summon data says: ready to tap (with its particles) or grey with the
	/// time left.
	/// </summary>
	public void UpdateFreeSummonChest(bool activateNow)
	{
		if (!isOpen)
		{
			return;
		}
		freeSummonAvailable = Singleton<cSummon>.Instance.CheckForFreeSummon();
		if (freeSummonAvailable)
		{
			if (activateNow)
			{
				Singleton<cAltarMainPanelView>.Instance.FreeSummonActivate();
			}
			else
			{
				Singleton<cAltarMainPanelView>.Instance.FadeOutGrayChestAndActivate();
			}
		}
		else
		{
			Singleton<cAltarMainPanelView>.Instance.FreeSummonReset();
			Singleton<cAltarMainPanelView>.Instance.SetFreeSummonTimer(Singleton<cSummon>.Instance.FreeSummonTimerText());
		}
	}

	public void CloseAltarOfHeroes()
	{
		if (!isOpen)
		{
			return;
		}
		CloseCurrentTab();
		isOpen = false;
		freeSummonAvailable = false;
		dailySummonStarted = false;
		Singleton<cAltarMainPanelView>.Instance.Close();
		Singleton<cAudioUtilities>.Instance.PlayBgmIsomap();
		if (isOpenedFromMarket)
		{
			// Undoes what the market's altar button hid when it opened the altar.
			NGUITools.SetActive(Singleton<cMarket>.Instance.marketRef.blocker, true);
			isOpenedFromMarket = false;
		}
	}

	public void EnableAllAltarButtons(bool state)
	{
		if (isOpen)
		{
			Singleton<cAltarMainPanelView>.Instance.EnableAllButtons(state);
		}
	}

	public void FadeOutHeader(bool shouldHide)
	{
		if (isOpen)
		{
			Singleton<cAltarMainPanelView>.Instance.FadeOutHeader(shouldHide);
		}
	}

	private void CloseCurrentTab()
	{
		switch (currentTab)
		{
			case CurrentTab.Assign:
				Singleton<cChampionsPanel>.Instance.CloseChampionsPanel();
				break;
			case CurrentTab.Enhance:
				Singleton<cEnhancePanel>.Instance.Close();
				break;
			case CurrentTab.Evolve:
				Singleton<cEvolvePanel>.Instance.Close();
				break;
		}
		currentTab = CurrentTab.None;
	}

	public bool IsOpen
	{
		get { return isOpen; }
	}

	public CurrentTab Tab
	{
		get { return currentTab; }
	}
}
