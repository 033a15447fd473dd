/*
 * Declares an empty singleton class with no fields or methods.
 */
using UnityEngine;

public class cDefenderMana : Singleton<cDefenderMana>
{
	
}
