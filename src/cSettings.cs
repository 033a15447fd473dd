/// <summary>
/// Tracks which settings tab is showing and drives cSettingsView to switch tabs. OpenSettingsView
/// marks the UI as open, opens the view and selects the General tab. Each Open…Tab method returns
/// early if that tab is already current; otherwise it hides the old tab's container, unless the
/// current tab is None, and asks the view to select the new tab, passing the enum value as the tab
/// number. CloseSettingsView closes the tab controllers, resets the current tab to None, saves
/// prefs and closes the view.
/// </summary>
public class cSettings : Singleton<cSettings>
{

    /// <summary>
    /// None is 0, so General, Notifications and Languages are 1, 2 and 3. cSettingsView subtracts
    /// one to index its lists, so this order must match the prefab's tab lists.
    /// </summary>
    public enum CurrentTab
    {
        None,
        General,
        Notifications,
        Languages
    }

    private CurrentTab currentTab;

    protected cSettings()
    {
    }

    public void OpenSettingsView(bool toggleMoreMenu = true)
    {
        Singleton<cIso>.Instance.isUIOpen = true;
        Singleton<cSettingsView>.Instance.Open(toggleMoreMenu);
       
        OpenGeneralTab();
    }

    public void OpenGeneralTab()
    {
        if (currentTab == CurrentTab.General)
            return;
        // On the first selection after opening, currentTab is None and no container is shown yet.
        // Passing 0 to the view would index -1.
        if(currentTab != CurrentTab.None) 
           Singleton<cSettingsView>.Instance.HidePreviousTabContainer((int)currentTab);       
        currentTab = CurrentTab.General;
        Singleton<cSettingsView>.Instance.SelectGeneralTab((int)currentTab);
        
    }

    public void OpenNotificationsTab()
    {
        if (currentTab == CurrentTab.Notifications)
            return;
        if (currentTab != CurrentTab.None) 
            Singleton<cSettingsView>.Instance.HidePreviousTabContainer((int)currentTab);        
        currentTab = CurrentTab.Notifications;
        Singleton<cSettingsView>.Instance.SelectNotificationsTab((int)currentTab);    
    }


    public void OpenLanguagesTab()
    {
        if (currentTab == CurrentTab.Languages)
            return;
        if (currentTab != CurrentTab.None) 
            Singleton<cSettingsView>.Instance.HidePreviousTabContainer((int)currentTab);        
        currentTab = CurrentTab.Languages;
        Singleton<cSettingsView>.Instance.SelectLanguagesTab((int)currentTab);
    }

    public void ClearAllTabsData()
    {
        Singleton<cGeneralSettings>.Instance.Close();
        Singleton<cLocalNotification>.Instance.Close();
    }

    public void CloseSettingsView()
    {
        Singleton<cIso>.Instance.isUIOpen = false;
        ClearAllTabsData();
        // This reset is needed on close. If currentTab stayed General, the next OpenSettingsView
        // would hit the early return in OpenGeneralTab and select no tab.
        currentTab = CurrentTab.None;
        Singleton<cPlayerPrefs>.Instance.SavePrefs();
        Singleton<cSettingsView>.Instance.Close();
    }

    public void UpdatePlayerName()
    {
        Singleton<cGeneralSettings>.Instance.UpdatePlayerName();
    }

    public void UpdateRenameButton()
    {
        Singleton<cGeneralSettings>.Instance.UpdateRenameButton();
    }
}
