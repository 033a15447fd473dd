// Stand-in for the iso engine library's IsoObject: an object placed on the map, its tiles, sprite and game data.
using System.Collections.Generic;
using UnityEngine;

public class IsoObject
{
    public int itemID;
    public object userData;
    public Vector3 locationOnMap;
    public Vector2 size = new Vector2(1f, 1f);
    public bool flipped;
    public CCSprite sprite;
    public Vector2 spriteOffset;
    public List<object> pivotRows = new List<object> { new List<object> { 1 } };
    public bool isDownloadedImage;
    public Dictionary<string, object> spriteFileName = new Dictionary<string, object>();
    public bool iAmTouched;

    public bool contains(IsoTile tile)
    {
        return tile != null
            && tile.x >= locationOnMap.x && tile.x < locationOnMap.x + size.x
            && tile.y >= locationOnMap.y && tile.y < locationOnMap.y + size.y;
    }

    // Sprites are not drawn, so a touch never lands on one.
    public bool ClickWithinSpriteOffset(Vector2 touchPosition)
    {
        return false;
    }
}

// The ghost shown while an object is moved: the object, where it would go and whether it fits there.
public class IsoGhostBox
{
    public IsoObject isoObject;
    public Vector2 position;
    public bool isValid = true;
    public CCSprite sprite;

    public IsoGhostBox(IsoObject isoObject)
    {
        this.isoObject = isoObject;
        sprite = isoObject.sprite;
    }

    public bool ClickWithinSpriteOffset(Vector2 touchPosition)
    {
        return isoObject.ClickWithinSpriteOffset(touchPosition);
    }
}
