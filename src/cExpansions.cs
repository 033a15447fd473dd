/*
 * Entry point for the expansion market menu. It caches the menu's rExpansionMarket, pushes the
 * menu on the view stack with Back as its return handler and forwards the remaining calls to
 * cExpansionsView.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cExpansions : Singleton<cExpansions> {
   public rExpansionMarket expansionMarketRef;
   public enum CurrentTab{
        None,
        boosts
    }
   /// <summary>
   /// Set to boosts when the dialog opens; SelectTab colors the boosts label only in that state.
   /// </summary>
   public CurrentTab currentTab = CurrentTab.None;

   protected cExpansions() {
   }

   /// <summary>
   /// SelectTab reads expansionMarketRef, so it depends on this method having run first.
   /// </summary>
   public void OpenExpansionDlg(){
       expansionMarketRef = Singleton<cMarket>.Instance.marketRef.expansionMenu.GetComponent<rExpansionMarket>();
       Singleton<cViewStack>.Instance.PushView(Singleton<cMarket>.Instance.marketRef.expansionMenu, Back, ViewScreen.FullScreenBlurr);
       currentTab = CurrentTab.boosts;
       OpenSpecialsmarketCoroutine();
   }

   public void DisableExpansionView(){
       Singleton<cExpansionsView>.Instance.DisableExpansionView();
   }
   public void EnableExpansionView(){
       Singleton<cExpansionsView>.Instance.EnableExpansionView();
   }

   public void RefreshLabels(){
       Singleton<cExpansionsView>.Instance.RefreshLabels();
   }

   public void CloseExpansionDlg(){
       Singleton<cExpansionsView>.Instance.CloseExpansionDlg();
   }

   public void CloseTab(){
       Singleton<cExpansionsView>.Instance.CloseTab();
   }
   public void ReloadBoosts(){
       Singleton<cExpansionsView>.Instance.ReloadBoosts();
   }
   public void SelectTab(){
         if(currentTab == CurrentTab.boosts){
             GenericHelper.SetSelectedTabTextColor(expansionMarketRef.boostsTabLabel);
        }
    }
   /// <summary>
   /// Opens the view, then hides the loading indicator.
   /// </summary>
   void OpenSpecialsmarketCoroutine() {
       Singleton<cExpansionsView>.Instance.OpenExpansionDlg();
       Singleton<SNSLoader>.Instance.Hide();
   }
   IEnumerator OpenBoostsCoroutine(){
       yield return null;
       Singleton<cExpansionsView>.Instance.LoadBoosts();
   }
   /// <summary>
   /// Undoes OpenExpansionDlg: pops the view, closes the tab, hides the menu and re-enables the
   /// main market dialog.
   /// </summary>
   public void Back()
   {
       Singleton<cViewStack>.Instance.PopView(Singleton<cMarket>.Instance.marketRef.expansionMenu);
       CloseTab();
       NGUITools.SetActive(Singleton<cMarket>.Instance.marketRef.expansionMenu, false);
       Singleton<cMarket>.Instance.EnableMarketMainDialog();
   }
}
