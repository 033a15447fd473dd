/*
 * Inspector references for one claim-reward card, including a TweenScale for the card.
 */
using UnityEngine;

public class rEventReward : MonoBehaviour
{
	//Contents Variables
	public UILabel eventNameLbl;
	public UILabel eventEndedLbl, rankLbl, claimLbl;
	public TweenScale tweenScale;
	public UITexture eventTitleImage;
}
