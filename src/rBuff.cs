/*
 * Inspector references for one buff icon: a count label, glow and name sprites, and a name label.
 */
using UnityEngine;

public class rBuff : MonoBehaviour 
{
	public UILabel countLbl;
	public UISprite glowImg;
	public UISprite nameImg;
	
	public UILabel nameLbl;
}
