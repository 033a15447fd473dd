/*
 * Close button: ignored in the tutorial, otherwise starts the delayed level-up close.
 */
using UnityEngine;

public class eCloseLevelUp : MonoBehaviour {
	
	public void CloseTapped()
	{
		if (Singleton<cTutorialNew>.Instance.IsTutorialMode())
			return;
		
		Singleton<cLevelUp>.Instance.Close();
	}
}
