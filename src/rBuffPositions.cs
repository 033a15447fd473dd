/*
 * Ten separate position objects for each side, numbered 1 to 10 as individual fields rather than
 * an array.
 */
using UnityEngine;

public class rBuffPositions : MonoBehaviour 
{
    public GameObject attacker_1;
    public GameObject attacker_2;
    public GameObject attacker_3;
    public GameObject attacker_4;
    public GameObject attacker_5;
    public GameObject attacker_6;
    public GameObject attacker_7;
    public GameObject attacker_8;
    public GameObject attacker_9;
    public GameObject attacker_10;
    /// <summary>
    /// The defender set uses the same 1 to 10 numbering as the attacker set.
    /// </summary>
    public GameObject defender_1;
    public GameObject defender_2;
    public GameObject defender_3;
    public GameObject defender_4;
    public GameObject defender_5;
    public GameObject defender_6;
    public GameObject defender_7;
    public GameObject defender_8;
    public GameObject defender_9;
    public GameObject defender_10;
}
