/*
 * Builds and shows a battle dialog comparing attacker and defender armies, and a help panel
 * layered on top of it. ShowArmyInfoView creates the dialog on first use, fills one scrolling
 * equipment grid per side through CreateScroll, and sets captions and values through
 * InitializeElements. Later opens only reactivate the same instance. Both the dialog and the help
 * panel are registered with cViewStack, and Close unwinds the help panel and item info before
 * hiding the dialog.
 */
using UnityEngine;
using System.Collections.Generic;

public class cArmyInfoDialog : Singleton<cArmyInfoDialog>
{
	/// <summary>
	/// Component references taken from the instantiated dialog; null until ShowArmyInfoView first
	/// builds it, so every other member assumes that has happened.
	/// </summary>
	rArmyInfoDialog rArmyInfoDialog;

	/// <summary>
	/// Holds the live dialog instance rather than an asset; whether it is null decides between
	/// building and reusing.
	/// </summary>
	public GameObject armyPrefab;
	

	public void ShowArmyInfoView ()
	{
		// While an attack is running the dialog is not opened and nothing is pushed on the view
		// stack.
		if (Singleton<cBattleView>.Instance.IsAttackInProgress) {
			return;
		}

		// Only the first open builds rows and labels, so later opens show the battle data as it
		// was at that moment.
		if (armyPrefab == null) {
			armyPrefab = Instantiate (Resources.Load ("ArmyInfoDialog")) as GameObject;
			armyPrefab.transform.parent = Singleton<cBattleView>.Instance.battlePrefab.transform;
			armyPrefab.transform.localPosition = Vector3.zero;
			armyPrefab.transform.localScale = Vector3.one;

			// Must be fetched before CreateScroll and InitializeElements, which both read it.
			rArmyInfoDialog = armyPrefab.GetComponent<rArmyInfoDialog> ();

			
			CreateScroll (true);
			CreateScroll (false);


			this.InitializeElements ();
			
		} else {
			NGUITools.SetActive(armyPrefab, true);
		}
		

		// Scroll position and grid layout are reset on every open, so rows added on the first
		// build get laid out and a reopened list starts from the top.
		rArmyInfoDialog.attackerScroll.ResetPosition ();
		rArmyInfoDialog.attackerGrid.Reposition ();
		rArmyInfoDialog.defenderScroll.ResetPosition ();
		rArmyInfoDialog.defenderGrid.Reposition ();

		// Close is registered as the stack's close callback for this view.
		Singleton<cViewStack>.Instance.PushView (armyPrefab, Close, ViewScreen.Dialog);
	}


	

	/// <summary>
	/// Sets localized captions, then fills both sides from battleData. Reputation is shown as "+"
	/// plus the float plus "%", so 12.5 gives "+12.5%". Defense gets only a "+".
	/// </summary>
	void InitializeElements ()
	{
		Singleton<cLocale>.Instance.SetLabelString ("KEY_ARMY_INFO", rArmyInfoDialog.titleLbl);

		Singleton<cLocale>.Instance.SetLabelString ("KEY_ARMY_SIZE_COLON", rArmyInfoDialog.attackerArmySize_text);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_EQUIPMENT_USED", rArmyInfoDialog.attackerEquipmentUsed_text);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_REPUTATION_COLON", rArmyInfoDialog.attackerHappiness_Text);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_BONUS_DAMAGE", rArmyInfoDialog.attackerBonusDamage_Text);


		Singleton<cLocale>.Instance.SetLabelString ("KEY_ARMY_SIZE_COLON", rArmyInfoDialog.defenderArmySize_text);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_EQUIPMENT_USED", rArmyInfoDialog.defenderEquipmentUsed_text);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_REPUTATION_COLON", rArmyInfoDialog.defenderHappiness_Text);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_BASE_DEFENSE_COLON", rArmyInfoDialog.defenderDefense_Text);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_BONUS_DEFENSE", rArmyInfoDialog.defenderBonusDefense_Text);



		
		Singleton<cLocale>.Instance.SetLabelString ("KEY_HELP", rArmyInfoDialog.helpTitleLbl);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_ARMY_HELP_DESC", rArmyInfoDialog.generalDesc);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_WEAPON", rArmyInfoDialog.weaponLbl);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_ARMOURS", rArmyInfoDialog.armorLbl);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_VEHICLE", rArmyInfoDialog.vehicleLbl);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_ARMY_HELP_SOLDIER", rArmyInfoDialog.soldierDesc);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_ARMY_HELP_REP", rArmyInfoDialog.repDesc);
		Singleton<cLocale>.Instance.SetLabelString ("KEY_ARMY_HELP_DEF", rArmyInfoDialog.defDesc);


		rArmyInfoDialog.attackerArmySize_value.text = GenericHelper.GetInt ("i15", Singleton<cBattle>.Instance.battleData.Attacker_data).ToString ();
		rArmyInfoDialog.attackerName.text = Singleton<cBattle>.Instance.battleData.AttackerPlayer.Name;
		rArmyInfoDialog.attackerEquipmentUsed_value.text = Singleton<cBattle>.Instance.battleData.AttackerTotalEuipmentUsed.ToString ();
		rArmyInfoDialog.attackerHappiness_Value.text = "+" + GenericHelper.GetFloat ("i166", Singleton<cBattle>.Instance.battleData.Attacker_data).ToString () + "%";
		


		rArmyInfoDialog.defenderArmySize_value.text = GenericHelper.GetInt ("i15", Singleton<cBattle>.Instance.battleData.Defender_data).ToString ();
		rArmyInfoDialog.defenderName.text = Singleton<cBattle>.Instance.battleData.DefenderPlayer.Name;
		rArmyInfoDialog.defenderEquipmentUsed_value.text = Singleton<cBattle>.Instance.battleData.DefenderTotalEuipmentUsed.ToString ();
		rArmyInfoDialog.defenderHappiness_Value.text = "+" + GenericHelper.GetFloat ("i166", Singleton<cBattle>.Instance.battleData.Defender_data).ToString () + "%";
		rArmyInfoDialog.defenderDefense_Value.text = "+" + GenericHelper.GetInt ("i169", Singleton<cBattle>.Instance.battleData.Defender_data).ToString ();
	}
	

	/// <summary>
	/// Adds one row per equipment entry of the chosen side to that side's grid; an empty list adds
	/// no rows.
	/// </summary>
	void CreateScroll (bool isAttacker)
	{
		List<mIsoObjectExt> dataArray = isAttacker ? Singleton<cBattle>.Instance.battleData.AttackerEquipmentArray : Singleton<cBattle>.Instance.battleData.DefenderEquipmentArray;
		Transform gridTransform = isAttacker ? rArmyInfoDialog.attackerGrid.transform : rArmyInfoDialog.defenderGrid.transform;
		GameObject itemPrefab = null;
		
		for (int i = 0; i < dataArray.Count; i++) {


			// The first row is loaded from resources; each later row is cloned from the row just
			// created.
			if (itemPrefab == null) {
				itemPrefab = Instantiate (Resources.Load ("itemArmyInfo")) as GameObject;
			} else {
				itemPrefab = Instantiate (itemPrefab);
			}

			rItemInArmyInfo itemRefs = itemPrefab.gameObject.GetComponent <rItemInArmyInfo> ();
			eItemInfo itemInfoScript = itemPrefab.gameObject.GetComponent <eItemInfo> ();
		


			// Parenting comes before zeroing position and scale so both are relative to the grid;
			// Reposition later lays the rows out.
			itemPrefab.transform.parent = gridTransform;
			itemPrefab.transform.localScale = new Vector3 (1,1,1);
			itemPrefab.transform.localPosition = new Vector3 (0,0,0);
			itemInfoScript.item = dataArray [i];

			itemRefs.itemCount.text = "x" + dataArray [i].OwnedCount.ToString ();
			itemRefs.itemImage.mainTexture = Singleton<cCatalog>.Instance.GetUIImage (dataArray [i], itemRefs.itemImage);
			
			// Scales the icon to fit a 60 by 60 box; width and height both take the scaled width,
			// so the icon ends up square.
			float scaleFactorIcon1 = GenericHelper.GetImageScale (60, 60, itemRefs.itemImage.width, itemRefs.itemImage.height);

			
			int widthIcon1 = (int)(itemRefs.itemImage.GetComponent <UIWidget> ().width * scaleFactorIcon1);
			itemRefs.itemImage.GetComponent <UIWidget> ().width = widthIcon1;
			itemRefs.itemImage.GetComponent <UIWidget> ().height = widthIcon1;

			
			// Links the icon's drag to its side's scroll view so dragging an icon scrolls the
			// list.
			UIDragScrollView dragScrollView = itemRefs.itemImage.GetComponent <UIDragScrollView> ();
			dragScrollView.scrollView = isAttacker ? rArmyInfoDialog.attackerScroll : rArmyInfoDialog.defenderScroll;
		}
	}

	/// <summary>
	/// Opens item details with the dialog passed as their parent.
	/// </summary>
	public void ShowItemInfo (mIsoObjectExt obj)
	{
		Singleton <cCrateItemInfo>.Instance.OpenForArmyInfo (obj, armyPrefab);
	}



	#region Army Info Help
	/// <summary>
	/// The help panel is pushed as its own view above the dialog, with CloseArmyInfoHelp as its
	/// close callback.
	/// </summary>
	public void OpenArmyInfoHelp ()
	{
			rArmyInfoDialog.armyHelp.SetActive (true);
			Singleton<cViewStack>.Instance.PushView (rArmyInfoDialog.armyHelp, CloseArmyInfoHelp, ViewScreen.Dialog);
	}


	public void CloseArmyInfoHelp ()
	{
		// The activeSelf check stops repeated calls, including the one from Close, from popping
		// the panel twice.
		if (rArmyInfoDialog.armyHelp.activeSelf) {
			rArmyInfoDialog.armyHelp.SetActive (false);
			Singleton<cViewStack>.Instance.PopView (rArmyInfoDialog.armyHelp);
		}
	}
	#endregion Army Info Help
	

	
	/// <summary>
	/// Does nothing unless the dialog exists and is visible. It closes the help panel and any open
	/// item info before hiding and popping itself.
	/// </summary>
	public void Close ()
	{
		if (armyPrefab != null && armyPrefab.activeSelf) {
			CloseArmyInfoHelp ();

			if (Singleton <cCrateItemInfo>.Instance.refs != null) {
				Singleton<cCrateItemInfo>.Instance.Close ();
			}

			NGUITools.SetActive (armyPrefab, false);
			Singleton<cViewStack>.Instance.PopView (armyPrefab);
		}
	}
}
