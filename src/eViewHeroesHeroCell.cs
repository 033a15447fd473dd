/*
 * Opens the hero detail view for a tapped card in the heroes dialog, after the button sound.
 */
using UnityEngine;

public class eViewHeroesHeroCell: MonoBehaviour 
{
    public rViewHeroesHeroCell viewHeroesHeroCellRef;

    public void OnClick()
    {
        Singleton<cAudioUtilities>.Instance.PlaySfxButtonPress();
	    // X is the card parent's local X. Y adds the scroll view's local Y to the card's, so a
	    // card at -207 in a view at 150 gives -57.
	    Vector3 maskLocalPosition = new Vector3(viewHeroesHeroCellRef.transform.parent.localPosition.x, viewHeroesHeroCellRef.transform.localPosition.y + Singleton<cViewYourHeroesDialog>.Instance.viewYourHeroesDialogRef.scrollView.transform.localPosition.y, 0);
        Singleton<cHeroDetailView>.Instance.Open(viewHeroesHeroCellRef.hero, maskLocalPosition, default(Vector3));
    }
}
