/// <summary>
/// Kinds of townspeople walking around the player's town.
/// </summary>
public enum DenizenType
{
	Peasant,
	Soldier,
	Dragon
}
