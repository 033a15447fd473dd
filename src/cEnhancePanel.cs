/*
 * Drives the hero enhancement flow as a singleton controller: it keeps the chosen hero, the chosen
 * feeders and the running gold cost, and passes each user step to cEnhancePanelView, the selector
 * screens and the altar panel. Open must run first, because it creates the feeder dictionary and
 * list that later methods use without null checks. Feeder picks arrive as a dictionary of hero
 * lists, which FillUpFeederListAndUpdateView flattens into one list and prices.
 * InitialEnhancementAnimationComplete sends the feeder IDs to cEnhancePanelServer, and a success
 * reply comes back through StartPostEnhancementAnimation, whose stored values feed
 * LoadEnhancementResultScreen.
 */
using System.Collections.Generic;
using UnityEngine;
using fastJSON;

public class cEnhancePanel : Singleton<cEnhancePanel> 
{
	/****************************************************************	
	 * Instance Variables
	 */
	protected cEnhancePanel() {}
	private mHero preEnhancementHero;
	private mHero postEnhancementHero;
	private string pureEnhancementFlag;
	private string orderAlignmentFlag;
	/// <summary>
	/// Each value must be a List&lt;mHero&gt;, because FillUpFeederListAndUpdateView casts it with
	/// as and passes the result to AddRange, which throws on null.
	/// </summary>
	private Dictionary<string, object> enhancementFeederDictionary;
	private List<mHero> enhancementFeederList;
	private bool isEnhanceScreenOpen;
	
	private int baseCost;
	private int enhancementCost;
	private int costPerFeeder;
	private int sacrficedFeederCount;
	/// <summary>
	/// Set when any sent feeder has the HealerPurity skill; only Open and Close clear it, so it
	/// survives ResetEnhancementView.
	/// </summary>
	private bool isFeederWithPuritySkill;
	
	/****************************************************************
	 * Public Methods
	 */
	public void Open()
	{
		isFeederWithPuritySkill = false;
		enhancementFeederDictionary = new Dictionary<string, object>();
		enhancementFeederList = new List<mHero>();
		
		// Show the guidance screen
		cEnhancePanelView.Instance.Open();
	}
	
	public void Close()
	{
		isFeederWithPuritySkill = false;
		cEnhancePanelView.Instance.Close();
	}
	
	public void SelectHeroToBeEnhanced()
	{
		cEnhancePanelView.Instance.PauseAnimation();
		cHeroSelectorScreen.Instance.OpenForHeroToBeEnhanced();
	}
	
	public void ShowHeroInfoScreen()
	{
		cHeroDetailView.Instance.Open(preEnhancementHero, Vector3.zero, Vector3.zero);
	}
	
	public void HeroToBeEnhancedSelected(mHero hero)
	{
		preEnhancementHero = hero;
	
		if (enhancementFeederDictionary != null)
			enhancementFeederDictionary.Clear();
			
		// The cost falls back to the base cost because the feeders were just cleared.
		// costPerFeeder scales the second setting by the hero's level, so a setting of 10 at level
		// 5 gives 50.
		baseCost = (int) Mathf.Ceil(GenericHelper.GetInt("i3020", cData.Instance.GameData.EnhancementSettings));
		if (enhancementFeederList != null)
			enhancementFeederList.Clear();
		enhancementCost = baseCost;
		costPerFeeder = (int) Mathf.Ceil((GenericHelper.GetInt("i3021", cData.Instance.GameData.EnhancementSettings) * preEnhancementHero.Level));
		
		cEnhancePanelView.Instance.UpdateEnhancementViewAfterHeroSelection();
	}
	
	public void StartAgainPausedAnimation()
	{
		cEnhancePanelView.Instance.PlayAnimation();
	}

	public void SelectFeedersForEnhancement()
	{
		cEnhancePanelView.Instance.KillAnimation("ENHANCEMENT_FEEDER_ANIMATION");
		cEnhancePanelView.Instance.KillAnimation("ENHANCE_BUTTON_ANIMATION");
		cFeederSelectorScreen.Instance.Open(preEnhancementHero);
	}
	
	public void FeedersForEnhancementSelected()
	{
		// Copy the data first
		if (enhancementFeederDictionary != null)
			enhancementFeederDictionary.Clear();
			
		// Copies the entries into this controller's own dictionary, although the list values are
		// the same objects. Add cannot hit a duplicate key here because the dictionary was cleared
		// just above.
		foreach (KeyValuePair<string, object> item in cFeederSelectorScreen.Instance.SelectedFeederDictionary)
		{
			enhancementFeederDictionary.Add(item.Key, item.Value);
		}
		
		FillUpFeederListAndUpdateView();
	}
	
	public void FeedersForEnhancementResetOrClosed(bool isReset)
	{
		// A reset drops every feeder, while a plain close keeps the earlier selection and only
		// reprices it.
		if (isReset)
			enhancementFeederDictionary.Clear();
		
		FillUpFeederListAndUpdateView();
	}
	
	private void FillUpFeederListAndUpdateView()
	{
		// The list is rebuilt from scratch, so a feeder dropped from the dictionary also leaves
		// the list.
		enhancementFeederList.Clear();
		
		if (enhancementFeederDictionary.Count > 0)
		{
			foreach (KeyValuePair<string, object> item in enhancementFeederDictionary)
			{
				List<mHero> tempList = item.Value as List<mHero>;
				enhancementFeederList.AddRange(tempList);
			}
		}
		
		// EnhancementCost = _BaseCost + (_CostPerFeeder * preEnhancementHero.Level * _Feeders.length)
		enhancementCost = (int) Mathf.Ceil((GenericHelper.GetInt("i3020", cData.Instance.GameData.EnhancementSettings) + 
											(GenericHelper.GetInt("i3021", cData.Instance.GameData.EnhancementSettings) * preEnhancementHero.Level * enhancementFeederList.Count)));
		
		// With the two settings at 100 and 10, a level 5 hero and 3 feeders, the cost above is 100
		// + 10 * 5 * 3 = 250. With no feeders it equals the base cost.
		cEnhancePanelView.Instance.UpdateEnhancementViewAfterFeedersSelection();
	}
	
	public void BeginEnhancement()
	{
		// Gold alone is checked first and starts with vaultFlag 0. If gold plus bank coins covers
		// the cost, the vault dialog's purchase calls PurchaseFromVault with vaultFlag 1. For
		// example, a cost of 250 with 200 gold and 100 bank coins takes the vault branch, while
		// 200 gold and 40 bank coins shows the need-coins dialog.
		if (cData.Instance.PlayerData.Gold >= enhancementCost)
		{
			StartInitialEnhancementAnimation(0);
		}
		else if ((cData.Instance.PlayerData.BankCoins + cData.Instance.PlayerData.Gold) >= enhancementCost)
		{
			cVaultDialogView.Instance.ShowEnhanceEvolveVaultDialog(enhancementCost,new cVaultDialogView.PurchaseCallback(PurchaseFromVault));
		}
		else
		{
			cNeedCurrency.Instance.ShowNeedCoinsDlg(false);
		}
	}
	
	public void PurchaseFromVault(mIsoObjectExt item)
	{
		StartInitialEnhancementAnimation(1);
	}
	
	public void StartInitialEnhancementAnimation(int vaultFlag)
	{
		// disable all buttons on the altar panel

		
		cAltarMainPanel.Instance.EnableAllAltarButtons(false);
		// The altar buttons stay disabled until UnhideEnhancementResultScreen or
		// ResetEnhancementView enables them again.
		cEnhancePanelView.Instance.StartInitialEnhancementAnimation(vaultFlag);
	}
	
	public void InitialEnhancementAnimationComplete(int vaultFlag)
	{
		// The feeder instance IDs keep list order and are serialized by fastJSON into a JSON array
		// string that becomes the request body. vaultFlag is passed to the server unchanged.
		List<string> listOfInstanceIDs = new List<string>();
		
		foreach (mHero feeder in enhancementFeederList)
		{
			if (feeder.GetHeroSkillType() == mHero.SkillType.HealerPurity)
				isFeederWithPuritySkill = true;
			
			listOfInstanceIDs.Add(feeder.HeroInstanceID);
		}
		
		string feederInstanceIDJSON = JSON.ToJSON(listOfInstanceIDs);
		cEnhancePanelServer.Instance.EnhanceHero(preEnhancementHero.HeroInstanceID, feederInstanceIDJSON, vaultFlag);
	}
	
	public void StartPostEnhancementAnimation(mHero enhancedHero, mHero heroToBeEnhanced, 
													string pureEnhancement, string orderAlignment, int removedFeederCount)
	{
		// The server's pre-enhancement copy replaces the hero chosen earlier, and all of these
		// values wait here for LoadEnhancementResultScreen.
		postEnhancementHero = enhancedHero;
		preEnhancementHero = heroToBeEnhanced;
		pureEnhancementFlag = pureEnhancement;
		orderAlignmentFlag = orderAlignment;
		sacrficedFeederCount = removedFeederCount;
		cEnhancePanelView.Instance.StartPostEnhancementAnimation();
	}
	
	public void ShowNotEnoughGoldDialog()
	{
		// OK runs ResetEnhancementView, which drops the chosen hero and feeders and reopens the
		// view.
		cCommonDialog.Instance.Show("KEY_OOPS", "KEY_LOST_COINS", cCommonDialog.dialogButtonType.Ok, new cCommonDialog.CallBackDelegate(ResetEnhancementView));
	}
	
	public void LoadEnhancementResultScreen()
	{
		cEnhancementResultPanel.Instance.LoadHidden(postEnhancementHero, preEnhancementHero, pureEnhancementFlag, 
														orderAlignmentFlag, sacrficedFeederCount, isFeederWithPuritySkill);
	}
	
	public void UnhideEnhancementResultScreen()
	{
		cEnhancePanelView.Instance.UpdateResourceLabels();
		// Enable back the buttons on the altar panel

		
		cAltarMainPanel.Instance.EnableAllAltarButtons(true);
		cEnhancementResultPanel.Instance.UnhideEnhancementResultScreen();
	}
	
	public void PostEnhancementResultOpeningAnimation()
	{
		cEnhancePanelView.Instance.PostEnhancementResultOpeningAnimation();
	}
	
	public void ResetEnhancementView()
	{
		// Only the heroes and the feeder list are cleared here; the feeder dictionary and the
		// purity flag are left as they were.
		preEnhancementHero = null;
		postEnhancementHero = null;
		
		if (enhancementFeederList != null)
			enhancementFeederList.Clear();
		
		// Enable back the buttons on the altar panel
		cAltarMainPanel.Instance.EnableAllAltarButtons(true);
		cEnhancePanelView.Instance.Close();
		cEnhancePanelView.Instance.Open();
	}
	
	public void FadeAltarHeader(bool shouldHide)
	{
		cAltarMainPanel.Instance.FadeOutHeader(shouldHide);
	}
	
	public void UpdateResourceLabels()
	{
		cEnhancePanelView.Instance.UpdateResourceLabels();
	}

	public mHero PreEnhancementHero
	{
		get { return preEnhancementHero; }
	}

	public mHero PostEnhancementHero
	{
		get { return postEnhancementHero; }
	}

	public List<mHero> EnhancementFeederList
	{
		get { return enhancementFeederList; }
		set { enhancementFeederList = value; }
	}

	public int BaseCost
	{
		get { return baseCost; }
	}

	public int EnhancementCost
	{
		get { return enhancementCost; }
	}

	public int CostPerFeeder
	{
		get { return costPerFeeder; }
	}

	public Dictionary<string, object> EnhancementFeederDictionary
	{
		get { return enhancementFeederDictionary; }
	}

	public bool IsEnhanceScreenOpen
	{
		get { return isEnhanceScreenOpen; }
		set { isEnhanceScreenOpen = value; }
	}
}
