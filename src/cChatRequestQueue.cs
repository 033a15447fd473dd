using System.Collections.Generic;

/// <summary>
/// Hands cChatService's chat requests to cServerChatQueue, the chat's own single-flight server
/// queue. A receive reply gets the "isFirstRequest" flag of its request added before it is passed on.
/// </summary>
public class cChatRequestQueue : Singleton<cChatRequestQueue>
{
	protected cChatRequestQueue()
	{
	}

	/// <summary>
	/// True while the chat server queue still holds a request; it is emptied by the last answer
	/// or by a failure.
	/// </summary>
	public bool IsBusy
	{
		get { return Singleton<cServerChatQueue>.Instance.chatMessageRequestQueue.Count > 0; }
	}

	public void EnqueueReceiveMessagesRequest(string path, cServer.CallBackSuccessDelegate onSuccess, cServer.CallBackErrorDelegate onFailure, bool isFirstRequest)
	{
		Singleton<cServerChatQueue>.Instance.addToGetChatMessageQueue(path,
			delegate(Dictionary<string, object> jsonData) {
				jsonData[kChat.FIRST_REQUEST] = isFirstRequest;
				onSuccess(jsonData);
			},
			onFailure);
	}

	public void EnqueueSendMessagesRequest(string path, Dictionary<string, string> data, cServer.CallBackSuccessDelegate onSuccess, cServer.CallBackErrorDelegate onFailure)
	{
		Singleton<cServerChatQueue>.Instance.addToSendChatMessageQueue(path, data, onSuccess, onFailure);
	}

	public void EnqueueReportUserRequest(string path, Dictionary<string, string> data, cServer.CallBackSuccessDelegate onSuccess, cServer.CallBackErrorDelegate onFailure)
	{
		Singleton<cServerChatQueue>.Instance.addToSendChatMessageQueue(path, data, onSuccess, onFailure);
	}
}
