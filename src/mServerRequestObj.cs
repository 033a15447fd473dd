using System.Collections.Generic;

/// <summary>
/// One queued server request: its url and body, its callbacks and how it is sent. FinalUrl (with
/// the session parameters and signature) is made once, so a retry resends the same url.
/// </summary>
public class mServerRequestObj
{
	public string url;
	public string FinalUrl;
	public Dictionary<string, string> postValueDict;
	public string postString;
	public bool isPostRequest;
	public bool isJasonString;
	public cServer.CallBackSuccessDelegate callBackSuccess;
	public cServer.CallBackErrorDelegate callBackError;

	private kServer.REQUEST_TYPE requestType = kServer.REQUEST_TYPE.RA;
	private bool isRetryRequest;

	public kServer.REQUEST_TYPE RequestType
	{
		get { return requestType; }
		set { requestType = value; }
	}

	public bool IsRetryRequest
	{
		get { return isRetryRequest; }
		set { isRetryRequest = value; }
	}
}
