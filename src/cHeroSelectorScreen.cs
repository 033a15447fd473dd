/*
 * Opens the hero selector in one of several modes named by the dialogType string and routes the
 * player's pick to the panel that asked for it. Each public Open variant sets dialogType, and for
 * champion assignment also championType, before the shared Open loads that mode's hero data and
 * opens the view. HeroSelected and Close branch on the same strings, so a new mode must be handled
 * in each of them. ClearLocalObjects resets all four fields and closes the view.
 */
using System.Collections.Generic;
using UnityEngine;

public class cHeroSelectorScreen : Singleton<cHeroSelectorScreen>
{
    protected cHeroSelectorScreen()
    {
    }

    Dictionary<string, object> allUserHeroesDataStructure = null;
    List<mHero> displayableList;
    int championType;
    /// <summary>
    /// The mode string decides how data is loaded, what HeroSelected does and which panel resumes
    /// its animation on Close; it is null after ClearLocalObjects.
    /// </summary>
    string dialogType; //HERO_SELECTOR_FOR_CHAMPION_ASSIGNMENT/HERO_SELECTOR_FOR_ENHANCE_HERO/HERO_SELECTOR_FOR_EVOLVE_HERO/HERO_SELECTOR_FOR_EVOLUTION_FEEDER

    public void OpenForChampionAssignment(int championType)
    {
        this.championType = championType;
        dialogType = "HERO_SELECTOR_FOR_CHAMPION_ASSIGNMENT";
        Open();
    }

    public void OpenForHeroToBeEvolved()
    {
        dialogType = "HERO_SELECTOR_FOR_EVOLVE_HERO";
        Open();
    }

    public void OpenForHeroToBeEnhanced()
    {
        dialogType = "HERO_SELECTOR_FOR_ENHANCE_HERO";
        Open();
    }

    void Open()
    {
        // The data is rebuilt on every open, with filtering done by the helper for the current
        // mode.
        allUserHeroesDataStructure = cHeroStructuringHelper.LoadPlayerAllHeroesData(dialogType);
        Singleton<cHeroSelectorScreenView>.Instance.Open(dialogType);
    }

    public void Close()
    {
        // A mode with no branch here, such as champion assignment, resumes no panel animation
        // before clearing.
        if(dialogType == "HERO_SELECTOR_FOR_ENHANCE_HERO")
        {
            Singleton<cEnhancePanel>.Instance.StartAgainPausedAnimation();
        }
        else if(dialogType == "HERO_SELECTOR_FOR_EVOLVE_HERO" || dialogType == "HERO_SELECTOR_FOR_EVOLUTION_FEEDER")
        {
            Singleton<cEvolvePanel>.Instance.StartAgainPausedAnimation();
        }
        ClearLocalObjects();
    }

    public void FadeOutHeroSelectorScreen()
    {
        Singleton<cHeroSelectorScreenView>.Instance.FadeOutHeroSelectorScreen();
    }

    public void ClearLocalObjects()
    {
        allUserHeroesDataStructure = null;
        displayableList = null;
        championType = 0;
        dialogType = null;
        Singleton<cHeroSelectorScreenView>.Instance.Close();
    }

    /// <summary>
    /// In enhance and evolve modes, the selector closes right after the hero is passed on. Champion
    /// assignment leaves it open and starts the assignment animation from the card's world
    /// position.
    /// </summary>
    public void HeroSelected(rHeroSelectorScreenCard heroSelectorCardRef)
    {
        if (dialogType == "HERO_SELECTOR_FOR_CHAMPION_ASSIGNMENT")
        {
            AssignHero(heroSelectorCardRef);
        }
        else if (dialogType == "HERO_SELECTOR_FOR_ENHANCE_HERO")
        {
            Singleton<cEnhancePanel>.Instance.HeroToBeEnhancedSelected(heroSelectorCardRef.hero);
            Close();
        }
        else if (dialogType == "HERO_SELECTOR_FOR_EVOLVE_HERO")
        {
            Singleton<cEvolvePanel>.Instance.HeroToBeEvolvedSelected(heroSelectorCardRef.hero);
            Close();
        }
        else if (dialogType == "HERO_SELECTOR_FOR_EVOLUTION_FEEDER")
        {
            Singleton<cEvolvePanel>.Instance.FeederForEvolutionSelected(heroSelectorCardRef.hero);
            Close();
        }
    }
    
    /// <summary>
    /// The card's world position is passed as the start point of the assignment animation.
    /// </summary>
    private void AssignHero(rHeroSelectorScreenCard heroSelectorCardRef)
    {
        Singleton<cChampionsPanel>.Instance.StartInitialAssignmentAnimation(heroSelectorCardRef.hero, heroSelectorCardRef.transform.position);
    }

    public void ShowHeroDetailBook(mHero hero)
    {
        Singleton<cHeroDetailView>.Instance.Open(hero);
    }

    /* Getters and setters */

    public List<mHero> DisplayableList 
    {
        get
        {
            return displayableList;
        }
    }

    public int ChampionType 
    {
        get
        {
            return championType;
        }
    }
    
    public string DialogType 
    {
        get
        {
            return dialogType;
        }
    }

    public Dictionary<string, object> AllUserHeroesDataStructure
    {
        get
        {
            return allUserHeroesDataStructure;
        }
    }
}
