// Stand-in for 2D Toolkit's tk2dCamera: a camera wrapper whose ScreenCamera is the Camera on its object.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
    public Camera ScreenCamera
    {
        get
        {
            Camera camera = GetComponent<Camera>();
            return camera != null ? camera : gameObject.AddComponent<Camera>();
        }
    }
}
