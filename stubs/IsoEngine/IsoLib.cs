// Stand-in for the iso engine library's IsoLib: holds the view and the touch/selection status the game reports.
using System;
using UnityEngine;

public class IsoLib : MonoBehaviour
{
    public IsoView theIsoView;
    public Enum isoLibStatus;

    public void setIsoLibStatus(Enum status)
    {
        isoLibStatus = status;
    }

    // The game data (userData) of the selected object, or null.
    public object getSelectedObject()
    {
        if (theIsoView == null || theIsoView.selectedObject == null)
            return null;
        return theIsoView.selectedObject.userData;
    }
}
