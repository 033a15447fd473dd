/*
 * Builds the battle log dialog as a vertical list of widgets cloned from hidden templates held by
 * rBattleLog. Init resets the layout cursor and sets the localized title and intro texts.
 * ShowBattleLog pushes the dialog onto the view stack with HideBattleLog as its close action.
 * AddLogToScroll and AddLineSperator each clone a template into the template's own parent and then
 * move the shared cursor lablePos down one row. AddStepIcon uses the cursor's current row without
 * moving it, so an icon lines up with a label only if it is added before that label.
 */
using System;
using UnityEngine;
using DraleVik;
using DraleVik.Monetization;

public class cBattleLogView : Singleton<cBattleLogView> {

	/// <summary>
	/// Starting row of the layout cursor; Init copies it back into lablePos.
	/// </summary>
	private static Vector3 INITIAL_LABLE_POS = new Vector3 (-8f, -25f, 0f);

	private Vector3 lablePos = INITIAL_LABLE_POS;
	/// <summary>
	/// Step added to the cursor after each row, so labels land at y -25, -55, -85 and so on.
	/// </summary>
	private Vector3 nextLableDiff = new Vector3 (0f, -30f, 0f);
	private Vector3 iconPos = new Vector3 (-29f, -25f, 0f);

	/// <summary>
	/// Only the cursor and texts are reset here; rows cloned during an earlier battle are not
	/// destroyed by this method.
	/// </summary>
	public void Init ()
	{
		lablePos = INITIAL_LABLE_POS;
		nextLableDiff = new Vector3 (0f, -30f, 0f);
		iconPos = new Vector3 (-29f, -25f, 0f);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_BATTLE_LOG", Singleton<cBattleView>.Instance.rBattleLog.titleLabel);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_BATTLE_LOG_START", Singleton<cBattleView>.Instance.rBattleLog.introLabel);
	}

	public void ShowBattleLog ()
	{
		// Registering HideBattleLog lets the view stack close the dialog through the same path as
		// a direct call.
		Singleton<cViewStack>.Instance.PushView (Singleton<cBattleView>.Instance.rBattleLog.battleLogView, new Action (HideBattleLog), ViewScreen.Dialog);
		Singleton<cBattleView>.Instance.rBattleLog.battleLogView.SetActive (true);
	}

	public void HideBattleLog ()
	{
		// The activeSelf check means a repeated call does not pop the view stack a second time.
		if (Singleton<cBattleView>.Instance.rBattleLog.battleLogView.activeSelf) {
			Singleton<cViewStack>.Instance.PopView (Singleton<cBattleView>.Instance.rBattleLog.battleLogView);
			Singleton<cBattleView>.Instance.rBattleLog.battleLogView.SetActive (false);
		}
	}

	public void AddStepIcon (bool attackerWon)
	{
		// The icon sits at x -29, left of the labels at x -8, on the row the cursor points at.
		this.iconPos = new Vector3 (-29f, this.lablePos.y, this.lablePos.z);
		UISprite uISprite = UnityEngine.Object.Instantiate<UISprite> (Singleton<cBattleView>.Instance.rBattleLog.cachedIcon);
		// Reparenting to the template's parent keeps the clone in the same container, and the
		// scale is reset to one after the parent changes.
		uISprite.gameObject.transform.parent = Singleton<cBattleView>.Instance.rBattleLog.cachedIcon.transform.parent;
		uISprite.gameObject.transform.localPosition = this.iconPos;
		uISprite.gameObject.transform.localScale = Vector3.one;
		uISprite.gameObject.SetActive (true);
	}

	public void AddLogToScroll (string log)
	{
		// A colour code built by ColorToHex is prefixed so the text renders in that colour.
		log = GenericHelper.ColorToHex (new Color (0.32156864f, 0.23921569f, 0f)) + log;
		UILabel uILabel = UnityEngine.Object.Instantiate<UILabel> (Singleton<cBattleView>.Instance.rBattleLog.cachedLabel);
		uILabel.gameObject.transform.parent = Singleton<cBattleView>.Instance.rBattleLog.cachedLabel.transform.parent;
		uILabel.gameObject.transform.localPosition = this.lablePos;
		uILabel.gameObject.transform.localScale = Vector3.one;
		uILabel.gameObject.SetActive (true);
		uILabel.text = log;
		this.lablePos += this.nextLableDiff;
	}

	public void AddLineSperator ()
	{
		UISprite uISprite = UnityEngine.Object.Instantiate<UISprite> (Singleton<cBattleView>.Instance.rBattleLog.cachedLine);
		uISprite.gameObject.transform.parent = Singleton<cBattleView>.Instance.rBattleLog.cachedLine.transform.parent;
		// The separator is placed at x 200 on the cursor row and takes a full row of its own.
		uISprite.gameObject.transform.localPosition = new Vector3 (200f, this.lablePos.y, this.lablePos.z);
		uISprite.gameObject.transform.localScale = Vector3.one;
		uISprite.gameObject.SetActive (true);
		this.lablePos += this.nextLableDiff;
	}
}
