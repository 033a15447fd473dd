/*
 * Sends gift, supply and open-package requests to the server, showing the loader before each
 * request and hiding it in every success and failure callback. Success callbacks forward to the
 * matching cGifts method only when the response value under i8 is "5005"; failures show a shared
 * invalid-transaction dialog. GiftSentFromWorldChatCallBack must be called before SendGift for the
 * world-chat flag to change that request, and the flag is reset when the request finishes either
 * way.
 */
using UnityEngine;
using System.Collections.Generic;


public class cGiftsServer : Singleton<cGiftsServer> {
	private const string SENDGIFT_URL_STRING = "guild_supplies/send_gift/";
	private const string SENDSUPPLY_URL_STRING = "guild_supplies/send_supply/";
	private const string OPENPACKAGE_URL_STRING = "guild_supplies/open_package/";
	
	/// <summary>
	/// Set by GiftSentFromWorldChatCallBack and cleared in SendGiftComplete and SendGiftFailed, so
	/// it affects only the next gift request.
	/// </summary>
	public bool giftSentFromWorldChat;
	
	protected cGiftsServer ()
	{
		giftSentFromWorldChat = false;
	}

	public void GiftSentFromWorldChatCallBack()
	{
		giftSentFromWorldChat = true;
	}

	public void SendGift(string username) {
		// By default the URL carries flag 0 and code "5003"; with the world-chat flag set the URL
		// becomes "guild_supplies/send_gift/1/5002".
		int chatFlag = 0;
		string failErrorCode = "5003";
		
		if(giftSentFromWorldChat == true)
		{
			chatFlag = 1;
			failErrorCode = "5002";			
		}
		
		SNSLoader.Instance.Show(false);
		string urlString = SENDGIFT_URL_STRING + chatFlag.ToString() + "/" + failErrorCode;
		
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		
		parameters.Add ("player_name", username);
		parameters.Add ("uid", cData.Instance.GameData.UniqueId);
		
		// Posts player_name and uid, with SendGiftComplete and SendGiftFailed as the callbacks.
		cServer.Instance.SendPostRequest(urlString, parameters,
				new cServer.CallBackSuccessDelegate(SendGiftComplete), new cServer.CallBackErrorDelegate(SendGiftFailed), kServer.REQUEST_TYPE.None, false);
	}

	public void SendGiftComplete(Dictionary<string, object> responseDict) {
		giftSentFromWorldChat = false;

		SNSLoader.Instance.Hide();
		string responseKey = GenericHelper.GetString ("i8", responseDict);
		
		// Any other i8 value leaves the loader hidden but shows nothing and calls nothing further.
		if(responseKey.Equals ("5005")) {
			cGifts.Instance.SendGiftComplete(responseDict);
		}
	}

	public void SendGiftFailed() {
		giftSentFromWorldChat = false;

		SNSLoader.Instance.Hide();
		cCommonDialog.Instance.Show(cLocale.Instance.GetString("KEY_INVALID_TRANSACTION"),
		                                "Problems in the gift shop?",
		                            	cCommonDialog.dialogButtonType.Ok, null);
	}

	public void SendSupply(string username) {
		SNSLoader.Instance.Show(false);
		// Unlike SendGift, the supply URL gets no extra path segments.
		string urlString = SENDSUPPLY_URL_STRING;
		
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		
		parameters.Add ("player_name", username);
		parameters.Add ("uid", cData.Instance.GameData.UniqueId);
		
		cServer.Instance.SendPostRequest(urlString, parameters,
				new cServer.CallBackSuccessDelegate(SendSupplyComplete), new cServer.CallBackErrorDelegate(SendSupplyFailed), kServer.REQUEST_TYPE.None, false);
	}

	public void SendSupplyComplete(Dictionary<string, object> responseDict) {
		SNSLoader.Instance.Hide();
		string responseKey = GenericHelper.GetString ("i8", responseDict);
		
		if(responseKey.Equals ("5005")) {
			cGifts.Instance.SendSupplyComplete(responseDict);
		}
	}

	public void SendSupplyFailed() {
		SNSLoader.Instance.Hide();
		cCommonDialog.Instance.Show(cLocale.Instance.GetString("KEY_INVALID_TRANSACTION"),
		                                "Problems in the gift shop?",
		                            	cCommonDialog.dialogButtonType.Ok, null);
	}

	public void OpenPackage(string supplyId) {
		SNSLoader.Instance.Show(false);
		// A GET with the player's unique id and the package id as path segments, e.g.
		// "guild_supplies/open_package/uid/id".
		string urlString = OPENPACKAGE_URL_STRING + cData.Instance.GameData.UniqueId + "/" + supplyId;
		
		cServer.Instance.SendGetRequest(urlString,
				new cServer.CallBackSuccessDelegate(OpenPackageComplete), new cServer.CallBackErrorDelegate(OpenPackageFailed), kServer.REQUEST_TYPE.None, false);
	}

	public void OpenPackageComplete(Dictionary<string, object> responseDict) {
		SNSLoader.Instance.Hide();
		
		// response dictionary check for status code
		string str = GenericHelper.GetString("i525", responseDict);
		if(str != null && str.Equals("5002")) {
			cCommonDialog.Instance.Show("KEY_ERROR", "KEY_MEMBER_NOT_IN_ALLIANCE",
										cCommonDialog.dialogButtonType.Ok, null);
			return;
		}

		str = GenericHelper.GetString("i559", responseDict);
		if(str != null && str == "5002") {
			cCommonDialog.Instance.Show("KEY_SUPPLY_LIMIT_REACHED_HEADER", "KEY_GIFT_OPEN_LIMIT_REACHED",
										cCommonDialog.dialogButtonType.Ok, null);
			return;
		}

		str = GenericHelper.GetString("i560", responseDict);
		if(str != null && str.Equals("5002")) {
			cCommonDialog.Instance.Show("KEY_EXPIRED", "KEY_PACKAGE_EXPIRED",
										cCommonDialog.dialogButtonType.Ok, null);
			return;
		}


		str = GenericHelper.GetString("i8", responseDict);
		if(str.Equals("5005")) {
			cGifts.Instance.OpenPackageComplete(responseDict);
		}
	}

	public void OpenPackageFailed() {
		SNSLoader.Instance.Hide();
		cCommonDialog.Instance.Show(cLocale.Instance.GetString("KEY_INVALID_TRANSACTION"),
		                                "Problems in the gift shop?",
		                            	cCommonDialog.dialogButtonType.Ok, null);
	}
}
