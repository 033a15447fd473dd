/*
 * Checks whether a battle may start, starts it and tears it down. PerformBattle runs
 * CanPerformBattleAndTakeRequiredAction and, if that passes, stores the UI state type and asks
 * cBattleServer to fight the named player. Open takes a battle dictionary, parses it and
 * initialises the animation wire, then hides the raids view a second later. Close closes the view,
 * parser and step helper. The button handlers forward to cBattleView.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;

public class cBattle : Singleton<cBattle>
{
    public mBattle battleData;
    public bool isBattleActive = false;
    public System.Type uiState;
    public bool isOpen = false;

    public void Open(Dictionary<string, System.Object> dictionary)
    {
        Singleton<cAnalytics>.Instance.LogEvent("battleStart");
        isOpen = true;
        Singleton<cBattleParserV2>.Instance.parseBattleDictionary(dictionary);
        Singleton<cBattleAnimationWire>.Instance.Init();
        // The raids view is hidden after a 1 s delay, and only if raids are still open at that
        // moment.
        DOTween.Sequence().InsertCallback(1,()=>HideRaidsView()).Play();
    }

    public void PerformBattle(string name, Type state)
    {

        // uiState changes only when every check passes; on failure, the dialogs shown by the check
        // are the only effect.
        if (CanPerformBattleAndTakeRequiredAction())
        {
            uiState = state;
            Singleton<cBattleServer>.Instance.DoBattleWithPlayer(name);
        }
        
    }

    public void HideRaidsView()
    {
        if (Singleton<cRaids>.Instance.isOpen)
        {
            Singleton<cRaidsView>.Instance.DisableRaidsView();
        }
    }

    /// <summary>
    /// Silent counterpart of the check below: the same rules apply (no prep mode, stamina above 0,
    /// at least one army, a leader), but no dialog is shown.
    /// </summary>
    public bool CanPerformBattle()
    {
        if(Singleton<cData>.Instance.GameData.IsPrepModeON)
        {
            return false;
        }

        if(Singleton<cData>.Instance.PlayerData.Stamina >0 &&  Singleton<cData>.Instance.PlayerData.ArmyCount >=1 && Singleton<cData>.Instance.PlayerData.Leader!=null)

        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks run in a fixed order and only the first failing one shows a dialog; for example, with
    /// 0 stamina and no army, only the stamina dialog opens.
    /// </summary>
    public bool CanPerformBattleAndTakeRequiredAction()
    {
        if(Singleton<cData>.Instance.GameData.IsPrepModeON)
        {
            string title = Singleton<cLocale>.Instance.GetString("KEY_OOPS");
            string message = Singleton<cLocale>.Instance.GetString("KEY_PREP_MODE_DESC");
            Singleton<cCommonDialog>.Instance.ShowText(title, message, cCommonDialog.dialogButtonType.Ok, null);
            return false;
        }

        if(Singleton<cData>.Instance.PlayerData.Stamina <=0)
        {
            // With no stamina boosts owned, the purchase dialog opens; otherwise the refill dialog
            // opens. Either way the method returns false.
            if(Singleton<cData>.Instance.GameData.BoostStaminaObject.OwnedCount <= 0)
            {
                Singleton<cBoostPurchaseDialog>.Instance.Open(cBoostPurchaseDialog.BoostType.Stamina);
            }
            else if(Singleton<cData>.Instance.GameData.BoostStaminaObject.OwnedCount > 0)
            {
                Singleton<cRefillDialogView>.Instance.Open(cRefillDialogView.BoostType.Stamina);
            }
        }
        else if(Singleton<cData>.Instance.PlayerData.ArmyCount <1)
        {
            string title = Singleton<cLocale>.Instance.GetString("KEY_SORRY");
            string message = Singleton<cLocale>.Instance.GetString("KEY_NOT_ENOUGH_ARMY");
            Singleton<cCommonDialog>.Instance.ShowText(title, message, cCommonDialog.dialogButtonType.Ok, null);
        }
        else if(Singleton<cData>.Instance.PlayerData.Leader==null)
        {
            string title = Singleton<cLocale>.Instance.GetString("KEY_SORRY");
            string message = Singleton<cLocale>.Instance.GetString("KEY_NOT_ENOUGH_CHAMP");
            // OpenAlarOfHeroes is passed to the dialog as its callback, so the altar can be
            // reached from this message.
            Singleton<cCommonDialog>.Instance.ShowText(title, message, cCommonDialog.dialogButtonType.Ok, OpenAlarOfHeroes);
        }
        else
        {
            return true;
        }

        return false;
    }


    void OpenAlarOfHeroes()
    {
        Singleton<cAltarMainPanel>.Instance.OpenAltarOfHeroes(false, cAltarMainPanel.CurrentTab.None);
    }

    public void ArmyInfoBtnClicked()
    {
        // Army info is blocked during the tutorial.
        if (Singleton<cTutorialNew>.Instance.IsTutorialMode())
            return;

        Singleton<cArmyInfoDialog>.Instance.ShowArmyInfoView();
    }

    public void FleeBtnClicked()
    {
        Singleton<cBattleView>.Instance.FleeBtnClicked();
    }

    public void CloseFleeBtnClicked()
    {
        Singleton<cBattleView>.Instance.CloseFleeBtnClicked();
    }

    public void ContinueFleeBtnClicked()
    {
        Singleton<cBattleView>.Instance.ContinueFleeBtnClicked();
    }




    public void DoneBtnClicked() {
        Singleton<cBattleView>.Instance.DoneBtnClicked();
    }

    public void Close()
    {
        Singleton<cBattleView>.Instance.Close();
        isOpen=false;
        battleData = null;
        Singleton<cBattleParserV2>.Instance.Close();
        Singleton<cBattleStepHelper>.Instance.Close();
    }


}
