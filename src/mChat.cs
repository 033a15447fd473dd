/*
 * Chat state for the global and alliance channels, each split into displayed messages, capped at
 * maxMessageCount, and messages not yet displayed.
 */
using UnityEngine;
using System.Collections.Generic;

public class mChat
{

	public mChat(int maxMessageCount)
	{
		this.displayedGlobalMessages = new SizeLimitedList<mChatMessage>(maxMessageCount);
		// Undisplayed lists only start at that capacity; they can grow beyond it.
		this.undisplayedGlobalMessages = new List<mChatMessage>(maxMessageCount);

		this.displayedAllianceMessages = new SizeLimitedList<mChatMessage>(maxMessageCount);
		this.undisplayedAllianceMessages = new List<mChatMessage>(maxMessageCount);
	}



	public SizeLimitedList<mChatMessage> displayedGlobalMessages;
	public List<mChatMessage> undisplayedGlobalMessages;

	public SizeLimitedList<mChatMessage> displayedAllianceMessages;
	public List<mChatMessage> undisplayedAllianceMessages;

}
