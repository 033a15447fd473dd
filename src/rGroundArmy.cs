/*
 * References to the ground army objects of both sides and their defend and hit effects.
 */
using UnityEngine;

public class rGroundArmy : MonoBehaviour 
{
    public GameObject attackerArmy;
	public GameObject defenderArmy;
	public GameObject defend;
	public GameObject hit;
	public GameObject hitOnAttacker;
}
