/*
 * Relays the slider dialog's OK button and slider changes to cHeroSliderSelector.
 */
using UnityEngine;

public class eHeroSliderSelector: MonoBehaviour 
{
	public void OkButtonTapped()
	{
		Singleton<cHeroSliderSelector>.Instance.SelectFeeders();
	}
	
	public void SliderValueUpdated()
	{
		Singleton<cHeroSliderSelector>.Instance.SliderValueUpdate();
	}
}
