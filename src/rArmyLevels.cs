/*
 * References to six level objects per side, grouped under Attacker and Defender headers in the
 * Unity inspector.
 */
using UnityEngine;

public class rArmyLevels : MonoBehaviour 
{
	[Header("Attacker")]
	public GameObject attackerLevel1;
	public GameObject attackerLevel2;
	public GameObject attackerLevel3;
	public GameObject attackerLevel4;
	public GameObject attackerLevel5;
	public GameObject attackerLevel6;
		
	[Header("Defender")]
	public GameObject defenderLevel1;
	public GameObject defenderLevel2;
	public GameObject defenderLevel3;
	public GameObject defenderLevel4;
	public GameObject defenderLevel5;
	public GameObject defenderLevel6;	
		
}
