using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the evolution state: the hero to evolve, the identical hero fed to it, the cost, and the
/// server's result handed to the result screen. Sends the evolve request and applies its answer
/// to the player's heroes and champion line-up.
/// </summary>
public class cEvolvePanel : Singleton<cEvolvePanel>
{
	private const string EVOLVE_URL_STRING = "hero_evolution/evolve/";

	private mHero preEvolutionHero;
	private mHero evolutionFeeder;
	private mHero postEvolutionHero;
	private int evolutionCost;
	private bool isEvolveScreenOpen;

	protected cEvolvePanel() {}

	public void Open()
	{
		preEvolutionHero = null;
		evolutionFeeder = null;
		postEvolutionHero = null;
		evolutionCost = 0;
		cEvolvePanelView.Instance.Open();
	}

	public void Close()
	{
		cEvolvePanelView.Instance.Close();
	}

	public void SelectHeroToBeEvolved()
	{
		cEvolvePanelView.Instance.PauseAnimation();
		cHeroSelectorScreen.Instance.OpenForHeroToBeEvolved();
	}

	/// <summary>
	/// A new hero clears the feeder picked for the previous one, since the feeder must be its twin.
	/// </summary>
	public void HeroToBeEvolvedSelected(mHero hero)
	{
		preEvolutionHero = hero;
		evolutionFeeder = null;
		evolutionCost = 0;
		cEvolvePanelView.Instance.UpdateEvolutionViewAfterHeroSelection();
	}

	public void ShowHeroInfoScreen()
	{
		cHeroDetailView.Instance.Open(preEvolutionHero, Vector3.zero, Vector3.zero);
	}

	public void ShowFeederInfoScreen()
	{
		cHeroDetailView.Instance.Open(evolutionFeeder, Vector3.zero, Vector3.zero);
	}

	public void SelectFeeder()
	{
		if (preEvolutionHero == null)
		{
			return;
		}
		cEvolvePanelView.Instance.KillAnimation(kAltarOfHeroes.EVOLUTION_FEEDER_ANIMATION);
		cEvolvePanelView.Instance.PauseAnimation();
		cEvolutionFeederSelectorScreen.Instance.Open();
	}

	public void FeederForEvolutionSelected(mHero hero)
	{
		evolutionFeeder = hero;
		cEvolvePanelView.Instance.UpdateEvolutionViewAfterFeederSelection();
	}

	public void StartAgainPausedAnimation()
	{
		cEvolvePanelView.Instance.PlayAnimation();
	}

	/// <summary>
	/// Cost = the rarity's evolution cost (i3039 common to i3043 legendary) + cost per card level
	/// (i3044) times the levels of both cards. E.g. 500 + 10 * (4 + 2) = 560.
	/// </summary>
	public void CalculateEvolutionCost()
	{
		if (preEvolutionHero == null || evolutionFeeder == null)
		{
			evolutionCost = 0;
			return;
		}
		Dictionary<string, object> settings = cData.Instance.GameData.EnhancementSettings;
		int rarity = Mathf.Clamp(preEvolutionHero.Grade, kHero.COMMON_HERO, kHero.LEGENDARY_HERO);
		int rarityCost = GenericHelper.GetInt("i" + (3038 + rarity), settings);
		int costPerCardLevel = GenericHelper.GetInt("i3044", settings);
		evolutionCost = rarityCost + costPerCardLevel * (preEvolutionHero.Level + evolutionFeeder.Level);
	}

	/// <summary>
	/// Pays from gold when it covers the cost, offers the vault when gold plus vault coins cover
	/// it, otherwise shows the need-coins dialog.
	/// </summary>
	public void BeginEvolution()
	{
		if (preEvolutionHero == null || evolutionFeeder == null)
		{
			return;
		}
		CalculateEvolutionCost();
		if (cData.Instance.PlayerData.Gold >= evolutionCost)
		{
			StartInitialEvolutionAnimation(0);
		}
		else if ((cData.Instance.PlayerData.BankCoins + cData.Instance.PlayerData.Gold) >= evolutionCost)
		{
			cVaultDialogView.Instance.ShowEnhanceEvolveVaultDialog(evolutionCost, new cVaultDialogView.PurchaseCallback(PurchaseFromVault));
		}
		else
		{
			cNeedCurrency.Instance.ShowNeedCoinsDlg(false);
		}
	}

	public void PurchaseFromVault(mIsoObjectExt item)
	{
		StartInitialEvolutionAnimation(1);
	}

	public void StartInitialEvolutionAnimation(int vaultFlag)
	{
		cAltarMainPanel.Instance.EnableAllAltarButtons(false);
		cEvolvePanelView.Instance.StartInitialEvolveAnimation(vaultFlag);
	}

	/// <summary>
	/// The request path carries the player id, both instance ids and the vault flag (0 gold only, 1
	/// with vault).
	/// </summary>
	public void InitialEvolutionAnimationComplete(int vaultFlag)
	{
		if (cData.Instance.GameData.IsTestMode)
		{
			return;
		}
		string url = EVOLVE_URL_STRING + cData.Instance.GameData.UniqueId + "/" + preEvolutionHero.HeroInstanceID + "/" + evolutionFeeder.HeroInstanceID + "/" + vaultFlag.ToString();
		cServer.Instance.SendGetRequest(url, EvolveHeroComplete, EvolveHeroFailed, kServer.REQUEST_TYPE.None, false);
	}

	/// <summary>
	/// A successful answer holds the evolved hero (i3160, keyed by its instance id), the heroes as
	/// they were (i3200, i3201), the user's new balance (i4) and the champion line-up (i2007). The
	/// feeder leaves the player's heroes.
	/// </summary>
	public void EvolveHeroComplete(Dictionary<string, object> responseDict)
	{
		string statusCode = GenericHelper.GetString("i8", responseDict);
		if (statusCode == null || !statusCode.Equals("5005"))
		{
			ResetEvolutionView();
			return;
		}
		string minorStatusCode = GenericHelper.GetString("i161", responseDict);
		if (minorStatusCode != null && minorStatusCode.Equals("5002"))
		{
			ShowNotEnoughGoldDialog();
			return;
		}

		mHero evolvedHero = ReadHero(GenericHelper.GetDictionary("i3160", responseDict));
		mHero heroBeforeEvolution = ReadHero(GenericHelper.GetDictionary("i3200", responseDict));
		if (evolvedHero == null)
		{
			ResetEvolutionView();
			return;
		}
		cData.Instance.PlayerData.HeroDictionary[evolvedHero.HeroInstanceID] = evolvedHero;
		cData.Instance.PlayerData.HeroDictionary.Remove(evolutionFeeder.HeroInstanceID);

		Dictionary<string, object> userDataDictionary = GenericHelper.GetDictionary("i4", responseDict);
		if (userDataDictionary != null)
		{
			cData.Instance.UpdateUserData(userDataDictionary, false);
		}
		UpdateChampions(GenericHelper.GetDictionary("i2007", responseDict));

		postEvolutionHero = evolvedHero;
		if (heroBeforeEvolution != null)
		{
			preEvolutionHero = heroBeforeEvolution;
		}
		cEvolvePanelView.Instance.StartPostEvolutionAnimation();
	}

	public void EvolveHeroFailed()
	{
		ResetEvolutionView();
	}

	private mHero ReadHero(Dictionary<string, object> heroesDictionary)
	{
		if (heroesDictionary == null)
		{
			return null;
		}
		foreach (KeyValuePair<string, object> entry in heroesDictionary)
		{
			Dictionary<string, object> heroDictionary = entry.Value as Dictionary<string, object>;
			string heroID = GenericHelper.GetString("i57", heroDictionary);
			mHeroBase heroBase = GenericHelper.GetValue<string, mHeroBase>(cData.Instance.GameData.HeroBaseItems, heroID);
			return new mHero(heroDictionary, heroBase, entry.Key);
		}
		return null;
	}

	/// <summary>
	/// Clears the three champion slots and fills them again from the server's line-up (i2005
	/// leader, i2001 left hand, i2002 right hand).
	/// </summary>
	private void UpdateChampions(Dictionary<string, object> championsDictionary)
	{
		mPlayer player = cData.Instance.PlayerData;
		if (player.LeftHand != null) player.LeftHand.RemoveChampion();
		if (player.Leader != null) player.Leader.RemoveChampion();
		if (player.RightHand != null) player.RightHand.RemoveChampion();
		player.LeftHand = ChampionFromID(GenericHelper.GetString("i2001", championsDictionary), kAltarOfHeroes.LEFT_HAND);
		player.Leader = ChampionFromID(GenericHelper.GetString("i2005", championsDictionary), kAltarOfHeroes.LEADER);
		player.RightHand = ChampionFromID(GenericHelper.GetString("i2002", championsDictionary), kAltarOfHeroes.RIGHT_HAND);
		cHUD.Instance.SetHeroImage();
	}

	private mHero ChampionFromID(string heroInstanceID, int championType)
	{
		if (heroInstanceID == null)
		{
			return null;
		}
		mHero champion = GenericHelper.GetValue<string, mHero>(cData.Instance.PlayerData.HeroDictionary, heroInstanceID);
		if (champion != null)
		{
			champion.AssignChampion(championType);
		}
		return champion;
	}

	public void ShowNotEnoughGoldDialog()
	{
		cCommonDialog.Instance.Show("KEY_OOPS", "KEY_LOST_COINS", cCommonDialog.dialogButtonType.Ok, new cCommonDialog.CallBackDelegate(ResetEvolutionView));
	}

	public void LoadEvolutionResultScreen()
	{
		cEnhancementResultPanel.Instance.LoadHidden(postEvolutionHero, preEvolutionHero, null, null, 1, false);
	}

	public void UnhideEvolutionResultScreen()
	{
		cEvolvePanelView.Instance.UpdateResourceLabels();
		cAltarMainPanel.Instance.EnableAllAltarButtons(true);
		cEnhancementResultPanel.Instance.UnhideEnhancementResultScreen();
	}

	public void PostEvolutionResultOpeningAnimation()
	{
		cEvolvePanelView.Instance.PostEvolutionResultOpeningAnimation();
	}

	/// <summary>
	/// Back to the hero-selection state with no hero or feeder.
	/// </summary>
	public void ResetEvolutionView()
	{
		preEvolutionHero = null;
		evolutionFeeder = null;
		postEvolutionHero = null;
		evolutionCost = 0;
		cAltarMainPanel.Instance.EnableAllAltarButtons(true);
		cAltarMainPanel.Instance.FadeOutHeader(false);
		if (isEvolveScreenOpen)
		{
			cEvolvePanelView.Instance.Close();
			cEvolvePanelView.Instance.Open();
		}
	}

	public void FadeAltarHeader(bool shouldHide)
	{
		cAltarMainPanel.Instance.FadeOutHeader(shouldHide);
	}

	public mHero PreEvolutionHero
	{
		get { return preEvolutionHero; }
	}

	public mHero EvolutionFeeder
	{
		get { return evolutionFeeder; }
	}

	public mHero PostEvolutionHero
	{
		get { return postEvolutionHero; }
	}

	public int EvolutionCost
	{
		get { return evolutionCost; }
	}

	public bool IsEvolveScreenOpen
	{
		get { return isEvolveScreenOpen; }
		set { isEvolveScreenOpen = value; }
	}
}
