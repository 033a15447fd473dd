/*
 * Turns a finished WWW response into a parsed reply dictionary, or shows an error dialog when it
 * fails. GetValidatedDictionary checks in order for a missing request, a transport error, a bad
 * signature (through cServerHelper.ValidateData), empty text and a non-object JSON root. It then
 * reads the reply's status fields. Replies that fail the success code go to InvalidTransaction,
 * which hands the first matching failure field to ServerError or ConnectFailed. Every path except
 * an accepted reply returns null, so callers must check for null.
 */
using UnityEngine;
using System.Collections.Generic;
using fastJSON;

public class cServerError : Singleton<cServerError>
{
	public  Dictionary<string, object> GetValidatedDictionary(WWW www)
	{
		if(www == null)
		{
			ConnectFailed(kServer.SERVER_ERROR.RequestTimeOut);
			return null;
		}
		
		if(string.IsNullOrEmpty(www.error))
		{
			string responseData = www.text;
			// The signature is checked on the raw response text before any JSON parsing.
			if(Singleton<cServerHelper>.Instance.ValidateData(responseData))
			{
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				string validJson = responseData;
				if(string.IsNullOrEmpty(validJson))
				{
					ConnectFailed(kServer.SERVER_ERROR.InvalidJson);
					return null;
				}
				// The cast yields null when the JSON root is not an object, such as an array or a
				// bare value, which leads to InvalidDictionary below.
				dictionary = fastJSON.JSON.Parse(validJson) as Dictionary<string, object>;
				if(dictionary != null)
				{
					// A reply is accepted only when "i8" equals "5005"; any other value goes to
					// InvalidTransaction.
					if(GenericHelper.GetStringFromDictionary(dictionary, "i8").ToString().Equals("5005"))
					{
						string serverResponseCode = GenericHelper.GetStringFromDictionary(dictionary, "s1");
						// A success-coded reply whose "s1" is "5002" is dropped without a dialog,
						// and the method falls through to return null.
						if((serverResponseCode != null) && (serverResponseCode.Equals("5002")))
						{
							//Do Nothing As This Is Used According To SNS
						}
						else
						{
							return dictionary;
						}
					}
					else
					{
						InvalidTransaction(dictionary);
					}
				}
				else
					ConnectFailed(kServer.SERVER_ERROR.InvalidDictionary);
			}
			else
				ConnectFailed(kServer.SERVER_ERROR.InvalidSignature);
		}
		else
		{
			ConnectFailed(kServer.SERVER_ERROR.InternetError);
		}
		return null;
	}
	
	public void InvalidTransaction(Dictionary<string, object> dictionary)
	{
		// The checks below run in a fixed priority order and only the first match acts: server
		// message, then device, session, user and server status. If none matches, nothing is shown
		// and the caller still gets null.
		string statusCode = GenericHelper.GetStringFromDictionary(dictionary, "s1");
		string error = GenericHelper.GetStringFromDictionary(dictionary, "i9");
		string deviceCheck = GenericHelper.GetStringFromDictionary(dictionary, "i3310");
		string sessionCheck = GenericHelper.GetStringFromDictionary(dictionary, "i3313");	
		string userCheck = GenericHelper.GetStringFromDictionary(dictionary, "i3219");
		string serverCheck = GenericHelper.GetStringFromDictionary(dictionary, "i3216");
		
		if((statusCode != null) && (statusCode.Equals("5002")))
		{
			ServerError(dictionary, error);
		}
		else if((deviceCheck != null) && (deviceCheck.Equals("5003")))
		{
			// Device and session failures also stop the game ticker before the dialog. The user
			// and server cases leave it running.
			Singleton<cData>.Instance.GameData.StartGameTicker = false;
			ConnectFailed(kServer.SERVER_ERROR.InvalidDeviceId);
		}
		else if((sessionCheck != null) && (sessionCheck.Equals("5003")))
		{
			Singleton<cData>.Instance.GameData.StartGameTicker = false;
			ConnectFailed(kServer.SERVER_ERROR.InvalidSessionId);
		}
		else if((userCheck != null) && (userCheck.Equals("5002")))
		{
			ConnectFailed(kServer.SERVER_ERROR.InvalidUser);
		}
		else if((serverCheck != null) && (serverCheck.Equals("5002")))
		{
			ConnectFailed(kServer.SERVER_ERROR.ServerDown);
		}
	}
	
	public void ServerError(Dictionary< string, object > dictionary, string error)
	{
		// Shows the server-supplied "i9" text as the message, then hides the SNSLoader overlay;
		// the ConnectFailed dialogs leave that overlay as it is.
		Singleton<cCommonDialog>.Instance.ShowText("Server Error!", error, cCommonDialog.dialogButtonType.Ok, null);
		Singleton<SNSLoader>.Instance.Hide();
	}
	
	public void ConnectFailed (kServer.SERVER_ERROR errorType)
	{
		// Each error type maps to one fixed dialog with an Ok button and no callback.
		// InvalidDeviceId and InvalidSessionId share the same message, and values not listed here
		// show nothing.
		switch (errorType)
		{
		case kServer.SERVER_ERROR.InternetError:
			Singleton<cCommonDialog>.Instance.ShowText("Server Error!", 
				"Please Check Your Internet..", 
				cCommonDialog.dialogButtonType.Ok, null);
			break;
			
		case kServer.SERVER_ERROR.RequestTimeOut:
			Singleton<cCommonDialog>.Instance.ShowText("Server Error!", 
				"RequestTimeOut", 
				cCommonDialog.dialogButtonType.Ok, null);
			break;
			
		case kServer.SERVER_ERROR.InvalidDeviceId:
			Singleton<cCommonDialog>.Instance.ShowText("Server Error!", 
				"User Recovered on another device", 
				cCommonDialog.dialogButtonType.Ok, null);
			break;
			
		case kServer.SERVER_ERROR.InvalidSessionId:
			Singleton<cCommonDialog>.Instance.ShowText("Server Error!", "User Recovered on another device", 
				cCommonDialog.dialogButtonType.Ok, null);
			break;
			
		case kServer.SERVER_ERROR.InvalidSignature:
			Singleton<cCommonDialog>.Instance.ShowText("Server Error!", 
				"InvalidSignature", 
				cCommonDialog.dialogButtonType.Ok, null);
			break;
			
		case kServer.SERVER_ERROR.InvalidDictionary:
			Singleton<cCommonDialog>.Instance.ShowText("Server Error!", 
				"InvalidDictionary", 
				cCommonDialog.dialogButtonType.Ok, null);
			break;
			
		case kServer.SERVER_ERROR.InvalidJson:
			Singleton<cCommonDialog>.Instance.ShowText("Server Error!", 
				"InvalidJson", 
				cCommonDialog.dialogButtonType.Ok, null);
			break;
			
		case kServer.SERVER_ERROR.InvalidUser:
			Singleton<cCommonDialog>.Instance.ShowText("Server Error!", 
				"InvalidUser", 
				cCommonDialog.dialogButtonType.Ok, null);
			break;
			
		case kServer.SERVER_ERROR.ServerDown:
			Singleton<cCommonDialog>.Instance.ShowText("Server Error!", "Down For Maintenance", 
				cCommonDialog.dialogButtonType.Ok, null);
			break;

		default:
			break;
		}
	}
}
