/*
 * Builds fetch, send and report requests keyed by the player's UniqueId and hands them to the
 * cChatRequestQueue singleton. Success callbacks pass the response dictionaries on to the matching
 * cChat methods, and failure callbacks do nothing. Fetching has separate endpoints for the first
 * request and for later ones. The first-request flag comes back in the response and decides which
 * cChat processing path runs.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;

public class cChatService : Singleton<cChatService>
{
    /// <summary>
    /// Read on every use, so it always reflects the current GameData.
    /// </summary>
    private string uniqueId { get { return Singleton<cData>.Instance.GameData.UniqueId; } }

    public cChatService()
    {

    }

    public void Init()
    {

    }

    public void ReceiveMessages(bool isFirstRequest = false)
    {
        // Only the endpoint suffix differs between the first fetch and later ones; the flag also
        // goes to the queue so it can be echoed back.
        string api = isFirstRequest ? "5002" : "5003";

        var path = "chat/get_messages/" + uniqueId + "/" + api;

        Singleton<cChatRequestQueue>.Instance.EnqueueReceiveMessagesRequest(
            path,
            OnReceiveMessagesSuccess,
            OnReceiveMessagesFailure,
            isFirstRequest
            );
    }

    public void SendMessages(SNS.ChatType type, string message)
    {
        var data = new Dictionary<string, string>();
        // The channel is sent as the ChatType's integer value written as a string.
        data.Add("channel", ((int)type).ToString());
        data.Add("msg", message);
        data.Add("uid", uniqueId);

        Singleton<cChatRequestQueue>.Instance.EnqueueSendMessagesRequest(
            "chat/set_message/",
            data,
            OnSendMessagesSuccess,
            OnSendMessagesFailure
            );
    }

    public void ReportUser(string username)
    {
        var data = new Dictionary<string, string>();
        data.Add("player_name", username);
        data.Add("uid", uniqueId);

        Singleton<cChatRequestQueue>.Instance.EnqueueReportUserRequest(
            "chat/chat_report_user/",
            data,
            OnReportUserSuccess,
            OnReportUserFaliure
            );
    }

    private void OnReceiveMessagesSuccess(Dictionary<string, object> jsonData)
    {
        // The response must contain an isFirstRequest boolean; GetValue casts directly, so a
        // missing key or a non-bool value throws here.
        bool isFirstRequest = jsonData.GetValue<bool>("isFirstRequest");

        if (isFirstRequest)
        {
            Singleton<cChat>.Instance.ProcessReceivedMessagesForFirstRequest(jsonData);
        }
        else
        {
            Singleton<cChat>.Instance.ProcessReceivedMessages(jsonData);
        }
    }

    private void OnReceiveMessagesFailure()
    {
    }

    private void OnSendMessagesSuccess(Dictionary<string, object> jsonData)
    {
        Singleton<cChat>.Instance.ProcessSentMessages(jsonData);
    }

    private void OnSendMessagesFailure()
    {
    }

    private void OnReportUserSuccess(Dictionary<string,object> jsonData)
    {
        Singleton<cChat>.Instance.OnReportUserSuccess(jsonData);
    }

    private void OnReportUserFaliure()
    {

    }
}
