/*
 * Routes HUD button taps and outside clicks to game singletons. Most eHUDClick handlers log an
 * analytics event, call cIso's ResetModes, then call the matching cHUD or feature method, though
 * some skip the log, the reset or both. eHudInfo raycasts each left mouse press and closes the
 * open info panel when the press lands outside it.
 */
using UnityEngine;
//Attahed to every button on Hud
public class eHUDClick : MonoBehaviour {
    public void GoalsButtonClicked()
    {
        // Logs the tap, then opens goals without resetting modes first.
        cAnalytics.Instance.LogEvent("hud:goals:tap");
        Singleton<cGoals>.Instance.OpenGoalsPanel();
    }

	public void inventoryBtnClicked(){
		Singleton<cHUD>.Instance.inventoryClicked();
	}
	
	/// <summary>
	/// The plus and minus handlers for count, offsets, rows and columns forward straight to cHUD,
	/// with no log and no mode reset.
	/// </summary>
	public void PlusBtnClicked(){
		Singleton<cHUD>.Instance.PlusClicked();
	}
	
	public void MinusBtnClicked(){
		Singleton<cHUD>.Instance.MinusClicked();
	}

    public void PlusXOffsetBtnClicked()
    {
        Singleton<cHUD>.Instance.PlusOffsetXClicked();
    }

    public void MinusXOffsetBtnClicked()
    {
        Singleton<cHUD>.Instance.MinusOffsetXClicked();
    }

    public void PlusYOffsetBtnClicked()
    {
        Singleton<cHUD>.Instance.PlusOffsetYClicked();
    }

    public void MinusYOffsetBtnClicked()
    {
        Singleton<cHUD>.Instance.MinusOffsetYClicked();
    }

    public void PlusRowsBtnClicked()
    {
        Singleton<cHUD>.Instance.PlusRowsClicked();
    }

    public void MinusRowsBtnClicked()
    {
        Singleton<cHUD>.Instance.MinusRowsClicked();
    }

    public void PlusColumnBtnClicked()
    {
        Singleton<cHUD>.Instance.PlusColumnsClicked();
    }

    public void MinusColumnBtnClicked()
    {
        Singleton<cHUD>.Instance.MinusColumnsClicked();
    }
	public void MenuBtnClicked(){
		Singleton<cIso>.Instance.ResetModes();
		// During the tutorial the market opens through the tutorial flow; otherwise the main
		// market opens and, if an item pack is enabled and has not been removed from the market,
		// ItemPackTapped shows it at once.
		if(Singleton<cTutorialNew>.Instance.IsTutorialMode())
		{
			Singleton<cTutorialNew>.Instance.OpenMarket();
		}
		else
		{
            Singleton<cMarket>.Instance.Open(cMarket.MarketType.mainDialog);
			if(Singleton<cData>.Instance.GameData.CurrentlyEnabledItemPack != null && !Singleton<cPlayerPrefs>.Instance.IsItemPackRemovedFromMarket)
				Singleton<cMarket>.Instance.ItemPackTapped();
		}
	}
	
	public void MoreBtnClicked(){
		cAnalytics.Instance.LogEvent("hud:more:tap");
		Singleton<cIso>.Instance.ResetModes();
		Singleton<cHUD>.Instance.MoreBtnClicked();
	}
	
	public void DominionBtnClicked(){
        cAnalytics.Instance.LogEvent("hud:dominion:tap");
		Singleton<cIso>.Instance.ResetModes();
		Singleton<cDominion>.Instance.Open();
	}
    
    /// <summary>
    /// Runs a level-up check instead of calling cHUD, and neither logs nor resets modes.
    /// </summary>
    public void GiftBtnClicked()
    {
        cLevelUp.Instance.CheckForLevelUp();

    }

    /// <summary>
    /// CoinsClicked
    /// </summary>
    public void CoinsClicked()
    {
        cAnalytics.Instance.LogEvent("hud:gold:tap");
            Singleton<cIso>.Instance.ResetModes(); 
            Singleton<cHUD>.Instance.CoinsClicked();
    }
    /// <summary>
    /// Diamonds Clicked
    /// </summary>
    public void DiamondsClicked()
    {
        cAnalytics.Instance.LogEvent("hud:gems:tap");
            Singleton<cIso>.Instance.ResetModes(); 
            Singleton<cHUD>.Instance.DiamondsClicked();
    }
    /// <summary>
    /// Level Clicked
    /// </summary>
    public void LevelClicked()
    {
        cAnalytics.Instance.LogEvent("hud:LevelBar:tap");
            Singleton<cIso>.Instance.ResetModes(); 
            Singleton<cHUD>.Instance.LevelClicked();
    }

	/// <summary>
	/// Energy Clicked
	/// </summary>
	public void EnergyClicked()
	{
        cAnalytics.Instance.LogEvent("hud:energyBar:tap");
            Singleton<cIso>.Instance.ResetModes(); 
            Singleton<cHUD>.Instance.EnergyClicked();
	}

    /// <summary>
    /// Reputation Clicked
    /// </summary>
    public void ReputationClicked()
    {
        // Resets modes but logs no analytics event, unlike the neighbouring bar handlers.
        Singleton<cIso>.Instance.ResetModes();
        Singleton<cHUD>.Instance.ReputationClicked();
    }


	/// <summary>
	/// Stamina Clicked
	/// </summary>
	public void StaminaClicked()
	{
        cAnalytics.Instance.LogEvent("hud:staminaBar:tap");
            Singleton<cIso>.Instance.ResetModes();
            Singleton<cHUD>.Instance.StaminaClicked();
	}
    
    public void InboxClicked()
    {
        cAnalytics.Instance.LogEvent("hud:inbox:tap");
            Singleton<cIso>.Instance.ResetModes();
            Singleton<cHUD>.Instance.InboxClicked();
    }

    public void UserFeedbackClicked()
    {
        cAnalytics.Instance.LogEvent("hud:feedback:tap");
           Singleton<cIso>.Instance.ResetModes();
           Singleton<cUserFeedback>.Instance.OnShowConversationClick();
    }

    public void FaqClicked()
    {
        cAnalytics.Instance.LogEvent("hud:faq:tap");
           Singleton<cIso>.Instance.ResetModes();
           Singleton<cUserFeedback>.Instance.OnShowFAQsClick();
    }

    public void QuestClicked()
    {
            // Only resets modes; no panel opens and nothing is logged.
            Singleton<cIso>.Instance.ResetModes();
    }

	/// <summary>
	/// Leaderboard Clicked
	/// </summary>
	public void LeaderboardClicked()
	{
        cAnalytics.Instance.LogEvent("hud:leaderboards:tap");
            Singleton<cIso>.Instance.ResetModes();
            Singleton<cHUD>.Instance.LeaderboardClicked();
	}
	
	/// <summary>
	/// Quests Clicked
	/// </summary>
	public void JobsClicked()
	{
        cAnalytics.Instance.LogEvent("hud:quests:tap");
            Singleton<cIso>.Instance.ResetModes(); 
            Singleton<cHUD>.Instance.JobsClicked();
	}
	
	/// <summary>
	/// Raids Clicked
	/// </summary>
	public void AttackClicked()
	{
        cAnalytics.Instance.LogEvent("hud:battle:tap");
            Singleton<cIso>.Instance.ResetModes(); 
            Singleton<cHUD>.Instance.RaidsClicked();
	}

	/// <summary>
	/// Vault Clicked
	/// </summary>
	public void VaultClicked()
	{
        cAnalytics.Instance.LogEvent("hud:vault:tap");
            Singleton<cIso>.Instance.ResetModes();
            Singleton<cHUD>.Instance.VaultClicked();
	}
	
	/// <summary>
	/// Settings Clicked
	/// </summary>
	public void SettingsClicked()
	{
        cAnalytics.Instance.LogEvent("hud:settings:tap");
            Singleton<cIso>.Instance.ResetModes();
            Singleton<cHUD>.Instance.SettingsClicked();
	}

    /// <summary>
    /// Stat Clicked
    /// </summary>
	public void StatBtnClicked()
	{
        cAnalytics.Instance.LogEvent("hud:army:tap");
            Singleton<cIso>.Instance.ResetModes();
            Singleton<cHUD>.Instance.StatClicked();
	}

    /// <summary>
    /// Logs its own profile event but opens the same view as StatBtnClicked through StatClicked.
    /// </summary>
    public void ProfileBtnClicked()
    {
        cAnalytics.Instance.LogEvent("hud:profile:tap");
            Singleton<cIso>.Instance.ResetModes();
            Singleton<cHUD>.Instance.StatClicked();
    }

	/// <summary>
	/// Skills Clicked
	/// </summary>
	public void SkillsBtnClicked()
	{
            // Skips the analytics log.
            Singleton<cIso>.Instance.ResetModes();
            Singleton<cHUD>.Instance.SkillsClicked();
	}

	/// <summary>
	/// Chat Clicked
	/// </summary>
    public void ChatClicked()
    {
            Singleton<cIso>.Instance.ResetModes();
    }

    /// <summary>
    /// Both altar handlers open the heroes altar: the free summon opens on the Assign tab and the
    /// tier button on the Summon tab, with the third flag true here and false below.
    /// </summary>
    public void FreeSummonClicked()
    {
        Singleton<cAltarMainPanel>.Instance.OpenAltarOfHeroes(false, cAltarMainPanel.CurrentTab.Assign, true, true);
    }

    public void SummonTierClicked()
    {
        Singleton<cAltarMainPanel>.Instance.OpenAltarOfHeroes(false, cAltarMainPanel.CurrentTab.Summon, false, true);
    }

    public void AllianceEmbassyClicked()
    {
        // Unlike most handlers, this one opens alliances without resetting modes.
        cAnalytics.Instance.LogEvent("hud:alliances:tap");
        Singleton<cHUD>.Instance.AlliancesClicked();
    }

    /// <summary>
    /// The item pack and live-ops handlers skip both the log and the mode reset.
    /// </summary>
    public void OpenItemPack()
    {
        Singleton<cHUD>.Instance.ItemPackClicked();
    }

    public void LiveOpsEventClick()
    {
        Singleton<cEvent>.Instance.LoadEvent();
    }
 }

public class eHudInfo : MonoBehaviour{
	/// <summary>
	/// Kept as fields and overwritten on each press, so only the latest raycast is held.
	/// </summary>
	RaycastHit hit;
    Ray ray;
    public void Clicked(GameObject obj) {
        // Acts only while the panel is open. Tags are compared rather than objects, so a hit on
        // anything sharing the panel's tag, or the tag of the level, energy or stamina bar's
        // parent, leaves the panel open, and a hit on anything else closes it.
        if (Singleton<cHudInfo>.Instance.isOpen && !obj.CompareTag(Singleton<cHudInfo>.Instance.hudInfoRefs.gameObject.tag)) {
            if (obj.CompareTag(Singleton<cHUD>.Instance.hudRefs.level.transform.parent.tag) ||
                obj.CompareTag(Singleton<cHUD>.Instance.hudRefs.energy.transform.parent.tag) ||
                obj.CompareTag(Singleton<cHUD>.Instance.hudRefs.stamina.transform.parent.tag))
            {
                return;
            }
            Singleton<cHudInfo>.Instance.Close();
        }
	}

	public void Update(){
		// GetMouseButtonDown(0) is true only on the frame the primary button goes down, so a held
		// press is checked once, and Physics.Raycast hits only 3D colliders, so a press over
		// nothing with a collider does nothing.
		if(Input.GetMouseButtonDown(0)){ 
            ray = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);

			if (Physics.Raycast(ray, out hit)){
                Clicked(hit.collider.gameObject);
			}
		}
	}
	
}
