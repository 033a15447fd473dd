/*
 * Draws the continent map that cContinent drives. Open instantiates the Continents prefab from
 * Resources, pushes it on the view stack and lays out the layout for cContinent's current index.
 * Each zone's locked, unlock-level and completed state comes from comparing cContinent's sorted
 * zone list with the player's level. DOTween sequences fade maps and zoom toward a zone or hub,
 * handing off to cContinent.LoadZonePrefab or cZone.OpenHubMapPanel from their callbacks. The
 * isReturningFromHub flag lets the return-from-hub path reuse Open while skipping the normal
 * fade-in.
 */
using UnityEngine;
using DG.Tweening;

using System.Collections.Generic;

public class cContinentView : Singleton<cContinentView>
{
    private rContinent continentRef;
    /// <summary>
    /// True only while ShowZoneMapComingBackFromHub runs. It makes AnimateLoadContinentMapItems
    /// skip its fade-in so that method can place the map itself.
    /// </summary>
    private bool isReturningFromHub = false;

    /// <summary>
    /// Root of the instantiated prefab; continentRef is a component on this same object.
    /// </summary>
    GameObject continents;

    private mPlayer playerData;

    protected cContinentView()
    {

    }

    public void Open()
    {
        playerData = Singleton<cData>.Instance.PlayerData;

        continents = (GameObject)Instantiate(Resources.Load("Continents"));
        // The action handed to the view stack is cContinent.Close rather than this class's Close.
        // Whenever the stack invokes it, prefs are saved and data cleared, and then this view's
        // Close runs through CloseContinentView.
        Singleton<cViewStack>.Instance.PushView(continents, new System.Action(Singleton<cContinent>.Instance.Close), ViewScreen.FullScreen);
        // Parenting to the HUD camera, then zeroing local position and setting unit scale, puts
        // the map at the camera's origin at the prefab's own size.
        continents.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
        continents.transform.localPosition = Vector3.zero;
        continents.transform.localScale = Vector3.one;
        continentRef = continents.GetComponent<rContinent>();
        Init();
    }

    public void Close()
    {
        // The view is popped before the object is destroyed. continentRef.gameObject is the same
        // object as continents, so the one Destroy removes it.
        Singleton<cViewStack>.Instance.PopView(continents);
        continents = null;

        GameObject.Destroy(continentRef.gameObject);
        continentRef = null;
    }

    public void CloseWithZoom(int hubID)
    {
        ZoomInMapForHub(hubID);
    }

    private void Init()
    {
        LoadContinent();
    }

    /// <summary>
    /// Shows both arrows, then hides Previous on continent 0 and Next on continent 2, matching the
    /// three layouts LoadContinent switches. For example, index 1 keeps both arrows.
    /// </summary>
    private void LoadPreviousNextButtons(int currentContinent)
    {
        NGUITools.SetActive(continentRef.previousButton.gameObject, true);
        NGUITools.SetActive(continentRef.nextButton.gameObject, true);

        if (currentContinent == 0)
        {
            NGUITools.SetActive(continentRef.previousButton.gameObject, false);
        }
        else if (currentContinent == 2)
        {
            NGUITools.SetActive(continentRef.nextButton.gameObject, false);
        }
    }

    /// <summary>
    /// Zeroes the alpha of that continent's map and item container so a later
    /// AnimateLoadContinentMapItems for it fades in from transparent. The index passed is the
    /// continent shown before the step.
    /// </summary>
    public void HideLastOpenedMap(int lastOpenedContinent)
    {
        UITexture targetTexture = continentRef.continentMaps[lastOpenedContinent];
        UISprite targetSprite = continentRef.continentMapItemContainer[lastOpenedContinent];

        targetTexture.alpha = 0f;
        targetSprite.alpha = 0f;
    }

    #region VIEW METHODS

    public void LoadContinent()
    {
        int currentContinent = Singleton<cContinent>.Instance.ContinentIndex;

        // All three layouts are switched off first, so after arrow navigation only the current
        // continent's layout is active.
        for (int index = 0; index < 3; index++)
        {
            NGUITools.SetActive(continentRef.continents[index], false);
        }

        GameObject currentContinentLayout = continentRef.continents[currentContinent];

        NGUITools.SetActive(currentContinentLayout, true);

        LoadPreviousNextButtons(currentContinent);
        // Reads cContinent.ContinentSpecificZones, so the zones for this continent must already be
        // loaded.
        LoadZoneAreasInContinentMap(currentContinent);

        AnimateLoadContinentMapItems(currentContinent);
    }

    /// <summary>
    /// Fades the map, its item container and the directional buttons to full alpha together over
    /// 0.5 seconds. Join starts each tween at the same moment as the Append.
    /// </summary>
    public void AnimateLoadContinentMapItems(int currentContinent)
    {
        if (!isReturningFromHub)
        {
            var continentMap = continentRef.continentMaps[currentContinent];
            var continentMapItems = continentRef.continentMapItemContainer[currentContinent];

            var loadContinentSequence = DOTween.Sequence();

            loadContinentSequence.
                Append(DOTween.ToAlpha(() => continentMap.color, x => continentMap.color = x, 1f, 0.5f)).
                    Join(DOTween.ToAlpha(() => continentMapItems.color, x => continentMapItems.color = x, 1f, 0.5f)).
                        Join(DOTween.ToAlpha(() => continentRef.directionalButtonsContainer.color, x => continentRef.directionalButtonsContainer.color = x, 1f, 0.5f));

            loadContinentSequence.Play();
        }
    }

    private void LocalizeAllItems(int currentContinent)
    {
        // The zone names come from the first four entries of the sorted zone list, passing both
        // MultiLingualItemName and ItemName, and are uppercased. A continent with fewer than four
        // zones makes these lookups throw.
        Singleton<cLocale>.Instance.SetLocalTexture(kQuests.CONTINENT_TITLE_KEYS[currentContinent], continentRef.titleTexture, true);

        continentRef.zone1NameLabelList[currentContinent].text = Singleton<cLocale>.Instance.
            GetLocalizedDynamicString(Singleton<cContinent>.Instance.ContinentSpecificZones[0].MultiLingualItemName, Singleton<cContinent>.Instance.ContinentSpecificZones[0].ItemName).ToUpper();

        continentRef.zone2NameLabelList[currentContinent].text = Singleton<cLocale>.Instance.
            GetLocalizedDynamicString(Singleton<cContinent>.Instance.ContinentSpecificZones[1].MultiLingualItemName, Singleton<cContinent>.Instance.ContinentSpecificZones[1].ItemName).ToUpper();

        continentRef.zone3NameLabelList[currentContinent].text = Singleton<cLocale>.Instance.
            GetLocalizedDynamicString(Singleton<cContinent>.Instance.ContinentSpecificZones[2].MultiLingualItemName, Singleton<cContinent>.Instance.ContinentSpecificZones[2].ItemName).ToUpper();

        continentRef.zone4NameLabelList[currentContinent].text = Singleton<cLocale>.Instance.
            GetLocalizedDynamicString(Singleton<cContinent>.Instance.ContinentSpecificZones[3].MultiLingualItemName, Singleton<cContinent>.Instance.ContinentSpecificZones[3].ItemName).ToUpper();
    }

    /// <summary>
    /// A zone is locked when its UnlockLevel is greater than the player's Level: with UnlockLevel
    /// 10, a level 9 player sees it locked and a level 10 player does not. A locked zone shows the
    /// lock sprite, the localized level caption with a colon, the required level and a shadow. It
    /// also loses its button, hides its unlocked sprite and hides the path leading into it. An open
    /// zone only gains the completed icon when IsCompleted is set.
    /// </summary>
    private void LoadZoneAreasInContinentMap(int currentContinent)
    {
        LocalizeAllItems(currentContinent);

        //Zone 1
        if (currentContinent != 0 && Singleton<cContinent>.Instance.ContinentSpecificZones[0].UnlockLevel > playerData.Level)
        {
            NGUITools.SetActive(continentRef.zone1LockedSpriteList[currentContinent - 1].gameObject, true);
            continentRef.zone1UnlockLevelLabelList[currentContinent - 1].text = Singleton<cLocale>.Instance.GetString("KEY_LEVEL") + ":";
            continentRef.zone1UnlockLevelValueLabelList[currentContinent - 1].text = Singleton<cContinent>.Instance.ContinentSpecificZones[0].UnlockLevel.ToString();
            continentRef.zone1ButtonList[currentContinent].enabled = false;
            NGUITools.SetActive(continentRef.zone1LockedShadowList[currentContinent - 1].gameObject, true);
            NGUITools.SetActive(continentRef.zone1UnlockedSpriteList[currentContinent].gameObject, false);
        }
        else
        {
            if (Singleton<cContinent>.Instance.ContinentSpecificZones[0].IsCompleted)
            {
                NGUITools.SetActive(continentRef.zone1CompletedIconList[currentContinent].gameObject, true);
            }
        }

        //Zone 2
        if (Singleton<cContinent>.Instance.ContinentSpecificZones[1].UnlockLevel > playerData.Level)
        {
            NGUITools.SetActive(continentRef.zone2LockedSpriteList[currentContinent].gameObject, true);
            continentRef.zone2UnlockLevelLabelList[currentContinent].text = Singleton<cLocale>.Instance.GetString("KEY_LEVEL") + ":";
            continentRef.zone2UnlockLevelValueLabelList[currentContinent].text = Singleton<cContinent>.Instance.ContinentSpecificZones[1].UnlockLevel.ToString();
            continentRef.zone2ButtonList[currentContinent].enabled = false;
            NGUITools.SetActive(continentRef.zone2LockedShadowList[currentContinent].gameObject, true);
            NGUITools.SetActive(continentRef.zone2UnlockedSpriteList[currentContinent].gameObject, false);
            // The path into zone 2 is hidden while zone 2 is locked; zones 3 and 4 do the same
            // with their incoming paths.
            NGUITools.SetActive(continentRef.zone1To2PathList[currentContinent].gameObject, false);
        }
        else
        {
            if (Singleton<cContinent>.Instance.ContinentSpecificZones[1].IsCompleted)
            {
                NGUITools.SetActive(continentRef.zone2CompletedIconList[currentContinent].gameObject, true);
            }
        }

        //Zone 3
        if (Singleton<cContinent>.Instance.ContinentSpecificZones[2].UnlockLevel > playerData.Level)
        {
            NGUITools.SetActive(continentRef.zone3LockedSpriteList[currentContinent].gameObject, true);
            continentRef.zone3UnlockLevelLabelList[currentContinent].text = Singleton<cLocale>.Instance.GetString("KEY_LEVEL") + ":";
            continentRef.zone3UnlockLevelValueLabelList[currentContinent].text = Singleton<cContinent>.Instance.ContinentSpecificZones[2].UnlockLevel.ToString();
            continentRef.zone3ButtonList[currentContinent].enabled = false;
            NGUITools.SetActive(continentRef.zone3LockedShadowList[currentContinent].gameObject, true);
            NGUITools.SetActive(continentRef.zone3UnlockedSpriteList[currentContinent].gameObject, false);
            NGUITools.SetActive(continentRef.zone2To3PathList[currentContinent].gameObject, false);
        }
        else
        {
            if (Singleton<cContinent>.Instance.ContinentSpecificZones[2].IsCompleted)
            {
                NGUITools.SetActive(continentRef.zone3CompletedIconList[currentContinent].gameObject, true);
            }
        }

        //Zone 4
        if (Singleton<cContinent>.Instance.ContinentSpecificZones[3].UnlockLevel > playerData.Level)
        {
            NGUITools.SetActive(continentRef.zone4LockedSpriteList[currentContinent].gameObject, true);
            continentRef.zone4UnlockLevelLabelList[currentContinent].text = Singleton<cLocale>.Instance.GetString("KEY_LEVEL") + ":";
            continentRef.zone4UnlockLevelValueLabelList[currentContinent].text = Singleton<cContinent>.Instance.ContinentSpecificZones[3].UnlockLevel.ToString();
            continentRef.zone4ButtonList[currentContinent].enabled = false;
            NGUITools.SetActive(continentRef.zone4LockedShadowList[currentContinent].gameObject, true);
            NGUITools.SetActive(continentRef.zone4UnlockedSpriteList[currentContinent].gameObject, false);
            NGUITools.SetActive(continentRef.zone3To4PathList[currentContinent].gameObject, false);
        }
        else
        {
            if (Singleton<cContinent>.Instance.ContinentSpecificZones[3].IsCompleted)
            {
                NGUITools.SetActive(continentRef.zone4CompletedIconList[currentContinent].gameObject, true);
            }
        }
    }

    #endregion

    #region LOAD ZONE MAPS

    /// <summary>
    /// Rebuilds the view after leaving a hub and puts the map straight into the end state of
    /// ZoomInMap: twice normal scale, moved to the saved zone's position.
    /// </summary>
    public void ShowZoneMapComingBackFromHub()
    {
        // Set before Open so the Open, Init, LoadContinent chain skips the normal fade-in; it is
        // cleared again at the end.
        isReturningFromHub = true;
        Open();

        int currentContinent = Singleton<cContinent>.Instance.ContinentIndex;

        var currentContinentMap = continentRef.continentMaps[currentContinent];
        List<Vector3> zonePositions = kQuests.CONTINENTS_ZONE_POSITIONS[currentContinent];
        Vector3 normalZonePosition = new Vector3(1f, 1f, 1f);

        // Sets the same 2x scale and zone position that ZoomInMap tweens to, but instantly.
        currentContinentMap.transform.localScale = normalZonePosition * 2f;
        currentContinentMap.transform.localPosition = zonePositions[Singleton<cContinent>.Instance.ZoneIndex];
        var loadZoneSequence = DOTween.Sequence();

        loadZoneSequence.Append(DOTween.ToAlpha(() => currentContinentMap.color, x => currentContinentMap.color = x, 1f, 0.5f)).Play();
        // The zone view opens right away, while the 0.5-second alpha tween on the map is still
        // running.
        Singleton<cZone>.Instance.OpenZoneView();

        isReturningFromHub = false;
    }

    #endregion

    #region ZOOM IN/OUT

    /// <summary>
    /// Zooms toward the tapped zone. The map scales to 2x and moves to that zone's entry in
    /// CONTINENTS_ZONE_POSITIONS over 0.75 seconds, while the items and arrows fade out within the
    /// first 0.25 seconds.
    /// </summary>
    public void ZoomInMap(int tappedZone)
    {
        // Switched on for the zoom and switched off again by ZoomOutMap.
        NGUITools.SetActive(continentRef.disablingBackground.gameObject, true);

        int currentContinent = Singleton<cContinent>.Instance.ContinentIndex;

        var currentContinentMap = continentRef.continentMaps[currentContinent];
        var currentContinentMapItems = continentRef.continentMapItemContainer[currentContinent];
        List<Vector3> zonePositions = kQuests.CONTINENTS_ZONE_POSITIONS[currentContinent];
        Vector3 zoomedInPosition = zonePositions[tappedZone];
        Vector3 normalZonePosition = new Vector3(1f, 1f, 1f);

        var zoomInOutSequence = DOTween.Sequence();

        // AppendCallback is placed after the longest joined tween, so LoadZonePrefab runs at 0.75
        // seconds, once scale and move are done.
        zoomInOutSequence.
            Append(currentContinentMap.transform.DOScale(normalZonePosition * 2f, 0.75f).
                  SetEase(Ease.InQuad)).
                      Join(currentContinentMap.transform.DOLocalMove(zoomedInPosition, 0.75f).
                          SetEase(Ease.InQuad)).
                              Join(DOTween.ToAlpha(() => currentContinentMapItems.color, x => currentContinentMapItems.color = x, 0f, 0.25f)).
                                  Join(DOTween.ToAlpha(() => continentRef.directionalButtonsContainer.color, x => continentRef.directionalButtonsContainer.color = x, 0f, 0.25f)).
                                      AppendCallback(Singleton<cContinent>.Instance.LoadZonePrefab);

        zoomInOutSequence.Play();
    }

    /// <summary>
    /// Scales the map to 5x, moves it to HUB_ZOOM_POSITION[hubID] and fades it to transparent, all
    /// over 0.75 seconds with InQuad easing.
    /// </summary>
    public void ZoomInMapForHub(int hubID)
    {
        int currentContinent = Singleton<cContinent>.Instance.ContinentIndex;

        var currentContinentMap = continentRef.continentMaps[currentContinent];
        var currentContinentMapItems = continentRef.continentMapItemContainer[currentContinent];
        Vector3 zoomedInPosition = kQuests.HUB_ZOOM_POSITION[hubID];
        Vector3 scaledUpContinentMap = new Vector3(1f, 1f, 1f) * 5f;

        var zoomInOutSequence = DOTween.Sequence();

        // InsertCallback puts OpenHubMapPanel at 0.6 seconds, so the hub panel opens while the
        // last 0.15 seconds of the zoom and fade are still playing.
        zoomInOutSequence.
            Append(currentContinentMap.transform.DOScale(scaledUpContinentMap, 0.75f).SetEase(Ease.InQuad)).
                Join(currentContinentMap.transform.DOLocalMove(zoomedInPosition, 0.75f).SetEase(Ease.InQuad)).
                    Join(DOTween.ToAlpha(() => currentContinentMap.color, x => currentContinentMap.color = x, 0f, 0.75f).SetEase(Ease.InQuad)).
                        InsertCallback(0.6f, Singleton<cZone>.Instance.OpenHubMapPanel);

        zoomInOutSequence.Play();
    }

    /// <summary>
    /// Reverses ZoomInMap in two stages. Scale returns to 1 and position to the origin over 0.4
    /// seconds. Then, because the fades use Append, the items and arrows fade back in over 0.25
    /// seconds, for 0.65 seconds in all, with no callback.
    /// </summary>
    public void ZoomOutMap()
    {
        NGUITools.SetActive(continentRef.disablingBackground.gameObject, false);

        int currentContinent = Singleton<cContinent>.Instance.ContinentIndex;

        var currentContinentMap = continentRef.continentMaps[currentContinent];
        var currentContinentMapItems = continentRef.continentMapItemContainer[currentContinent];
        Vector3 normalPosition = new Vector3(0f, 0f, 0f);
        Vector3 normalZonePosition = new Vector3(1f, 1f, 1f);

        var zoomInOutSequence = DOTween.Sequence();

        zoomInOutSequence.
            Append(currentContinentMap.transform.DOScale(normalZonePosition, 0.4f)).
                Join(currentContinentMap.transform.DOLocalMove(normalPosition, 0.4f)).
                    Append(DOTween.ToAlpha(() => currentContinentMapItems.color, x => currentContinentMapItems.color = x, 1f, 0.25f)).
                        Join(DOTween.ToAlpha(() => continentRef.directionalButtonsContainer.color, x => continentRef.directionalButtonsContainer.color = x, 1f, 0.25f));
        zoomInOutSequence.Play();
    }

    #endregion
}
