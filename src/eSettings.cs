/*
 * Tap handlers for the settings screen. Close and the three tab buttons forward to cSettings,
 * which tracks the current tab, and the dev panel button opens cDevFunctionalityPanel.
 */
using UnityEngine;
public class eSettings : MonoBehaviour
{

    public void CloseTapped()
    {
        Singleton<cSettings>.Instance.CloseSettingsView();
    }

    public void GeneralTabTapped()
    {
        Singleton<cSettings>.Instance.OpenGeneralTab();
    }

    public void NotificationsTabTapped()
    {
        Singleton<cSettings>.Instance.OpenNotificationsTab();
    }

    public void LanguagesTabTapped()
    {
        Singleton<cSettings>.Instance.OpenLanguagesTab();
    }

    public void DevPanelButtonTapped()
    {
        Singleton<cDevFunctionalityPanel>.Instance.Open();
    }

}
