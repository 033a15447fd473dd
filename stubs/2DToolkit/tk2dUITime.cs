// Stand-in for 2D Toolkit's tk2dUITime: the UI clock, here the frame loop's delta time.
using UnityEngine;

public static class tk2dUITime
{
    public static float deltaTime
    {
        get { return Time.deltaTime; }
    }
}
