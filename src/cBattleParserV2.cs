/*
 * Turns battle response dictionaries into the client's battle model. parseBattleDictionary takes
 * the first response, zeroes the player's champion modifiers, builds an mBattle with both sides'
 * names, stats, equipment, card slots, heroes and stake, stores it in cBattle.battleData and then
 * parses the cached army step. Later responses arrive through UpdateBattleStepDictionary, which
 * only replaces the stored dictionary; ParseTurn, ParseDefenderChoiceOnDefenderTurn and
 * ParseCachedArmyStep read whichever response was stored last. parseStep reads one step from
 * either side's viewpoint by swapping its key sets.
 */
using System.Collections.Generic;
using System;

public class cBattleParserV2 : Singleton<cBattleParserV2>
{
	/// <summary>
	/// Most recent battle response; replaced on each update and set to null by Close.
	/// </summary>
	private Dictionary<string, object> battleDictionary;

	public void parseBattleDictionary(Dictionary<string, object> dictionary)
	{
		battleDictionary = dictionary;
		mBattle mBattle = new mBattle();
		// All six champion modifiers start each parsed battle at zero.
		Singleton<cData>.Instance.PlayerData.Leader.AttackModifier = 0;
		Singleton<cData>.Instance.PlayerData.Leader.DefenceModifier = 0;
		Singleton<cData>.Instance.PlayerData.LeftHand.AttackModifier = 0;
		Singleton<cData>.Instance.PlayerData.LeftHand.DefenceModifier = 0;
		Singleton<cData>.Instance.PlayerData.RightHand.AttackModifier = 0;
		Singleton<cData>.Instance.PlayerData.RightHand.DefenceModifier = 0;
		mBattle.BattleUID = GenericHelper.GetString("i3136", dictionary);
		// Tutorial battles use their own total battle time from GameData.
		mBattle.BattleTime = (Singleton<cTutorialNew>.Instance.IsTutorialMode() ? Singleton<cData>.Instance.GameData.TotalTutorialTimeForBattle : Singleton<cData>.Instance.GameData.TotalTimeForBattle);
		mBattle.Attacker_data = GenericHelper.GetDictionary("i170", dictionary);
		mBattle.Defender_data = GenericHelper.GetDictionary("i171", dictionary);
		if (Singleton<cTutorialNew>.Instance.IsTutorialMode ()) {
			mBattle.AttackerPlayer.Name = Singleton<cTutorialNew>.Instance.tutorialPlayerName;
			// The tutorial opponent's name is chosen from a localized dictionary by the user's
			// language.
			mBattle.DefenderPlayer.Name = GenericHelper.GetStringFromDictionary(Singleton<cTutorialNew>.Instance.opponentLocalizedNameDict, Singleton<cLocale>.Instance.userLanguage);
		} else {
		mBattle.AttackerPlayer.Name = GenericHelper.GetString("i31", mBattle.Attacker_data);
		mBattle.DefenderPlayer.Name = GenericHelper.GetString("i31", mBattle.Defender_data);
	}
	mBattle.AttackerPlayer.ArmyDamage = GenericHelper.GetInt ("i3495", mBattle.Attacker_data);
	mBattle.AttackerPlayer.ArmyCounterChance = GenericHelper.GetInt ("i3497", mBattle.Attacker_data);
	mBattle.DefenderPlayer.ArmyDamage = GenericHelper.GetInt ("i3495", mBattle.Defender_data);
	mBattle.DefenderPlayer.ArmyCounterChance = GenericHelper.GetInt ("i3497", mBattle.Defender_data);
		mBattle.AttackerPlayer.Mana = GenericHelper.GetInt("i3482", mBattle.Attacker_data);
		mBattle.DefenderPlayer.Mana = GenericHelper.GetInt("i3482", mBattle.Defender_data);
		// Only the defender's level is read.
		mBattle.DefenderPlayer.Level = GenericHelper.GetInt("i28", mBattle.Defender_data);
		populateEquipmentArray(mBattle, dictionary, true);
		populateEquipmentArray(mBattle, dictionary, false);
		// i2008 holds hero entries keyed by id and i2007 maps slot keys to those ids, so they are
		// passed as championsDict and championInstanceDic respectively.
		Dictionary<string, object> dictionary2 = GenericHelper.GetDictionary("i2007", mBattle.Defender_data);
		Dictionary<string, object> dictionary3 = GenericHelper.GetDictionary("i2008", mBattle.Defender_data);
		parseCardSlots(mBattle.DefenderPlayer, dictionary3, dictionary2);
		Dictionary<string, object> dictionary4 = GenericHelper.GetDictionary("i2007", mBattle.Attacker_data);
		Dictionary<string, object> dictionary5 = GenericHelper.GetDictionary("i2008", mBattle.Attacker_data);
		parseCardSlots(mBattle.AttackerPlayer, dictionary5, dictionary4);
		// Despite its name this is the attacker's i2008 hero-entry dictionary, the same one passed
		// to parseCardSlots above.
		Dictionary<string, object> championInstanceDic = GenericHelper.GetDictionary("i2008", mBattle.Attacker_data);
		List<object> list = GenericHelper.GetList("i3076", mBattle.Attacker_data);
		// Each id in the i3076 list becomes a HeroDic entry; Dictionary.Add throws on a repeated
		// id, and an id with no entry stores a null hero.
		for (int i = 0; i < list.Count; i++) {
			mHero value = parseHero(list [i].ToString(), championInstanceDic);
			mBattle.AttackerPlayer.HeroDic.Add(list [i].ToString(), value);
		}
		List<object> list2 = GenericHelper.GetList("i3076", mBattle.Defender_data);
		for (int j = 0; j < list2.Count; j++) {
			mHero value2 = parseHero(list2 [j].ToString(), dictionary3);
			mBattle.DefenderPlayer.HeroDic.Add(list2 [j].ToString(), value2);
		}
		mBattle.AttackerPlayer.HealthCap = GenericHelper.GetInt("i100", mBattle.Attacker_data);
		mBattle.DefenderPlayer.HealthCap = GenericHelper.GetInt("i100", mBattle.Defender_data);
		// Both sides start the battle at full health.
		mBattle.AttackerPlayer.Hp = mBattle.AttackerPlayer.HealthCap;
		mBattle.DefenderPlayer.Hp = mBattle.DefenderPlayer.HealthCap;
		Dictionary<string, object> dictionary6 = GenericHelper.GetDictionary("i3491", dictionary);
		// Stake and league values are read only when i3491 is present; otherwise they keep the
		// values of a new mBattle.
		if (dictionary6 != null) {
			mBattle.LeagueStatusInWin = GenericHelper.GetInt("i3459", dictionary6);
			mBattle.LeagueStatusInLose = GenericHelper.GetInt("i3460", dictionary6);
			mBattle.LeagueDemotedInCaseFlee = GenericHelper.GetInt("i3458", dictionary6);
			Dictionary<string, object> dictionary7 = GenericHelper.GetDictionary("i3182", dictionary6);
			mBattle.BattleStake.Battle_Win_XP = GenericHelper.GetInt("i34", dictionary7);
			mBattle.BattleStake.Battle_Win_Coins = GenericHelper.GetInt("i22", dictionary7);
			mBattle.BattleStake.BountyAmount = GenericHelper.GetInt("i158", dictionary7);
			mBattle.BattleStake.Battle_Win_WP = GenericHelper.GetInt("i3188", dictionary7);
			Dictionary<string, object> dictionary8 = GenericHelper.GetDictionary("i3281", dictionary7);
			mBattle.BattleStake.HonourPtsGain = GenericHelper.GetInt("i3283", dictionary8);
			mBattle.BattleStake.HonourPtsLoss = GenericHelper.GetInt("i3284", dictionary8);
			mBattle.BattleStake.HonourPtsLossOnFlee = GenericHelper.GetInt("i3285", dictionary8);
			Dictionary<string, object> dictionary9 = GenericHelper.GetDictionary("i3449", dictionary7);
			// The league bonus is optional inside the stake.
			if (dictionary9 != null) {
				mBattle.BattleStake.LeagueBonus = GenericHelper.GetInt("i208", dictionary9);
			}
		}
		// battleData must be set before ParseCachedArmyStep, because parseStep writes its won flag
		// into cBattle.battleData.
		Singleton<cBattle>.Instance.battleData = mBattle;
		ParseCachedArmyStep();
	}

	/// <summary>
	/// Skips parsing when a current step exists and no turns remain; otherwise parses i2031 from
	/// the attacker's viewpoint into CachedAttackerArmyStep, with the won flag going to
	/// CachedAttackerWon.
	/// </summary>
	public void ParseCachedArmyStep()
	{
		if (Singleton<cBattleStepHelper>.Instance.CurrentStep != null && !Singleton<cBattleStepHelper>.Instance.HasMoreTurns()) 
		{
			return;
		}
		Dictionary<string, object> stepDict = GenericHelper.GetDictionary("i2031", battleDictionary);
		Singleton<cBattle>.Instance.battleData.CachedAttackerArmyStep = parseStep(true, stepDict, true);
	}

	/// <summary>
	/// Stores the response without parsing it; the parse methods read it later.
	/// </summary>
	public void UpdateBattleStepDictionary(Dictionary<string, object> dictionary)
	{
		battleDictionary = dictionary;
	}

	/// <summary>
	/// Parses the i3128 step from the requested viewpoint; this writes battleData.AttackerWon, not
	/// the cached flag.
	/// </summary>
	public mBattleStep ParseTurn(bool isAttacker)
	{
		Dictionary<string, object> stepDict = GenericHelper.GetDictionary("i3128", battleDictionary);
		mBattleStep mBattleStep = parseStep(isAttacker, stepDict, false);
		return mBattleStep;
	}

	/// <summary>
	/// Three outcomes: if i3478 equals "5002", the step is parsed fully and flagged as having a
	/// result; otherwise only the two slots are read, unless the defender slot is 6, which also
	/// triggers a full parse. The full parse in that case leaves BattleStepResultAvailable at its
	/// default value.
	/// </summary>
	public mBattleStep ParseDefenderChoiceOnDefenderTurn()
	{
		Dictionary<string, object> dictionary = GenericHelper.GetDictionary("i3128", battleDictionary);
		mBattleStep mBattleStep = new mBattleStep();
		string @string = GenericHelper.GetString("i3478", dictionary);
		if (@string != null && @string.Equals("5002"))
		{
			mBattleStep = parseStep(false, dictionary, false);
			mBattleStep.BattleStepResultAvailable = true;
			return mBattleStep;
		}
		string string2 = GenericHelper.GetString("i3119", dictionary);
		string string3 = GenericHelper.GetString("i3120", dictionary);
		mBattleStep.AttackerSlot = GenericHelper.IntValue(string2);
		mBattleStep.DefenderSlot = GenericHelper.IntValue(string3);
		if (mBattleStep.DefenderSlot == 6)
		{
			mBattleStep = parseStep(false, dictionary, false);
		}
		return mBattleStep;
	}

	/// <summary>
	/// Returns null for a null dictionary. For the defender viewpoint every paired key is swapped,
	/// so AttackerDamage reads i3105 instead of i3104 and the Attacker fields describe the viewing
	/// side.
	/// </summary>
	private mBattleStep parseStep(bool isAttacker, Dictionary<string, object> stepDict, bool isCached)
	{
		if (stepDict == null)
		{
			return null;
		}
		mBattleStep mBattleStep = new mBattleStep();
		string text = string.Empty;
		string text2 = string.Empty;
		string text3 = string.Empty;
		string text4 = string.Empty;
		string text5 = string.Empty;
		string text6 = string.Empty;
		string text7 = string.Empty;
		string text8 = string.Empty;
		string text9 = string.Empty;
		string text10 = string.Empty;
		string text11 = string.Empty;
		string text12 = string.Empty;
		string text13 = string.Empty;
		string text14 = string.Empty;
		string text15 = string.Empty;
		string text16 = string.Empty;
		string @string = GenericHelper.GetString("i146", stepDict);
		mBattleStep.AttackerWon = @string.Equals("5002") ? true : false;
		string string2 = GenericHelper.GetString("i3080", stepDict);
		mBattleStep.IsBattleOver = string2.Equals("5002") ? true : false;
		bool flag = false;
		// The battle-level won flag is computed only when the battle is over; for the defender
		// viewpoint it is inverted. For example, with i3155 equal to "5002" and isAttacker false,
		// the flag becomes false.
		if (mBattleStep.IsBattleOver)
		{
			string string3 = GenericHelper.GetString("i3155", stepDict);
			flag = (string3.Equals("5002") ? true : false);
			flag = ((!isAttacker) ? (!flag) : flag);
		}
		else
		{
			flag = false;
		}
		// isCached chooses whether the result goes to the cached flag or the live flag on
		// battleData.
		if (isCached)
		{
			Singleton<cBattle>.Instance.battleData.CachedAttackerWon = flag;
		}
		else
		{
			Singleton<cBattle>.Instance.battleData.AttackerWon = flag;
		}
		if (isAttacker)
		{
			text = "i3104";
			text2 = "i3105";
			text3 = "i3102";
			text4 = "i3103";
			text5 = "i3117";
			text6 = "i3118";
			text7 = "i3112";
			text8 = "i3113";
			text9 = "i3124";
			text10 = "i3125";
			text11 = "i3487";
			text16 = "i3488";
			text13 = "i3483";
			text12 = "i3489";
			text15 = "i3490";
			text14 = "i3484";
		}
		else
		{
			text = "i3105";
			text2 = "i3104";
			text3 = "i3103";
			text4 = "i3102";
			text5 = "i3118";
			text6 = "i3117";
			text7 = "i3113";
			text8 = "i3112";
			text9 = "i3125";
			text10 = "i3124";
			// Inverting AttackerWon makes it relative to the viewing side, matching the swapped
			// keys.
			mBattleStep.AttackerWon = !mBattleStep.AttackerWon;
			text11 = "i3489";
			text16 = "i3490";
			text13 = "i3484";
			text12 = "i3487";
			text15 = "i3488";
			text14 = "i3483";
		}
		string string4 = GenericHelper.GetString("i3508", stepDict);
		// Only an exact "5002" counts as a critical strike; null or empty gives false.
		if (string4 != null && !string4.Equals(string.Empty) && string4.Equals("5002"))
		{
			mBattleStep.IsCriticalStrike = true;
		}
		else
		{
			mBattleStep.IsCriticalStrike = false;
		}
		mBattleStep.AttackerArmyTurns = GenericHelper.GetInt(text11, stepDict);
		mBattleStep.AttackerHeroTurns = GenericHelper.GetInt(text16, stepDict);
		mBattleStep.AttackerMana = GenericHelper.GetInt(text13, stepDict);
		mBattleStep.DefenderArmyTurns = GenericHelper.GetInt(text12, stepDict);
		mBattleStep.DefenderHeroTurns = GenericHelper.GetInt(text15, stepDict);
		mBattleStep.DefenderMana = GenericHelper.GetInt(text14, stepDict);
		// The slot keys are not swapped, so AttackerSlot always reads i3119 whatever the
		// viewpoint.
		string string5 = GenericHelper.GetString("i3119", stepDict);
		string string6 = GenericHelper.GetString("i3120", stepDict);
		mBattleStep.AttackerSlot = GenericHelper.IntValue(string5);
		mBattleStep.DefenderSlot = GenericHelper.IntValue(string6);
		mBattleStep.AttackerDamage = GenericHelper.GetInt(text, stepDict);
		mBattleStep.DefenderDamage = GenericHelper.GetInt(text2, stepDict);
		mBattleStep.AttackerHealth = GenericHelper.GetInt(text3, stepDict);
		mBattleStep.DefenderHealth = GenericHelper.GetInt(text4, stepDict);
		Dictionary<string, object> dictionary = GenericHelper.GetDictionary(text5, stepDict);
		Dictionary<string, object> dictionary2 = GenericHelper.GetDictionary(text6, stepDict);
		Dictionary<string, object> dictionary3 = GenericHelper.GetDictionary(text7, stepDict);
		Dictionary<string, object> dictionary4 = GenericHelper.GetDictionary(text8, stepDict);
		// A new mHeroSkill is built from the SkillsDictionary entry named by i3100, and updateData
		// then applies this step's values to that new object.
		if (dictionary != null && dictionary.Count > 0)
		{
			string string7 = GenericHelper.GetString("i3100", dictionary);
			mHeroSkill valueFromStringKey = GenericHelper.GetValue<string, mHeroSkill>(Singleton<cData>.Instance.GameData.SkillsDictionary, string7);
			mBattleStep.AttackerSkill = new mHeroSkill(valueFromStringKey);
			mBattleStep.AttackerSkill.updateData(dictionary);
		}
		if (dictionary2 != null && dictionary2.Count > 0)
		{
			string string8 = GenericHelper.GetString("i3100", dictionary2);
			mHeroSkill valueFromStringKey2 = GenericHelper.GetValue<string, mHeroSkill>(Singleton<cData>.Instance.GameData.SkillsDictionary, string8);
			mBattleStep.DefenderSkill = new mHeroSkill(valueFromStringKey2);
			mBattleStep.DefenderSkill.updateData(dictionary2);
		}
		// Entries from i3096 and i3097 go into one list; only i3096 entries are checked for a
		// skill of type 8 applied in this step, and if several match, the last one sets the frost
		// shield damage.
		if (dictionary3 != null && dictionary3.Count > 0)
		{
			Dictionary<string, object> dictionary5 = GenericHelper.GetDictionary("i3096", dictionary3);
			Dictionary<string, object> dictionary6 = GenericHelper.GetDictionary("i3097", dictionary3);
			if (dictionary5 != null && dictionary5.Count > 0)
			{
				foreach (KeyValuePair<string, object> current in dictionary5)
				{
					mPlayerBuff mPlayerBuff = new mPlayerBuff(current.Value as Dictionary<string, object>);
					if (mPlayerBuff.AppliedInCurrentStep && mPlayerBuff.SkillType == 8)
					{
						mBattleStep.AttackerFrostShieldDamage = GenericHelper.GetInt("i150", (current.Value as Dictionary<string, object>));
					}
					mBattleStep.AttackerBuffsAndDebuffs.Add(mPlayerBuff);
				}
			}
			if (dictionary6 != null && dictionary6.Count > 0)
			{
				foreach (KeyValuePair<string, object> current2 in dictionary6)
				{
					mPlayerBuff item = new mPlayerBuff(current2.Value as Dictionary<string, object>);
					mBattleStep.AttackerBuffsAndDebuffs.Add(item);
				}
			}
		}
		if (dictionary4 != null && dictionary4.Count > 0)
		{
			Dictionary<string, object> dictionary7 = GenericHelper.GetDictionary("i3096", dictionary4);
			Dictionary<string, object> dictionary8 = GenericHelper.GetDictionary("i3097", dictionary4);
			if (dictionary7 != null && dictionary7.Count > 0)
			{
				foreach (KeyValuePair<string, object> current3 in dictionary7)
				{
					mPlayerBuff mPlayerBuff2 = new mPlayerBuff(current3.Value as Dictionary<string, object>);
					if (mPlayerBuff2.AppliedInCurrentStep && mPlayerBuff2.SkillType == 8)
					{
						mBattleStep.DefenderFrostShieldDamage = GenericHelper.GetInt("i150", (current3.Value as Dictionary<string, object>));
					}
					mBattleStep.DefenderBuffsAndDebuffs.Add(mPlayerBuff2);
				}
			}
			if (dictionary8 != null && dictionary8.Count > 0)
			{
				foreach (KeyValuePair<string, object> current4 in dictionary8)
				{
					mPlayerBuff item2 = new mPlayerBuff(current4.Value as Dictionary<string, object>);
					mBattleStep.DefenderBuffsAndDebuffs.Add(item2);
				}
			}
		}
		// Each slot is turned into a key by GetSlotGSI; a slot outside 1 to 3 gives an empty key.
		Dictionary<string, object> dictionary9 = GenericHelper.GetDictionary(text9, stepDict);
		Dictionary<string, object> dictionary10 = GenericHelper.GetDictionary(text10, stepDict);
		mBattleStep.NextAttackerHeroInstance = GenericHelper.GetString(GetSlotGSI(mBattleStep.AttackerSlot), dictionary9);
		mBattleStep.NextDefenderHeroInstance = GenericHelper.GetString(GetSlotGSI(mBattleStep.DefenderSlot), dictionary10);
		return mBattleStep;
	}

	/// <summary>
	/// If either dictionary is present but empty, all three slots are created without a hero and
	/// with the true flag; null dictionaries do not take this branch.
	/// </summary>
	private void parseCardSlots(mBattlePlayer player, Dictionary<string, object> championsDict, Dictionary<string, object> championInstanceDic)
	{
		if ((championsDict != null && championsDict.Count < 1) || (championInstanceDic != null && championInstanceDic.Count < 1))
		{
			player.LeaderSlot = new mCardSlot(null, true, "LeaderSlot");
			player.LHandSlot = new mCardSlot(null, true, "LHandSlot");
			player.RHandSlot = new mCardSlot(null, true, "RHandSlot");
			return;
		}
		string gsi = GenericHelper.GetString("i2005", championInstanceDic);
		player.LeaderSlot = createCardSlot(gsi, championsDict, "LeaderSlot");
		gsi = GenericHelper.GetString("i2001", championInstanceDic);
		player.LHandSlot = createCardSlot(gsi, championsDict, "LHandSlot");
		gsi = GenericHelper.GetString("i2002", championInstanceDic);
		player.RHandSlot = createCardSlot(gsi, championsDict, "RHandSlot");
	}

	private mCardSlot createCardSlot(string heroID, Dictionary<string, object> heroesDict, string name)
	{
		mHero mHero = parseHero(heroID, heroesDict);
		mCardSlot result = new mCardSlot(mHero, false, name);
		return result;
	}

	/// <summary>
	/// Returns null when the id is null or its entry is missing or empty; otherwise it combines the
	/// entry with the HeroBaseItems item named by i57 and reads RequiredMana from f306.
	/// </summary>
	private mHero parseHero(string heroID, Dictionary<string, object> heroesDict)
	{
		Dictionary<string, object> dictionary = null;
		mHero mHero = null;
		if (heroID != null)
		{
			dictionary = GenericHelper.GetDictionary(heroID, heroesDict);
		}
		if (dictionary != null && dictionary.Count > 0)
		{
			string @string = GenericHelper.GetString("i57", dictionary);
			mHeroBase valueFromStringKey = GenericHelper.GetValue<string, mHeroBase>(Singleton<cData>.Instance.GameData.HeroBaseItems, @string);
			mHero = new mHero(dictionary, valueFromStringKey, null);
			mHero.RequiredMana = GenericHelper.GetInt("f306", dictionary);
		}
		return mHero;
	}

	/// <summary>
	/// Each key under i143 or i144 is a catalogue id and its value an owned count; counts 2 and 3
	/// give a total of 5. The list is cleared only when new equipment is present.
	/// </summary>
	private void populateEquipmentArray(mBattle battleData, Dictionary<string, object> dictionary, bool isAttacker)
	{
		string gsi = isAttacker ? "i143" : "i144";
		Dictionary<string, object> dictionary2 = isAttacker ? battleData.Attacker_data : battleData.Defender_data;
		Dictionary<string, object> dictionary3 = GenericHelper.GetDictionary(gsi, dictionary2);
		List<mIsoObjectExt> list = isAttacker ? battleData.AttackerEquipmentArray : battleData.DefenderEquipmentArray;
		int totalEquipmentCount = 0;
		if (dictionary3 != null && dictionary3.Count > 0)
		{
			if (list.Count > 0)
			{
				list.Clear();
			}
			foreach (KeyValuePair<string, object> current in dictionary3)
			{
				string key = current.Key;
				int count = GenericHelper.IntValue(current.Value);
				Dictionary<string, object> dictionary4 = GenericHelper.GetDictionary(key, Singleton<cData>.Instance.GameData.LiveCatalogDictionary);
				mIsoObjectExt mIsoObjectExt = new mIsoObjectExt(dictionary4, GenericHelper.IntValue(key));
				mIsoObjectExt.OwnedCount = count;
				totalEquipmentCount += count;
				list.Add(mIsoObjectExt);
			}
		}
		if (isAttacker) {
			battleData.AttackerTotalEuipmentUsed = totalEquipmentCount;
		} else {
			battleData.DefenderTotalEuipmentUsed = totalEquipmentCount;
		}

		if (list.Count > 0)
		{
			if (isAttacker)
			{
				// Multiplying by -1 reverses the comparison, so the list is sorted by descending
				// Attack for the attacker and descending Defense for the defender.
				list.Sort(delegate(mIsoObjectExt obj1, mIsoObjectExt obj2)
				{
					return -1 * obj1.Attack.CompareTo(obj2.Attack);
				});
			}
			else
			{
				list.Sort(delegate(mIsoObjectExt obj1, mIsoObjectExt obj2)
				{
					return -1 * obj1.Defense.CompareTo(obj2.Defense);
				});
			}
		}
	}

	/// <summary>
	/// These keys match the ones parseCardSlots reads for the leader, left-hand and right-hand
	/// slots; any other slot gives an empty string.
	/// </summary>
	private string GetSlotGSI(int slot)
	{
		string result = string.Empty;
		switch (GenericHelper.IntValue((object)slot))
		{
		case 1:
			result = "i2005";
			break;
		case 2:
			result = "i2001";
			break;
		case 3:
			result = "i2002";
			break;
		default:
			break;
		}
		return result;
	}

	public void Close()
	{
		battleDictionary = null;
	}
}
