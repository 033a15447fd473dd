using UnityEngine;

/// <summary>
/// Collapsed and expanded anchors for each hero card. The cards move between the paired transforms.
/// </summary>
public class rCardPositions : MonoBehaviour 
{
	public Transform myArmy;								// self army
	public Transform enemyArmy;								// enemy army
	public Transform myLeaderCollapse;						// self hero card on left, collapsed position
	public Transform myLHandCollapse;						// self hero card on mid, collapsed
	public Transform myRHandCollapse;						// self hero card on right , col..
	public Transform myLeaderExpand;						// self hero card on left, expanded position
	public Transform myLHandExpand;
	public Transform myRHandExpand;							
	public Transform enemyLeaderExpand;
	public Transform enemyLHandExpand;
	public Transform enemyRHandExpand;
	public Transform enemyLeaderCollapse;
	public Transform enemyLHandCollapse;
	public Transform enemyRHandCollapse;
	
}
