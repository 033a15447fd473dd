/*
 * Builds and checks the signed traffic between the game and its server. Each outgoing request path
 * gets the queue name, a server-aligned request time and the session id appended. An MD5 signature
 * over those segments, plus any post body, is then added as the last segment. ValidateData accepts
 * an incoming reply only when the text after "signature=" matches an MD5 of the salted body. The
 * other helpers supply the base URL, reachability checks, plain and URL-escaped post bodies, and
 * request headers, with request time and session id read from the shared cData game data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography;
using System.Text;

public class cServerHelper : Singleton<cServerHelper> 
{		
	public string GetServerUrl()
	{
		mGameData gameData = Singleton<cData>.Instance.GameData;
		
		// A ServerIP set in game data overrides the built-in address.
		if(gameData.ServerIP != null)
			return gameData.ServerIP;
		
		return "http://sns-global.velvomexstudios.com/i.php/";
	}
	
	public bool CheckInternet()
	{
		// Only the device's reachability status is read and no request is made, so a reachable
		// network can still fail.
		if (Application.internetReachability == NetworkReachability.NotReachable)
			return false;
		
		return true;
	}
	
	public bool GetHtmlFromUri(string url)
	{
		HttpWebRequest webRequest = (HttpWebRequest) WebRequest.Create(url);
		try
		{
			using(HttpWebResponse response = (HttpWebResponse) webRequest.GetResponse())
			{
				// Success covers status codes 200 to 298. By default GetResponse throws
				// WebException for error statuses, and those land in the catch.
				bool flag = ((int)response.StatusCode >= 200 && (int)response.StatusCode < 299);
				if (flag)
				{
					return true;
				}
			}
		}
		catch
		{
			return false;
		}
		return false;
	}
	
	public bool ValidateData(string responseData)
	{
		// Signature checking is skipped entirely when SecurityEnabled equals "5003".
		if(Singleton<cData>.Instance.GameData.SecurityEnabled.Equals("5003"))
		{
			return true;
		}
		
		string[] delimiters = {"signature="};
		// Example: "a=1 signature=ff" splits into "a=1 " and "ff", while text without the marker
		// gives one part and fails. If the marker appears twice, only the text between the first
		// and second occurrence is taken as the signature.
		string[] words = responseData.Split(delimiters, StringSplitOptions.None); 
		if(words.Length >= 2)
		{
			responseData = words[0];
			string serverSignature = words[1];
			
			string serverToClientSig = GenerateSignatureServerToClient(responseData);
			
			if(serverSignature.Equals(serverToClientSig))
			{
				return true;
			}
		}
		return false;
	}
	
	public string GenerateSignatureServerToClient(string response)
	{
		string salt = "SIGNATURE_SALT_PLACEHOLDER";
		string cleartext = string.Format("{0}{1}", salt, response);
		
		string md5Hash = GetMD5Hash(cleartext);
		
		// MD5 output is lowercase hex, so escaping leaves it unchanged and it can be compared
		// directly with the received signature.
		md5Hash = WWW.EscapeURL(md5Hash);
		return(md5Hash);
	}
	
	public string ServerRequiredParameters(string request, kServer.ServerQueue serverQueue)
	{
		string sessionId = "0";
		
		if(Singleton<cData>.Instance.GameData != null
			&& Singleton<cData>.Instance.GameData.SessionId != null 
			&& Singleton<cData>.Instance.GameData.SessionId != string.Empty)
		{
			sessionId = Singleton<cData>.Instance.GameData.SessionId;
		}
		
		// The signature is computed after these segments are appended, so it covers queue, request
		// time and session. Example: "login" with queue value Q, time 1700000000.5 and no session
		// becomes "login/Q/1700000000.5/0". The hash input is then the salt followed by
		// "loginQ1700000000.50", because every slash is removed.
		request += "/" + serverQueue +  
			"/" + GetRequestID() + "/" + sessionId;
		
		string salt = "SIGNATURE_SALT_PLACEHOLDER";
		string sig = GetMD5Hash(salt + request.Replace("/", string.Empty));
		request += "/" + sig;
		return request;
	}
	
	public string ServerRequiredParameters(string request, Dictionary<string, string> postValueDict, kServer.ServerQueue serverQueue)
	{
		string sessionId = "0";
		
		if(Singleton<cData>.Instance.GameData != null
			&& Singleton<cData>.Instance.GameData.SessionId != null 
			&& Singleton<cData>.Instance.GameData.SessionId != string.Empty)
		{
			sessionId = Singleton<cData>.Instance.GameData.SessionId;
		}
		
		request += "/" + serverQueue +  
			"/" + GetRequestID() + "/" + sessionId;
		
		string salt = "SIGNATURE_SALT_PLACEHOLDER";
		
		string postString = GetPostString(postValueDict) as string;
		// The body is signed unescaped, while GetPostValueBytes escapes the values. Pairs follow
		// dictionary enumeration order.
		string sig = GetMD5Hash(salt + request.Replace("/", string.Empty) + postString);
		
		request += "/" + sig;
		return request;
	}
	
	public string ServerRequiredParameters(string request, string postString, kServer.ServerQueue serverQueue)
	{
		string sessionId = "0";
		
		if(Singleton<cData>.Instance.GameData != null
			&& Singleton<cData>.Instance.GameData.SessionId != null 
			&& Singleton<cData>.Instance.GameData.SessionId != string.Empty)
		{
			sessionId = Singleton<cData>.Instance.GameData.SessionId;
		}
		
		request += "/" + serverQueue +  
			"/" + GetRequestID() + "/" + sessionId;
		
		string salt = "SIGNATURE_SALT_PLACEHOLDER";
		string sig = GetMD5Hash(salt + request.Replace("/", string.Empty) + postString);
		
		request += "/" + sig;
		return request;
	}
	

	private double GetRequestID()
	{
		mGameData gameData = Singleton<cData>.Instance.GameData;
		// Seconds since the Unix epoch, with a fractional part. After a sync, the server clock is
		// advanced by the local time elapsed since then: server 1000 and local 900 at sync, with
		// local 950 now, gives 1050.
		double currentTime = (System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalSeconds;
		if(gameData.GameServerTimeAtSync > 0)
		{
			return gameData.GameServerTimeAtSync + 
				(currentTime - gameData.GameLocalTimeAtSync);
		}

		return currentTime;
	}
	
	public string GetPostString(Dictionary<string, string> postValueDict, bool isEscapeUrl = false)
	{
		string postString = string.Empty;
		
		if(postValueDict != null && postValueDict.Count > 0)
		{
			int count = 0;

			// Pairs are joined with "&" and no trailing separator, so {a:1, b:2} gives "a=1&b=2".
			// Only values are escaped, never keys, and a null or empty dictionary gives an empty
			// string.
			foreach(KeyValuePair<string, string> entry in postValueDict)
			{
				if(isEscapeUrl)
					postString += entry.Key + "=" + WWW.EscapeURL(entry.Value);
				else
					postString += entry.Key + "=" + entry.Value;
				
				count++;
				
				if(count < postValueDict.Count)
					postString += "&";
			}
			
		}
		
		return postString;
	}
	
	public byte[] GetPostValueBytes(Dictionary<string, string> postValueDict)
	{
		UTF8Encoding encoding = new UTF8Encoding();
		return encoding.GetBytes(GetPostString(postValueDict, true));
	}
	
	public Dictionary<string, string> GetHeader()
	{
		Dictionary<string, string> postHeader = new Dictionary<string, string>();
		// A new dictionary is built on each call, so callers may modify it.
		postHeader.Add("user-agent", "SNS");
		postHeader.Add("Connection", "close");
		
		return postHeader;
	}
	
	public Dictionary <string, object> GetEscapedDictionary(Dictionary <string, object> input)
	{
		// Null or empty input returns null rather than an empty dictionary. Each value is
		// converted with ToString, so a null value throws.
		if(input != null && input.Count > 0)
		{
			Dictionary <string, object> output = new  Dictionary <string, object>();
			foreach(KeyValuePair<string, object> entry in input)
			{
				output.Add(entry.Key, WWW.EscapeURL(entry.Value.ToString()));
			}
			
			return output;
		}
		
		return null;
	}
	
	public string GetMD5Hash(string input) 
	{
		MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider(); 

		byte[] hashedDataBytes = System.Text.Encoding.UTF8.GetBytes(input);
		hashedDataBytes = md5Hasher.ComputeHash(hashedDataBytes);

		StringBuilder md5Hash = new StringBuilder();
		// Produces 32 lowercase hex characters, two per hash byte.
		foreach (byte b in hashedDataBytes)
		{
			md5Hash.Append(b.ToString("x2").ToLower());
		}
		
		return md5Hash.ToString();
	}

	public string URLEncode(string s)
	{
		string escapedSymbols = WWW.EscapeURL(s);
		//fix for plus sign..Escape URL will convert a plus sign to %2B.
		//also, in POST the space is converted to a plus sign... So, need to convert just the incoming string here.
		return escapedSymbols.Replace("+", "%20");
	}
}
