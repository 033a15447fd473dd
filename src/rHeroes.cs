using UnityEngine;

/// <summary>
/// Battle Attacker And Defender Heroes References
/// </summary>
public class rHeroes : MonoBehaviour{
	/// <summary>
	/// Battle references to the hero parent and the two altars, one per side.
	/// </summary>
	public GameObject	cachedHeroParent;
	public GameObject 	myAltar;
	public GameObject 	enemyAltar;
}
