/*
 * Sigil selector parts: the title, the selection ring, and one object for each sigil.
 */
using UnityEngine;

public class rSelectSigil : MonoBehaviour {
	public UILabel allianceSigilTitle;
	public GameObject selectedSigilRing;
	public GameObject[] sigilRefs;

}
