/*
 * Holds the label cIsoUIView fills with a defence item's level text.
 */
using UnityEngine;

public class rDefenceUpgradeLevel : MonoBehaviour {
	public UILabel level;
}
