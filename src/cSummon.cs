using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Summoning heroes at the altar: the daily free summon and the gem summon of the current tier.
/// Keeps the user's summon data (i3438), asks the server for summons, adds the new heroes to the
/// player and drives the HUD's summon icons and their timers.
/// </summary>
public class cSummon : Singleton<cSummon>
{
	private const string FREE_SUMMON_URL_STRING = "altar_of_heroes/free_summon/";
	private const string SUMMON_URL_STRING = "altar_of_heroes/summon/";

	private bool hasSummonData;
	private float freeSummonAvailableTime;
	private int currentTier;
	private float currentTierEndTime;
	private int currentTierCost;
	private bool isRequestRunning;
	private bool isSummonIconShown;
	private bool isFreeSummonIconShown;
	private Coroutine timerCoroutine;

	protected cSummon()
	{
	}

	/// <summary>
	/// Reads the user's summon data: seconds left until the free summon (i3440), the current tier
	/// (i3442), seconds left of that tier (i3443) and its gem cost (i5006).
	/// </summary>
	public void UpdateSummonData(Dictionary<string, object> summonDictionary)
	{
		if (summonDictionary == null)
		{
			return;
		}
		hasSummonData = true;
		freeSummonAvailableTime = Time.realtimeSinceStartup + GenericHelper.GetInt("i3440", summonDictionary);
		currentTier = GenericHelper.GetInt("i3442", summonDictionary);
		currentTierEndTime = Time.realtimeSinceStartup + GenericHelper.GetInt("i3443", summonDictionary);
		currentTierCost = GenericHelper.GetInt("i5006", summonDictionary);
	}

	/// <summary>
	/// True while a summon tier is on offer and its time has not run out.
	/// </summary>
	public bool CheckForSummon()
	{
		return hasSummonData && currentTier > 0 && currentTierEndTime > Time.realtimeSinceStartup;
	}

	public bool CheckForFreeSummon()
	{
		return hasSummonData && freeSummonAvailableTime <= Time.realtimeSinceStartup;
	}

	/// <summary>
	/// Brings the HUD's summon icons in line with the data (first read from the start answer) and
	/// keeps their timers running.
	/// </summary>
	public void CheckSummonTier()
	{
		if (!hasSummonData && Singleton<cLoading>.Instance.ecResponseDict != null)
		{
			UpdateSummonData(GenericHelper.GetDictionary("i3438", Singleton<cLoading>.Instance.ecResponseDict));
		}
		if (!hasSummonData)
		{
			return;
		}
		if (!CheckForSummon() && isSummonIconShown)
		{
			Singleton<cHUDSpecialIconPriorityQueue>.Instance.RemoveIconInSpecialSlotOnPriority(kHud.ICON_TYPE_SUMMON);
		}
		if (!CheckForFreeSummon() && isFreeSummonIconShown)
		{
			Singleton<cHUDSpecialIconPriorityQueue>.Instance.RemoveIconInSpecialSlotOnPriority(kHud.ICON_TYPE_FREE_SUMMON);
		}
		if (timerCoroutine == null)
		{
			timerCoroutine = StartCoroutine(UpdateTimers());
		}
	}

	private IEnumerator UpdateTimers()
	{
		bool wasSummonAvailable = CheckForSummon();
		bool wasFreeSummonAvailable = CheckForFreeSummon();
		while (true)
		{
			yield return new WaitForSeconds(1f);
			if (isSummonIconShown)
			{
				if (CheckForSummon())
				{
					Singleton<cHUD>.Instance.hudRefs.summonChestLbl.text = SummonTimerText();
				}
				else
				{
					Singleton<cHUDSpecialIconPriorityQueue>.Instance.RemoveIconInSpecialSlotOnPriority(kHud.ICON_TYPE_SUMMON);
				}
			}
			bool isSummonAvailable = CheckForSummon();
			if (isSummonAvailable && !wasSummonAvailable)
			{
				Singleton<cHUD>.Instance.CheckAndAddSummonInPriortyQueue();
				Singleton<cHUDSpecialIconPriorityQueue>.Instance.ShowIconInSpecialSlotOnPriority();
			}
			wasSummonAvailable = isSummonAvailable;
			bool isFreeSummonAvailable = CheckForFreeSummon();
			if (isFreeSummonAvailable && !wasFreeSummonAvailable)
			{
				Singleton<cHUD>.Instance.CheckAndAddFreeSummonInPriortyQueue();
				Singleton<cHUDSpecialIconPriorityQueue>.Instance.ShowIconInSpecialSlotOnPriority();
				Singleton<cAltarMainPanel>.Instance.UpdateFreeSummonChest(false);
			}
			else if (!isFreeSummonAvailable && Singleton<cAltarMainPanel>.Instance.IsOpen)
			{
				Singleton<cAltarMainPanelView>.Instance.SetFreeSummonTimer(FreeSummonTimerText());
			}
			wasFreeSummonAvailable = isFreeSummonAvailable;
		}
	}

	public void ShowSummonIcon()
	{
		isSummonIconShown = true;
		rHUD hudRefs = Singleton<cHUD>.Instance.hudRefs;
		NGUITools.SetActive(hudRefs.summonTier, true);
		for (int i = 0; i < hudRefs.summonChest.Length; i++)
		{
			NGUITools.SetActive(hudRefs.summonChest[i], i == currentTier - 1);
		}
		hudRefs.summonChestLbl.text = SummonTimerText();
	}

	public void HideSummonIcon()
	{
		isSummonIconShown = false;
		NGUITools.SetActive(Singleton<cHUD>.Instance.hudRefs.summonTier, false);
	}

	public void ShowFreeSummonIcon()
	{
		isFreeSummonIconShown = true;
		rHUD hudRefs = Singleton<cHUD>.Instance.hudRefs;
		NGUITools.SetActive(hudRefs.freeSummon, true);
		NGUITools.SetActive(hudRefs.freeSummonChest, true);
		Singleton<cLocale>.Instance.SetLabelString("KEY_FREE", hudRefs.freeSummonChestLbl);
	}

	public void HideFreeSummonIcon()
	{
		isFreeSummonIconShown = false;
		NGUITools.SetActive(Singleton<cHUD>.Instance.hudRefs.freeSummon, false);
	}

	/// <summary>
	/// Seconds until the free summon is available again; zero or less when it is.
	/// </summary>
	public int SecondsUntilFreeSummon()
	{
		return Mathf.CeilToInt(freeSummonAvailableTime - Time.realtimeSinceStartup);
	}

	public string FreeSummonTimerText()
	{
		return GenericHelper.getTimerStringValue(Mathf.Max(0, SecondsUntilFreeSummon()));
	}

	public string SummonTimerText()
	{
		return GenericHelper.getTimerStringValue(Mathf.Max(0, Mathf.CeilToInt(currentTierEndTime - Time.realtimeSinceStartup)));
	}

	/* Server calls */

	public void FreeSummon()
	{
		if (isRequestRunning || !CheckForFreeSummon())
		{
			Singleton<cAltarMainPanel>.Instance.HeroSummoned(null, true);
			return;
		}
		isRequestRunning = true;
		string url = FREE_SUMMON_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId;
		Singleton<cServer>.Instance.SendGetRequest(url, FreeSummonComplete, FreeSummonFailed, kServer.REQUEST_TYPE.None, false);
	}

	/// <summary>
	/// Summons with the current tier; without enough gems the need-gems dialog is shown instead.
	/// </summary>
	public void Summon()
	{
		if (isRequestRunning)
		{
			return;
		}
		if (!CheckForSummon())
		{
			Singleton<cCommonDialog>.Instance.ShowText(Singleton<cLocale>.Instance.GetString("KEY_SORRY"), Singleton<cLocale>.Instance.GetString("KEY_NO_SUMMON_AVAILABLE"), cCommonDialog.dialogButtonType.Ok);
			return;
		}
		if (Singleton<cData>.Instance.PlayerData.Gems < currentTierCost)
		{
			Singleton<cNeedCurrency>.Instance.ShowNeedDiamondsDlg(false);
			return;
		}
		isRequestRunning = true;
		Singleton<cAltarMainPanel>.Instance.EnableAllAltarButtons(false);
		string url = SUMMON_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId + "/" + currentTier.ToString();
		Singleton<cServer>.Instance.SendGetRequest(url, SummonComplete, SummonFailed, kServer.REQUEST_TYPE.None, false);
	}

	public void FreeSummonComplete(Dictionary<string, object> responseDict)
	{
		isRequestRunning = false;
		mHero hero = ReadSummonResponse(responseDict);
		Singleton<cAudioUtilities>.Instance.PlaySfxSummon();
		if (!CheckForFreeSummon() && isFreeSummonIconShown)
		{
			Singleton<cHUDSpecialIconPriorityQueue>.Instance.RemoveIconInSpecialSlotOnPriority(kHud.ICON_TYPE_FREE_SUMMON);
		}
		Singleton<cAltarMainPanel>.Instance.HeroSummoned(hero, true);
	}

	public void FreeSummonFailed()
	{
		isRequestRunning = false;
		Singleton<cAltarMainPanel>.Instance.HeroSummoned(null, true);
	}

	public void SummonComplete(Dictionary<string, object> responseDict)
	{
		isRequestRunning = false;
		mHero hero = ReadSummonResponse(responseDict);
		Singleton<cAudioUtilities>.Instance.PlaySfxSummon();
		Singleton<cAltarMainPanel>.Instance.HeroSummoned(hero, false);
	}

	public void SummonFailed()
	{
		isRequestRunning = false;
		Singleton<cAltarMainPanel>.Instance.HeroSummoned(null, false);
	}

	/// <summary>
	/// A successful answer holds the new heroes (i3160, keyed by instance id), the user's new
	/// balance (i4) and the new summon data (i3438). Returns the first new hero, or null.
	/// </summary>
	private mHero ReadSummonResponse(Dictionary<string, object> responseDict)
	{
		string statusCode = GenericHelper.GetString("i8", responseDict);
		if (statusCode == null || !statusCode.Equals("5005"))
		{
			return null;
		}
		mHero firstHero = null;
		Dictionary<string, object> newHeroes = GenericHelper.GetDictionary("i3160", responseDict);
		if (newHeroes != null)
		{
			foreach (KeyValuePair<string, object> entry in newHeroes)
			{
				Dictionary<string, object> heroDictionary = entry.Value as Dictionary<string, object>;
				string heroID = GenericHelper.GetString("i57", heroDictionary);
				mHeroBase heroBase = GenericHelper.GetValue<string, mHeroBase>(Singleton<cData>.Instance.GameData.HeroBaseItems, heroID);
				mHero hero = new mHero(heroDictionary, heroBase, entry.Key);
				Singleton<cData>.Instance.PlayerData.HeroDictionary[entry.Key] = hero;
				if (firstHero == null)
				{
					firstHero = hero;
				}
			}
		}
		Dictionary<string, object> userDataDictionary = GenericHelper.GetDictionary("i4", responseDict);
		if (userDataDictionary != null)
		{
			Singleton<cData>.Instance.UpdateUserData(userDataDictionary, false);
		}
		UpdateSummonData(GenericHelper.GetDictionary("i3438", responseDict));
		return firstHero;
	}
}
