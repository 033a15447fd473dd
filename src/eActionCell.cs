/*
 * Forwards yes and no clicks to the sibling ActionCellController, fetched in Start, as DoAction or
 * DiscardAction.
 */
using UnityEngine;

public class eActionCell : MonoBehaviour
{
    private ActionCellController controller;

    void Start()
    {
        controller = GetComponent<ActionCellController>();
    }

    public void YesClicked()
    {
        controller.DoAction();
    }

    public void NoClicked()
    {
        controller.DiscardAction();
    }


}
