/*
 * Lets the player pick how many heroes from one feeder card to use, up to a remaining allowance,
 * with a slider dialog. Open stores the card and the allowance, instantiates the panel under the
 * HUD camera, hands Close to the view stack and calls Init to fill the header and cap the slider's
 * steps. Each slider change recomputes selectedCount, and SelectFeeders passes that many leading
 * heroes of the card to cFeederSelectorScreen before closing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class cHeroSliderSelector: Singleton<cHeroSliderSelector>
{
    private GameObject feederSliderSelector;
    private rHeroSliderSelector heroSliderSelectorRef;
    private rFeederSelectorScreenCard feederCardRef;
    private List<mHero> selectedFeederList;
    private int allowedCount;
    private int selectedCount;
    
    private cHeroSliderSelector()
    {
    }
    
    public void Open(rFeederSelectorScreenCard feederCard, int remainingAllowedCount)
    {
        feederCardRef = feederCard;
        allowedCount = remainingAllowedCount;
        // Reset on each opening; until the slider reports a value, SelectFeeders passes an empty
        // list.
        selectedCount = 0;
        
        
        feederSliderSelector = Instantiate(Resources.Load("HeroSelectorSliderPanel")) as GameObject;
        Singleton<cViewStack>.Instance.PushView(feederSliderSelector, Close, ViewScreen.Dialog);
        feederSliderSelector.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
        feederSliderSelector.transform.localPosition = Vector3.zero;
        feederSliderSelector.transform.localScale = Vector3.one;
        
        heroSliderSelectorRef = feederSliderSelector.GetComponent<rHeroSliderSelector>();
        
        Init();
    }
    
    public void Init()
    {
        // Only the first feeder supplies the header art, so the card must hold at least one hero;
        // grade 1 maps to GLOW_COLORS index 0.
        heroSliderSelectorRef.rarityBackground.color = kAltarOfHeroes.GLOW_COLORS[feederCardRef.feeders[0].Grade - 1];
        heroSliderSelectorRef.feederBorder.color = kAltarOfHeroes.GLOW_COLORS[feederCardRef.feeders[0].Grade - 1];
        heroSliderSelectorRef.feederImage.mainTexture = feederCardRef.feeders[0].GetImageNameAccToEvolution();
        heroSliderSelectorRef.feederNameLabel.text = feederCardRef.feeders[0].GetModifiedHeroName();
        
        // Steps are the smaller of the card's hero count and the allowance: 7 heroes with 3
        // allowed gives 3 steps.
        if(feederCardRef.feeders.Count > allowedCount)
        {
            heroSliderSelectorRef.slider.numberOfSteps = allowedCount;
        }
        else
        {
        	heroSliderSelectorRef.slider.numberOfSteps = feederCardRef.feeders.Count;
		}
		
    }
    
    public void SliderValueUpdate()
    {
        // Maps the slider fraction to a count starting at 1: with 5 steps, 0 gives 1 and 0.25
        // gives (int)1.25 + 1 = 2, while 1 gives 6, which the check below brings back to 5.
        selectedCount = (int) ( heroSliderSelectorRef.slider.value * heroSliderSelectorRef.slider.numberOfSteps ) + 1;
        
        if(heroSliderSelectorRef.slider.value == 1f)
        {
            selectedCount = selectedCount - 1;
        }

        heroSliderSelectorRef.selectedCountLabel.text = selectedCount.ToString() + "/" + heroSliderSelectorRef.slider.numberOfSteps;
    }
    
    public void SelectFeeders()
    {
        selectedFeederList = new List<mHero>();
        
        // Takes the first selectedCount heroes in the card's list order; the card's full hero
        // count is passed alongside the chosen list.
        for (int i = 0; i < selectedCount; i++)
        {
            selectedFeederList.Add(feederCardRef.feeders[i]);
        }
        
        Singleton<cFeederSelectorScreen>.Instance.MultipleFeederSelected(selectedFeederList, feederCardRef.feeders.Count, feederCardRef);

        Close();
    }
    
    public void Close()
    {
        // The view is popped before the panel is destroyed; heroSliderSelectorRef sits on the
        // panel object itself, so destroying its gameObject removes the whole dialog.
        Singleton<cViewStack>.Instance.PopView(feederSliderSelector);
        feederSliderSelector = null;
        
        Destroy(heroSliderSelectorRef.gameObject);
        heroSliderSelectorRef = null;
    }
}
