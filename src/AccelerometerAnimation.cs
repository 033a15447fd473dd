/*
 * Each frame, offsets this object from its starting local position by twenty times the device
 * acceleration on x and y, pinning z to zero.
 */
using UnityEngine;

public class AccelerometerAnimation : MonoBehaviour
{
    Vector3 defaultPosition;

    void Start()
    {        
        // Captured once, so the offset is always measured from the start pose and never builds up
        // frame to frame.
        defaultPosition = gameObject.transform.localPosition;
    }
    
    void Update() 
    {
        // With acceleration x = 0.5, the object sits 10 units right of its start position; at rest
        // on a flat surface x and y are near zero.
        gameObject.transform.localPosition = new Vector3( defaultPosition.x + Input.acceleration.x * 20f, defaultPosition.y + Input.acceleration.y * 20f, 0f ) ;
    }
}
