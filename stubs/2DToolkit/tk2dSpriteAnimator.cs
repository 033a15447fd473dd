// Stand-in for 2D Toolkit's tk2dSpriteAnimator: remembers the clip it was asked to play.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
    public string CurrentClipName { get; private set; }
    public bool Playing { get; private set; }

    public void Play(string name)
    {
        CurrentClipName = name;
        Playing = true;
    }
}
