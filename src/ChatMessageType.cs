/// <summary>
/// The kinds of chat rows; each has its own cell.
/// </summary>
public enum ChatMessageType
{
	User,
	Alliance,
	Announcement,
	Greetings,
	System
}
