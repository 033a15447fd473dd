/*
 * Builds a dialog from the HeroBuyerDialog prefab under the HUD camera and registers it on the
 * view stack with Close as its close callback. It then fills the dialog's grid with one cell for
 * each hero base item in the game data. BuyHero shows the loader and hands the hero's id to the
 * buyer server. The heroBuyerDialog field guards both Open and Close, so they can each be called
 * again safely.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A dialog listing the catalog's heroes; tapping one buys it through cHeroBuyerDialogServer.
/// </summary>
public class cHeroBuyerDialog : Singleton<cHeroBuyerDialog>
{
	private GameObject heroBuyerDialog;
	private rHeroBuyerDialog heroBuyerDialogRef;

	protected cHeroBuyerDialog() {}

	public void Open()
	{
		// Only one dialog exists at a time, so a second Open while it is showing does nothing.
		if (heroBuyerDialog != null)
		{
			return;
		}
		heroBuyerDialog = Instantiate(Resources.Load("HeroBuyerDialog")) as GameObject;
		// Close is registered as the view stack's callback, so closing through the stack clears
		// this object's fields too.
		Singleton<cViewStack>.Instance.PushView(heroBuyerDialog, Close, ViewScreen.Dialog);
		heroBuyerDialog.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		heroBuyerDialog.transform.localPosition = Vector3.zero;
		heroBuyerDialog.transform.localScale = Vector3.one;
		heroBuyerDialogRef = heroBuyerDialog.GetComponent<rHeroBuyerDialog>();

		// The cell prefab is loaded once, and every cell in the loop is instantiated from it.
		Object cellObject = Resources.Load("HeroBuyerCell");
		foreach (KeyValuePair<string, mHeroBase> entry in Singleton<cData>.Instance.GameData.HeroBaseItems)
		{
			mHeroBase hero = entry.Value;
			GameObject cell = Instantiate(cellObject) as GameObject;
			cell.transform.parent = heroBuyerDialogRef.grid.transform;
			cell.transform.localScale = Vector3.one;
			rHeroBuyerCell cellRef = cell.GetComponent<rHeroBuyerCell>();
			// The cell keeps its mHeroBase, so the hero can be passed back as it stands.
			cellRef.hero = hero;
			cellRef.heroName.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(hero.LocalizedHeroNameDictionary, hero.HeroName);
			cellRef.heroImage.mainTexture = Singleton<cCatalog>.Instance.GetHeroImage(hero.HeroImageStage1, hero.IsDownloadedImage);
			cellRef.heroAttack.text = hero.BaseAttack.ToString();
			cellRef.heroDefense.text = hero.BaseDefense.ToString();
			cellRef.heroGrade.text = hero.Grade.ToString();
		}
		// Cells are parented without a position, so the grid lays them all out once they have been
		// added.
		heroBuyerDialogRef.grid.Reposition();
	}

	public void BuyHero(mHeroBase hero)
	{
		// A null hero returns before the loader is shown.
		if (hero == null)
		{
			return;
		}
		Singleton<SNSLoader>.Instance.Show(false);
		Singleton<cHeroBuyerDialogServer>.Instance.BuyHero(hero.HeroID);
	}

	public void Close()
	{
		if (heroBuyerDialog == null)
		{
			return;
		}
		// The dialog is popped before it is destroyed. Clearing both fields lets the next Open
		// build the dialog again.
		Singleton<cViewStack>.Instance.PopView(heroBuyerDialog);
		Destroy(heroBuyerDialog);
		heroBuyerDialog = null;
		heroBuyerDialogRef = null;
	}
}
