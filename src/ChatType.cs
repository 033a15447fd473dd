namespace SNS
{
	/// <summary>
	/// The chat channels; the values are the server's channel numbers (GSV_CHAT_CHANNEL_GLOBAL and
	/// GSV_CHAT_CHANNEL_GUILD), sent as they are by cChatService.
	/// </summary>
	public enum ChatType
	{
		Global = kServer.GSV_CHAT_CHANNEL_GLOBAL,
		Alliance = kServer.GSV_CHAT_CHANNEL_GUILD
	}
}
