/*
 * Builds, shows and tears down the settings screen and its tab visuals. Open takes the cached
 * "Settings" view and pushes it on the view stack with cSettings.CloseSettingsView as its close
 * callback. It then parents the view to the HUD camera, keeps its rSettings references and
 * disables the HUD. Close pops and destroys the view and re-enables the HUD. The tab methods take
 * 1-based tab numbers from cSettings, show that tab's container, restyle every tab button, slide
 * the glow line and open the matching content controller with the same references. settingsRef is
 * set only between Open and Close, so the tab methods work only while the view is open.
 */
using UnityEngine;
using DG.Tweening;

public class cSettingsView : Singleton<cSettingsView>
{

    private rSettings settingsRef;
    private GameObject settings;

    protected cSettingsView()
    {
    }
    
    public void Open(bool toggleMoreMenu = true)
    {

        // get the settings object from the cache, set it in the stack and position it
        settings = Singleton<cViewCache>.Instance.GetView("Settings");
        Singleton<cViewStack>.Instance.PushView(settings, Singleton<cSettings>.Instance.CloseSettingsView, ViewScreen.FullScreenBlurr);
        // After reparenting, local position and scale are reset so the view sits at the camera's
        // origin at unit scale, whatever transform the cached object had.
        settings.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
        settings.transform.localPosition = Vector3.zero;
        settings.transform.localScale = Vector3.one; 
        
        settingsRef = settings.GetComponent<rSettings>();
        // Init needs settingsRef, so it must run after the GetComponent line above.
        Init();
        Singleton<cHUD>.Instance.DisableHud();

    }

    public void Init()
    {
        LocalizeAllLabels();

        // The server labels and the dev panel button are hidden on every open, so they never show
        // in this view's shown flow.
        settingsRef.serverEnvironmentLabel.gameObject.SetActive(false);
        settingsRef.serverURLLabel.gameObject.SetActive(false);
        settingsRef.devPanelButton.gameObject.SetActive(false);
        settingsRef.buildVersionLabel.text = "v" + config.DISPLAY_BUILD_VERSION;
    }

    public void LocalizeAllLabels()
    {
        // Indexes 0 to 2 follow the CurrentTab order, General, Notifications, Languages.
        Singleton<cLocale>.Instance.SetLabelString("KEY_GENERAL", settingsRef.tabLabelList[0]);
        Singleton<cLocale>.Instance.SetLabelString("KEY_NOTIFICATIONS", settingsRef.tabLabelList[1]);
        Singleton<cLocale>.Instance.SetLabelString("KEY_LANGUAGE", settingsRef.tabLabelList[2]);
    }

    public void Close()
    {
        // Pop from the view stack
        Singleton<cViewStack>.Instance.PopView(settings);
        settings = null;

        // Destroy the settings object, no longer needed
        GameObject.Destroy(settingsRef.gameObject);
        settingsRef = null;

        // Turn entire HUD on
        Singleton<cHUD>.Instance.EnableHud();
    }

    public void SelectGeneralTab(int tabNumber)
    {
        SelectTab(tabNumber);
        Singleton<cGeneralSettings>.Instance.Open(settingsRef);
    }

    public void SelectNotificationsTab(int tabNumber)
    {
        SelectTab(tabNumber);
        Singleton<cLocalNotification>.Instance.Open(settingsRef);       
    }

    public void SelectLanguagesTab(int tabNumber)
    {
        SelectTab(tabNumber);     
        Singleton<cLanguageSelect>.Instance.Open(settingsRef);
    }

    public void SelectTab(int tabNumber)
    {
        // tabNumber is 1-based, so Notifications (2) shows container index 1.
        NGUITools.SetActive(settingsRef.tabsItemsContainer[tabNumber - 1].gameObject, true);
        // Every tab is styled unselected first and the chosen one is then restyled as selected, so
        // exactly one tab looks selected whatever the previous state.
        for (int i = 0; i < settingsRef.tabList.Count; i++)
        {
            UpdateSettingsTab(settingsRef.tabList[i], settingsRef.tabLabelList[i], false);   
        }
        UpdateSettingsTab(settingsRef.tabList[tabNumber - 1], settingsRef.tabLabelList[tabNumber - 1], true);   
    }

    public void UpdateSettingsTab(UIButton tab, UILabel tabLabel, bool state)
    {
        if (state)
        {           
            tab.normalSprite = "tabSelected";              
            DG.Tweening.Sequence sequence = DOTween.Sequence();
            // Slides the glow line's local x to the chosen tab's local x over 0.4 seconds.
            sequence.Append( settingsRef.tabGlowLine.transform.DOLocalMoveX( tab.transform.localPosition.x, 0.4f) ).Play();       
            GenericHelper.SetSelectedTabTextColor(tabLabel);       
        } else
        {
            tab.normalSprite = "tabUnselected";
            // Unselected tabs take their hover color as their resting color.
            tab.defaultColor = tab.hover;
            GenericHelper.SetUnselectedTabTextColor(tabLabel);
        }
    }

    public void HidePreviousTabContainer(int tabNumber)
    {
      // Uses the same tabNumber-1 indexing as SelectTab. cSettings calls this before selecting the
      // new tab, so only one container stays active.
      NGUITools.SetActive(settingsRef.tabsItemsContainer[tabNumber-1].gameObject, false);
    }
}
