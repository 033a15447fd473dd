using UnityEngine;

/// <summary>
/// Taps on the tutorial view: the assistant's message and the recover-account button.
/// </summary>
public class eTutorial : MonoBehaviour
{
	public void TapToContinue()
	{
		Singleton<cTutorialViewNew>.Instance.AssistantTapped();
	}

	public void RecoverAccountTapped()
	{
		Singleton<cTutorialNew>.Instance.RecoverAccount();
	}
}
