/*
 * Click handler that runs the normal level-up check, including its tutorial skip.
 */
using UnityEngine;

public class eLevelupTemp : MonoBehaviour {
	
	public void OnClick () {
		Singleton<cLevelUp>.Instance.CheckForLevelUp();
	}
}
