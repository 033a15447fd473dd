/*
 * Singleton class with no members of its own beyond those Singleton provides.
 */
using UnityEngine;

public class cAttackerMana : Singleton<cAttackerMana> {

	


}
