// Stand-in for the iso engine library's IsoView: the map, the objects on it, the selection and the
// ghost used to move the selected object.
using System.Collections.Generic;
using UnityEngine;

public class IsoView : MonoBehaviour
{
    public IsoLib theIsoLib;
    public IsoMap theIsoMap;
    public List<IsoObject> isoObjects = new List<IsoObject>();

    public IsoObject selectedObject;
    public Vector3 selectedObjectOriginalPos;
    public IsoGhostBox ghostBox;
    public bool ghostBoxPressed;
    public IsoObject hoveringIconIsoObject;
    public bool IsHoveringIconOrIsoObjectSelected;
    public bool isPopupSelected;
    public bool isZooming;
    public bool isPanning;
    public bool touchesBegan;
    public bool isLongPress;
    public bool redesigning;
    public bool townEnabled;
    public double startingTime;
    public float timeDelta;
    public CGPoint deployTouchPoint;

    public void addIsoObject(IsoObject isoObject)
    {
        if (!isoObjects.Contains(isoObject))
            isoObjects.Add(isoObject);
    }

    public void removeIsoObject(IsoObject isoObject)
    {
        isoObjects.Remove(isoObject);
        if (selectedObject == isoObject)
            selectedObject = null;
    }

    public IsoObject getSelectedObject()
    {
        return selectedObject;
    }

    public CCSprite getGhostBoxSprite()
    {
        return ghostBox != null ? ghostBox.sprite : null;
    }

    public void EnableTown()
    {
        townEnabled = true;
    }

    public bool detectTouchOnWorldObjects(Vector2 touchPosition)
    {
        IsoTile tile = theIsoMap != null ? theIsoMap.getTileForTouchLocation(touchPosition) : null;
        IsoObject touched = isoObjects.Find(o => o.contains(tile));
        if (touched == null)
            return false;
        selectedObject = touched;
        touched.iAmTouched = true;
        return true;
    }

    public bool ProcessAlternateSelections(IsoObject isoObject)
    {
        return false;
    }

    public void CreateSelectedObjectGhost()
    {
        if (selectedObject == null)
            return;
        ghostBox = new IsoGhostBox(selectedObject);
        PlaceGhost(selectedObject.locationOnMap.x, selectedObject.locationOnMap.y);
    }

    public void RemoveSelectedObjectGhost()
    {
        ghostBox = null;
    }

    // Moves the ghost's object to tile (x, y); false when it would leave the map.
    public bool moveGhost(float x, float y)
    {
        if (ghostBox == null || !Fits(ghostBox.isoObject, x, y, false))
            return false;
        PlaceGhost(x, y);
        return true;
    }

    // Puts the object back where it was when the move is not valid.
    public void MoveGhostComplete()
    {
        if (ghostBox != null && !ghostBox.isValid)
            cancelObjectAdding();
    }

    public void cancelObjectAdding()
    {
        if (ghostBox == null)
            return;
        PlaceGhost(selectedObjectOriginalPos.x, selectedObjectOriginalPos.y);
    }

    private void PlaceGhost(float x, float y)
    {
        IsoObject o = ghostBox.isoObject;
        o.locationOnMap = new Vector3(x, y, o.locationOnMap.z);
        IsoTile tile = theIsoMap != null ? theIsoMap.getTileAt((int)x, (int)y) : null;
        if (tile != null)
            ghostBox.position = tile.position;
        ghostBox.isValid = Fits(o, x, y, true);
    }

    private bool Fits(IsoObject o, float x, float y, bool checkOthers)
    {
        if (theIsoMap == null)
            return true;
        if (x < 0 || y < 0 || x + o.size.x > theIsoMap.columns || y + o.size.y > theIsoMap.rows)
            return false;
        if (!checkOthers)
            return true;
        foreach (IsoObject other in isoObjects)
        {
            if (other == o)
                continue;
            bool apartX = x + o.size.x <= other.locationOnMap.x || other.locationOnMap.x + other.size.x <= x;
            bool apartY = y + o.size.y <= other.locationOnMap.y || other.locationOnMap.y + other.size.y <= y;
            if (!apartX && !apartY)
                return false;
        }
        return true;
    }
}
