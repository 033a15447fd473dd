/*
 * Runs the raid screen. Open loads a cached view prefab, puts it under the HUD camera, fills in
 * the player's details, picks a tab and asks cRaids to start a scan. While the scan runs, the
 * ScanningEnemy coroutine flips random hero portraits between two enemy cards, playerA and
 * playerB; cachedEnemyGameObject records which card is showing. When the loop ends, it fills the
 * incoming card from entry "0" of raidEnemy, so ParseRaidList must have filled that entry by then.
 * The stamp methods animate a battle result, and Close tears down the view and resets the shared
 * state.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using UnityEngine;
using DG.Tweening;

public class cRaidsView : Singleton<cRaidsView>
{
	#region DECLARATIONS

	// -----------------------------------------------------------
	// DECLARATIONS
	//------------------------------------------------------------
	public rRaidsView rRaidsView;
	/// <summary>
	/// Blocks WarTabClicked. Open and ScanningOff clear it; nothing in this class sets it to true.
	/// </summary>
	public bool scanningInProgress  ;
	
	/// <summary>
	/// Parsed opponents keyed by their list position as a string ("0", "1", …). CreateOpponent
	/// reads only entry "0".
	/// </summary>
	Dictionary<string, mRaidsListItem> raidEnemy ;
	/// <summary>
	/// Hero portraits keyed by hero id string. Open creates it once and Close does not clear it, so
	/// textures survive between openings. Once it holds more than 25 entries, ScanningEnemy picks
	/// heroes only from it.
	/// </summary>
	Dictionary<string, Texture> cachedHeroes ;
	
	public bool scanForFirstTime = true ;
	
	/// <summary>
	/// The leader last drawn by MaskMyLeader, which lets it skip redrawing the same leader.
	/// </summary>
	mHero leaderHero;
	GameObject raidsView ;
	public bool isRaidsViewEnable;
	public CurrentTab currentTab ;
	
	/// <summary>
	/// Two cards are alternated so one can fade out while the other fades in.
	/// </summary>
	rRaidsEnemy playerA ;
	rRaidsEnemy playerB ;
	/// <summary>
	/// The card currently on screen. It is None before the first scan, and ScanningEnemy flips it
	/// between playerA and playerB.
	/// </summary>
	public CachedEnemyGameObject cachedEnemyGameObject ;

	public enum OpenTab
	{
		None,
			Raids,
			War
	}

	public enum CachedEnemyGameObject
	{
		None,
		playerA,
		playerB
	}
	
	public enum CurrentTab
	{
		None,
			Raids,
			War
	}

	#endregion
	
	#region VIEW_LOGIC

	// -----------------------------------------------------------
	// VIEW LOGIC
	//------------------------------------------------------------
	public void Open(OpenTab tab = OpenTab.Raids)
	{
		isRaidsViewEnable = true;
		scanningInProgress = false;

		// Close reverses both of these: it enables the HUD again and clears isUIOpen.
		Singleton<cHUD>.Instance.DisableHud();
		Singleton<cIso>.Instance.isUIOpen = true;
		
		if(cachedHeroes == null) cachedHeroes = new Dictionary<string, Texture>();
		
		Singleton<cAudioUtilities>.Instance.PlayBgmRaid();
		raidsView = Singleton<cViewCache>.Instance.GetView("RaidsPrefab");
		// The back button goes to cRaids. DisableRaidsView pops this entry and EnableRaidsView
		// pushes it again.
		Singleton<cViewStack>.Instance.PushView(raidsView, Singleton<cRaids>.Instance.CloseForBackButton, ViewScreen.FullScreenBlurr);

		// After parenting, local position and scale are reset so the view sits centred on the HUD
		// camera whatever the prefab's own transform was.
		raidsView.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		raidsView.transform.localPosition = Vector3.zero;
		raidsView.transform.localScale = Vector3.one;
		
		rRaidsView = (rRaidsView)raidsView.GetComponent<rRaidsView>();
		
		Singleton<cRaidsCircleAnimations>.Instance.rRaidsRefs = (rRaidsCircleAnimations)raidsView.GetComponent<rRaidsCircleAnimations>();
		
		// The card references must be set before the scan starts, because ScanningEnemy and
		// CreateOpponent use them.
		playerA = rRaidsView.playerA.GetComponent<rRaidsEnemy>();
		playerB = rRaidsView.playerB.GetComponent<rRaidsEnemy>();

		MaskMyLeader();
		Initialize();
		
		
		// With OpenTab.None neither branch runs, so no tab styling is applied beyond Initialize's
		// default.
		if (tab == OpenTab.Raids)
		{
			RaidsTabClicked();
		}
		else if (tab == OpenTab.War)
		{
			WarTabClicked();
		}

		Singleton<cRaids>.Instance.StartScan();
		
		Singleton<cLevelUp>.Instance.CheckForLevelUp();
	}

	/// <summary>
	/// Shows a view hidden by DisableRaidsView again, refreshing the HUD without rebuilding
	/// anything.
	/// </summary>
	public void EnableRaidsView()
	{
		raidsView.SetActive(true);
		UpdateHud();
		isRaidsViewEnable = true;
		Singleton<cViewStack>.Instance.PushView(raidsView, Singleton<cRaids>.Instance.CloseForBackButton, ViewScreen.FullScreenBlurr);
	}

	public void DisableRaidsView()
	{
		isRaidsViewEnable = false;
		raidsView.SetActive(false);
		Singleton<cRaids>.Instance.PopRaidsViewFromViewStack();
	}
	
	public void Initialize()
	{
		Singleton<cLocale>.Instance.SetLabelString("KEY_BATTLE", rRaidsView.raidsBtnLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_WAR", rRaidsView.warsBtnLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_WAR_COMING_SOON", rRaidsView.warComingSoonLbl );
		Singleton<cLocale>.Instance.SetLabelString("KEY_NO_OPPONENTS", rRaidsView.noOpponensfoundLbl);
		// The Raids tab is drawn as selected by default; SelectUnslectTabs overrides this when a
		// tab is chosen.
		rRaidsView.raidsBtn.normalSprite = "tabSelected" ;

		if (Singleton<cTutorialNew>.Instance.IsTutorialMode())
		{
			rRaidsView.playerName.text = Singleton<cTutorialNew>.Instance.tutorialPlayerName;
		}
		else
		{
			rRaidsView.playerName.text = Singleton<cData>.Instance.PlayerData.PlayerName;
		}
		
		// A non-null AllianceId means the player is in an alliance. Without one, the sigil and its
		// frame are hidden and the no-alliance icon is shown.
		if(Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceId != null)
		{
			rRaidsView.allianceName.text = Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceName;
			rRaidsView.allianceSigil.spriteName = Singleton<cAllianceUtills>.Instance.GetAllianceSigilName(Singleton<cData>.Instance.PlayerData.AllianceInfo.AllianceSigil);
		}
		else
		{
			rRaidsView.allianceName.text = Singleton<cLocale>.Instance.GetString("KEY_NO_ALLIANCE");
			rRaidsView.allianceSigil.gameObject.SetActive(false);
			rRaidsView.noAllianceIcon.SetActive(true);
			rRaidsView.allianceSigilFrame.gameObject.SetActive(false);
		}
		
		rRaidsView.armySizeLbl.text = Singleton<cData>.Instance.PlayerData.ArmyCount.ToString();

		// This label shows the stamina cost of one battle, not the current stamina.
		rRaidsView.staminaCount.text = Singleton<cData>.Instance.GameData.BattleStaminaCost.ToString();

		UpdateHud();
	}

	public void UpdateHud()
	{
		rRaidsView.staminaLbl.text = Singleton<cData>.Instance.PlayerData.Stamina + "/" + Singleton<cData>.Instance.PlayerData.StaminaCap;
		// The casts to float stop integer division from giving 0. For example, stamina 3 with cap
		// 10 gives a fill of 0.3.
		rRaidsView.staminafillBar.fillAmount = (float) Singleton<cData>.Instance.PlayerData.Stamina / (float) Singleton<cData>.Instance.PlayerData.StaminaCap;
		
		rRaidsView.honour.text = Singleton<cData>.Instance.PlayerData.HonourPts.ToString();
		// `level` is the experience span of the current level and `curxp` is the progress within
		// it. For example, with ExpCurrentLevel 100, ExpToNextLevel 250 and Experience 160, the
		// fill is 60/150 = 0.4.
		float level = Singleton<cData>.Instance.GameData.ExpToNextLevel - Singleton<cData>.Instance.GameData.ExpCurrentLevel;
		float curxp = Singleton<cData>.Instance.PlayerData.Experience - Singleton<cData>.Instance.GameData.ExpCurrentLevel;
		rRaidsView.lvlfillBar.fillAmount = (float) curxp / (float) level;
		
		rRaidsView.levelLbl.text = Singleton<cData>.Instance.PlayerData.Level.ToString();
		rRaidsView.coinsLbl.text = Singleton<cData>.Instance.PlayerData.Gold.ToString();
		
		UpdateStaminaTimer ();
		ShowPlayerLeague();
	}

	private  void ShowPlayerLeague()
	{
		// Category and Division are 1-based, so they are decremented before indexing. For example,
		// Category 2 and Division 3 read LEAGUE_TEXTHOLDERS[1] and ROMAN_NUMERALS[2].
		mLeague newLeague = GenericHelper.GetValue<string, mLeague>(Singleton<cData>.Instance.GameData.LeaguesData, Singleton<cData>.Instance.PlayerData.CurrentLeague);
		rRaidsView.leagueBadgeImage.mainTexture = Singleton<cCatalog>.Instance.GetImage(newLeague.ImageDic);
		rRaidsView.leagueBadgeTextHolder.mainTexture = Resources.Load(kLeaderboard.LEAGUE_TEXTHOLDERS[newLeague.Category - 1]) as Texture;
		rRaidsView.leagueSubCategoryLabel.text = kLeaderboard.ROMAN_NUMERALS[newLeague.Division - 1];		
	}
	
	public void LevelTapped()
	{
		
		
	}
	
	void CreateOpponent(rRaidsEnemy player)
	{
		// Always builds the card from the first parsed opponent and sets that opponent's name as
		// cRaids.playerToAttack.
		mRaidsListItem newPlayer = raidEnemy["0"]; 
		Singleton<cRaids>.Instance.playerToAttack = newPlayer.Name;
		
		mHero hero = null;
		
		// Hero ids of 1 or less, and the "5010" value, mean no hero. In that case the card keeps
		// the portrait left by the scan, but it is still masked below.
		if (newPlayer.HeroId > 1 && newPlayer.HeroId != GenericHelper.IntValue("5010")) // 5010 = no Hero
		{
			mHeroBase baseHero = GenericHelper.GetValue<string, mHeroBase>(Singleton<cData>.Instance.GameData.HeroBaseItems, newPlayer.HeroId.ToString() );	
			hero = new mHero(null, baseHero, null);
			// Evolution is set before the image lookup so the portrait matches the opponent's
			// evolution stage.
			hero.Evolution = newPlayer.HeroEvolution;
			Texture image = hero.GetImageNameAccToEvolution();
			player.hero.mainTexture = image; 
		}
		
		GenericHelper.MaskTexture(player.hero, rRaidsView.maskOpponent, new Vector2(0,0), rRaidsView.maskShader);
		
		// Rewards get signs; for example, a gain of 12 shows as "+12" and a loss of 8 as "-8".
		player.hpWin.text = "+"+newPlayer.HonorPointsGain.ToString();
		player.hpLose.text = "-"+newPlayer.HonorPointsLoss.ToString();
		player.xp.text = "+"+newPlayer.WinXp.ToString();
		// Storing the id makes the next scan skip this hero on its first pick.
		player.heroId = newPlayer.HeroId;
		
		player.enemyName.text = newPlayer.Name;	//Opponent name popup
		player.level.text = newPlayer.Level.ToString();
		player.army.text = newPlayer.ArmySize.ToString();
		
		// A null alliance name or "5010" means no alliance. The alliance icons belong to
		// rRaidsView, not to the card, so both cards share them.
		if(newPlayer.AllianceName != null && !newPlayer.AllianceName.Equals("5010") ) // 5010 = no alliance
		{
			player.allianceNameLbl.gameObject.SetActive(true);
			rRaidsView.enemyAllianceIcon.gameObject.SetActive(true);
			rRaidsView.enemyNoAlliance.gameObject.SetActive(false);
			player.allianceNameLbl.text = newPlayer.AllianceName;
			rRaidsView.enemyAllianceIcon.spriteName = Singleton<cAllianceUtills>.Instance.GetAllianceSigilName(newPlayer.AllianceSigil);
		}
		else
		{
			player.allianceNameLbl.gameObject.SetActive(false);
			rRaidsView.enemyAllianceIcon.gameObject.SetActive(false);
			rRaidsView.enemyNoAlliance.gameObject.SetActive(true);
		}
	}
	

	public  IEnumerator ScanningEnemy()
	{
		// Outside the tutorial, ScanningOff re-enables these buttons once AnimationComplete runs.
		DisableButtons();
		
		List<string> keys = null ;

		// With more than 25 cached portraits, heroes are drawn from the cache, so no new textures
		// are built. Otherwise any base hero id can be drawn, and each draw fills the cache
		// through SetHeroTexture.
		if(cachedHeroes.Count > 25)
		{
			keys= new List<string>(cachedHeroes.Keys);
		}
		else
		{
			keys = new List<string>(Singleton<cData>.Instance.GameData.HeroBaseItems.Keys);
		}

		rRaidsEnemy newPlayer = null ;
		rRaidsEnemy oldPlayer = null ;
		
		// oldPlayer is the card on screen when the scan starts; it stays null on the first scan.
		if (cachedEnemyGameObject == CachedEnemyGameObject.playerA)
		{
			oldPlayer = playerA ;
		}
		else if (cachedEnemyGameObject == CachedEnemyGameObject.playerB)
		{
			oldPlayer = playerB ;
		}
		// shownPlayer is never reassigned, unlike oldPlayer, so the fade-out lambdas below keep
		// pointing at the card that was showing when the scan began.
		rRaidsEnemy shownPlayer = oldPlayer ;


		// Zero-length alpha tweens hide the shown opponent's name panel and reward labels at once;
		// on the very first scan no card has been shown, so there is nothing to hide.
		if (shownPlayer != null)
		{
			Sequence seq = DOTween.Sequence();
			{
				seq.Insert (0f, DOTween.ToAlpha ( () => shownPlayer.nameInfoHolder.color ,  x => shownPlayer.nameInfoHolder.color = x ,  0 , 0));
			}
			seq.Play();
		}
		if (shownPlayer != null)
		{
			Sequence seq = DOTween.Sequence();
			{
				seq.Insert (0f, DOTween.ToAlpha ( () => shownPlayer.hpWin.color ,  x => shownPlayer.hpWin.color = x ,  0, 0 ));
				seq.Insert (0f, DOTween.ToAlpha ( () => shownPlayer.hpLose.color ,  x => shownPlayer.hpLose.color = x ,  0 , 0 ));
				seq.Insert (0f, DOTween.ToAlpha ( () => shownPlayer.xp.color ,  x => shownPlayer.xp.color = x ,  0 , 0 ));
			}
			seq.Play();
		}
		
		int i = 0; 
		
		// Stops only once the server response has arrived and at least 32 passes have run. A
		// response after 10 passes still leaves 22 more to go. Passes that hit continue, or that
		// draw a no-hero id, still count and do not yield.
		while (!(Singleton<cRaidsServer>.Instance.raidResponseReceived  &&  i >= 32))
		{
			i++;

			int index = UnityEngine.Random.Range(0, keys.Count) ;
			int heroId = GenericHelper.IntValue (keys[index]);
			
			// Skips the hero already on screen so two consecutive portraits always differ.
			if(oldPlayer != null && heroId == oldPlayer.heroId)
			{
				continue;
			}
			
			if (heroId > 1 && heroId != GenericHelper.IntValue("5010") ) // 5010 = no Hero
			{
				
				// The card not currently showing receives the next portrait, and
				// cachedEnemyGameObject flips to match.
				if (cachedEnemyGameObject == CachedEnemyGameObject.playerB)
				{
					newPlayer = playerA ;
					cachedEnemyGameObject = CachedEnemyGameObject.playerA;
				}
				else
				{
					newPlayer = playerB ;
					cachedEnemyGameObject = CachedEnemyGameObject.playerB;
				}

				// Reward labels on the incoming card stay hidden while portraits are cycling.
				newPlayer.hpWin.alpha = 0;
				newPlayer.hpLose.alpha = 0;
				newPlayer.xp.alpha = 0;

				SetHeroTexture(heroId.ToString(),  newPlayer.hero);
				newPlayer.heroId = heroId;
				
				// The first portrait of a first scan has no old card to fade from, so it uses no
				// crossfade and a zero wait.
				float animTime =  0f;
				if(oldPlayer != null)
				{
					animTime = 0.1f ;
					
					ShowNextHero( oldPlayer.hero, newPlayer.hero , animTime);
				}
				
				// The card just filled becomes the one the next pass fades away from.
				oldPlayer = newPlayer;
				
				yield return new WaitForSeconds(animTime);
			}

		}
		// The circular animation stops 0.1 s later, through a DOTween callback.
		DOTween.Sequence().InsertCallback (0.1f, () => Singleton<cRaidsCircleAnimations>.Instance.StopCircularAnimation()).Play();
		
		// The same flip as in the loop, so the real opponent lands on the card that is not showing
		// the last random portrait.
		if (cachedEnemyGameObject == CachedEnemyGameObject.playerB)
		{
			newPlayer = playerA ;
			cachedEnemyGameObject = CachedEnemyGameObject.playerA;
		}
		else
		{
			newPlayer = playerB ;
			cachedEnemyGameObject = CachedEnemyGameObject.playerB;
		}
		
		CreateOpponent(newPlayer);
		
		float animTimeForFinalHero =  0.1f;
		
		ShowNextHero( oldPlayer.hero, newPlayer.hero , animTimeForFinalHero);
		

		// Both sequences start after 0.5 s. The name panel and labels fade in over 0.2 s, and the
		// icons grow to 1.4 over 0.3 s. Append starts after the longest insert (0.8 s), so the
		// icons shrink back to 1 from 0.8 s to 1.1 s.
		animTimeForFinalHero = 0.2f;
		float delayTime = 0.5f;

		{
			Sequence seq = DOTween.Sequence();
			seq.Insert(delayTime, DOTween.ToAlpha ( () => newPlayer.nameInfoHolder.color ,  x => newPlayer.nameInfoHolder.color = x ,  1 , animTimeForFinalHero));
			seq.Play();
		}
		
		{
			Sequence seq = DOTween.Sequence();
			seq.Insert(delayTime, DOTween.ToAlpha ( () => newPlayer.hpWin.color ,  x => newPlayer.hpWin.color = x ,  1 , animTimeForFinalHero));
			seq.Insert(delayTime, DOTween.ToAlpha ( () => newPlayer.hpLose.color ,  x => newPlayer.hpLose.color = x ,  1 , animTimeForFinalHero));
			seq.Insert(delayTime, DOTween.ToAlpha ( () => newPlayer.xp.color ,  x => newPlayer.xp.color = x ,  1 , animTimeForFinalHero));
			
			seq.Insert(delayTime, newPlayer.honorPointImage.transform.DOScale(new Vector3(1.4f,1.4f,1.0f), 0.3f));
			seq.Insert(delayTime, newPlayer.xpImage.transform.DOScale(new Vector3(1.4f,1.4f,1.0f), 0.3f));
			seq.Append(newPlayer.honorPointImage.transform.DOScale(Vector3.one, 0.3f));
			seq.Join(newPlayer.xpImage.transform.DOScale(Vector3.one, 0.3f));
			seq.Play();
		}
	}
	
	
	/// <summary>
	/// On a cache miss, builds an mHero with no evolution set, takes its portrait and stores it
	/// under the id. A hit reuses the stored texture, and both paths apply the opponent mask.
	/// </summary>
	void SetHeroTexture(string heroId, UITexture refHeroTex)
	{
		Texture image ;
		
		if(cachedHeroes.ContainsKey(heroId.ToString()))
		{
			image = cachedHeroes[heroId.ToString()];
		}
		else
		{
			mHeroBase baseHero = GenericHelper.GetValue<string, mHeroBase>( Singleton<cData>.Instance.GameData.HeroBaseItems , heroId.ToString() );	
			mHero hero = new mHero(null, baseHero, null);
			image = hero.GetImageNameAccToEvolution() ; 
			
			cachedHeroes.Add(heroId.ToString(), image);
		}
		
		refHeroTex.mainTexture = image;
		
		GenericHelper.MaskTexture(refHeroTex, rRaidsView.maskOpponent, new Vector2(0,0), rRaidsView.maskShader);
	}
	
	/// <summary>
	/// In the tutorial, close, honour, stamina and level are locked too. EnableButtons never
	/// re-enables them, and ScanningOff skips EnableButtons during the tutorial.
	/// </summary>
	void DisableButtons()
	{
		if (Singleton<cTutorialNew>.Instance.IsTutorialMode())
		{
			rRaidsView.closebtn.enabled = false;
			rRaidsView.honourBtn.enabled = false;
			rRaidsView.staminaButton.enabled = false;
			rRaidsView.levelButton.enabled = false;
		}
		rRaidsView.warsBtn.enabled = false;
		rRaidsView.raidsBtn.enabled = false;
		rRaidsView.leaderFrameBtn.enabled = false;
	}
	
	void EnableButtons()
	{
		rRaidsView.warsBtn.enabled = true;
		rRaidsView.raidsBtn.enabled = true;
		rRaidsView.leaderFrameBtn.enabled = true;
	}
	
	void ScanningOff()
	{
		scanningInProgress = false;
		if (!Singleton<cTutorialNew>.Instance.IsTutorialMode())
		{
			EnableButtons ();
		}
	}
	
	/// <summary>
	/// Both tweens are inserted at time 0, so the old portrait fades out while the new one fades in
	/// over the same animTime.
	/// </summary>
	void ShowNextHero(UITexture oldHero, UITexture newHero, float animTime)
	{
		float delayTime = 0f;
		Sequence seq = DOTween.Sequence();
		seq.Insert(delayTime,DOTween.ToAlpha ( () => oldHero.color ,  x => oldHero.color = x ,  0 , animTime));
		seq.Insert(delayTime, DOTween.ToAlpha ( () => newHero.color ,  x => newHero.color = x ,  1 , animTime));
		seq.Play();
	}
	
	/// <summary>
	/// Without a leader, shows the placeholder frame, clears the texture and material, and resets
	/// leaderHero so the next real leader is drawn in full. The same leader as last time returns
	/// after only the frame sprite is set.
	/// </summary>
	public void MaskMyLeader()
	{
		mHero currentLeader = Singleton<cData>.Instance.PlayerData.Leader;

		if ( currentLeader == null)
		{
			rRaidsView.leaderTextureFrame.gameObject.GetComponent<UIButton>().normalSprite = "tutorialHeroHolder";
			rRaidsView.leaderTextureFrame.spriteName = "tutorialHeroHolder";
			rRaidsView.leaderTexture.mainTexture = null;
			rRaidsView.leaderTexture.material = null;

			leaderHero = null;
			return;
		}
		else
		{
			rRaidsView.leaderTextureFrame.gameObject.GetComponent<UIButton>().normalSprite = "heroHolder";
			rRaidsView.leaderTextureFrame.spriteName = "heroHolder";
		
		}

		if(leaderHero != null && leaderHero.Equals(currentLeader)) return;

		
		leaderHero = currentLeader;
	
		Texture lImage = currentLeader.GetImageNameAccToEvolution();
		rRaidsView.leaderTexture.mainTexture = lImage;
		
		float x = currentLeader.GetImageOffsetsAccToEvolution().x;
		float y = currentLeader.GetImageOffsetsAccToEvolution().y;
		
		GenericHelper.MaskTexture(rRaidsView.leaderTexture, rRaidsView.mask, new Vector2(x ,y), rRaidsView.maskShader);
		
		// Resets to the base position, then shifts by -0.7 times the evolution offsets. For
		// example, offsets (10, 20) give (-11, -124). The z value is copied from the world
		// position, not the local one.
		rRaidsView.leaderTexture.transform.localPosition = new Vector3(-4f,-110f,0) ;
		rRaidsView.leaderTexture.transform.localPosition = new Vector3(rRaidsView.leaderTexture.transform.localPosition.x + (x* -0.7f), rRaidsView.leaderTexture.transform.localPosition.y + (y* -0.7f), rRaidsView.leaderTexture.transform.position.z);
	}
	
	/// <summary>
	/// This does nothing when Raids is already selected, which is why Close resets currentTab to
	/// None so a reopen applies the tab again.
	/// </summary>
	public void RaidsTabClicked()
	{
		if(currentTab == CurrentTab.Raids) return ;
		
		currentTab = CurrentTab.Raids; 
		SelectUnslectTabs( true , false);
	}
	
	/// <summary>
	/// The War tab cannot be chosen during the tutorial or while a scan is in progress.
	/// </summary>
	public void WarTabClicked()
	{
		if (Singleton<cTutorialNew>.Instance.IsTutorialMode())
		{
			return;
		}

		if(scanningInProgress) return;
		if(currentTab == CurrentTab.War) return ;
		currentTab = CurrentTab.War; 
		SelectUnslectTabs(false, true);
	}
	
	/// <summary>
	/// First resets both tabs to unselected and hides the empty-raid image and the no-war
	/// background, then highlights the requested tab. With both flags false, neither tab ends up
	/// selected.
	/// </summary>
	void SelectUnslectTabs(bool showRaids, bool showWar)
	{
		rRaidsView.emptyRaidImage.gameObject.SetActive(false);
		rRaidsView.raidsBtn.normalSprite = "tabUnselected" ;
		GenericHelper.SetUnselectedTabTextColor(rRaidsView.raidsBtnLbl);
		
		NGUITools.SetActive(rRaidsView.noWarBg , false);
		rRaidsView.warsBtn.normalSprite = "tabUnselected" ;
		GenericHelper.SetUnselectedTabTextColor(rRaidsView.warsBtnLbl);
		
		if(showRaids) 
		{	
			rRaidsView.raidsBtn.normalSprite = "tabSelected" ;
			GenericHelper.SetSelectedTabTextColor(rRaidsView.raidsBtnLbl);
		}			
		else if (showWar)
		{
			rRaidsView.noWarBg.SetActive(true);
			rRaidsView.warsBtn.normalSprite = "tabSelected" ;
			GenericHelper.SetSelectedTabTextColor(rRaidsView.warsBtnLbl);
		}
	}
	
	/// <summary>
	/// Shows "00:00" only when stamina exactly equals the cap; otherwise it formats NextStaminaSec.
	/// </summary>
	public  void UpdateStaminaTimer()
	{
		if (Singleton<cData>.Instance.PlayerData.Stamina == Singleton<cData>.Instance.PlayerData.StaminaCap)
		{
			rRaidsView.staminaTimerLbl.text = "00:00";
		}
		else
		{
			rRaidsView.staminaTimerLbl.text = GenericHelper.getTimerStringValue(Singleton<cData>.Instance.GameData.NextStaminaSec );
		}
	}
	
	
	/// <summary>
	/// If the medallion is not at x = -55.5, slides it there over 0.5 s, plays the swoosh, then
	/// slides the opponent card to x = -57. Otherwise only the completion callback runs, so
	/// scanning still ends either way.
	/// </summary>
	public void OpponentAmination ()
	{
		
		Sequence seq = DOTween.Sequence();
		
		float initalPos = -55.5f ;
		
		if(Singleton<cRaidsCircleAnimations>.Instance.rRaidsRefs.medallion.transform.localPosition.x != initalPos )
		{
			seq.Append( Singleton<cRaidsCircleAnimations>.Instance.rRaidsRefs.medallion.transform.DOLocalMoveX(initalPos, 0.5f ).SetEase(Ease.OutCubic)).AppendCallback(() => Singleton<cAudioUtilities>.Instance.PlaySfxCardSwoosh())          .Append (rRaidsView.opponent.transform.DOLocalMoveX(-57f, 0.5f ).SetEase(Ease.OutBack));
		}
		
		seq.AppendCallback (() => AnimationComplete());
		seq.Play();
	}
	
	public void AnimationComplete()
	{
		// The tutorial is told the raid list has loaded before scanning is switched off.
		if (Singleton<cTutorialNew>.Instance.IsTutorialMode())
		{
			Singleton<cTutorialNew>.Instance.RaidListLoaded ();
		}
		ScanningOff();
	}
	
	
	public void ParseRaidList(Dictionary<string, object> responseDict)
	{
		// An empty or missing list returns early and leaves the previous raidEnemy contents in
		// place.
		List<object> raidEnms =GenericHelper.GetList("i71", responseDict);
		
		string playerNameTutorial = string.Empty;
		
		if(raidEnms == null || raidEnms.Count == 0) return;
		
		if(raidEnemy == null) 	raidEnemy = new Dictionary<string, mRaidsListItem>();
		// Clearing lets the position keys restart at "0" without duplicate-key errors from Add.
		raidEnemy.Clear();
		
		for (int i = 0  ; i < raidEnms.Count ; i++ )
		{
			
			Dictionary<string, object> enemyDetailDict = raidEnms[i] as Dictionary<string, object> ;
			mRaidsListItem enemy = new mRaidsListItem() ;
			
			
			//Tutorial
			if (Singleton<cTutorialNew>.Instance.IsTutorialMode())
			{
				// In the tutorial, "i31" may hold a dictionary of localized names; the name
				// matching userLanguage is used and remembered for the battle below.
				if (GenericHelper.GetDictionary("i31", enemyDetailDict) != null)
				{
					Singleton<cTutorialNew>.Instance.opponentLocalizedNameDict = GenericHelper.GetDictionary("i31", enemyDetailDict);
					enemy.Name = GenericHelper.GetStringFromDictionary (Singleton<cTutorialNew>.Instance.opponentLocalizedNameDict, Singleton<cLocale>.Instance.userLanguage);
					playerNameTutorial = enemy.Name;
				}
				else
				{
					enemy.Name = GenericHelper.GetStringFromDictionary (enemyDetailDict, "i31");
				}
			}
			else
			{
				enemy.Name = GenericHelper.GetStringFromDictionary (enemyDetailDict, "i31");
			}

			enemy.HeroId = GenericHelper.GetInt("i2005",enemyDetailDict);
			enemy.HeroEvolution = GenericHelper.GetInt("i2017", enemyDetailDict);
			enemy.ArmySize = GenericHelper.GetInt("i15",enemyDetailDict);
			
			enemy.Level = GenericHelper.GetInt("i28",enemyDetailDict);
			enemy.HonorPointsGain = GenericHelper.GetInt("i3283",enemyDetailDict);
			enemy.HonorPointsLoss = GenericHelper.GetInt("i3284",enemyDetailDict);
			
			enemy.AllianceName = GenericHelper.GetStringFromDictionary(enemyDetailDict, "i452");
			
			// The sigil is read only when an alliance is present; otherwise it is set to -1.
			if(enemy.AllianceName != null && !enemy.AllianceName.Equals("5010") ) // 5010 = no alliance
			{
				enemy.AllianceSigil = GenericHelper.GetInt("i3457", enemyDetailDict);				
			}
			else
			{
				enemy.AllianceSigil = -1;
			}
			
			enemy.WinXp = GenericHelper.GetInt("i3184",enemyDetailDict);
			
			raidEnemy.Add(i.ToString(),enemy);
		}
		
		// Starts the tutorial battle with the name taken from the last entry that had a localized
		// dictionary, or string.Empty if none had one.
		if ( Singleton<cTutorialNew>.Instance.IsTutorialMode())
		{
			Singleton<cBattleServer>.Instance.DoBattleWithPlayer(playerNameTutorial);
		}
	}
	
	
	//Respective hero stamp
	public void StampHeroCard(bool isBattleWon)
	{
		// The attack button is disabled until ResetStamp runs. A win activates lostStamp with the
		// won text; a loss activates wonStamp with the lost text.
		rRaidsView.attackBtn.isEnabled = false;
		if(isBattleWon)
		{
			rRaidsView.lostStamp.SetActive(true);
			rRaidsView.lostStampLbl.text = Singleton<cLocale>.Instance.GetString("KEY_YOU_WON_BATTLE");
		}
		else
		{
			rRaidsView.wonStamp.SetActive(true);
			rRaidsView.wonStampLbl.text = Singleton<cLocale>.Instance.GetString("KEY_YOU_LOST");
		}
		
		Sequence seq = DOTween.Sequence();
		// Waits 0.5 s, then shows the stamp with a sound. The stamp then moves to (398, -166) and
		// grows to 1.2 over 0.2 s while the card shakes for 1 s. The next Append waits for the
		// shake, so the wax sound plays at 1.5 s. After a further 1.5 s, the scan button pulses to
		// 1.2 and back over 0.6 s.
		seq.AppendInterval(0.5f)
			.AppendCallback(() => ActivateStamp())
			.Append(rRaidsView.stamp.DOLocalMove( new Vector3(398f, -166.0f,0f),0.2f).SetEase(Ease.Linear))
			.Join(rRaidsView.stamp.DOScale(  new Vector3(1.2f,1.2f,1.2f), 0.2f ).SetEase(Ease.InCubic))
			.Join(rRaidsView.opponent.transform.DOShakePosition(1f,5f,40))
			.AppendCallback(()=> ActivateStampedWax())          
			.AppendInterval( 1.5f)
			.Append(Singleton<cRaidsCircleAnimations>.Instance.rRaidsRefs.scan.gameObject.transform.DOScale(new Vector3(1.2f,1.2f,1.2f), 0.3f).SetEase(Ease.Linear))
			.Append(Singleton<cRaidsCircleAnimations>.Instance.rRaidsRefs.scan.gameObject.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.Linear));
		seq.Play();
	}
	
	
	public void ActivateStamp()
	{
		Singleton<cAudioUtilities>.Instance.PlaySfxStamp();
		rRaidsView.RaidStamp.SetActive(true);
	}
	
	public void WaxStampHeroCard()
	{
		
	}
	
	
	
	/// <summary>
	/// Restores the state StampHeroCard starts from: both stamps and RaidStamp hidden, attack
	/// re-enabled, and the stamp back at (360, 0, 0) with scale 10.
	/// </summary>
	public void ResetStamp()
	{
		rRaidsView.lostStamp.SetActive(false);
		rRaidsView.wonStamp.SetActive(false);
		rRaidsView.attackBtn.isEnabled = true;
		rRaidsView.RaidStamp.SetActive(false);
		rRaidsView.stamp.localPosition = new Vector3(360f, 0f, 0f);
		rRaidsView.stamp.localScale = new Vector3(10f, 10f, 0f);
	}

	void ActivateStampedWax()
	{
		Singleton<cAudioUtilities>.Instance.PlaySfxStamp();
	}
	
	#endregion
	
	
	#region CLEAN_UP

	// -----------------------------------------------------------
	// CLEAR UP
	//------------------------------------------------------------
	
	public void Close()
	{
		// Reverses what Open set up. raidsView, cachedHeroes and raidEnemy are kept, and
		// currentTab is reset so the next Open reapplies its tab.
		Singleton<cRaidsCircleAnimations>.Instance.Close();
		Singleton<cHUD>.Instance.EnableHud();
		currentTab = CurrentTab.None;
		Singleton<cIso>.Instance.isUIOpen = false;
		// rRaidsView is null if Open never ran; in that case nothing is destroyed.
		if(rRaidsView != null ) Destroy(rRaidsView.gameObject);
		
		rRaidsView = null;
		leaderHero = null;
		isRaidsViewEnable = false;
		GenericHelper.FreeMemory(0);
	}
	
	#endregion
}
