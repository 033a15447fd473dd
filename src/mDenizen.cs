using System.Collections.Generic;

/// <summary>
/// State of one townsperson: its type, sprite, the tile it stands on, where it is heading and the
/// path it is walking.
/// </summary>
public class mDenizen
{
	public DenizenType denizenType;
	public DenizenState state = DenizenState.Idle;
	public CCSprite sprite;

	public bool hasFlight;
	public bool hasShadow;
	public float tileMovementTime;
	public float heightOffset;

	public Coordinates currentTile;
	public Coordinates goalTile;
	public List<Coordinates> path;

	public mDenizen(DenizenType denizenType, Coordinates startTile)
	{
		this.denizenType = denizenType;
		hasFlight = kDenizen.FLYING_DENIZENS.Contains(denizenType);
		hasShadow = hasFlight;
		tileMovementTime = hasFlight ? kDenizen.FLIGHT_TILE_MOVEMENT_TIME : kDenizen.GROUND_TILE_MOVEMENT_TIME;
		heightOffset = hasFlight ? kDenizen.FLIGHT_HEIGHT_OFFSET : 0f;
		currentTile = startTile;
	}
}
