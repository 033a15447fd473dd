using System.Collections.Generic;

/// <summary>
/// Keeps the open zone and its list of hubs; the hub index used by OpenHub refers to this list.
/// </summary>
public class cZone : Singleton<cZone>
{
    protected cZone() { }

    private mZone currentZone;
    private mHub tappedHub;
    private List<mHub> zoneSpecificHubs;

    public void Open(mZone zone)
    {
        currentZone = zone;

        LoadZoneSpecificHubs();

        // The map opens once the server has answered with the user's jobs.
        Singleton<cZoneServer>.Instance.GetQuestData(currentZone.ItemID);
    }

    public void OpenZoneView()
    {
        cZoneView.Instance.Open();
    }

    #region LOAD ZONE MAP
    public void LoadZoneMap()
    {
        // In the tutorial, or when the hub map was open last time, the saved hub opens straight
        // away without the zone map.
        if (cTutorialNew.Instance.IsTutorialMode() || cPlayerPrefs.Instance.IsHubMapOpenedPreviously)
        {
            OpenHub(cPlayerPrefs.Instance.CurrentHub);
        }
        else
        {
            OpenZoneView();
        }
    }
    #endregion

    /// <summary>
    /// Gets called when user taps the back button to exit out of the zone view
    /// Closes Zone View
    /// Plays the continent BGM
    /// Enables the Hud in the continent view
    /// Clears the zone data models
    /// </summary>
    public void Close()
    {
        CloseZoneView();
        cAudioUtilities.Instance.PlayBgmIsomap();

        // Zone and hub are reset to 0 and saved so the next launch starts on the continent.
        cPlayerPrefs.Instance.CurrentHub = 0;
        cPlayerPrefs.Instance.CurrentZone = 0;
        cPlayerPrefs.Instance.CurrentContinent = cContinent.Instance.ContinentIndex;
        
        cPlayerPrefs.Instance.IsHubMapOpenedPreviously = false;
        
        cPlayerPrefs.Instance.SavePrefs();

        ClearZoneDataModels();

        cContinent.Instance.CloseContinentView();
        cHUD.Instance.EnableHud();
    }

    /// <summary>
    /// Clears the datamodels
    /// </summary>
    public void ClearZoneDataModels()
    {
        currentZone = null;
        zoneSpecificHubs = null;

        GenericHelper.FreeMemory(0);
    }

    public void CloseZoneView()
    {
        cZoneView.Instance.Close();
    }

    /// <summary>
    /// Gets called when user taps the back button
    /// </summary>
    public void Back()
    {
        cZoneView.Instance.FadeOutZoneItemsAndZoomOut();
    }
    /// <summary>
    /// Takes the player straight to the continent map without animations
    /// </summary>
    public void TakeToContinentMap()
    {
		cContinent.Instance.ZoomOutMap();
    }
    /// <summary>
    /// Gets called when user taps hub, triggers Zoom in animations & opens hub map scene
    /// </summary>
    /// <param name="hubTapped">index of tapped hub</param>
    public void OpenHub(int hubTapped)
    {
        // The index is into zoneSpecificHubs, not a hub ID; an out-of-range index throws.
        tappedHub = zoneSpecificHubs[hubTapped];

        foreach (mHub hub in zoneSpecificHubs)
        {
            // A hub whose parent hub is in this list and not yet completed stays locked, and the
            // tap does nothing.
            if ((tappedHub.ParentHub == hub.ItemID) && !hub.IsCompleted)
            {
                return;
            }
        }
        
        if (!cTutorialNew.Instance.IsTutorialMode())
        {
            cPlayerPrefs.Instance.CurrentHub = hubTapped;

            // On the first visit the hub map opens through the continent zoom animation instead of
            // directly.
            if (!cPlayerPrefs.Instance.IsHubMapOpenedPreviously)
            {
                cZoneView.Instance.FadeOutZoneItems();
                cContinent.Instance.CloseContinentViewWithZoom(tappedHub.ItemID);
                return;
            }
        }

        OpenHubMapPanel();
    }

    public void OpenHubMapPanel()
    {
        cHubMapPanel.Instance.Open(tappedHub);
    }

	/// <summary>
	/// Reinitializes the zone map
	/// </summary>
	public void UpdateZoneMap()
	{
		cZoneView.Instance.UpdateZoneMap();
	}
	/// <summary>
	/// Loads the zone specific hubs.
	/// </summary>
	void LoadZoneSpecificHubs()
	{
		zoneSpecificHubs = new List<mHub>();
		
		List<mHub> nonOverworldHubs = new List<mHub>();
	
		// Sorting the hubs who are zone specific...
        foreach (KeyValuePair<string, mHub> kvp in cData.Instance.GameData.HubsItems)
        {
			mHub currentHub = kvp.Value;
			// Collects every hub of the zone; hubs with ParentHub -1 are top-level and come first
			// in the list.
			if (currentHub.ZoneID == currentZone.ItemID)
			{
				nonOverworldHubs.Add(currentHub);
				
				if (currentHub.ParentHub == -1)
					zoneSpecificHubs.Add(currentHub);
			}
		}

        // Adding the child hubs of the first two overworld hubs
		for (int i = 0; i < 2; i++)
        {
			mHub parentHub = zoneSpecificHubs[i];
			
			foreach (mHub item in nonOverworldHubs)
			{
				if (item.ParentHub == parentHub.ItemID)
					zoneSpecificHubs.Add(item);
			}
		}
	}
	
	/// <summary>
	/// Check for zone completion.
	/// </summary>
	public void CheckCompletion()
	{
		int numberOfCompletedHubs = 0;
		
		//Getting number of completed hubs in a zone
		foreach (mHub h in zoneSpecificHubs)
        {
			if (h.IsCompleted)
				++numberOfCompletedHubs;
		}
		
		// Saving the values
		cGoalsUpdate.Instance.Update_GOAL_JOB(currentZone.ItemID, numberOfCompletedHubs, cGameConstants.GOALS.COMPLETE_HUB_X_COUNT);
	}
	
	/// <summary>
	/// Gets number of quests completed in a hub.
	/// Takes hub id to search the count.
	/// </summary>
	/// <returns>The of quests completed.</returns>
	/// <param name="hubID">Index.</param>
	public int NumberOfQuestsCompleted(int hubID)
	{
		int completedQuests = 0;

        foreach (KeyValuePair<string, mQuest> kvp in cData.Instance.GameData.QuestItems)
        {
			mQuest q = kvp.Value;
			
			// A quest counts as completed once its CompletionCount is at least 1.
			if ((q.HubID == hubID) && (q.CompletionCount >= 1))
				++completedQuests;
		}
		
		return completedQuests;
	}

	public string GetZoneName()
	{
		// Falls back to ItemName when there is no localized text, and is upper-cased for the
		// title.
		return cLocale.Instance.GetLocalizedDynamicString(currentZone.MultiLingualItemName, currentZone.ItemName).ToUpper();
	}

	public string GetZoneDescription()
	{
		return cLocale.Instance.GetLocalizedDynamicString(currentZone.MultiLingualItemDescription, currentZone.ItemDescription);
	}
	
	public mZone CurrentZone { get { return currentZone; } }
	public List<mHub> ZoneSpecificHubs { get { return zoneSpecificHubs; } }
}
