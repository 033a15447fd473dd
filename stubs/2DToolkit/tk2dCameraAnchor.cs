// Stand-in for 2D Toolkit's tk2dCameraAnchor: an offset in pixels that moves the anchored object.
using UnityEngine;

public class tk2dCameraAnchor : MonoBehaviour
{
    private Vector2 offset;

    public Vector2 AnchorOffsetPixels
    {
        get { return offset; }
        set
        {
            offset = value;
            transform.localPosition = new Vector3(value.x, value.y, transform.localPosition.z);
        }
    }
}
