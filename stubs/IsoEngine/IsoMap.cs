// Stand-in for the iso engine library's IsoMap: a grid of diamond tiles; tile (x, y) sits at
// ((x - y) * tileWidth / 2, -(x + y) * tileHeight / 2) in the map layer, tile (0, 0) on top.
using UnityEngine;

public class IsoMap
{
    public int columns;
    public int rows;
    public float mapWidth;
    public float mapHeight;
    private readonly IsoTile[,] tiles;

    public IsoMap(int columns, int rows)
    {
        this.columns = columns;
        this.rows = rows;
        mapWidth = (columns + rows) * isoTiles.tileWidth / 2f;
        mapHeight = (columns + rows) * isoTiles.tileHeight / 2f;
        tiles = new IsoTile[columns, rows];
        for (int x = 0; x < columns; x++)
            for (int y = 0; y < rows; y++)
                tiles[x, y] = new IsoTile(x, y, new Vector2((x - y) * isoTiles.tileWidth / 2f, -(x + y) * isoTiles.tileHeight / 2f));
    }

    public IsoTile getTileAt(int x, int y)
    {
        if (x < 0 || y < 0 || x >= columns || y >= rows)
            return null;
        return tiles[x, y];
    }

    // Lower on the map is nearer the camera.
    public float getZOrderForLoc(float x, float y)
    {
        return y;
    }

    public IsoTile getTileForTouchLocation(Vector2 location)
    {
        float a = location.x / (isoTiles.tileWidth / 2f);
        float b = -location.y / (isoTiles.tileHeight / 2f);
        return getTileAt(Mathf.RoundToInt((a + b) / 2f), Mathf.RoundToInt((b - a) / 2f));
    }
}
