/*
 * Sends a housekeeping request for the current player: cHouseKeeping only forwards to
 * cHouseKeepingServer, which posts the player's uid to the server URL followed by "hk/f".
 */
using System.Collections.Generic;
using UnityEngine;


public class cHouseKeeping : Singleton<cHouseKeeping> {
    public void HouseKeeping() {
        Singleton<cHouseKeepingServer>.Instance.HouseKeeping();
    }
}

public class cHouseKeepingServer : Singleton<cHouseKeepingServer> {
    public void HouseKeeping() {
        string url = Singleton<cServerHelper>.Instance.GetServerUrl() + "hk/f";
        Dictionary<string, string> postValueDict = new Dictionary<string, string>();
        postValueDict.Add("uid", Singleton<cData>.Instance.GameData.UniqueId);
        ExecuteRequest(url, postValueDict);
    }

    public void ExecuteRequest(string url, Dictionary<string, string> postValueDict) {
        byte[] postValueBytes = Singleton<cServerHelper>.Instance.GetPostValueBytes(postValueDict);
        Dictionary<string, string> header = Singleton<cServerHelper>.Instance.GetHeader();
        // Constructing the WWW starts the request on the HKQ queue URL; the object is not kept, so
        // the response is never read here.
        WWW tempObj = new WWW(Singleton<cServerHelper>.Instance.ServerRequiredParameters(url, postValueDict, kServer.ServerQueue.HKQ), postValueBytes, header);
    }
}
