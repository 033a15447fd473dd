/*
 * When the message is clicked, opens the cChat context menu for the linked AllianceUserCell's row.
 */
using UnityEngine;

public class eAllianceUserCell : MonoBehaviour
{
    public AllianceUserCell userCell;

    public void OnMessageClicked()
    {
        Singleton<cChat>.Instance.OpenContextMenu(userCell.row);
    }
}
