/*
 * Drives the continent-selection screen. Open loads every continent sorted by SortOrder, restores
 * the saved continent index from cPlayerPrefs, and loads and sorts that continent's zones. It then
 * either reopens the saved zone or shows cContinentView. The sorted lists and the two indices are
 * the state cContinentView reads back through the getters, so they must be loaded before the view
 * draws. Arrow taps step continentIndex and reload the zones, and Close saves the continent index,
 * resets the saved zone to 0 and drops all loaded data.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

public class cContinent : Singleton<cContinent>
{
    /// <summary>
    /// Position in the SortOrder-sorted continentsDataList, not a data ID. It is restored from and
    /// saved to cPlayerPrefs.CurrentContinent.
    /// </summary>
    private int continentIndex;
    /// <summary>
    /// Zero-based position of the chosen zone in continentSpecificZones. It is set by OpenZone and
    /// read by LoadZonePrefab.
    /// </summary>
    private int zoneIndex;

    private bool isContinentOpen = false;

    private mContinent currentContinent;
    private List<mContinent> continentsDataList;
    private List<mZone> continentSpecificZones;

    protected cContinent()
    {

    }

    public void Open()
    {
        Singleton<cAudioUtilities>.Instance.PlayBgmQuest();

        LoadAllContinentsData();

        // Read only after the list is built and sorted, because the saved value indexes that
        // sorted order.
        continentIndex = Singleton<cPlayerPrefs>.Instance.CurrentContinent;
        currentContinent = continentsDataList[continentIndex];
        LoadContinentSpecificZones();
        isContinentOpen = true;

        // In tutorial mode, or once the hub map has been opened before, the saved zone is reopened
        // directly instead of showing the continent map.
        if (Singleton<cTutorialNew>.Instance.IsTutorialMode() || Singleton<cPlayerPrefs>.Instance.IsHubMapOpenedPreviously)
        {
            OpenZone(Singleton<cPlayerPrefs>.Instance.CurrentZone);
        }
        else
        {
            OpenContinentView();
        }

        Singleton<cHUD>.Instance.DisableHud();
    }

    public void OpenContinentView()
    {
        Singleton<cContinentView>.Instance.Open();
    }

    public void Close()
    {
        isContinentOpen = false;
        CloseContinentView();
        Singleton<cAudioUtilities>.Instance.PlayBgmIsomap();

        Singleton<cPlayerPrefs>.Instance.CurrentZone = 0;
        // Written before ClearContinentDataModels, which resets continentIndex to 0.
        Singleton<cPlayerPrefs>.Instance.CurrentContinent = continentIndex;
        Singleton<cPlayerPrefs>.Instance.SavePrefs();

        ClearContinentDataModels();
        Singleton<cHUD>.Instance.EnableHud();
    }

    public void ClearContinentDataModels()
    {
        continentIndex = 0;
        currentContinent = null;
        continentsDataList = null;
        continentSpecificZones = null;
        GenericHelper.FreeMemory(0f);
    }

    public void CloseContinentView()
    {
        Singleton<cContinentView>.Instance.Close();
    }

    public void CloseContinentViewWithZoom(int hubID)
    {
        Singleton<cContinentView>.Instance.CloseWithZoom(hubID);
    }

    #region DATA METHODS

    private void LoadAllContinentsData()
    {
        this.continentsDataList = new List<mContinent>();

        foreach (var item in Singleton<cData>.Instance.GameData.ContinentsItems)
        {
            this.continentsDataList.Add(item.Value);
        }

        // Sorting by SortOrder makes list positions line up with the layouts and position tables
        // that the view indexes by number.
        this.continentsDataList.Sort(delegate (mContinent a, mContinent b)
        { return a.SortOrder.CompareTo(b.SortOrder); });
    }

    private void LoadContinentSpecificZones()
    {
        this.continentSpecificZones = new List<mZone>();

        foreach (var item in Singleton<cData>.Instance.GameData.ZonesItems)
        {
            mZone specificZone = item.Value;
            // Keeps only zones whose ContinentID equals the current continent's ItemID. The view
            // reads the first four of them.
            if (specificZone.ContinentID == currentContinent.ItemID)
            {
                this.continentSpecificZones.Add(specificZone);
            }
        }

        this.continentSpecificZones.Sort(delegate (mZone a, mZone b)
        { return a.SortOrder.CompareTo(b.SortOrder); });
    }

    #endregion

    #region VIEW METHODS

    public void LoadNextContinent()
    {
        this.continentIndex++;
        LoadContinent();
    }

    public void LoadPreviousContinent()
    {
        this.continentIndex--;
        LoadContinent();
    }

    public void LoadContinent()
    {
        // The index has already been stepped, so the previous map is found from currentContinent,
        // which still holds the continent shown before.
        int lastContinentOpened = continentsDataList.IndexOf(currentContinent);
        Singleton<cContinentView>.Instance.HideLastOpenedMap(lastContinentOpened);

        this.currentContinent = continentsDataList[continentIndex];
        LoadContinentSpecificZones();
        Singleton<cContinentView>.Instance.LoadContinent();
    }

    public void OpenZone(int zoneTapped)
    {
        this.zoneIndex = zoneTapped;

        // Tutorial mode neither saves the selection nor zooms; it goes straight to the zone.
        if (!Singleton<cTutorialNew>.Instance.IsTutorialMode())
        {
            Singleton<cPlayerPrefs>.Instance.CurrentContinent = continentIndex;
            Singleton<cPlayerPrefs>.Instance.CurrentZone = zoneIndex;

            if (!Singleton<cPlayerPrefs>.Instance.IsHubMapOpenedPreviously)
            {
                // ZoomInMap ends with a callback to LoadZonePrefab, so returning here still loads
                // the zone once the animation finishes.
                Singleton<cContinentView>.Instance.ZoomInMap(zoneIndex);
                return;
            }
        }

        LoadZonePrefab();
    }

    public void LoadZonePrefab()
    {
        // zoneIndex is zero-based: eContinent.ZoneTapped turns button number 1 into index 0.
        mZone tappedZone = continentSpecificZones[zoneIndex];
        Singleton<cZone>.Instance.Open(tappedZone);
    }

    public void OpenZoneComingBackFromHub()
    {
        Singleton<cContinentView>.Instance.ShowZoneMapComingBackFromHub();
    }

    public void ZoomOutMap()
    {
        Singleton<cContinentView>.Instance.ZoomOutMap();
    }

    #endregion

    #region GETTERS

    public int ContinentIndex
    {
        get { return continentIndex; }
    }

    public int ZoneIndex
    {
        get { return zoneIndex; }
    }

    public bool IsContinentOpen
    {
        get { return isContinentOpen; }
    }
    public mContinent CurrentContinent
    {
        get { return currentContinent; }
    }

    public List<mZone> ContinentSpecificZones
    {
        get { return continentSpecificZones; }
    }

    #endregion
}
