using UnityEngine;

/// <summary>
/// OnClick has an empty body, so clicking this object does nothing.
/// </summary>
public class eRaidList : MonoBehaviour
{
    // Called when button gets clicked
    public void OnClick() {

    }

}
