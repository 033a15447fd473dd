/*
 * Click handler for a feeder card. After the button sound, a card-type handler passes its card to
 * FeederSelected, and an info-type handler opens the detail book.
 */
using UnityEngine;

public class eFeederSelectorScreenCard: MonoBehaviour
{
    public enum EventType
    {
        feederCard,
        info
    }
    
    public EventType type = EventType.feederCard;
    public rFeederSelectorScreenCard feederSelectorCardRef;
    
    public void OnClick()
    {
        Singleton<cAudioUtilities>.Instance.PlaySfxButtonPress();
        
        if (type == EventType.feederCard)
        {
            Singleton<cFeederSelectorScreen>.Instance.FeederSelected(feederSelectorCardRef);
        }
        else
        {
            // Shows the card's first feeder, so the feeders list must not be empty.
            Singleton<cFeederSelectorScreen>.Instance.ShowHeroDetailBook(feederSelectorCardRef.feeders[0]);
        }
    }
}
