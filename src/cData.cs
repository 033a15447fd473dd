using System.Collections.Generic;
using System.IO;
using fastJSON;
using UnityEngine;

/// <summary>
/// The game state the whole code reads: GameData (settings, catalog, device settings) and
/// PlayerData (the player's profile, heroes and champions). LoadGameData fills both from the start
/// answer; UpdateUserData applies the user data of a later answer.
/// </summary>
public class cData : Singleton<cData>
{
	private mGameData gameData;
	private mPlayer playerData;

	protected cData()
	{
	}

	/// <summary>
	/// Made on first use, before any answer, so the server address, session and device settings
	/// are there for the first request.
	/// </summary>
	public mGameData GameData
	{
		get
		{
			if (gameData == null)
			{
				gameData = new mGameData();
				LoadDeviceSettings();
			}
			return gameData;
		}
		set
		{
			gameData = value;
		}
	}

	public mPlayer PlayerData
	{
		get { return playerData; }
		set { playerData = value; }
	}

	/// <summary>
	/// The start answer: settings at its top level, the catalog (i767, else the one saved on the
	/// device), the user data (i4), the heroes (i2008) and champions (i2007), the boost counts of
	/// the inventory (i62) and its stored and stackable items, the item pack offers.
	/// </summary>
	public void LoadGameData(Dictionary<string, object> responseDict)
	{
		mGameData data = GameData;
		data.UpdateGameData(responseDict);

		Dictionary<string, object> catalog = GenericHelper.GetDictionary(kServer.GSI_CATALOG_ITEMS, responseDict);
		if (catalog != null)
		{
			data.LoadCatalog(catalog);
			SaveLiveCatalog();
		}
		else
		{
			data.LoadCatalog(LoadSavedLiveCatalog());
		}

		Dictionary<string, object> userData = GenericHelper.GetDictionary(kServer.GSI_USER_DATA, responseDict) ?? responseDict;
		data.UpdateGameData(userData);
		playerData = new mPlayer(userData);

		Dictionary<string, object> heroes = GenericHelper.GetDictionary(kServer.GSI_USER_HEROES, responseDict) ?? GenericHelper.GetDictionary(kServer.GSI_USER_HEROES, userData);
		Dictionary<string, object> champions = GenericHelper.GetDictionary(kServer.GSI_USER_CHAMPIONS, responseDict) ?? GenericHelper.GetDictionary(kServer.GSI_USER_CHAMPIONS, userData);
		LoadHeroes(heroes, champions);

		Dictionary<string, object> inventory = GenericHelper.GetDictionary(kServer.GSI_INVENTORY_DATA, responseDict) ?? GenericHelper.GetDictionary(kServer.GSI_INVENTORY_DATA, userData);
		data.LoadBoostCounts(inventory);
		Singleton<cInventory>.Instance.LoadInventory(inventory);
		Singleton<cItemPack>.Instance.LoadItemPack(responseDict);

		if (data.Tournament == null)
		{
			data.Tournament = new mTournament(new Dictionary<string, object>());
		}
		LoadDeviceSettings();
		Singleton<cGeneralSettings>.Instance.ApplyAudioSettings();
	}

	/// <summary>
	/// Applies the user data of an answer (only the keys it holds) and, with refreshHud, shows it on
	/// the HUD. Caps are set before energy and stamina, which are clamped to them.
	/// </summary>
	public void UpdateUserData(Dictionary<string, object> userDataDict, bool refreshHud = true)
	{
		if (userDataDict == null)
			return;

		GameData.UpdateGameData(userDataDict);

		if (playerData == null)
		{
			playerData = new mPlayer(userDataDict);
		}
		else
		{
			mPlayer player = playerData;
			player.EnergyCap = ReadInt("i102", userDataDict, player.EnergyCap);
			player.StaminaCap = ReadInt("i101", userDataDict, player.StaminaCap);
			player.HealthCap = ReadInt("i100", userDataDict, player.HealthCap);
			player.ReputationCap = ReadInt("i180", userDataDict, player.ReputationCap);
			player.Gold = ReadInt("i22", userDataDict, player.Gold);
			player.Gems = ReadInt("i17", userDataDict, player.Gems);
			player.Experience = ReadInt("i34", userDataDict, player.Experience);
			player.Level = ReadInt("i28", userDataDict, player.Level);
			player.Energy = ReadInt("i99", userDataDict, player.Energy);
			player.Stamina = ReadInt("i16", userDataDict, player.Stamina);
			player.Reputation = ReadInt("i26", userDataDict, player.Reputation);
			player.Health = ReadInt("i20", userDataDict, player.Health);
			player.BaseHealth = ReadInt("i3348", userDataDict, player.BaseHealth);
			player.HonourPts = ReadInt("i3245", userDataDict, player.HonourPts);
			player.LeagueStars = ReadInt("i3464", userDataDict, player.LeagueStars);
			player.SkillAttack = ReadInt("i13", userDataDict, player.SkillAttack);
			player.SkillDefense = ReadInt("i23", userDataDict, player.SkillDefense);
			player.SkillHealth = ReadInt("i18", userDataDict, player.SkillHealth);
			player.SkillEnergy = ReadInt("i76", userDataDict, player.SkillEnergy);
			player.SkillStamina = ReadInt("i14", userDataDict, player.SkillStamina);
			player.SkillFarming = ReadInt("i19", userDataDict, player.SkillFarming);
			player.SkillPoints = ReadInt("i21", userDataDict, player.SkillPoints);
			player.FightsWon = ReadInt("i27", userDataDict, player.FightsWon);
			player.FightsLost = ReadInt("i12", userDataDict, player.FightsLost);
			player.HitKills = ReadInt("i24", userDataDict, player.HitKills);
			player.HitDeaths = ReadInt("i25", userDataDict, player.HitDeaths);
			player.MapLevel = ReadInt("i54", userDataDict, player.MapLevel);
			player.ArmyCount = ReadInt("i15", userDataDict, player.ArmyCount);
			player.BankCoins = ReadInt("i172", userDataDict, player.BankCoins);
			player.Gender = ReadInt("i3311", userDataDict, player.Gender);
			player.VipTier = ReadInt("i3290", userDataDict, player.VipTier);
			player.TotalSpending = ReadInt("i3291", userDataDict, player.TotalSpending);
			player.SendGiftCount = ReadInt("i550", userDataDict, player.SendGiftCount);
			player.OpenGiftCount = ReadInt("i557", userDataDict, player.OpenGiftCount);
			player.SuppliesSentCount = ReadInt("i549", userDataDict, player.SuppliesSentCount);
			player.SuppliesOpenedCount = ReadInt("i556", userDataDict, player.SuppliesOpenedCount);
			player.AttackScore = Mathf.Max(0, ReadInt("i3333", userDataDict, player.AttackScore));
			player.DefenseScore = Mathf.Max(0, ReadInt("i3334", userDataDict, player.DefenseScore));
			player.BaseDefense = Mathf.Max(0, ReadInt("i169", userDataDict, player.BaseDefense));
			player.ReputationPercentage = Mathf.Max(0, ReadInt("i166", userDataDict, player.ReputationPercentage));
			player.PlayerName = ReadString("i31", userDataDict, player.PlayerName);
			player.CurrentLeague = ReadString("i3461", userDataDict, player.CurrentLeague);
			player.TournamentLeague = ReadString("i3462", userDataDict, player.TournamentLeague);
			player.TournamentGroup = ReadString("i3463", userDataDict, player.TournamentGroup);
			player.IsInPreviousTournament = ReadString("i3472", userDataDict, player.IsInPreviousTournament);
			if (userDataDict.ContainsKey("i3475"))
			{
				player.IsFreeRenameAvailable = GenericHelper.GetString("i3475", userDataDict) == kServer.GSV_RESULT_TRUE;
			}
		}

		if (refreshHud)
		{
			Singleton<cHUD>.Instance.RefreshHudLabels();
		}
	}

	/// <summary>
	/// Keeps the catalog on the device (with the scales set in the editor tools), for a start
	/// answer that sends none.
	/// </summary>
	public void SaveLiveCatalog()
	{
		string path = LiveCatalogPath();
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, JSON.ToJSON(GameData.LiveCatalogDictionary));
	}

	private Dictionary<string, object> LoadSavedLiveCatalog()
	{
		string path = LiveCatalogPath();
		if (!File.Exists(path))
			return null;

		try
		{
			return JSON.Parse(File.ReadAllText(path)) as Dictionary<string, object>;
		}
		catch (System.Exception)
		{
			return null;
		}
	}

	private string LiveCatalogPath()
	{
		return GenericHelper.DirectoryPath(GameData.DocumentsDirectory, kServer.LIVE_CATALOG_NAME);
	}

	/// <summary>
	/// The player's heroes, by instance id, each naming its catalog hero (i57); VIP heroes are
	/// counted by base id. Then the champions: leader (i2005), left hand (i2001), right hand (i2002).
	/// </summary>
	private void LoadHeroes(Dictionary<string, object> heroes, Dictionary<string, object> champions)
	{
		if (heroes != null)
		{
			foreach (KeyValuePair<string, object> entry in heroes)
			{
				Dictionary<string, object> heroDict = entry.Value as Dictionary<string, object>;
				string baseId = GenericHelper.GetString(kServer.GSI_ITEM_ID, heroDict);
				mHeroBase heroBase = GenericHelper.GetValue<string, mHeroBase>(gameData.HeroBaseItems, baseId);
				if (heroDict == null || heroBase == null)
					continue;

				playerData.HeroDictionary[entry.Key] = new mHero(heroDict, heroBase, entry.Key);
				if (heroBase.IsVip)
				{
					int baseItemId = GenericHelper.IntValue(baseId);
					int count;
					playerData.VipHeroCountDictionary.TryGetValue(baseItemId, out count);
					playerData.VipHeroCountDictionary[baseItemId] = count + 1;
				}
			}
		}

		if (champions != null)
		{
			playerData.Leader = Champion(GenericHelper.GetString(kServer.GSI_USER_BATTLE_LEADER, champions), kAltarOfHeroes.LEADER);
			playerData.LeftHand = Champion(GenericHelper.GetString(kServer.GSI_USER_LEFT_HAND, champions), kAltarOfHeroes.LEFT_HAND);
			playerData.RightHand = Champion(GenericHelper.GetString(kServer.GSI_USER_RIGHT_HAND, champions), kAltarOfHeroes.RIGHT_HAND);
		}
	}

	private mHero Champion(string heroInstanceID, int championType)
	{
		mHero hero = GenericHelper.GetValue<string, mHero>(playerData.HeroDictionary, heroInstanceID);
		if (hero != null)
		{
			hero.AssignChampion(championType);
		}
		return hero;
	}

	/// <summary>
	/// What the device keeps across sessions: sound, auto drink, the tournament result flag and the
	/// map edits not yet sent.
	/// </summary>
	private void LoadDeviceSettings()
	{
		cPlayerPrefs prefs = Singleton<cPlayerPrefs>.Instance;
		gameData.IsMusicEnable = prefs.IsMusicEnable;
		gameData.IsSfxEnable = prefs.IsSfxEnable;
		gameData.IsAutoDrinkEnable = prefs.IsAutoDrinkEnable;
		gameData.IsTournamentResultShown = prefs.IsTournamentResultShown;
		if (prefs.BatchEditObjects != null)
		{
			gameData.IsoEditedObjects = prefs.BatchEditObjects;
		}
	}

	private static int ReadInt(string key, Dictionary<string, object> dict, int currentValue)
	{
		return dict.ContainsKey(key) ? GenericHelper.GetInt(key, dict) : currentValue;
	}

	private static string ReadString(string key, Dictionary<string, object> dict, string currentValue)
	{
		return dict.ContainsKey(key) ? GenericHelper.GetString(key, dict) : currentValue;
	}
}
