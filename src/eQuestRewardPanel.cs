/*
 * Prefab button handlers that pass taps to the quest reward panel's Close and GoToAltar.
 */
using UnityEngine;

public class eQuestRewardPanel : MonoBehaviour
{
    public void CloseButtonTapped()
    {
        cQuestRewardPanel.Instance.Close();
    }

    public void GoToAltarButtonTapped()
    {
        cQuestRewardPanel.Instance.GoToAltar();
    }
}
