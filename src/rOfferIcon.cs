using UnityEngine;

/// <summary>
/// R offer icon.
/// </summary>
public class rOfferIcon : MonoBehaviour
{
    public UITexture icon;
    /// <summary>
    /// Timer text shown on the offer icon.
    /// </summary>
    public UILabel timerLbl;
    public UILabel titleLbl;
}
