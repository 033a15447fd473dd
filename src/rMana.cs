/*
 * Serialized mana objects for the player's side and for the enemy's side.
 */
using UnityEngine;

public class rMana : MonoBehaviour {

	public GameObject[] myMana;
	public GameObject[] enemyMana;

}
