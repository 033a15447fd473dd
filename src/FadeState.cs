/// <summary>
/// Direction of a pulsing fade in cTurnIndicator.
/// </summary>
public enum FadeState
{
    FadeIn,
    FadeOut
}
