// Stand-in for the iso engine library's geometry helpers (Geometry, CGPoint, CGSize, isoTiles, IsoMapDefinition).
using UnityEngine;

public struct CGPoint
{
    public float x;
    public float y;

    public CGPoint(float x, float y)
    {
        this.x = x;
        this.y = y;
    }
}

public struct CGSize
{
    public float width;
    public float height;

    public CGSize(float width, float height)
    {
        this.width = width;
        this.height = height;
    }
}

public static class Geometry
{
    public static CGPoint CGPointMakeFromVector2(Vector2 v)
    {
        return new CGPoint(v.x, v.y);
    }
}

// Size in pixels of one diamond tile of the map.
public static class isoTiles
{
    public static float tileWidth = 128f;
    public static float tileHeight = 64f;
}

public static class IsoMapDefinition
{
    public const float MAP_TILE_X_OFFSET = 64f;
}
