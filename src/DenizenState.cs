/// <summary>
/// What a denizen is doing: standing, or walking one tile in one of the four map directions.
/// </summary>
public enum DenizenState
{
	Idle,
	MoveUpLeft,
	MoveDownLeft,
	MoveDownRight,
	MoveUpRight
}
