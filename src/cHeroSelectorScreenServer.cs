/*
 * Sends a champion assignment request for a hero and, on a matching reply, rebuilds the three
 * champion slots on PlayerData from the server's data. AssignChampion stores the hero's instance
 * ID in instanceID, which the completion handler needs to find the placed hero, so one request
 * should finish before the next is sent. The handler clears the left hand, leader and right hand,
 * assigns the heroes the reply names, and passes the requested hero, a displaced hero and that
 * hero's champion type to cChampionsPanel. A failed request changes nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class cHeroSelectorScreenServer : Singleton<cHeroSelectorScreenServer>
{
    protected cHeroSelectorScreenServer()
    { //nothing to do.
    }
    
    /// <summary>
    /// The request path is this prefix followed by the unique ID, the designation and the hero
    /// instance ID, joined by slashes.
    /// </summary>
    const string ASSIGN_URL_STRING = "altar_of_heroes/assign_champion/";

    string instanceID;
    
    public void AssignChampion(string designation, string heroInstanceID)
    {
        // Kept in a field because the completion callback receives only the response dictionary.
        instanceID = heroInstanceID;
        string leaderUrl = ASSIGN_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId + "/" + designation + "/" + heroInstanceID;
        Singleton<cServer>.Instance.SendGetRequest(leaderUrl, AssignChampionComplete, AssignChampionFailed, kServer.REQUEST_TYPE.None, false);
    }
    
    public void AssignChampionComplete(Dictionary<string, object> responseDict)
    {
        // Only the one code checked here triggers an update; any other reply is ignored.
        string code = GenericHelper.GetString("i8", responseDict);
        if(code!=null && code.Equals("5005"))
        {
            Dictionary<string, object> altarDataDict = GenericHelper.GetDictionary("i2007", responseDict);
            // Maps designations to instance IDs; the loop finds the designation that now holds the
            // requested hero, stopping at the first match.
            Dictionary<string, object> championInstanceIDsDict = GenericHelper.GetDictionary("i3384", responseDict);
            string championDesignationFromInstanceID = null;
            mHero hero1 = null;
            string designationString = null;
            mHero hero2  = null;
            if (championInstanceIDsDict != null)
            {
                foreach (KeyValuePair<string, object> kv in championInstanceIDsDict)
                {
                    if (instanceID.Equals(kv.Value))
                    {
                        championDesignationFromInstanceID = kv.Key;
                        break;
                    }
                }
            }
            if(championDesignationFromInstanceID != null)
            {
                // The altar entry under that designation is compared below with each slot's ID to
                // pick hero2.
                designationString = GenericHelper.GetString(championDesignationFromInstanceID, altarDataDict);
            }
            // All three slots are emptied and their heroes stripped of champion status before
            // reassignment, so a hero moved between slots does not keep its old role.
            if(Singleton<cData>.Instance.PlayerData.LeftHand != null)
            {
                Singleton<cData>.Instance.PlayerData.LeftHand.RemoveChampion();
                Singleton<cData>.Instance.PlayerData.LeftHand = null;
            }
            if(Singleton<cData>.Instance.PlayerData.Leader != null)
            {
                Singleton<cData>.Instance.PlayerData.Leader.RemoveChampion();
                Singleton<cData>.Instance.PlayerData.Leader = null;
            }
            if(Singleton<cData>.Instance.PlayerData.RightHand != null)
            {
                Singleton<cData>.Instance.PlayerData.RightHand.RemoveChampion();
                Singleton<cData>.Instance.PlayerData.RightHand = null;
            }
            string leftHandId = GenericHelper.GetString("i2001", altarDataDict);
            string leaderId = GenericHelper.GetString("i2005", altarDataDict);
            string rightHandId = GenericHelper.GetString("i2002", altarDataDict);
            // Each slot the reply names is refilled from HeroDictionary. hero1 is the slot holding
            // the requested instance ID, and hero2 is another slot whose ID equals the looked-up
            // altar entry. If several slots match, the last one checked, the right hand, wins.
            if (leftHandId != null)
            {
                Singleton<cData>.Instance.PlayerData.LeftHand = GenericHelper.GetValue<string, mHero>(Singleton<cData>.Instance.PlayerData.HeroDictionary, leftHandId);
                Singleton<cData>.Instance.PlayerData.LeftHand.AssignChampion(kHero.ChampionType.LeftHand);
                if (instanceID.Equals(leftHandId))
                {
                    hero1 = Singleton<cData>.Instance.PlayerData.LeftHand;
                }
                else if (designationString != null && designationString.Equals(leftHandId))
                {
                    hero2 = Singleton<cData>.Instance.PlayerData.LeftHand;
                }
            }
            if (leaderId != null)
            {
                Singleton<cData>.Instance.PlayerData.Leader = GenericHelper.GetValue<string, mHero>(Singleton<cData>.Instance.PlayerData.HeroDictionary, leaderId);
                Singleton<cData>.Instance.PlayerData.Leader.AssignChampion(kHero.ChampionType.Leader);
                if (instanceID.Equals(leaderId))
                {
                    hero1 = Singleton<cData>.Instance.PlayerData.Leader;
                }
                else if (designationString != null && designationString.Equals(leaderId))
                {
                    hero2 = Singleton<cData>.Instance.PlayerData.Leader;
                }
            }
            if (rightHandId != null)
            {
                Singleton<cData>.Instance.PlayerData.RightHand = GenericHelper.GetValue<string, mHero>(Singleton<cData>.Instance.PlayerData.HeroDictionary, rightHandId);
                Singleton<cData>.Instance.PlayerData.RightHand.AssignChampion(kHero.ChampionType.RightHand);
                if (instanceID.Equals(rightHandId))
                {
                    hero1 = Singleton<cData>.Instance.PlayerData.RightHand;
                }
                else if (designationString != null && designationString.Equals(rightHandId))
                {
                    hero2 = Singleton<cData>.Instance.PlayerData.RightHand;
                }
            }
            // 0 is passed when no displaced hero was found.
            int championTypeOfSwappedHero = 0;
            if(hero2 != null)
            {
                championTypeOfSwappedHero = hero2.ChampionType;
            }
            Singleton<cChampionsPanel>.Instance.PostAssignmentAnimation(hero1, hero2, championTypeOfSwappedHero);
        }
    }
    
    public void AssignChampionFailed()
    { //nothing to do.
    }
}
