/*
 * Handles a gem purchase of a hero. It looks the hero up in the catalog, checks the player's gems
 * and sends a GET request whose URL carries the game's unique id and the item id. On a 5005
 * status, the completion handler builds an mHero for each returned entry and stores it under its
 * instance key. It then bumps the item and VIP counters, applies the returned user data, plays the
 * coin sound and opens the detail view on the first hero. A failed request only hides the loader.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Buys a hero from the market for gems: sends the purchase and adds the bought hero to the
/// player, counting it against the hero's market limit.
/// </summary>
public class cHeroPurchaseServer : Singleton<cHeroPurchaseServer>
{
	private const string PURCHASE_HERO_URL_STRING = "altar_of_heroes/purchase_hero/";

	protected cHeroPurchaseServer() {}

	public void PurchaseHero(int itemID)
	{
		// The catalog is keyed by the id as a string. An id that is not in the catalog ends here,
		// without a request or a message.
		mHeroBase heroBase = GenericHelper.GetValue<string, mHeroBase>(Singleton<cData>.Instance.GameData.HeroBaseItems, itemID.ToString());
		if (heroBase == null)
		{
			return;
		}
		// The gems are checked on the client first. For example, a player with 40 gems trying a
		// 50-gem hero gets the need-diamonds dialog, and no request is sent.
		if (Singleton<cData>.Instance.PlayerData.Gems < heroBase.Gems)
		{
			Singleton<cNeedCurrency>.Instance.ShowNeedDiamondsDlg(false);
			return;
		}
		Singleton<SNSLoader>.Instance.Show(false);
		// For item 12 the URL becomes the prefix, the unique id, a slash and 12.
		string url = PURCHASE_HERO_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId + "/" + itemID.ToString();
		Singleton<cServer>.Instance.SendGetRequest(url, PurchaseHeroComplete, PurchaseHeroFailed, kServer.REQUEST_TYPE.None, false);
	}

	/// <summary>
	/// A successful answer holds the bought heroes (i3160, keyed by instance id) and the user's new
	/// balance (i4).
	/// </summary>
	public void PurchaseHeroComplete(Dictionary<string, object> responseDict)
	{
		Singleton<SNSLoader>.Instance.Hide();
		string statusCode = GenericHelper.GetString("i8", responseDict);
		// A missing status or any status other than 5005 leaves the player's data unchanged. The
		// loader has already been hidden above.
		if (statusCode == null || !statusCode.Equals("5005"))
		{
			return;
		}
		mHero firstHero = null;
		Dictionary<string, object> heroesDictionary = GenericHelper.GetDictionary("i3160", responseDict);
		if (heroesDictionary != null)
		{
			foreach (KeyValuePair<string, object> entry in heroesDictionary)
			{
				Dictionary<string, object> heroDictionary = entry.Value as Dictionary<string, object>;
				string heroID = GenericHelper.GetString("i57", heroDictionary);
				mHeroBase heroBase = GenericHelper.GetValue<string, mHeroBase>(Singleton<cData>.Instance.GameData.HeroBaseItems, heroID);
				mHero hero = new mHero(heroDictionary, heroBase, entry.Key);
				// Heroes are stored by instance key, so a key that is already held is replaced
				// rather than added twice.
				Singleton<cData>.Instance.PlayerData.HeroDictionary[entry.Key] = hero;
				Singleton<cData>.Instance.PlayerData.ItemCounterDic.Increment(hero.HeroID, 1);
				if (heroBase != null && heroBase.IsVip)
				{
					int count;
					// TryGetValue leaves count at 0 when the hero has no entry yet, so the first
					// VIP copy stores 1.
					Singleton<cData>.Instance.PlayerData.VipHeroCountDictionary.TryGetValue(hero.HeroID, out count);
					Singleton<cData>.Instance.PlayerData.VipHeroCountDictionary[hero.HeroID] = count + 1;
				}
				// The first hero is the first in the dictionary's enumeration order, and only that
				// hero opens in the detail view.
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
		Singleton<cAudioUtilities>.Instance.PlaySfxCoins();
		if (firstHero != null)
		{
			Singleton<cHeroDetailView>.Instance.Open(firstHero, Vector3.zero, Vector3.one);
		}
	}

	public void PurchaseHeroFailed()
	{
		Singleton<SNSLoader>.Instance.Hide();
	}
}
