using UnityEngine;

/// <summary>
/// Opens the context menu for the row of this global message.
/// </summary>
public class eUserCell : MonoBehaviour
{
    public UserCell userCell;

    public void OnMessageClicked()
    {
        Singleton<cChat>.Instance.OpenContextMenu(userCell.row);
    }
}
