/*
 * Runs game server requests one at a time from a FIFO queue that the GET, form POST and JSON POST
 * entry points share. The head request stays in the queue while it runs and is dequeued only after
 * its success callback, which then starts the next. Two coroutines watch each request:
 * WaitForServerResponse validates the reply through cErrorHandler, and RequestTimeOutCoroutine
 * polls for a stall. A failed non-retry request clears the whole queue through Close, while a
 * retry request keeps its head so that the error dialog's Retry can resend it through
 * RetryRequest.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using fastJSON;
using UnityEngine;

public class cServer : Singleton<cServer>
{
	/// <summary>
	/// Holds mServerRequestObj items; the head is the request in flight.
	/// </summary>
	public Queue serverRequestQueue = new Queue();
	
	private mServerRequestObj serverRequestObj;
	private float requestStartTime;			//TimeOut
	private float requestTimeOut;			//TimeOut
	private WWW www;
	private Coroutine requestTimeOutCoroutine;
	private Coroutine waitForServerResponseCoroutine;
	
	private kServer.ServerQueue queueID;

	public void SendGetRequest(string url, CallBackSuccessDelegate callBackSuccess, CallBackErrorDelegate callBackError = null, kServer.REQUEST_TYPE requestType = kServer.REQUEST_TYPE.RA, bool isRetryRequest = false)
	{
		// Silently drops the request while cErrorHandler.connectionError is set.
		if(!Singleton<cErrorHandler>.Instance.connectionError)
		{
			mServerRequestObj request = new mServerRequestObj();
			request.url = Singleton<cServerHelper>.Instance.GetServerUrl() + url;
			request.callBackError = callBackError;
			request.callBackSuccess = callBackSuccess;
			request.RequestType = requestType;
			request.IsRetryRequest = isRetryRequest;
			serverRequestQueue.Enqueue(request);
			
			// Count <= 1 after Enqueue means the queue was empty, so the request starts now;
			// otherwise it waits for the current head to succeed.
			if(serverRequestQueue.Count <= 1)
			{
				ExecuteRequest();
			}
		}
	}
	
	public void SendPostRequest(string url, Dictionary<string, string> postValueDict, CallBackSuccessDelegate callBackSuccess, CallBackErrorDelegate callBackError, kServer.REQUEST_TYPE requestType = kServer.REQUEST_TYPE.RA, bool isRetryRequest = false)
	{
		if(!Singleton<cErrorHandler>.Instance.connectionError)
		{
			mServerRequestObj request = new mServerRequestObj();
			request.url = Singleton<cServerHelper>.Instance.GetServerUrl() + url;
			request.callBackError = callBackError;
			request.callBackSuccess = callBackSuccess;
			request.postValueDict = postValueDict;
			request.RequestType = requestType;
			request.IsRetryRequest = isRetryRequest;
			request.isPostRequest = true;
			serverRequestQueue.Enqueue(request);
			
			if(serverRequestQueue.Count <= 1)
			{
				ExecuteRequest();
			}
		}
	}

	public void SendJsonRequest(string url, string JsonString, CallBackSuccessDelegate callBackSuccess, CallBackErrorDelegate callBackError, kServer.REQUEST_TYPE requestType = kServer.REQUEST_TYPE.RA, bool isRetryRequest = false)
	{
		if(!Singleton<cErrorHandler>.Instance.connectionError)
		{
			mServerRequestObj request = new mServerRequestObj();
			request.url = Singleton<cServerHelper>.Instance.GetServerUrl() + url;
			request.callBackError = callBackError;
			request.callBackSuccess = callBackSuccess;
			request.postString = JsonString;
			request.RequestType = requestType;
			request.IsRetryRequest = isRetryRequest;
			request.isJasonString = true;
			serverRequestQueue.Enqueue(request);
			
			if(serverRequestQueue.Count <= 1)
			{
				ExecuteRequest();
			}
		}
	}
	
	private void ExecuteRequest()
	{
		if(Singleton<cServerHelper>.Instance.CheckInternet())
		{
			serverRequestObj = serverRequestQueue.Peek() as mServerRequestObj;
			
			// EC and RD requests get a fixed 30 second timeout; all others use
			// GameData.ServerTimeOut.
			if(serverRequestObj.RequestType == kServer.REQUEST_TYPE.EC || serverRequestObj.RequestType == kServer.REQUEST_TYPE.RD)
			{
				requestTimeOut = 30;
			} else {
				requestTimeOut = Singleton<cData>.Instance.GameData.ServerTimeOut;
			}

			if(serverRequestObj.IsRetryRequest)
			{
				// Registering the delegate lets the error dialogs offer Retry, which calls back
				// into RetryRequest for this same head.
				Singleton<cErrorHandler>.Instance.retryRequestDelegate = RetryRequest;
			}
			
			if(serverRequestObj.isJasonString)
			{
				ExecuteJsonRequest();
			}else 
				if(serverRequestObj.isPostRequest)
			{
				ExecutePostRequest();
			} else {
				ExecuteGetRequest();
			}
		} else {
			// Without internet nothing is sent and the queue is kept; the dialog's action either
			// reruns this head or hands over to cLoading.RetryConnection.
			serverRequestObj = serverRequestQueue.Peek() as mServerRequestObj;
			
			if(serverRequestObj.IsRetryRequest)
			{
				Singleton<cErrorDialog>.Instance.ShowInternetError(cErrorDialog.Action.Retry, RetryRequest);
			} else {
				Singleton<cErrorDialog>.Instance.ShowInternetError(cErrorDialog.Action.Reconnect, Singleton<cLoading>.Instance.RetryConnection);
			}
		}
	}
	
	public void ExecuteGetRequest()
	{
		Dictionary <string, string> header = Singleton<cServerHelper>.Instance.GetHeader();
		
		requestStartTime = Time.time;
		if(waitForServerResponseCoroutine != null)
		{
			StopCoroutine(waitForServerResponseCoroutine);
			waitForServerResponseCoroutine = null;
		}
		
		// EC requests are tagged with the UECQ queue id and all others with URQ when the URL
		// parameters are built.
		if(serverRequestObj.RequestType == kServer.REQUEST_TYPE.EC)
		{
			queueID = kServer.ServerQueue.UECQ;
		} else {
			queueID = kServer.ServerQueue.URQ;
		}

		//This is to prevent getting timestamp late when returning from chat.
		if(serverRequestObj.FinalUrl == null)
		{
			// FinalUrl is cached on the request object, so a retry of the same head sends the
			// identical URL instead of rebuilding it.
			serverRequestObj.FinalUrl = Singleton<cServerHelper>.Instance.ServerRequiredParameters(serverRequestObj.url, queueID);
		}

		www = new WWW(serverRequestObj.FinalUrl, null, header);
		requestTimeOutCoroutine = StartCoroutine(RequestTimeOutCoroutine());
		waitForServerResponseCoroutine = StartCoroutine(WaitForServerResponse());
	}
	
	
	public void ExecutePostRequest()
	{
		// cServerHelper encodes the form body; the URL parameters are built from the same
		// dictionary and always use URQ.
		byte[] bytes = Singleton<cServerHelper>.Instance.GetPostValueBytes(serverRequestObj.postValueDict);
		Dictionary <string, string> header = Singleton<cServerHelper>.Instance.GetHeader();
		
		requestStartTime = Time.time;
		if(waitForServerResponseCoroutine != null)
		{
			StopCoroutine(waitForServerResponseCoroutine);
			waitForServerResponseCoroutine = null;
		}

		//This is to prevent getting timestamp late when returning from chat.
		if(serverRequestObj.FinalUrl == null)
		{
			serverRequestObj.FinalUrl = Singleton<cServerHelper>.Instance.ServerRequiredParameters(serverRequestObj.url, serverRequestObj.postValueDict, kServer.ServerQueue.URQ);
		}

		www = new WWW(serverRequestObj.FinalUrl, bytes, header);
		requestTimeOutCoroutine = StartCoroutine(RequestTimeOutCoroutine());
		waitForServerResponseCoroutine = StartCoroutine(WaitForServerResponse());
	}

	public void ExecuteJsonRequest()
	{
		string JsonString = serverRequestObj.postString;
		
		Encoding encoding = (Encoding) new UTF8Encoding();
		// The JSON string is sent as UTF-8 bytes, and its URL parameters are built from the same
		// string.
		byte[] bytes = encoding.GetBytes(JsonString);
		
		Dictionary <string, string> header = Singleton<cServerHelper>.Instance.GetHeader();
		
		requestStartTime = Time.time;
		if(waitForServerResponseCoroutine != null)
		{
			StopCoroutine(waitForServerResponseCoroutine);
			waitForServerResponseCoroutine = null;
		}

		//This is to prevent getting timestamp late when returning from chat.
		if(serverRequestObj.FinalUrl == null)
		{
			serverRequestObj.FinalUrl = Singleton<cServerHelper>.Instance.ServerRequiredParameters(serverRequestObj.url, serverRequestObj.postString, kServer.ServerQueue.URQ);
		}

		www = new WWW(serverRequestObj.FinalUrl, bytes, header);
		requestTimeOutCoroutine = StartCoroutine(RequestTimeOutCoroutine());
		waitForServerResponseCoroutine = StartCoroutine(WaitForServerResponse());
	}
	
	public IEnumerator WaitForServerResponse()
	{
		yield return www;
		
		// A null serverRequestObj means Close ran while the request was in flight, so the reply is
		// ignored.
		if(serverRequestObj == null)
		{
			yield break;
		}
		
		// The timeout watcher is stopped before validation so it cannot fire on a completed
		// request.
		StopCoroutine(requestTimeOutCoroutine);
		
		Dictionary<string,object> dictionary = Singleton<cErrorHandler>.Instance.GetValidatedDictionary(www);
		www.Dispose();
		// Clearing www also makes a timeout loop that is still running exit on its next poll.
		www = null;
		
		if(dictionary != null)
		{
			if(serverRequestObj.IsRetryRequest && Singleton<cErrorHandler>.Instance.retryRequestDelegate != null)
			{
				//Remove retry request delegate. Since this request has been successful we want to prevent this from requesting again.
				Singleton<cErrorHandler>.Instance.retryRequestDelegate = null;
				
				//Close retry loading text as well
				Singleton<SNSLoader>.Instance.Hide();
			}

			// The callback runs before Dequeue, so a request enqueued inside it sees Count 2 and
			// waits. Example: head A succeeds, its callback enqueues B (count 2), A is dequeued
			// (count 1), and B starts from the ExecuteRequest call below.
			serverRequestObj.callBackSuccess(dictionary);
			
			serverRequestQueue.Dequeue();

			if(serverRequestQueue.Count > 0)
			{
				ExecuteRequest();
			}
			
		} else {
			//Prevent this from closing retry request as well.

			if(!serverRequestObj.IsRetryRequest)
			{
				// Drops every queued request; later sends are still refused while connectionError
				// stays set.
				Close();
			}
		}
	}
	
	private IEnumerator RequestTimeOutCoroutine()
	{
		while(true)
		{
			//Check timeout every 0.1 sec
			yield return new WaitForSeconds(0.1f);
			// www is null once the response has been handled, which ends the loop.
			if(www == null)
			{
				break;
			}
			// Example: a request started at Time.time 5.0 with a 10 second limit is cut at the
			// first poll after 15.0, around 15.1.
			if(!www.isDone && Time.time - requestStartTime > requestTimeOut)
			{
				serverRequestObj = serverRequestQueue.Peek() as mServerRequestObj;

				if(waitForServerResponseCoroutine != null)
				{
					StopCoroutine(waitForServerResponseCoroutine);
					waitForServerResponseCoroutine = null;
				}
				
				//check whether request is initial request, retry to show connecting dialog. if not close, this has been done when initial request faild.
				if(serverRequestObj.IsRetryRequest)
				{
					Singleton<cErrorDialog>.Instance.ShowInternetError(cErrorDialog.Action.Retry, RetryRequest);
				} else {
					//Close connecting dialog
					Close();
					// Close has nulled serverRequestObj, but www is still set, so its URL and
					// error can still be reported; RequestTimeOut then sets connectionError.
					Singleton<cErrorHandler>.Instance.RequestTimeOut(www.url, www.error);
				}
				
				break;
			}
		}
	}

	/// <summary>
	/// Clears connectionError so sends are accepted again, shows the loader and resends the current
	/// head; the queue must still hold that head.
	/// </summary>
	public void RetryRequest()
	{
		Singleton<cErrorHandler>.Instance.connectionError = false;
		Singleton<SNSLoader>.Instance.Show(false);

		if(waitForServerResponseCoroutine != null)
		{
			StopCoroutine(waitForServerResponseCoroutine);
			waitForServerResponseCoroutine = null;
		}

		ExecuteRequest();
	}
	
	/// <summary>
	/// Hides the loader and drops the in-flight request and every queued one by replacing the
	/// queue.
	/// </summary>
	public void Close()
	{
		Singleton<SNSLoader>.Instance.Hide();
		serverRequestObj = null;
		serverRequestQueue = new Queue();
	}
	
	public delegate void CallBackSuccessDelegate(Dictionary<string, object> dictionary);
	public delegate void CallBackErrorDelegate();
}
