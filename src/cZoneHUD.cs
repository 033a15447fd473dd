/*
 * Creates the zone HUD under the HUD camera and fills its title and description from cZone's
 * current zone. FadeInZoneHUD moves the title background to y 313 while the directional buttons
 * fade in over 0.75 s. FadeOutZoneHUD shows a disabling background, moves the title to y 440 and
 * fades the buttons out over 0.25 s. Both fades need Open to have run; Close does nothing when no
 * HUD exists.
 */
using UnityEngine;
using DG.Tweening;

public class cZoneHUD : Singleton<cZoneHUD>
{
    public cZoneHUD() { }

    private rZoneHUD zoneHudRef;
    private GameObject zoneHudPrefab;

    public void Open()
    {
        zoneHudPrefab = Instantiate(Resources.Load("ZoneHUD")) as GameObject;
        zoneHudPrefab.transform.parent = cHUD.Instance.hudRefs.camera.transform;
        zoneHudPrefab.transform.localPosition = Vector3.zero;
        zoneHudPrefab.transform.localScale = Vector3.one;

        zoneHudRef = zoneHudPrefab.GetComponent<rZoneHUD>();
        zoneHudRef.titleLabel.text = cZone.Instance.GetZoneName();
        zoneHudRef.descriptionLabel.text = cZone.Instance.GetZoneDescription();
    }

    public void FadeInZoneHUD()
    {
        Sequence seq = DOTween.Sequence();
        seq.Append(zoneHudRef.titleBackground.transform.DOLocalMoveY(313, 0.25f))
            .Join(DOTween.ToAlpha(() => zoneHudRef.directionalButtonsContainer.color, x => zoneHudRef.directionalButtonsContainer.color = x, 1f, 0.75f))
            .Play();
    }

    public void FadeOutZoneHUD()
    {
        NGUITools.SetActive(zoneHudRef.disablingBackground.gameObject, true);

        Sequence seq = DOTween.Sequence();
        seq.Append(zoneHudRef.titleBackground.transform.DOLocalMoveY(440, 0.25f))
            .Join(DOTween.ToAlpha(() => zoneHudRef.directionalButtonsContainer.color, x => zoneHudRef.directionalButtonsContainer.color = x, 0, 0.25f))
            .Play();
    }

    public void Close()
    {
        if(zoneHudRef != null)
        {
            zoneHudPrefab = null;
            Destroy(zoneHudRef.gameObject);
            zoneHudRef = null;
        }
    }
}
