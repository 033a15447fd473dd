// Stand-in for the iso engine library's IsoTile: one map cell, its grid place and its position in the map layer.
using UnityEngine;

public class IsoTile
{
    public int x;
    public int y;
    public Vector2 position;

    public IsoTile(int x, int y, Vector2 position)
    {
        this.x = x;
        this.y = y;
        this.position = position;
    }
}
