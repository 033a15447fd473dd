/*
 * Prefab button handlers that pass taps to the required item view's Close and GoToMainMarket.
 */
using UnityEngine;

public class eRequiredItemView : MonoBehaviour
{
    public void CloseButtonTapped()
    {
        cRequiredItemView.Instance.Close();
    }

    public void GoToMarketTapped()
    {
        cRequiredItemView.Instance.GoToMainMarket();
    }
}
