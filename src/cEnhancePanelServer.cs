/*
 * Sends one hero's enhancement request and applies the server's reply to local player data.
 * EnhanceHero builds a path from the player's unique ID, the hero's instance ID and the vault
 * flag, and posts the feeder ID JSON through cServer. On a success reply, EnhanceHeroComplete
 * replaces the enhanced hero and removes the feeders. It then updates user data, rebuilds the
 * three champion slots and hands the result to cEnhancePanel.StartPostEnhancementAnimation.
 */
using System.Collections.Generic;
using UnityEngine;

public class cEnhancePanelServer : Singleton<cEnhancePanelServer> 
{
	/****************************************************************	 
	 * Instance Variable
	 */
	protected cEnhancePanelServer() {}
	private const string ENHANCE_URL_STRING = "hero_enhancement/enhance/";
	
	/****************************************************************
	 * Public Functions
	 */
	public void EnhanceHero(string heroInstanceID, string JSONString, int vaultFlag)
	{
		// In test mode nothing is sent, so neither callback runs and the flow stops here.
		if(cData.Instance.GameData.IsTestMode)
		{
			return;
		}
		// The unique ID, hero instance ID and vault flag are joined with slashes, so vaultFlag 1
		// makes the path end in "/1".
		string urlStr = ENHANCE_URL_STRING + cData.Instance.GameData.UniqueId + "/" + heroInstanceID + "/" + vaultFlag.ToString();
		
		cServer.Instance.SendJsonRequest(urlStr, JSONString,
										new cServer.CallBackSuccessDelegate(EnhanceHeroComplete),
										new cServer.CallBackErrorDelegate(EnhanceHeroFailed),
										kServer.REQUEST_TYPE.None, false);
	}
	
	public void EnhanceHeroComplete(Dictionary<string, object> responseDict)
	{
		string statusCode = GenericHelper.GetString("i8", responseDict);
	
		// Any other status code, or none at all, leaves player data and the panel untouched.
		if (statusCode != null && statusCode.Equals("5005"))
		{
			// Success
			string minorStatusCode = GenericHelper.GetString("i161", responseDict);

			// Insufficient coins, we actually lost coins here
			if (minorStatusCode != null && minorStatusCode.Equals("5002"))
			{
				cEnhancePanel.Instance.ShowNotEnoughGoldDialog();
			}
			else
			{
				// 1. Enhanced hero
				Dictionary<string, object> enhancedHeroDictionary = GenericHelper.GetDictionary("i3160", responseDict);

				// The first key of the nested dictionary is used both as the new hero's instance
				// ID and as the HeroDictionary key whose old entry it overwrites.
				List<string> enhancedHeroKeyList = new List<string>(enhancedHeroDictionary.Keys); // I know there is only one column
				Dictionary<string, object> enhancedHeroDictionary2 = GenericHelper.GetDictionary(enhancedHeroKeyList[0], 
				                                                                                 enhancedHeroDictionary);
				
				int enhancedHeroID = GenericHelper.GetInt("i57", enhancedHeroDictionary2);
				mHeroBase enhancedHeroBase = GenericHelper.GetValue(cData.Instance.GameData.HeroBaseItems, enhancedHeroID.ToString());
				mHero enhancedHero = new mHero(enhancedHeroDictionary2, enhancedHeroBase, enhancedHeroKeyList[0]);
				
				// Update the player data dictionary
				cData.Instance.PlayerData.HeroDictionary[enhancedHeroKeyList[0]] = enhancedHero;
			
				// 2. Feeders
				List<object> feederInstanceIDList = GenericHelper.GetValue<string, object>(responseDict, "i3317") as List<object>;
				
				// Remove it from the player data dictionary
				foreach (string feederInstanceID in feederInstanceIDList)
				{
					// The foreach casts each element to string. Dictionary.Remove does nothing for
					// an ID that is not present.
					cData.Instance.PlayerData.HeroDictionary.Remove(feederInstanceID);
				}
				
				// 3. Update the user data if necessary
				Dictionary<string, object> userDataDictionary = GenericHelper.GetDictionary("i4", responseDict);
				cData.Instance.UpdateUserData(userDataDictionary, false);
				
				// 4. Update the champion formation
				Dictionary<string, object> champsDictionary = GenericHelper.GetDictionary("i2007", responseDict);

				// All three slots are emptied before any is refilled, so heroes replaced or
				// removed above no longer sit in a slot. A slot stays empty when champsDictionary
				// is null or has no ID for it.
				if (cData.Instance.PlayerData.LeftHand != null)
				{
					cData.Instance.PlayerData.LeftHand.RemoveChampion();
					cData.Instance.PlayerData.LeftHand = null;
				}
				
				// 5. Leader
				if (cData.Instance.PlayerData.Leader != null)
				{
					cData.Instance.PlayerData.Leader.RemoveChampion();
					cData.Instance.PlayerData.Leader = null;
				}
				
				// 6. Right Hand
				if (cData.Instance.PlayerData.RightHand != null)
				{
					cData.Instance.PlayerData.RightHand.RemoveChampion();
					cData.Instance.PlayerData.RightHand = null;
				}
				
				if (champsDictionary != null)
				{
					string leftHandInstanceID = GenericHelper.GetString("i2001", champsDictionary);
					string leaderInstanceID = GenericHelper.GetString("i2005", champsDictionary);
					string rightHandInstanceID = GenericHelper.GetString("i2002", champsDictionary);
					
					// Left hand
					if (leftHandInstanceID != null)
					{
						cData.Instance.PlayerData.LeftHand = GenericHelper.GetValue(cData.Instance.PlayerData.HeroDictionary, 
															leftHandInstanceID);
						// The left hand is assigned slot number 2, the leader 1 and the right hand
						// 3.
						cData.Instance.PlayerData.LeftHand.AssignChampion(2);
					}
					
					// Leader
					if (leaderInstanceID != null)
					{
						cData.Instance.PlayerData.Leader = GenericHelper.GetValue(cData.Instance.PlayerData.HeroDictionary, 
															leaderInstanceID);
						cData.Instance.PlayerData.Leader.AssignChampion(1);
					}
					
					// Right Hand
					if (rightHandInstanceID != null)
					{
						cData.Instance.PlayerData.RightHand = GenericHelper.GetValue(cData.Instance.PlayerData.HeroDictionary, 
															rightHandInstanceID);
						cData.Instance.PlayerData.RightHand.AssignChampion(3);
					}
				}
				
				// 7. Original hero
				Dictionary<string, object> preEnhancementHeroDictionary = GenericHelper.GetDictionary("i3199", responseDict);

				List<string> preEnhancementHeroKeyList = new List<string>(enhancedHeroDictionary.Keys); // I know there is only one column
				Dictionary<string, object> preEnhancementHeroDictionary2 = GenericHelper.GetDictionary(preEnhancementHeroKeyList[0], 
				                                                                                        preEnhancementHeroDictionary);
				
				int preEnhancementHeroID = GenericHelper.GetInt("i57", preEnhancementHeroDictionary2);
				
				mHeroBase preEnhancementHeroBase = GenericHelper.GetValue(cData.Instance.GameData.HeroBaseItems, 
				                                  preEnhancementHeroID.ToString());
				// This rebuilt copy only goes to the result screen and is not written into
				// HeroDictionary.
				mHero preEnhancementHero = new mHero(preEnhancementHeroDictionary2, preEnhancementHeroBase, preEnhancementHeroKeyList[0]);
				
				string pureEnhancementFlag = GenericHelper.GetString("i2018", responseDict);
				string orderAlignmentFlag = GenericHelper.GetString("i2019", responseDict);
				
				// The feeder count comes from the server's list of removed IDs, not from the
				// feeders the panel sent.
				cEnhancePanel.Instance.StartPostEnhancementAnimation(enhancedHero, preEnhancementHero, 
				                                                        pureEnhancementFlag, orderAlignmentFlag, feederInstanceIDList.Count);
			}
		}
	}
	
	public void EnhanceHeroFailed()
	{
	}
}
