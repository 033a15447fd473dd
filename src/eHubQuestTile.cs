using UnityEngine;

/// <summary>
/// On each quest tile of a hub map: a tap (NGUI's OnClick) selects the tile's quest.
/// </summary>
public class eHubQuestTile : MonoBehaviour
{
	public int questIndex;

	public void OnClick ()
	{
		Singleton<cHubMapPanel>.Instance.QuestTapped (questIndex);
	}
}
