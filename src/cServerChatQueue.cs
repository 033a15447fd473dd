/*
 * Runs chat requests one at a time through a FIFO queue kept apart from cServer's queue. Replies
 * pass through cErrorHandler like other requests, and a successful head is dequeued after its
 * callback before the next one starts. There is no timeout or retry: a failed reply or missing
 * internet drops the whole queue. Enqueueing is refused while connectionError is set, so a failure
 * seen by either queue blocks chat too.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using fastJSON;
using UnityEngine;

public class cServerChatQueue : Singleton<cServerChatQueue>
{
	private mServerRequestObj serverRequestObj;
	public Queue chatMessageRequestQueue = new Queue();

	public void addToGetChatMessageQueue(string url, cServer.CallBackSuccessDelegate callBackSuccess, cServer.CallBackErrorDelegate callBackError)
	{
		if(!Singleton<cErrorHandler>.Instance.connectionError)
		{
			mServerRequestObj request = new mServerRequestObj();
			request.url = Singleton<cServerHelper>.Instance.GetServerUrl() + url;
			request.callBackError = callBackError;
			request.callBackSuccess = callBackSuccess;
			chatMessageRequestQueue.Enqueue(request);
			
			// Count <= 1 after Enqueue means nothing was in flight, so this request starts
			// immediately.
			if(chatMessageRequestQueue.Count <= 1)
			{
				ExecuteRequest();
			}
		}
	}
	
	public void addToSendChatMessageQueue(string url, Dictionary<string, string> postDict, cServer.CallBackSuccessDelegate callBackSuccess,  cServer.CallBackErrorDelegate callBackError)
	{
		if(!Singleton<cErrorHandler>.Instance.connectionError)
		{
			mServerRequestObj request = new mServerRequestObj();
			request.url = Singleton<cServerHelper>.Instance.GetServerUrl() + url;
			request.callBackError = callBackError;
			request.callBackSuccess = callBackSuccess;
			request.postValueDict = postDict;
			request.isPostRequest = true;
			chatMessageRequestQueue.Enqueue(request);
			
			if(chatMessageRequestQueue.Count <= 1)
			{
				ExecuteRequest();
			}
		}
	}
	
	/// <summary>
	/// With no internet nothing runs and the whole chat queue is discarded.
	/// </summary>
	private void ExecuteRequest()
	{
		if(Singleton<cServerHelper>.Instance.CheckInternet())
		{
			serverRequestObj = chatMessageRequestQueue.Peek() as mServerRequestObj;
			
			if(serverRequestObj.isPostRequest)
			{
				ExecutePostRequest();
			} else {
				ExecuteGetRequest();
			}
		} else {
			serverRequestObj = null;
			chatMessageRequestQueue = new Queue();
		}
	}
	
	public void ExecuteGetRequest()
	{
		Dictionary <string, string> header = Singleton<cServerHelper>.Instance.GetHeader();
		
		// The URL parameters are rebuilt on every execution; unlike cServer, nothing is cached on
		// the request.
		WWW www = new WWW(Singleton<cServerHelper>.Instance.ServerRequiredParameters(serverRequestObj.url, kServer.ServerQueue.URQ), null, header);
		StartCoroutine (WaitForServerResponse(www));
	}
	
	public void ExecutePostRequest()
	{
		byte[] bytes = Singleton<cServerHelper>.Instance.GetPostValueBytes(serverRequestObj.postValueDict);
		Dictionary <string, string> header = Singleton<cServerHelper>.Instance.GetHeader();
		
		WWW www = new WWW(Singleton<cServerHelper>.Instance.ServerRequiredParameters(serverRequestObj.url, serverRequestObj.postValueDict, kServer.ServerQueue.URQ), bytes, header);
		StartCoroutine (WaitForServerResponse(www));
	}
	
	public IEnumerator WaitForServerResponse(WWW www)
	{
		yield return www;
		
		// A failure here still shows the error dialog and sets connectionError through
		// cErrorHandler.
		Dictionary<string,object> dictionary = Singleton<cErrorHandler>.Instance.GetValidatedDictionary(www);
		www.Dispose();
		
		if(dictionary != null)
		{
			// As in cServer, the callback runs before Dequeue, so requests added by the callback
			// queue behind the next one.
			serverRequestObj.callBackSuccess(dictionary);
			
			chatMessageRequestQueue.Dequeue();
			
			if(chatMessageRequestQueue.Count > 0 && chatMessageRequestQueue.Count > 0)
			{
				ExecuteRequest();
			}
		} else {
			// Any validation failure drops the head and all queued chat requests; nothing is
			// resent.
			serverRequestObj = null;
			chatMessageRequestQueue = new Queue();
		}
	}
	
	public delegate void CallBackSuccessDelegate(Dictionary<string, object> dictionary);
	public delegate void CallBackErrorDelegate();
}
