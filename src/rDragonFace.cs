/*
 * References for the coin face display: a holder, the face and coin objects, and the outline, glow
 * and turn text images for each side.
 */
using UnityEngine;

public class rDragonFace : MonoBehaviour 
{
	public GameObject holder;
	
	public GameObject face;
	public GameObject coin;
	public GameObject myCirlceOutline;
	public GameObject myCirlceGlow;
	public GameObject enemyCirlceOutline;
	public GameObject enemyCirlceGlow;
	
	public UISprite myTurnTextImage;
	public UISprite enemyTurnTextImage;
	
	
}
