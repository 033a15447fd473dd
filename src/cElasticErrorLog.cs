using System.Collections;
using System.Collections.Generic;
using fastJSON;
using UnityEngine;

/// <summary>
/// Sends each error report as one JSON document to the error log service. Its address comes with
/// the start answer (GSI_ELASTIC_URL); a relative address, or none, is taken on the game server.
/// Nothing is done with the answer, so a failing report cannot raise another one.
/// </summary>
public class cElasticErrorLog : Singleton<cElasticErrorLog>
{
	public const string DEFAULT_ERROR_LOG_URL = "error_log/f";

	public string elasticUrl;

	protected cElasticErrorLog ()
	{
	}

	public void SendError (string logString, string stackTrace, string errorType, string extra)
	{
		mGameData gameData = Singleton<cData>.Instance.GameData;
		Dictionary<string, object> document = new Dictionary<string, object> ();
		document.Add ("uid", gameData != null && gameData.UniqueId != null ? gameData.UniqueId : "none");
		document.Add ("errorType", errorType);
		document.Add ("log", logString);
		document.Add ("stack", stackTrace);
		document.Add ("extra", extra);
		document.Add ("version", config.DISPLAY_BUILD_VERSION);
		document.Add ("platform", Application.platform.ToString ());
		document.Add ("time", System.DateTime.UtcNow.ToString ("o"));

		Dictionary<string, string> header = Singleton<cServerHelper>.Instance.GetHeader ();
		header.Add ("Content-Type", "application/json");
		byte[] body = System.Text.Encoding.UTF8.GetBytes (JSON.ToJSON (document));
		StartCoroutine (Send (new WWW (GetUrl (), body, header)));
	}

	private string GetUrl ()
	{
		string url = string.IsNullOrEmpty (elasticUrl) ? DEFAULT_ERROR_LOG_URL : elasticUrl;
		if (url.StartsWith ("http://") || url.StartsWith ("https://")) {
			return url;
		}
		return Singleton<cServerHelper>.Instance.GetServerUrl () + url;
	}

	private IEnumerator Send (WWW www)
	{
		yield return www;
		www.Dispose ();
	}
}
