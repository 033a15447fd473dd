/*
 * Abstract base of every chat message: id, text and timestamp, with each subclass reporting its
 * kind through messageType.
 */
using System;

public abstract class mChatMessage
{
	/// <summary>
	/// Leaves the fields empty for subclasses that fill them from JSON.
	/// </summary>
	public mChatMessage ()
	{
		this.messageId = null;
		this.messageContent = null;
		this.timestamp = new DateTime ();
	}

	public mChatMessage (string messageId, string messageContent, DateTime timestamp)
	{
		this.messageId = messageId;
		this.messageContent = messageContent;
		this.timestamp = timestamp;
	}
	
	public abstract ChatMessageType messageType {get;}
	
	public string messageId;
	public string messageContent;
	public DateTime timestamp;

}
