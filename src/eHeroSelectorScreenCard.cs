/*
 * Click handler for hero selector cards, which plays the button sound before acting. A card-type
 * click reads the card component on this object and routes it by selectorType, and info clicks
 * open the hero detail book.
 */
using UnityEngine;

public class eHeroSelectorScreenCard: MonoBehaviour
{
    public enum EventType
    {
        card,
        info
    }
    
    public EventType type = EventType.card;
    public rHeroSelectorScreenCard heroSelectorCardRef;

    public void OnClick()
    {
        Singleton<cAudioUtilities>.Instance.PlaySfxButtonPress();

        if(type == EventType.card)
        {
            rHeroSelectorScreenCard heroSelectorCard = gameObject.GetComponent<rHeroSelectorScreenCard>();
            
            // The evolution feeder value sends only the hero to cEvolutionFeederSelectorScreen;
            // any other value sends the whole card to cHeroSelectorScreen.
            if (heroSelectorCard.selectorType == "HERO_SELECTOR_FOR_EVOLUTION_FEEDER")
            {
                Singleton<cEvolutionFeederSelectorScreen>.Instance.HeroSelected(heroSelectorCard.hero);
            }
            else
            {
                Singleton<cHeroSelectorScreen>.Instance.HeroSelected(heroSelectorCard);
            }
        }
        else
        {
            // Uses the assigned heroSelectorCardRef, whereas InfoButtonTapped looks up the card on
            // this object.
            Singleton<cHeroSelectorScreen>.Instance.ShowHeroDetailBook(heroSelectorCardRef.hero);
        }
    }

    public void InfoButtonTapped()
    {
        Singleton<cAudioUtilities>.Instance.PlaySfxButtonPress();
        rHeroSelectorScreenCard heroSelectorCard = gameObject.GetComponent<rHeroSelectorScreenCard>();
        Singleton<cHeroSelectorScreen>.Instance.ShowHeroDetailBook(heroSelectorCard.hero);
    }
}
