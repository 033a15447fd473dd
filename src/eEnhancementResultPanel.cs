/*
 * Passes the close tap to cEnhancementResultPanel through its static Instance.
 */
using UnityEngine;

public class eEnhancementResultPanel : MonoBehaviour
{
    public void CloseButtonTapped()
    {
        cEnhancementResultPanel.Instance.Close();
    }
}
