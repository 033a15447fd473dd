using UnityEngine;
using SmartLocalization;

/// <summary>
/// Both handlers have empty bodies, so clicking this button has no effect.
/// </summary>
public class eViewChampClick : MonoBehaviour
{
    // Use this for initialization
    public void Start() {

    }

    // Called when button gets clicked
    public void OnClick() {

    }
}
