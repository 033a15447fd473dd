/*
 * An empty MonoBehaviour with only a protected constructor.
 */
using UnityEngine;

public class eChampionsPanel : MonoBehaviour 
{
	protected eChampionsPanel() {}
}
