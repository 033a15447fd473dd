/*
 * Drives champion assignment at the altar by keeping state between UI steps and handing display
 * work to the panel, selector and detail views. OpenAssignmentSelectionView stores the chosen
 * champion type, and StartInitialAssignmentAnimation stores the picked hero's instance ID.
 * AssignChampion reads both of these to send the server request, so both must be called before it.
 * PostAssignmentAnimation refreshes the HUD hero image, then has the panel view animate the new
 * champion alongside the previous one.
 */
using UnityEngine;

public class cChampionsPanel : Singleton<cChampionsPanel>
{
    private bool isAltarChampionsViewOpen;
    private string selectedHeroInstanceID;
    private int selectedChampionType;

    public bool IsAltarChampionsViewOpen { get { return isAltarChampionsViewOpen; } }

    protected cChampionsPanel()
    { }

    public void OpenChampionsPanel()
    {
        isAltarChampionsViewOpen = true;
        Singleton<cChampionsPanelView>.Instance.Open();
    }

    public void CloseChampionsPanel()
    {
        isAltarChampionsViewOpen = false;
        Singleton<cChampionsPanelView>.Instance.Close();
    }

    public void OpenAssignmentSelectionView(int championType)
    {
        selectedChampionType = championType;
        Singleton<cHeroSelectorScreen>.Instance.OpenForChampionAssignment(championType);
    }

    public void OpenHeroDetailView(rChampionCard championCard)
    {
        // ChampionType starts at 1, so type 1 reads CHAMPIONS_SCALE_VALUE[0] and type 3 reads
        // CHAMPIONS_SCALE_VALUE[2].
        Singleton<cHeroDetailView>.Instance.Open(championCard.champion, championCard.transform.localPosition, kAltarOfHeroes.CHAMPIONS_SCALE_VALUE[championCard.champion.ChampionType - 1]);
    }

    public void StartInitialAssignmentAnimation(mHero selectedHero, Vector3 cardPosition)
    {
        selectedHeroInstanceID = selectedHero.HeroInstanceID;
        Singleton<cChampionsPanelView>.Instance.StartInitialAssignmentAnimation(selectedHero, cardPosition,selectedChampionType);
    }

    public void AssignChampion()
    {
        string ccID = string.Empty;
        // Types 1, 2 and 3 each map to a fixed id; any other type matches no case and leaves ccID
        // at its initial value.
        switch (selectedChampionType)
        {
            case 1:
                ccID = "i2005";
                break;
            case 2:
                ccID = "i2001";
                break;
            case 3:
                ccID = "i2002";
                break;
        }

        Singleton<cHeroSelectorScreenServer>.Instance.AssignChampion(ccID, selectedHeroInstanceID);
    }

    public void PostAssignmentAnimation(mHero assignedHero, mHero previouslyAssignedChampion, int previousChampionType)
    {
        Singleton<cHUD>.Instance.SetHeroImage();
        Singleton<cChampionsPanelView>.Instance.StartPostAssignmentAnimation(assignedHero, selectedChampionType, previouslyAssignedChampion, previousChampionType);
    }
}
