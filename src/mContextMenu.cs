/// <summary>
/// Holds a username, null by default, and a level, zero by default.
/// </summary>
public class mContextMenu {
	public string username = null;
	public int level = 0;
}
