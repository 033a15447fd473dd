/*
 * Asks the server to carry out a premium-market action for one item, showing the loader while the
 * GET request to "lc/f/{UniqueId}/{itemID}" is pending. On success it hides the loader, applies
 * user data from the response, shows the premium market's purchase success dialog and plays the
 * coin sound.
 */
using System.Collections.Generic;
using UnityEngine;

public class cPremiumMarketServer : Singleton<cPremiumMarketServer>
{
	private const string URL_STRING = "lc/f";
	
	public void DoLaundering(string itemID)
	{
		Singleton<SNSLoader>.Instance.Show(false);
		string pURLSuffix = "lc/f/" + Singleton<cData>.Instance.GameData.UniqueId + "/" + itemID;
		Singleton<cServer>.Instance.SendGetRequest(pURLSuffix, new cServer.CallBackSuccessDelegate(this.LaunderingComplete), new cServer.CallBackErrorDelegate(this.LaunderingFailed), kServer.REQUEST_TYPE.None, false);
	}
	
	public void LaunderingComplete(Dictionary<string, object> responseDict)
	{
		Singleton<SNSLoader>.Instance.Hide();
		// User data is applied only if the response holds an "i4" dictionary; the success dialog
		// and sound follow either way.
		Dictionary<string, object> dictionary = GenericHelper.GetDictionary("i4", responseDict);
		if (dictionary != null)
		{
			Singleton<cData>.Instance.UpdateUserData(dictionary, false);
		}
		Singleton<cPremiumMarketView>.Instance.PurchaseSuccessDialog();
		Singleton<cAudioUtilities>.Instance.PlaySfxCoins();
	}
	
	public void LaunderingFailed()
	{
	}
}
