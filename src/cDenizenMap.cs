using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The townspeople: the path-finding maps of the town (tiles under buildings are blocked on the
/// ground, every tile is open in the air) and the denizens walking on them.
/// </summary>
public class cDenizenMap : Singleton<cDenizenMap>
{
	public int[,] groundMap;
	public int[,] flightMap;

	private List<Denizen> denizens = new List<Denizen>();

	protected cDenizenMap ()
	{
	}

	/// <summary>
	/// Rebuilds the maps from the objects on the town map and puts the denizens on random walkable
	/// tiles. Does nothing while there is no town map; old denizens are removed first.
	/// </summary>
	public void CreateDenizens ()
	{
		DestroyDenizens ();
		if (Singleton<cIso>.Instance.isoLib == null || Singleton<cIso>.Instance.isoLib.theIsoView == null || Singleton<cIso>.Instance.isoLib.theIsoView.theIsoMap == null) {
			return;
		}
		BuildMaps (Singleton<cIso>.Instance.isoLib.theIsoView);

		foreach (KeyValuePair<DenizenType, int> pair in kDenizen.DENIZEN_COUNTS) {
			for (int i = 0; i < pair.Value; i++) {
				bool flying = kDenizen.FLYING_DENIZENS.Contains (pair.Key);
				List<Coordinates> tiles = flying ? GetWalkableFlightTiles () : GetWalkableGroundTiles ();
				if (tiles.Count == 0) {
					continue;
				}
				Coordinates start = tiles [Random.Range (0, tiles.Count)];
				CreateDenizen (new mDenizen (pair.Key, start));
			}
		}
	}

	public void DestroyDenizens ()
	{
		foreach (Denizen denizen in denizens) {
			if (denizen != null) {
				denizen.StopAllCoroutines ();
				Object.Destroy (denizen.gameObject);
			}
		}
		denizens.Clear ();
	}

	public List<Coordinates> GetWalkableGroundTiles ()
	{
		return GetWalkableTiles (groundMap);
	}

	public List<Coordinates> GetWalkableFlightTiles ()
	{
		return GetWalkableTiles (flightMap);
	}

	private List<Coordinates> GetWalkableTiles (int[,] map)
	{
		List<Coordinates> tiles = new List<Coordinates> ();
		if (map == null) {
			return tiles;
		}
		for (int x = 0; x < map.GetLength (0); x++) {
			for (int y = 0; y < map.GetLength (1); y++) {
				if (map [x, y] != kDenizen.BLOCKED_TILE) {
					tiles.Add (new Coordinates (x, y));
				}
			}
		}
		return tiles;
	}

	/// <summary>
	/// Grounds (floors) can be walked on; every other object blocks the tiles it covers.
	/// </summary>
	private void BuildMaps (IsoView isoView)
	{
		IsoMap isoMap = isoView.theIsoMap;
		groundMap = new int[isoMap.columns, isoMap.rows];
		flightMap = new int[isoMap.columns, isoMap.rows];
		for (int x = 0; x < isoMap.columns; x++) {
			for (int y = 0; y < isoMap.rows; y++) {
				groundMap [x, y] = kDenizen.WALKABLE_TILE;
				flightMap [x, y] = kDenizen.WALKABLE_TILE;
			}
		}

		foreach (IsoObject isoObject in isoView.isoObjects) {
			mIsoObjectExt item = isoObject.userData as mIsoObjectExt;
			if (item != null && item.ItemType == kServer.TYPE_GROUNDS) {
				continue;
			}
			for (int x = (int)isoObject.locationOnMap.x; x < isoObject.locationOnMap.x + isoObject.size.x; x++) {
				for (int y = (int)isoObject.locationOnMap.y; y < isoObject.locationOnMap.y + isoObject.size.y; y++) {
					if (x >= 0 && y >= 0 && x < isoMap.columns && y < isoMap.rows) {
						groundMap [x, y] = kDenizen.BLOCKED_TILE;
					}
				}
			}
		}
	}

	private void CreateDenizen (mDenizen model)
	{
		IsoMap isoMap = Singleton<cIso>.Instance.isoLib.theIsoView.theIsoMap;
		CCSprite sprite = CCSprite.spriteWithCollectionData (kDenizen.DENIZEN_COLLECTION, kDenizen.DENIZEN_SPRITE_PREFIX + model.denizenType, false);
		sprite.gameObject.AddComponent<tk2dSpriteAnimator> ();
		if (model.hasShadow) {
			CCSprite shadow = CCSprite.spriteWithCollectionData (kDenizen.DENIZEN_COLLECTION, kDenizen.SHADOW_SPRITE_NAME, false);
			shadow.gameObject.AddComponent<tk2dSpriteAnimator> ();
			shadow.transform.parent = sprite.transform;
			shadow.transform.localPosition = new Vector3 (0f, -model.heightOffset, 0f);
		}
		sprite.transform.parent = gState.world.isoLayer.transform;
		sprite.transform.localScale = Vector3.one;

		IsoTile tile = isoMap.getTileAt (model.currentTile.x, model.currentTile.y);
		sprite.setX (tile.position.x);
		sprite.setY (tile.position.y + model.heightOffset);
		sprite.setZOrder (isoMap.getZOrderForLoc (tile.position.x, tile.position.y));
		model.sprite = sprite;

		Denizen denizen = sprite.gameObject.AddComponent<Denizen> ();
		denizen.denizenModel = model;
		denizens.Add (denizen);
		denizen.SelectState ();
	}
}
