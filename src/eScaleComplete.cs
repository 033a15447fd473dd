/*
 * Scale-complete callback that turns on the level-up dialog's blocker.
 */
using UnityEngine;

public class eScaleComplete : MonoBehaviour {
	
	public void ScaleComplete () {
	    Singleton<cLevelUpView>.Instance.EnableBlocker();
	}
}
