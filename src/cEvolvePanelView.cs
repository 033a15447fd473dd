/*
 * Builds and drives the evolve screen. Open loads a prefab from Resources under the HUD camera,
 * keeps its rEvolvePanel component, marks cEvolvePanel as open, and calls Init to reset the screen
 * to a no-selection state. The two selection handlers then fill the hero card and the feeder card
 * from cEvolvePanel's PreEvolutionHero and EvolutionFeeder. The evolve button is enabled only
 * after a feeder is shown. The evolve itself plays as DOTween sequences that call back into
 * cEvolvePanel at fixed points, and looping idle pulses are keyed by string IDs so each can be
 * killed on its own.
 */
using UnityEngine;
using DG.Tweening;

public class cEvolvePanelView : Singleton<cEvolvePanelView>{

	/// <summary>
	/// Component on the instantiated prefab that holds every widget this view writes. It is null
	/// before Open and after Close, and Close uses that null as its guard. Methods that touch it
	/// need Open to have run first.
	/// </summary>
	rEvolvePanel evolvePanelRef;
	/// <summary>
	/// Root of the instantiated prefab; it is cleared in Close, but destruction goes through
	/// evolvePanelRef.gameObject.
	/// </summary>
	GameObject evolvePanel;

	/// <summary>
	/// The protected constructor keeps other code from using new, so access goes through
	/// Singleton&lt;cEvolvePanelView&gt;.Instance.
	/// </summary>
	protected cEvolvePanelView () {}
    
    public void Open()
    {
        // A new instance is created on every call and both fields are overwritten, so each Open
        // should be paired with a Close.
        evolvePanel = Instantiate(Resources.Load("EvolvePanel")) as GameObject;
        // Assigning transform.parent keeps the world position, so the local position and scale are
        // reset next to centre the panel at unit scale under the camera.
        evolvePanel.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		evolvePanel.transform.localPosition = Vector3.zero; 
		evolvePanel.transform.localScale = Vector3.one;
        evolvePanelRef = evolvePanel.GetComponent<rEvolvePanel>();

		// The open flag is set before Init, so it is already true while labels and animations are
		// being set up.
		Singleton<cEvolvePanel>.Instance.IsEvolveScreenOpen = true;

		Init();
    }

	public void Init() {

		// Resets the screen to the empty-selection state: default placeholder images, a cost of 0,
		// the feeder button off and the evolve button greyed.
		NGUITools.SetActive(evolvePanelRef.defaultHeroImage.gameObject, true);
		NGUITools.SetActive(evolvePanelRef.defaultFeederImage.gameObject, true);

		Singleton<cLocale>.Instance.SetLabelString("KEY_SELECT_IDENTICAL_HERO", evolvePanelRef.evolutionInfoLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_EVOLVE", evolvePanelRef.evolutionButtonLabel);
		evolvePanelRef.evolutionCostLabel.text = Singleton<cLocale>.Instance.GetString("KEY_COST") + ":";

		UpdateResourceLabels();

		// The int overload of Random.Range excludes its maximum. With five tips, for example, the
		// index is 0 to 4.
		int randomTipIndex = Random.Range(0, gLocale.KEY_EVOLUTION_TIP.Length);
		string randomTip = gLocale.KEY_EVOLUTION_TIP[randomTipIndex];
		// The chosen tip is itself a locale key, resolved by SetLabelString.
		Singleton<cLocale>.Instance.SetLabelString(randomTip, evolvePanelRef.guidanceLabel);

		evolvePanelRef.evolutionCostValueLabel.text = "0";

		// Only the hero card pulses at first; the feeder button stays disabled until a hero is
		// picked.
		AnimateScaleUpScaleDown(evolvePanelRef.heroToBeEvolvedCard, "HERO_TO_BE_EVOLVED_ANIMATION");

		evolvePanelRef.feederButton.isEnabled = false;
		DisableEvolveButton();

	}

	public void UpdateResourceLabels(){

		evolvePanelRef.goldLabel.text = Singleton<cData>.Instance.PlayerData.Gold.ToString();
		evolvePanelRef.gemLabel.text = Singleton<cData>.Instance.PlayerData.Gems.ToString();

	}

	public void UpdateEvolutionViewAfterHeroSelection(){

		// Stops the hero pulse, and also any evolve-button pulse left from an earlier feeder pick.
		// Together with the steps below, this makes picking a hero again reset the feeder side:
		// placeholder shown, cost 0, evolve disabled.
		KillAnimation("HERO_TO_BE_EVOLVED_ANIMATION");
		KillAnimation("EVOLVE_BUTTON_ANIMATION");

		NGUITools.SetActive(evolvePanelRef.heroRarityBackground.gameObject, true);
		NGUITools.SetActive(evolvePanelRef.defaultFeederImage.gameObject, true);
		NGUITools.SetActive(evolvePanelRef.feederRarityBackground.gameObject, false);

		NGUITools.SetActive(evolvePanelRef.defaultHeroImage.gameObject, false);
		NGUITools.SetActive(evolvePanelRef.heroChampionTypeSlot.gameObject, false);
		// Grade is 1-based: Grade 1 uses GLOW_COLORS[0].
		evolvePanelRef.heroRarityBackground.color = kAltarOfHeroes.GLOW_COLORS[Singleton<cEvolvePanel>.Instance.PreEvolutionHero.Grade-1];

		if(Singleton<cEvolvePanel>.Instance.PreEvolutionHero.IsChampion){
			NGUITools.SetActive(evolvePanelRef.heroChampionTypeSlot.gameObject, true);
			evolvePanelRef.heroChampionTypeLabel.text = Singleton<cEvolvePanel>.Instance.PreEvolutionHero.GetChampionName();
			evolvePanelRef.heroChampionTypeSlotBackground.color = kAltarOfHeroes.GLOW_COLORS[Singleton<cEvolvePanel>.Instance.PreEvolutionHero.Grade-1];
		}
		
		evolvePanelRef.heroNameLabel.text = Singleton<cEvolvePanel>.Instance.PreEvolutionHero.GetModifiedHeroName();
		evolvePanelRef.heroAttackLabel.text = Singleton<cEvolvePanel>.Instance.PreEvolutionHero.Attack.ToString();
		evolvePanelRef.heroDefenseLabel.text = Singleton<cEvolvePanel>.Instance.PreEvolutionHero.Defense.ToString ();
		evolvePanelRef.heroImage.mainTexture = Singleton<cEvolvePanel>.Instance.PreEvolutionHero.GetImageNameAccToEvolution();
		// Order is 1-based in the same way as Grade.
		evolvePanelRef.heroOrderIcon.spriteName = kHero.ORDER_ICONS[Singleton<cEvolvePanel>.Instance.PreEvolutionHero.Order - 1];
		
		// All four stars are hidden first, then the first Evolution of them are shown. For
		// example, Evolution 2 lights stars 0 and 1, so a lower value after a reselection leaves
		// no stale stars.
		for (int i=0; i<4; i++) {
			NGUITools.SetActive(evolvePanelRef.heroEvolutionStarList[i].gameObject, false);
		}
		
		for(int i = 0; i < Singleton<cEvolvePanel>.Instance.PreEvolutionHero.Evolution; i++)
			NGUITools.SetActive(evolvePanelRef.heroEvolutionStarList[i].gameObject, true);

		// The pulse moves to the feeder card to prompt the second pick.
		AnimateScaleUpScaleDown(evolvePanelRef.feederCard, "EVOLUTION_FEEDER_ANIMATION");
		evolvePanelRef.evolutionCostValueLabel.text = "0";
		evolvePanelRef.feederButton.isEnabled = true;
		DisableEvolveButton();

	}

	/// <summary>
	/// Mirrors the hero method for the feeder and assumes cEvolvePanel.EvolutionFeeder has been
	/// set.
	/// </summary>
	public void UpdateEvolutionViewAfterFeederSelection(){

		NGUITools.SetActive(evolvePanelRef.defaultFeederImage.gameObject, false);
		NGUITools.SetActive(evolvePanelRef.feederRarityBackground.gameObject, true);
		NGUITools.SetActive(evolvePanelRef.feederChampionTypeSlot.gameObject, false);

		evolvePanelRef.feederNameLabel.text = Singleton<cEvolvePanel>.Instance.EvolutionFeeder.GetModifiedHeroName();
		evolvePanelRef.feederAttackLabel.text = Singleton<cEvolvePanel>.Instance.EvolutionFeeder.Attack.ToString();
		evolvePanelRef.feederDefenseLabel.text = Singleton<cEvolvePanel>.Instance.EvolutionFeeder.Defense.ToString ();
		evolvePanelRef.feederRarityBackground.color = kAltarOfHeroes.GLOW_COLORS[Singleton<cEvolvePanel>.Instance.EvolutionFeeder.Grade-1];

		if(Singleton<cEvolvePanel>.Instance.EvolutionFeeder.IsChampion){
			NGUITools.SetActive(evolvePanelRef.feederChampionTypeSlot.gameObject, true);
			evolvePanelRef.feederChampionTypeLabel.text = Singleton<cEvolvePanel>.Instance.EvolutionFeeder.GetChampionName();
			evolvePanelRef.feederChampionTypeSlotBackground.color = kAltarOfHeroes.GLOW_COLORS[Singleton<cEvolvePanel>.Instance.EvolutionFeeder.Grade-1];
		}
		
		evolvePanelRef.feederImage.mainTexture = Singleton<cEvolvePanel>.Instance.EvolutionFeeder.GetImageNameAccToEvolution();
		evolvePanelRef.feederOrderIcon.spriteName = kHero.ORDER_ICONS[Singleton<cEvolvePanel>.Instance.EvolutionFeeder.Order - 1];

		for (int i=0; i<4; i++) {
			NGUITools.SetActive(evolvePanelRef.feederEvolutionStarList[i].gameObject, false);
		}
		
		for(int i = 0; i < Singleton<cEvolvePanel>.Instance.EvolutionFeeder.Evolution; i++)
			NGUITools.SetActive(evolvePanelRef.feederEvolutionStarList[i].gameObject, true);

		// The cost must be computed in cEvolvePanel before EvolutionCost is read two lines below.
		Singleton<cEvolvePanel>.Instance.CalculateEvolutionCost();
		evolvePanelRef.evolutionCostLabel.text = Singleton<cLocale>.Instance.GetString("KEY_COST") + ":";
		evolvePanelRef.evolutionCostValueLabel.text = Singleton<cEvolvePanel>.Instance.EvolutionCost.ToString();

		// Swaps the feeder pulse for an evolve-button pulse once both cards are filled.
		KillAnimation("EVOLUTION_FEEDER_ANIMATION");
		AnimateScaleUpScaleDown(evolvePanelRef.evolveButton.GetComponent<UISprite>(), "EVOLVE_BUTTON_ANIMATION");

		EnableEvolveButton();

	}

	/// <summary>
	/// vaultFlag is not used here; it is only passed on to InitialEvolutionAnimationComplete when
	/// the sequence ends.
	/// </summary>
	public void StartInitialEvolveAnimation(int vaultFlag) {

		Singleton<cAudioUtilities>.Instance.FadeBgmToVolumeIfEnabled(0.5f, 0.2f);

		KillAnimation("EVOLVE_BUTTON_ANIMATION");
		// Locks every button for the whole animation. They are unlocked again in
		// UnHideEvolutionResultScreen.
		EnableAllButton(false);
		// Alphas are zeroed before fading up, so a second run starts from transparent rather than
		// from the last run's values.
		evolvePanelRef.darkLayer.alpha = 0.0f;
		evolvePanelRef.glowLayer.alpha = 0.0f;
		NGUITools.SetActive(evolvePanelRef.animationItemsContainer.gameObject, true);
		evolvePanelRef.heroGlow.alpha = 0.0f;
		evolvePanelRef.heroBangGlow.alpha = 0.0f;
		evolvePanelRef.feederGlow.alpha = 0.0f;
		NGUITools.SetActive(evolvePanelRef.heroGlow.gameObject, true);
		NGUITools.SetActive(evolvePanelRef.heroBangGlow.gameObject, true);
		NGUITools.SetActive(evolvePanelRef.feederGlow.gameObject, true);

		// The card scale-up is the only Append in this chain, so each Join runs alongside it: info
		// fades out and the dark and glow layers fade in over the same window. The completion
		// callback is appended after all of them.
		Sequence evolvePanelSeq = DOTween.Sequence();
		evolvePanelSeq.AppendCallback(Singleton<cAudioUtilities>.Instance.PlaySfxEvolveStep1)
		.Append(evolvePanelRef.heroToBeEvolvedCard.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 1.0f).SetEase(Ease.OutSine))
		.Join(evolvePanelRef.feederCard.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 1.0f).SetEase(Ease.OutSine))
		.Join(DOTween.ToAlpha(()=>evolvePanelRef.hideableItemsContainer.color, x=>evolvePanelRef.hideableItemsContainer.color = x, 0f, 1f))
		.Join(DOTween.ToAlpha(()=>evolvePanelRef.heroNameLabel.color, x=>evolvePanelRef.heroNameLabel.color = x, 0f, 1f))
		.Join(DOTween.ToAlpha(()=>evolvePanelRef.heroOrderIcon.color, x=>evolvePanelRef.heroOrderIcon.color = x, 0f, 1f))
		.Join(DOTween.ToAlpha(()=>evolvePanelRef.heroAttackDefenseValueHolder.color, x=>evolvePanelRef.heroAttackDefenseValueHolder.color = x, 0f, 1f))
		.Join(DOTween.ToAlpha(()=>evolvePanelRef.heroOrderIconHolder.color, x=>evolvePanelRef.heroOrderIconHolder.color = x, 0f, 1f))
		.Join(DOTween.ToAlpha(()=>evolvePanelRef.feederNameLabel.color, x=>evolvePanelRef.feederNameLabel.color = x, 0f, 1f))
		.Join(DOTween.ToAlpha(()=>evolvePanelRef.feederOrderIconHolder.color, x=>evolvePanelRef.feederOrderIconHolder.color = x, 0f, 1f))
		.Join(DOTween.ToAlpha(()=>evolvePanelRef.feederAttackDefenseValueHolder.color, x=>evolvePanelRef.feederAttackDefenseValueHolder.color = x, 0f, 1f))
		.Join(DOTween.ToAlpha(()=>evolvePanelRef.heroChampionSlotHolder.color, x=>evolvePanelRef.heroChampionSlotHolder.color = x, 0f, 1f))
		.Join(DOTween.ToAlpha(()=>evolvePanelRef.heroChampionTypeSlot.color, x=>evolvePanelRef.heroChampionTypeSlot.color = x, 0f, 1f))
		.Join(DOTween.ToAlpha(()=>evolvePanelRef.heroInfoButtonHolder.color, x=>evolvePanelRef.heroInfoButtonHolder.color = x, 0f, 1f))
		.Join(DOTween.ToAlpha(()=>evolvePanelRef.feederChampionSlotHolder.color, x=>evolvePanelRef.feederChampionSlotHolder.color = x, 0f, 1f))
		.Join(DOTween.ToAlpha(()=>evolvePanelRef.feederChampionTypeSlot.color, x=>evolvePanelRef.feederChampionTypeSlot.color = x, 0f, 1f))
		.Join(DOTween.ToAlpha(()=>evolvePanelRef.feederInfoButtonHolder.color, x=>evolvePanelRef.feederInfoButtonHolder.color = x, 0f, 1f))
		.Join(DOTween.ToAlpha(()=>evolvePanelRef.darkLayer.color, x=>evolvePanelRef.darkLayer.color = x, 1f, 1f))
		.Join(DOTween.ToAlpha(()=>evolvePanelRef.glowLayer.color, x=>evolvePanelRef.glowLayer.color = x, 1f, 1f))
		.InsertCallback(0f, HideHeader)
		.Join(DOTween.ToAlpha(()=>evolvePanelRef.heroGlow.color, x=>evolvePanelRef.heroGlow.color = x, 1f, 0.25f))
		.Join(DOTween.ToAlpha(()=>evolvePanelRef.feederGlow.color, x=>evolvePanelRef.feederGlow.color = x, 1f, 0.25f))
		.Join(DOTween.ToAlpha(()=>evolvePanelRef.heroImage.color, x=>evolvePanelRef.heroImage.color = x, 0f, 0.25f))
		.Join(DOTween.ToAlpha(()=>evolvePanelRef.glowLayer.color, x=>evolvePanelRef.glowLayer.color = x, 0.6f, 0.25f));
		// Hands control back to cEvolvePanel with the caller's vaultFlag once the fade-in has
		// finished.
		evolvePanelSeq.AppendCallback(()=>{Singleton<cEvolvePanel>.Instance.InitialEvolutionAnimationComplete(vaultFlag);});

		evolvePanelSeq.Play();

	}

	/// <summary>
	/// A named method so it can be passed to InsertCallback, which fires it at sequence time 0.
	/// </summary>
	void HideHeader() {

		Singleton<cEvolvePanel>.Instance.FadeAltarHeader(true);

	}

	public void StartPostEvolutionAnimation() {

		// Runs in order: load the result screen (hidden), slide the cards together over 0.35s,
		// punch them for 0.25s, flash the bang glow while the feeder fades, then scale and raise
		// the hero over 0.5s, unhide the result and fade the hero out. The BGM fade is pinned at
		// 1s absolute, which falls inside the hero scale-up.
		Sequence evolvePanelSeq = DOTween.Sequence();
		evolvePanelSeq.AppendCallback(LoadEvolutionResultScreen)
		.AppendCallback(Singleton<cAudioUtilities>.Instance.PlaySfxEvolveStep2)
		.Append(evolvePanelRef.heroToBeEvolvedCard.transform.DOLocalMoveX(0.0f, 0.35f).SetEase(Ease.InExpo))
		.Join(evolvePanelRef.feederCard.transform.DOLocalMoveX(0.0f, 0.35f).SetEase(Ease.InExpo))
		.Append(evolvePanelRef.heroToBeEvolvedCard.transform.DOPunchPosition(new Vector3(15f, 15f, 0f), 0.25f, 50))
		.Join(evolvePanelRef.feederCard.transform.DOPunchPosition(new Vector3(15f, 15f, 0f), 0.25f, 50))
		.InsertCallback(1f, ()=>{Singleton<cAudioUtilities>.Instance.FadeBgmToVolumeIfEnabled(0.2f, 0.2f);})
		.Append(DOTween.ToAlpha(()=>evolvePanelRef.heroBangGlow.color, x=>evolvePanelRef.heroBangGlow.color = x, 1f, 0.25f))
		.Join(DOTween.ToAlpha(()=>evolvePanelRef.feederCard.color, x=>evolvePanelRef.feederCard.color = x, 0f, 0.25f))
		.Join(DOTween.ToAlpha(()=>evolvePanelRef.glowLayer.color, x=>evolvePanelRef.glowLayer.color = x, 1f, 0.25f))
		.AppendCallback(Singleton<cAudioUtilities>.Instance.PlaySfxChampionSelection)
		.Append(evolvePanelRef.heroToBeEvolvedCard.transform.DOScale(new Vector3(1.4f, 1.4f, 1.4f), 0.5f).SetEase(Ease.InExpo))
		.Join(evolvePanelRef.heroToBeEvolvedCard.transform.DOLocalMoveY(14.7f, 0.5f).SetEase(Ease.InExpo))
		.Join(evolvePanelRef.heroToBeEvolvedCard.transform.DOPunchPosition(new Vector3(15f, 15f, 0f), 0.25f, 50))
		.AppendCallback(UnHideEvolutionResultScreen)
		.Append(DOTween.ToAlpha(()=>evolvePanelRef.heroToBeEvolvedCard.color, x=>evolvePanelRef.heroToBeEvolvedCard.color = x, 0f, 0.5f))
		.Play();

	}

	/// <summary>
	/// The callback and both Joins sit at time 0, so the header fades back while the dark and glow
	/// layers clear over 1s.
	/// </summary>
	public void PostEvolutionResultOpeningAnimation() {

		Sequence evolvePanelSeq = DOTween.Sequence();
		evolvePanelSeq.AppendCallback(()=>{Singleton<cEvolvePanel>.Instance.FadeAltarHeader(false);})
			.Join(DOTween.ToAlpha(()=>evolvePanelRef.darkLayer.color, x=>evolvePanelRef.darkLayer.color = x, 0f, 1f))
			.Join(DOTween.ToAlpha(()=>evolvePanelRef.glowLayer.color, x=>evolvePanelRef.glowLayer.color = x, 0f, 1f))
			.Play();
	}

	/// <summary>
	/// Public forwarder so it can serve as a sequence callback while the load itself stays in
	/// cEvolvePanel.
	/// </summary>
	public void LoadEvolutionResultScreen() {

		Singleton<cEvolvePanel>.Instance.LoadEvolutionResultScreen();

	}

	void UnHideEvolutionResultScreen() {

		// Also re-enables the evolve button, because EnableAllButton(true) calls
		// EnableEvolveButton.
		EnableAllButton(true);

		Singleton<cEvolvePanel>.Instance.UnhideEvolutionResultScreen();

	}

	/// <summary>
	/// True enables the hero, feeder and evolve buttons together, whatever the current selection
	/// state. False disables them and applies the greyed evolve style.
	/// </summary>
	public void EnableAllButton(bool state) {

		evolvePanelRef.heroButton.isEnabled = state;
		evolvePanelRef.feederButton.isEnabled = state;

		if(state)
			EnableEvolveButton();
		else
			DisableEvolveButton();
		
	}

	public void Close()
    {

		// The null check lets Close be called before Open or more than once without error.
		if(evolvePanelRef != null)
		{

			Singleton<cEvolvePanel>.Instance.IsEvolveScreenOpen = false;
			evolvePanel = null;

			// Destroys the object that carries the rEvolvePanel component. The reference is
			// cleared next so the guard above holds on later calls.
			Destroy(evolvePanelRef.gameObject);
            evolvePanelRef = null;

		}

	}

	public void preEvolutionServerCallAnimation() {
		
    }

	/// <summary>
	/// The disabled look uses the font without a stroke and a grey of 77/255 per channel; the
	/// Vector4 converts to a Color.
	/// </summary>
	public void DisableEvolveButton() {

		evolvePanelRef.evolveButton.isEnabled = false;
		evolvePanelRef.evolutionButtonLabel.bitmapFont = Resources.Load<UIFont>("Fonts/RefFontWithoutStroke");
		evolvePanelRef.evolutionButtonLabel.color = new Vector4(0.3019608f, 0.3019608f, 0.3019608f, 1f);

	}

	/// <summary>
	/// The enabled look uses the stroked font and a cream colour of about 244, 236 and 199 out of
	/// 255.
	/// </summary>
	public void EnableEvolveButton() {
		
		evolvePanelRef.evolveButton.isEnabled = true;
		evolvePanelRef.evolutionButtonLabel.bitmapFont = Resources.Load<UIFont>("Fonts/RefFont");
		evolvePanelRef.evolutionButtonLabel.color = new Vector4(0.95686275f, 0.9254902f, 0.78039217f, 1f);

	}

	public void AnimateScaleUpScaleDown(UISprite sprite, string tweenID) {
		
		// DOTween.TweensById returns null when no tween has this ID, so repeat calls do not stack
		// pulses. One cycle scales for 1.5s and then waits 3s, 4.5s in all, and loops until it is
		// killed by ID.
		if(DOTween.TweensById(tweenID) == null) {
			Sequence animSeq = DOTween.Sequence();
			animSeq.Append(sprite.transform.DOScale(new Vector3(1.02f, 1.02f, 1.02f), 0.5f).SetEase(Ease.OutSine))
				.Append(sprite.transform.DOScale(new Vector3(0.97f, 0.97f, 0.97f), 0.5f).SetEase(Ease.OutSine))
				.Append(sprite.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutSine))
				.AppendInterval(3f)
				.SetLoops(-1)
				.SetRecyclable(true)
				.Play().id = tweenID;
		}

	}

	public void PauseAnimation() {

		// PauseAll and PlayAll act on every DOTween tween in the game, not only on this panel's.
		DOTween.PauseAll();

	}

	public void PlayAnimation() {
		
		DOTween.PlayAll();

	}

	public void KillAnimation(string tweenID) {

		// Kills all tweens with this ID; an ID with no tweens has nothing to kill.
		DOTween.Kill(tweenID);

	}
	
}
