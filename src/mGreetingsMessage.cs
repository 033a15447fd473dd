/*
 * Greeting chat message, built directly or from a JSON dictionary whose content entry is a nested
 * dictionary of translations, of which only the English text is kept.
 */
using System;
using System.Collections.Generic;

public class mGreetingsMessage : mChatMessage
{
	public mGreetingsMessage (string messageId, string messageContent, DateTime timestamp) : base (messageId, messageContent, timestamp)
	{
	}

	public mGreetingsMessage(Dictionary<string,object> jsonData)
	{
		Dictionary<string, object> greetMessageContentDict = JsonUtils.GetValue <Dictionary<string, object>>(jsonData, "i371");
		messageContent = JsonUtils.GetValue <string>(greetMessageContentDict, "lang_english");
		
		// Here the timestamp arrives as a string and is parsed to double first, so a non-numeric
		// value throws.
		double creationTimestamp = double.Parse(JsonUtils.GetValue<string>(jsonData, "i59"));
		timestamp = GlobalUtils.ConvertFromUnixEpoch(creationTimestamp);
	}

	public override ChatMessageType messageType
	{
		get
		{
			return ChatMessageType.Greetings;
		}
	}

}
