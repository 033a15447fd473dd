/*
 * Widgets of the feeder-count slider dialog. cHeroSliderSelector sets slider.numberOfSteps in Init
 * and reads slider.value on each change.
 */
using UnityEngine;

public class rHeroSliderSelector: MonoBehaviour 
{
	public UISlider slider;
	public UITexture feederImage;
	public UILabel feederNameLabel;
	public UILabel selectedLabel;
	public UILabel selectedCountLabel;
    public UISprite rarityBackground;
    public UISprite feederBorder;
}
