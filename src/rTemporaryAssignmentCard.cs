/*
 * Frame, glow, glow particle sprites and champion image for a temporary assignment card.
 */
using System.Collections.Generic;
using UnityEngine;

public class rTemporaryAssignmentCard : MonoBehaviour
{
	public UISprite cardFrame;
	public UISprite glow;
	public List<UISprite> glowParticles;
	public UITexture championImage;
}
