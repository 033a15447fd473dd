/*
 * Walks a reward reveal through one card at a time. Open builds the dialog and shows the gem card
 * if any gems were granted; otherwise it goes straight to the heroes. The steps then run in order:
 * ShowRewardGem, then CheckForHeroReward once per hero, then CheckForReward once per item. When
 * the items run out, the panel is destroyed and the saved callback runs. Open resets the two
 * cursors, the lists and the callback, and Close clears refs, so a late call after closing does
 * nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows what a bought pack or claimed reward granted, one card at a time: first the gems, then
/// each hero, then each item. Tapping a card moves on; after the last one the panel closes and the
/// callback runs.
/// </summary>
public class cItemPackBoughtPanelView : Singleton<cItemPackBoughtPanelView>
{
	private GameObject panel;
	private rItemPackBoughtPanel refs;
	private int currentGems;
	private List<mHero> rewardHeroes;
	private List<mIsoObjectExt> rewardItems;
	private int heroIndex;
	private int itemIndex;
	private Action closedCallback;

	protected cItemPackBoughtPanelView()
	{
	}

	/// <summary>
	/// currentGems is the player's gem total with the reward included; rewardGems the gems granted.
	/// </summary>
	public void Open(int currentGems, int rewardGems, List<mHero> heroes, List<mIsoObjectExt> items, Action callback)
	{
		// A second Open while a panel is up replaces it, and Close drops the earlier callback, so
		// that callback never runs.
		if (panel != null)
		{
			Close();
		}

		this.currentGems = currentGems;
		// A null list counts as empty, so the later Count checks simply skip that stage.
		rewardHeroes = heroes ?? new List<mHero>();
		rewardItems = items ?? new List<mIsoObjectExt>();
		heroIndex = 0;
		itemIndex = 0;
		closedCallback = callback;

		panel = Instantiate(Resources.Load("ItemPackBoughtPanel")) as GameObject;
		Singleton<cViewStack>.Instance.PushView(panel, Close, ViewScreen.Dialog);
		panel.transform.parent = Singleton<rDialogs>.Instance.gameObject.transform;
		panel.transform.localPosition = Vector3.zero;
		panel.transform.localScale = Vector3.one;
		refs = panel.GetComponent<rItemPackBoughtPanel>();
		Singleton<cAudioUtilities>.Instance.PlaySfxDailyBonus();

		// A null container matches none of the three cards, so all of them start hidden.
		ShowContainer(null);
		if (rewardGems > 0)
		{
			ShowContainer(refs.rewardGemItemContainer.gameObject);
			Singleton<cLocale>.Instance.SetLabelString("KEY_GEMS", refs.rewardGemItemContainer.itemNameLabel);
			refs.rewardGemItemContainer.amountLabel.text = rewardGems.ToString();
		}
		else
		{
			CheckForHeroReward();
		}
	}

	/// <summary>
	/// The gems go into the player's total shown on the HUD, then the heroes follow.
	/// </summary>
	public void ShowRewardGem()
	{
		// Only a positive total is written, so passing 0 keeps the player's stored gems as they
		// are.
		if (currentGems > 0)
		{
			Singleton<cData>.Instance.PlayerData.Gems = currentGems;
		}
		Singleton<cHUD>.Instance.RefreshHudLabels();
		CheckForHeroReward();
	}

	public void CheckForHeroReward()
	{
		if (refs == null)
		{
			return;
		}
		if (heroIndex >= rewardHeroes.Count)
		{
			CheckForReward();
			return;
		}

		// Post-increment: with two heroes, the first call shows index 0, the second index 1, and
		// the third passes on to the items.
		mHero hero = rewardHeroes[heroIndex++];
		rItemPackHeroReward heroRefs = refs.rewardHeroItemContainer;
		ShowContainer(heroRefs.gameObject);
		heroRefs.heroNameLabel.text = hero.HeroBase != null ? Singleton<cLocale>.Instance.GetLocalizedDynamicString(hero.HeroBase.LocalizedHeroNameDictionary, hero.HeroBase.HeroName) : string.Empty;
		heroRefs.attackLabel.text = hero.Attack.ToString();
		heroRefs.defenseLabel.text = hero.Defense.ToString();
		heroRefs.levelLabel.text = hero.Level.ToString();
		heroRefs.evoGradeLabel.text = hero.Evolution.ToString();
		Singleton<cLocale>.Instance.SetLabelString("KEY_EVOLUTION", heroRefs.evoGradeTextLabel);
		if (hero.HeroBase != null)
		{
			heroRefs.heroImage.mainTexture = Singleton<cCatalog>.Instance.GetHeroImage(hero.HeroBase.HeroImageStage1, hero.HeroBase.IsDownloadedImage);
		}
	}

	public void CheckForReward()
	{
		if (refs == null)
		{
			return;
		}
		if (itemIndex >= rewardItems.Count)
		{
			CloseAndContinue();
			return;
		}

		// Same cursor pattern as the heroes; an empty item list closes the panel on the first
		// call.
		mIsoObjectExt item = rewardItems[itemIndex++];
		ShowContainer(refs.rewardItemContainer.gameObject);
		Singleton<cItemPack>.Instance.SetRewardCard(refs.rewardItemContainer, item);
	}

	private void ShowContainer(GameObject container)
	{
		NGUITools.SetActive(refs.rewardGemItemContainer.gameObject, refs.rewardGemItemContainer.gameObject == container);
		NGUITools.SetActive(refs.rewardHeroItemContainer.gameObject, refs.rewardHeroItemContainer.gameObject == container);
		NGUITools.SetActive(refs.rewardItemContainer.gameObject, refs.rewardItemContainer.gameObject == container);
	}

	private void CloseAndContinue()
	{
		// The callback is taken first because Close sets closedCallback to null.
		Action callback = closedCallback;
		Close();
		if (callback != null)
		{
			callback();
		}
	}

	public void Close()
	{
		if (panel == null)
		{
			return;
		}
		Singleton<cViewStack>.Instance.PopView(panel);
		Destroy(panel);
		panel = null;
		refs = null;
		closedCallback = null;
	}
}
