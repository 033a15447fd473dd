/*
 * Holds one card's texture, transforms and hero data.
 */
using UnityEngine;

public class mAnimatedCard
{
    public UITexture tex;
    public Transform card;
    public Transform parent;
    public mHero hero;
}
