/*
 * Builds and removes the daily bonus dialog. Open instantiates the DailyBonus prefab, registers it
 * on the view stack with cDailyBonus.Close as its close handler, fills the localized labels, marks
 * the five day slots from bonusDay, then starts a looping glow rotation and a sound. Close pops
 * and destroys that same dialog, so it needs an earlier Open.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class cDailyBonusView :  Singleton <cDailyBonusView>
{
	private rDailyBonus refs;
	private GameObject dialog;

	protected cDailyBonusView () {} // guarantee this will be always a singleton only - can't use the constructor!
	
	public void Open(int bonusDay, string bonusType, string amount)
	{
		dialog = Instantiate (Resources.Load("DailyBonus")) as GameObject;
		Singleton <cViewStack>.Instance.PushView (dialog, Singleton <cDailyBonus>.Instance.Close, ViewScreen.Dialog);
		dialog.transform.parent = Singleton <rDialogs>.Instance.transform;
		// Position and scale are reset after parenting so the prefab sits centered at unit scale
		// under the dialogs root.
		dialog.transform.localPosition = new Vector3(0, 0, 0);
		dialog.transform.localScale = Vector3.one;
		refs = dialog.GetComponent <rDailyBonus>();
		refs.bonusCount.text = amount;

		Singleton <cLocale>.Instance.SetLabelString ("KEY_DAILY_BONUS", refs.title);
		Singleton <cLocale>.Instance.SetLabelString ("KEY_COMEBACK_EVERYDAY", refs.comebackEveryDayLbl);
		Singleton <cLocale>.Instance.SetLabelString ("KEY_BONUS_TODAY", refs.bonusEarnedLbl);
		// Exactly five day slots are labelled, so items must hold at least five entries.
		refs.items[0].DayLbl.text = Singleton <cLocale>.Instance.GetString("KEY_DAY") + " 1";
		refs.items[1].DayLbl.text = Singleton <cLocale>.Instance.GetString("KEY_DAY") + " 2";
		refs.items[2].DayLbl.text = Singleton <cLocale>.Instance.GetString("KEY_DAY") + " 3";
		refs.items[3].DayLbl.text = Singleton <cLocale>.Instance.GetString("KEY_DAY") + " 4";
		refs.items[4].DayLbl.text = Singleton <cLocale>.Instance.GetString("KEY_DAY") + " 5";
		
		if(bonusDay > 1)
		{		
			// Days before today get a tick: for bonusDay 3, slots 1 and 0 are ticked.
			for(int i = bonusDay - 2; i >= 0; i--)
			{
				NGUITools.SetActive(refs.items[i].tick, true);
			}
		}

		if(bonusDay < 5)
		{
			// Days after today show the unknown marker: for bonusDay 3, slots 3 and 4.
			for(int i = bonusDay; i < 5; i++)
			{
				NGUITools.SetActive(refs.items[i].unknown, true);
			}
		}

		// Today's slot is index bonusDay - 1; type "i17" shows the gems marker and icon, and any
		// other type shows coins.
		if(bonusType.Equals("i17"))
		{
			NGUITools.SetActive(refs.items[bonusDay - 1].gems, true);
			refs.rewardImage.spriteName = "gemIcon";
		}
		else
		{
			NGUITools.SetActive(refs.items[bonusDay - 1].coins, true);
			refs.rewardImage.spriteName = "goldIcon";
		}

		// Turns the glow a full circle every 25 seconds at linear speed, repeated for 1000000
		// loops.
		DOTween.Sequence ().Insert (0, refs.glowTransform.DORotate (new Vector3 (0, 0, -360), 25, RotateMode.LocalAxisAdd).SetEase (Ease.Linear)).SetLoops (1000000);
		Singleton <cAudioUtilities>.Instance.PlaySfxDailyBonus ();
	}
	
	public void Close()
	{
		// refs was taken from dialog, so destroying refs.gameObject destroys the dialog popped
		// just before.
		Singleton <cViewStack>.Instance.PopView (dialog);
		Destroy (refs.gameObject);
	}
}
