// Stand-in for 2D Toolkit's tk2dSpriteDefinition and tk2dSpriteCollectionData: a sprite's place in its atlas.
using UnityEngine;

public class tk2dSpriteDefinition
{
    public enum FlipMode { None, Tk2d, TPackerCW }

    public string name;
    public Vector2[] uvs = { new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f) };
    public FlipMode flipped = FlipMode.None;
}

public class tk2dSpriteCollectionData
{
    public string name;
    public Texture[] textures = new Texture[0];
}
