/*
 * Forwards the guide's close action to the alliance guide view.
 */
using UnityEngine;

public class eAllianceGuide : MonoBehaviour
{
	public void Close()
	{
		Singleton<cAllianceGuideView>.Instance.Close();
	}
}
