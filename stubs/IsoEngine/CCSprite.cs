// Stand-in for the iso engine library's CCSprite: a sprite object (from a texture or a sprite collection)
// that keeps its name, flip, scale, size and position; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class CCSprite : MonoBehaviour
{
    private static readonly Dictionary<string, tk2dSpriteCollectionData> collections = new Dictionary<string, tk2dSpriteCollectionData>();

    public string spriteName;
    public Texture2D texture;
    public CGSize contentSize = new CGSize(128f, 128f);
    private bool flip;
    private tk2dSpriteCollectionData collection;
    private tk2dSpriteDefinition definition;
    private Mesh spriteMesh;

    public static CCSprite spriteWithTexture(Texture2D texture)
    {
        CCSprite sprite = Create(texture != null ? texture.name : "texture");
        sprite.texture = texture;
        if (texture != null)
            sprite.contentSize = new CGSize(texture.width, texture.height);
        return sprite;
    }

    public static CCSprite spriteWithTexture(string texturePath)
    {
        return Create(texturePath);
    }

    public static CCSprite spriteWithCollectionData(string collectionName, string spriteName, bool flipped)
    {
        tk2dSpriteCollectionData data;
        if (!collections.TryGetValue(collectionName, out data))
        {
            data = new tk2dSpriteCollectionData { name = collectionName, textures = new Texture[] { new Texture2D(1024, 1024) } };
            collections.Add(collectionName, data);
        }
        CCSprite sprite = Create(spriteName);
        sprite.collection = data;
        sprite.FlipX = flipped;
        return sprite;
    }

    public static void Clear()
    {
        collections.Clear();
    }

    private static CCSprite Create(string name)
    {
        CCSprite sprite = new GameObject(name).AddComponent<CCSprite>();
        sprite.spriteName = name;
        return sprite;
    }

    public tk2dSpriteCollectionData Collection
    {
        get { return collection; }
    }

    public tk2dSpriteDefinition GetCurrentSpriteDef()
    {
        if (definition == null)
            definition = new tk2dSpriteDefinition { name = spriteName };
        return definition;
    }

    public Mesh mesh
    {
        get
        {
            if (spriteMesh == null)
                spriteMesh = new Mesh();
            spriteMesh.bounds = new Bounds(Vector3.zero, new Vector3(contentSize.width, contentSize.height, 0f));
            return spriteMesh;
        }
    }

    public bool FlipX
    {
        get { return flip; }
        set { flip = value; }
    }

    public bool flipX
    {
        get { return flip; }
        set { flip = value; }
    }

    public float Scale
    {
        get { return transform.localScale.x; }
        set { transform.localScale = new Vector3(value, value, value); }
    }

    public float getScaleX()
    {
        return transform.localScale.x;
    }

    public Bounds GetBounds()
    {
        return new Bounds(transform.localPosition, new Vector3(contentSize.width, contentSize.height, 0f));
    }

    public void setX(float x)
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(x, p.y, p.z);
    }

    public void setY(float y)
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(p.x, y, p.z);
    }

    public void setZOrder(float z)
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(p.x, p.y, z);
    }
}
