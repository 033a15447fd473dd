/*
 * Builds the GET request that fetches raid opponents, sends it, and passes a successful reply to
 * the raids view for parsing.
 */
using System.Collections.Generic;
using UnityEngine;

public class cRaidsServer : Singleton<cRaidsServer>
{
    #region Variables
    private const string URL_STRING = "gr/f";
    public bool raidResponseReceived = false;
    #endregion

    #region Constructor
    protected cRaidsServer()
    {
        
    }
    #endregion

    #region Players In range API request
    /// <summary>
    /// To get the raids list
    /// </summary>
    public void GetRaidList()
    {
        string pomTagID = "5003";
        // Tutorial mode asks for tag 5002 instead of 5003.
        if (Singleton<cTutorialNew>.Instance.IsTutorialMode())
        {
            pomTagID = "5002";
        }
        // Builds "gr/f/{UniqueId}/{CatalogVersion}/{tag}".
        string strURL = URL_STRING + "/" + Singleton<cData>.Instance.GameData.UniqueId + "/" + Singleton<cData>.Instance.GameData.CatalogVersion + "/" + pomTagID;
        // Cleared before sending and set only after a reply is parsed, so a failed request leaves
        // it false.
        raidResponseReceived = false;

        Singleton<cServer>.Instance.SendGetRequest(strURL, GetRaidListComplete, GetRaidListFailed, kServer.REQUEST_TYPE.None, false);
    }
    public void GetRaidListComplete(Dictionary<string, object> responseDict)
    {
        Singleton<cRaidsView>.Instance.ParseRaidList(responseDict);
        raidResponseReceived = true; ;
    }
    public void GetRaidListFailed()
    {
    }
    #endregion
}
