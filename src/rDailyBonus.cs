/*
 * Inspector-wired parts of the daily bonus dialog that cDailyBonusView fills; items holds one
 * entry per day.
 */
using UnityEngine;


public class rDailyBonus : MonoBehaviour 
{
	public rDailyBonusItem[] items;
	public UILabel title;
	public UILabel comebackEveryDayLbl;
	public UILabel bonusEarnedLbl;
	public UILabel bonusCount;
	public UISprite rewardImage;
	public Transform glowTransform;
}
