/*
 * Simulates a chat backend inside the client. A coroutine fills an in-memory list with JSON
 * message objects, and SendResponse answers two request names with signed JSON strings built from
 * that list. ReceiveMessages hands out only the entries added since its previous call, tracked by
 * a single cursor. SendMessages appends the player's text as a new entry. Start calls Init, which
 * starts the generator, and every generated entry takes its id from one static counter.
 */
using UnityEngine;
using System.Text;
using System;
using System.Collections;
using System.Collections.Generic;

public class ChatServer : Singleton<ChatServer>
{
	public const int        MIN_MESSAGE_WORDS           = 1;
	public const int        MAX_MESSAGE_WORDS           = 25;
	public const float      MIN_MESSAGE_INTERVAL        = .5f;
	public const float      MAX_MESSAGE_INTERVAL        = 20.0f;
	public const int        MIN_MESSAGE_PHRASES         = 1;
	public const int        MAX_MESSAGE_PHRASES         = 4;
	
	/// <summary>
	/// Static, so ids keep rising across instances and never reset while the app runs; the first
	/// entry the generator adds is "chat_0".
	/// </summary>
	private static int      nextMessageId               = 0;
	/// <summary>
	/// USERNAMES, LEVELS and VIP_TIERS are parallel arrays read at the same index, so they must
	/// keep equal lengths (eight entries each) or a random pick can go out of range.
	/// </summary>
	public static readonly string[] USERNAMES           = { "Rowan", "JohnSnow", "DeathStroke", "Chachu", "command", "林语", "卑诗省运", "陈静" };
	public static readonly string[] LEVELS              = { "200", "10", "100", "34", "45", "12", "12", "80" };
	public static readonly int[] VIP_TIERS              = { 15, 1, 10, 0, 0, 0, 2, 4 };
	private static readonly System.Random RANDOM        = new System.Random();
	private List<string> _globalMessageDatabase         = new List<string>();
	/// <summary>
	/// Index of the last list entry already returned by ReceiveMessages; -1 means nothing has been
	/// sent yet, so the first call starts at entry 0.
	/// </summary>
	private int lastSentMessagesIndex                   = -1;
	
	// Use this for initialization
	public void Init ()
	{
		// Each call starts another generator loop, so calling Init more than once adds another
		// greeting and doubles the posting rate.
		StartCoroutine(GenerateMessages());
	}
	
	public string SendResponse(string url, string message)
	{
		// Request names are matched exactly; the message argument is only used by "SendMessages",
		// and any other name yields an empty string.
		if(url == "ReceiveMessages")
		{
			return ReceiveMessages();
		}
		else if(url == "SendMessages")
		{
			return SendMessages(message);
		}
		return string.Empty;
	}

	void Start()
	{
		Init();
	}
	
	private string nextRandomMessage {
		get {
			// The upper bound of Random.Next is exclusive, so adding 1 gives 1 to 4 phrases
			// inclusive.
			int sentenceCount = RANDOM.Next(MIN_MESSAGE_PHRASES, MAX_MESSAGE_PHRASES + 1);
			return SentenceGenerator.GetSentence(sentenceCount);
		}
	}

	private string ReceiveMessages()
	{
		int messagesCount = _globalMessageDatabase.Count;			
		StringBuilder sb = new StringBuilder("{");
		sb.Append("\"i372\":[");
		// Example: with 5 entries and lastSentMessagesIndex 1, entries 2, 3 and 4 are joined with
		// commas; when nothing is new the array stays empty.
		for(int index = lastSentMessagesIndex + 1; index < messagesCount; index++)
		{
			sb.Append(_globalMessageDatabase[index]);
			if(index < messagesCount - 1)
			{
				sb.Append(",");
			}
		}
		sb.Append("],");
		
		sb.Append("\"i788\":[],");
		sb.Append("\"i534\":[],");
		sb.Append("\"i8\":\"5005\"");
		// The signature is computed over the whole text built so far, including the trailing
		// "signature=", and appended after it.
		sb.Append("}signature=");
		sb.Append(Singleton<cServerHelper>.Instance.GenerateSignatureServerToClient(sb.ToString()));
		// The cursor moves to the last entry seen now, so entries the coroutine adds later go out
		// on the next call.
		lastSentMessagesIndex = messagesCount - 1;
	
		return sb.ToString();
	}
	
	private string SendMessages(string message)
	{
		// Player messages are posted under the first fake user, and backslashes and quotes in the
		// text are escaped before it is placed into the JSON.
		message = (message ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"");
		message = GenerateUserMessage(USERNAMES[0], LEVELS[0], VIP_TIERS[0], message);
		// The reply carries only the fixed "i8" field and a signature; the new entry reaches the
		// client through a later ReceiveMessages call.
		_globalMessageDatabase.Add(message);
		              
		StringBuilder sb = new StringBuilder("{");
		sb.Append("\"i8\":\"5005\"");
		sb.Append("}signature=");
		sb.Append(Singleton<cServerHelper>.Instance.GenerateSignatureServerToClient(sb.ToString()));
		
		return sb.ToString();
	}
	
	private IEnumerator GenerateMessages ()
	{
		// The greeting and system notice are added once, before the first random post, so they are
		// always the first two entries.
		_globalMessageDatabase.Add(GenerateGreetingsMessage());
		_globalMessageDatabase.Add(GenerateSystemMessage()); 
		while(true)
		{
			string message = GenerateUserMessage();
			_globalMessageDatabase.Add(message);
			
			// NextDouble is in [0, 1), so the wait spans 0.5 up to just under 20 seconds: 0.0
			// gives 0.5 s and 0.5 gives 10.25 s.
			float seconds = (float)(RANDOM.NextDouble() * (MAX_MESSAGE_INTERVAL - 0.5) + 0.5);
			yield return new WaitForSeconds(seconds);
		}
	}

	private string GenerateUserMessage()
	{
		// One index is used for all three arrays, so a name keeps its own level and tier.
		int index = RANDOM.Next(USERNAMES.Length);
		return GenerateUserMessage(USERNAMES[index], LEVELS[index], VIP_TIERS[index], nextRandomMessage);
	}
	
	/// <summary>
	/// Values are concatenated into the JSON as they are: the tier is written as a bare number and
	/// the others as quoted strings, so any quotes or backslashes must be escaped by the caller, as
	/// SendMessages does.
	/// </summary>
	private string GenerateUserMessage(string username, string level, int vipTier, string message)
	{
		StringBuilder sb = new StringBuilder("{");
		sb.Append("\"i780\":\"chat_" + (nextMessageId++) + "\",");
		sb.Append("\"i31\":\"" + username + "\",");
		sb.Append("\"i28\":\"" + level + "\",");
		sb.Append("\"i3290\":" + vipTier + ",");
		sb.Append("\"i371\":\"" + message + "\",");
		sb.Append("\"i59\":\"" + GlobalUtils.ConvertToUnixEpoch(DateTime.UtcNow) + "\"}");
		
		return sb.ToString();
	}
	
	private string GenerateSystemMessage()
	{
		StringBuilder sb = new StringBuilder("{");
		sb.Append("\"i447\":\"2\",");
		sb.Append("\"i780\":\"chat_" + (nextMessageId++) + "\",");
		sb.Append("\"i371\":{");
		sb.Append("\"i3331\":{");
		sb.Append("\"lang_english\":\"To report inappropriate behavior, tap on the offending message and choose ''Report''.\",");
		sb.Append("\"lang_chinese\":\"To report inappropriate behavior, tap on the offending message and choose ''Report''.\"");
		sb.Append("}");
		sb.Append("},");
		sb.Append("\"i59\":\"" + GlobalUtils.ConvertToUnixEpoch(DateTime.UtcNow) + "\"}");
		
		return sb.ToString();
	}
	
	private string GenerateGreetingsMessage()
	{
		StringBuilder sb = new StringBuilder("{");
		sb.Append("\"i448\":\"2\",");
		sb.Append("\"i780\":\"chat_" + (nextMessageId++) + "\",");
		sb.Append("\"i371\":{");
		sb.Append("\"lang_english\":\"Welcome to the global chat.\n\nPlease be respectful and polite towards others. Offensive behavior is not tolerated.\n\nDo not share any private information (email, phone number, address, passwords)!\",");
		sb.Append("\"lang_chinese\":\"Welcome to the global chat.\n\nPlease be respectful and polite towards others. Offensive behavior is not tolerated.\n\nDo not share any private information (email, phone number, address, passwords)!.\"");
		sb.Append("},");
		sb.Append("\"i59\":\"" + GlobalUtils.ConvertToUnixEpoch(DateTime.UtcNow) + "\"}");
		
		return sb.ToString();
	}
}
