/*
 * Button handlers for the raids screen, each forwarding its click to the raids, view, HUD, stats
 * or altar singletons. Most handlers return early or skip their action while the tutorial is
 * running. Attack sends the click to the tutorial instead, and the tab and leaderboard handlers do
 * not check the tutorial.
 */
using UnityEngine;
using SmartLocalization;

public class eRaidsViewClick : MonoBehaviour {

    /// <summary>
    /// Forwards the click with no tutorial check, as does WarTabClick.
    /// </summary>
    public void RaidsTabClick() {
        Singleton<cRaidsView>.Instance.RaidsTabClicked();
    }

    public void WarTabClick()
    {
        Singleton<cRaidsView>.Instance.WarTabClicked();
    }

    //Open Altar of heroes
    public void OpenAlarOfHeroes() {
        if (Singleton<cTutorialNew>.Instance.IsTutorialMode()) {
            return;
        }
        Singleton<cAltarMainPanel>.Instance.OpenAltarOfHeroes(false, cAltarMainPanel.CurrentTab.None, false,false);
    }

    //Scan for enemy
    public void ScanEnemy()
    {
        // During the tutorial no scan starts.
        if (!Singleton<cTutorialNew>.Instance.IsTutorialMode()) {
            Singleton<cRaids>.Instance.StartScan();
        }
    }

    //Skills and stats button
    public void OpenSkillsAndStats()
    {
        if (Singleton<cTutorialNew>.Instance.IsTutorialMode()) {
            return;
        }
        Singleton<cStats>.Instance.Open(cStats.CurrentView.armory, true);
    }

    //Attack Button Clicked
    public void Attack()
    {
        if (Singleton<cTutorialNew>.Instance.IsTutorialMode()) {
            // In the tutorial, the attack click advances the tutorial instead of starting an
            // attack.
            Singleton<cTutorialNew>.Instance.RaidListAttackSelected();
        } else {
            Singleton<cRaids>.Instance.AttackBtnClicked();
        }
    }

    public void LevelBarClicked()
    {
        if (Singleton<cTutorialNew>.Instance.IsTutorialMode()) {
            return;
        }
        Singleton<cHUD>.Instance.RaidsLevelClicked();
    }

    public void StaminaBarClicked(){
        if (Singleton<cTutorialNew>.Instance.IsTutorialMode()) {
            return;
        }
        Singleton<cHUD>.Instance.RaidStaminaClicked();
    }

    /// <summary>
    /// Runs even during the tutorial: the leaderboard is opened first, then the raids view is
    /// disabled.
    /// </summary>
    public void LeaderboardClicked()
    {
        Singleton<cRaids>.Instance.LeaderboardClicked();
        Singleton<cRaidsView>.Instance.DisableRaidsView();
    }

    //Close button clicked
    public void Close(){
        if (Singleton<cTutorialNew>.Instance.IsTutorialMode()) {
            return;
        }
        Singleton<cRaids>.Instance.Close(false, false);
    }
}
