using UnityEngine;
using Prime31;
using System.Collections.Generic;

/// <summary>
/// This is the server class for the hero buyer dialog. contains server call functions and their callback.
/// </summary>
public class cHeroBuyerDialogServer : Singleton<cHeroBuyerDialogServer> {

	
#region Variable
/// <summary>
/// The url strings.
/// </summary>
const string
BUY_HERO_URL_STRING = "altar_of_heroes/hero_buyer/";
#endregion

	protected cHeroBuyerDialogServer() {
	}

#region Server Calls & CallBacks

/// <summary>
///	Buy a Hero
/// </summary>	
	public void BuyHero ( int itemID ) {
		// Fail safe, if in test mode than break!(Do not delete its used as fail safe at other places too)
		if(Singleton<cData>.Instance.GameData.IsTestMode) { return; }
		// Example: unique id "abc" and item 12 give "altar_of_heroes/hero_buyer/abc/12".
		string url = BUY_HERO_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId + '/'+itemID.ToString();
		Singleton<cServer>.Instance.SendGetRequest(url, BuyHeroComplete, BuyHeroFailed, kServer.REQUEST_TYPE.None, false);
	}

/// <summary>
///	BuyHero server response callback.
/// </summary>
/// <param name='responseDict'>
/// The parsed server response.
/// </param>
	public void BuyHeroComplete(Dictionary<string, object> responseDict) {
			// The owned-hero list is cleared before the response code is checked, so any reply
			// other than 5005 leaves the player with an empty hero dictionary.
			Singleton<SNSLoader>.Instance.Hide();	
			Singleton<cData>.Instance.PlayerData.HeroDictionary.Clear();
	    	string responseCode = GenericHelper.GetString("i8",responseDict);
	    	// Only code 5005 rebuilds heroes and champion slots; the success dialog is shown
	    	// whatever the code was.
	    	if(responseCode != null && responseCode.Equals("5005")) {
					Dictionary<string, object> buildingsDict = GenericHelper.GetDictionary("i2008" , responseDict);
					//To add new hero to the hero dictionary
					if(buildingsDict != null){
							foreach(KeyValuePair<string , object> singleHero in buildingsDict){
									Dictionary<string, object> singleHeroDict = singleHero.Value as Dictionary<string, object>;

										// The base id picks the hero's static definition from the
										// game data's hero base items.
										string baseId = GenericHelper.GetString("i57" , singleHeroDict);
										mHeroBase heroBase=GenericHelper.GetValue<string , mHeroBase>(Singleton<cData>.Instance.GameData.HeroBaseItems , baseId);
										mHero heroToBeAdded = new mHero(singleHeroDict , heroBase,singleHero.Key);


									/** Vip info update **/
									if(heroBase.IsVip)
									{

										// The VIP count is keyed by the integer form of the base
										// id, so two owned copies of one VIP base give a count of
										// 2.
										int value;
										if(Singleton<cData>.Instance.PlayerData.VipHeroCountDictionary.TryGetValue(GenericHelper.IntValue(baseId), out value))
											Singleton<cData>.Instance.PlayerData.VipHeroCountDictionary[GenericHelper.IntValue(baseId)]++;
										else
											Singleton<cData>.Instance.PlayerData.VipHeroCountDictionary[GenericHelper.IntValue(baseId)]=1;

									}


									// Add throws on a duplicate key, so the reply must not repeat
									// a hero key.
									Singleton<cData>.Instance.PlayerData.HeroDictionary.Add(singleHero.Key , heroToBeAdded);
								}
						}

					//To update selected heroes
					Dictionary<string, object> champDict = GenericHelper.GetDictionary("i2007" ,responseDict);
					// Champion slots are looked up only after the whole hero list is rebuilt,
					// because the ids resolve against the new dictionary.
					if(champDict != null){
							string leftId=GenericHelper.GetString("i2001" , champDict);
							string bossId=GenericHelper.GetString("i2005" , champDict);
							string rightId=GenericHelper.GetString("i2002" , champDict);
						    
							// A missing slot id leaves the previous hero reference in that slot,
							// though that hero is no longer in the cleared dictionary.
							if(leftId  != null ){
									Singleton<cData>.Instance.PlayerData.LeftHand = GenericHelper.GetValue<string , mHero> (Singleton<cData>.Instance.PlayerData.HeroDictionary ,leftId);
									Singleton<cData>.Instance.PlayerData.LeftHand.AssignChampion(kAltarOfHeroes.LEFT_HAND);
								}
							
							if(bossId  != null ){
									Singleton<cData>.Instance.PlayerData.Leader= GenericHelper.GetValue<string , mHero> (Singleton<cData>.Instance.PlayerData.HeroDictionary ,bossId);
									Singleton<cData>.Instance.PlayerData.Leader.AssignChampion(kAltarOfHeroes.LEADER);
								}

							if(rightId  != null ){
									Singleton<cData>.Instance.PlayerData.RightHand= GenericHelper.GetValue<string , mHero> (Singleton<cData>.Instance.PlayerData.HeroDictionary ,rightId);
									Singleton<cData>.Instance.PlayerData.RightHand.AssignChampion(kAltarOfHeroes.RIGHT_HAND);
								}
						}
				}
			Singleton<cCommonDialog>.Instance.ShowText("Success" , "Hero Bought!!" , cCommonDialog.dialogButtonType.Ok);

	}

/// <summary>
///	BuyHero server failed callback.
/// </summary>
	public void BuyHeroFailed() {
	   		
	}

#endregion  //REGION_END  Server Calls & CallBacks
}
