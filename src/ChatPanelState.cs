/// <summary>
/// The values are those of the chat panel animator's "Open" integer.
/// </summary>
public enum ChatPanelState
{
	Hidden = 0,
	Closed = 1,
	Open = 2
}
