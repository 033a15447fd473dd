/*
 * System chat message, built directly or from a JSON dictionary whose text sits two dictionaries
 * deep, under the content entry and then its "i3331" entry; only the English translation is kept.
 */
using System;
using System.Collections.Generic;

public class mSystemMessage : mChatMessage
{
	public mSystemMessage (string messageId, string messageContent, DateTime timestamp) : base (messageId, messageContent, timestamp)
	{
	}

	public mSystemMessage(Dictionary<string,object> jsonData)
	{
		Dictionary<string, object> systemMessageContentDict = JsonUtils.GetValue <Dictionary<string, object>>(jsonData, "i371");
		Dictionary<string, object> systemMessageContentNotifDict = JsonUtils.GetValue <Dictionary<string, object>>(systemMessageContentDict, "i3331");
		messageContent = JsonUtils.GetValue <string>(systemMessageContentNotifDict, "lang_english");
		
		// The timestamp is read as a double here, not parsed from a string as in greetings.
		double creationTimestamp = JsonUtils.GetValue<double>(jsonData, "i59");
		timestamp = GlobalUtils.ConvertFromUnixEpoch(creationTimestamp);
	}

	public override ChatMessageType messageType
	{
		get
		{
			return ChatMessageType.System;
		}
	}

}
