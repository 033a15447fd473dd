/*
 * Receives taps on the continent screen and forwards them to cContinent. ZoneTapped reads the zone
 * number from the button's name: "Zone3Button" loses "Zone", then "Button", leaving "3", and opens
 * zero-based zone 2. If the remainder is not an integer, Convert.ToInt32 throws.
 */
using UnityEngine;

using System;

public class eContinent : MonoBehaviour
{
    public void CloseButtonTapped()
    {
        Singleton<cContinent>.Instance.Close();
    }

    public void PreviousArrowTapped()
    {
        Singleton<cContinent>.Instance.LoadPreviousContinent();
    }

    public void NextArrowTapped()
    {
        Singleton<cContinent>.Instance.LoadNextContinent();
    }

    public void ZoneTapped(GameObject button)
    {
        string buttonName = button.name;
        string containString = "Zone";
        int indx = buttonName.IndexOf(containString);
        buttonName = (indx < 0) ? buttonName : buttonName.Remove(indx, containString.Length);

        containString = "Button";
        indx = buttonName.IndexOf(containString);
        buttonName = (indx < 0) ? buttonName : buttonName.Remove(indx, containString.Length);

        int tappedZone = Convert.ToInt32(buttonName);

        Singleton<cContinent>.Instance.OpenZone(tappedZone - 1);

    }
}
