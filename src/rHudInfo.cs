using UnityEngine;

/// <summary>
/// R hud info.
/// </summary>
public class rHudInfo : MonoBehaviour
{
    public UILabel title;
    /// <summary>
    /// Holds the short text, including live timers, that the info dialog refreshes on each tick.
    /// </summary>
    public UILabel shorDesc;
    public UILabel longDesc;
    public UITexture bgImage;
}
