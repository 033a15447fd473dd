/*
 * Runs the battle screen, from loading the battle prefab to closing it and returning to the screen
 * the battle was started from. LoadPrefabAsync caches the prefab's reference components.
 * CheckAndInitializeBattlePrefab activates the prefab only after both the prefab and the server
 * battle data are ready; it then starts a one-second Tick that counts BattleTime down. During
 * play, ToggleTurn animates each turn change, and the ApplyHPDamage methods with
 * UpdateHealthLblCaller animate health bars and step the health labels toward their new values.
 * The timer reaching zero, or a confirmed flee, leads to SubmitBattleResults, the end dialog,
 * DoneBtnClicked and Close. Player and step data are always read live from the cBattle and
 * cBattleStepHelper singletons, and isAttackInProgress gates fleeing and submitting.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

public class cBattleView : Singleton<cBattleView> {

	/// <summary>
	/// References to components on the battle prefab. LoadPrefabAsync fills all of these except
	/// rBattleEnd, which ShowBattleEndDialog takes from its own instantiated dialog; Close clears
	/// rBattle and rBattleEnd.
	/// </summary>
	public rBattle 							rBattle;
	public rHeroes 							rHeroes;
	public rBattleLog						rBattleLog;
	public rArmyInfo 						rArmyInfo;
	public rBattleEnd 						rBattleEnd;
	public rCardPositions					rCardPositions;
	public rDragonFace 						rDragonFace;
	public rSkillAnimations					rSkillAnimations;
	public rMana 							rMana;
	public rTutorialBattle					rTutorialBattle;
	public rBattleInfo 						rBattleInfo;

	/// <summary>
	/// Blocks FleeBtnClicked while true; Open and Close reset it to false.
	/// </summary>
	public bool battleCompleted;
	/// <summary>
	/// Makes SubmitBattleResults run its body once per battle; Open clears it for the next battle.
	/// </summary>
	public bool battleSubmitInProgress;
	public GameObject battlePrefab;

	/// <summary>
	/// Starts true, so fleeing and submitting are refused until ToggleTurnForAttackerComplete
	/// clears it after the attacker's turn animation.
	/// </summary>
	private Boolean isAttackInProgress = true;
	/// <summary>
	/// Step period for health label counting. UpdateHealthLblCaller computes it, and the health
	/// coroutines read it again on every wait.
	/// </summary>
	private float intervalTime;

	/// <summary>
	/// One of the two readiness flags that CheckAndInitializeBattlePrefab requires; Close clears it
	/// so the next battle must load the prefab again.
	/// </summary>
	private bool hasBattlePrefabLoaded;

	/// <summary>
	/// Skill type values that overrideStep writes into the current step in debug mode and that
	/// updateSkillsLbls displays.
	/// </summary>
	public int attackerSkill;
	public int defenderSkill;

	/// <summary>
	/// Resets the per-battle flags and applies the battle-wide global settings. Because those
	/// settings switch DOTween auto play off, every tween created in this class afterwards must be
	/// started with an explicit Play.
	/// </summary>
	public void Open() {
		CustomGlobalSettings(true);
		SetAttackInProgress(true);
		battleCompleted = false;
		battleSubmitInProgress = false;
	}

	/// <summary>
	/// Waits one frame, then takes the prefab from the view cache, hands its army components to
	/// cGroundArmy, and mounts it under the HUD camera. It caches the reference components and
	/// leaves the prefab inactive. The final CheckAndInitializeBattlePrefab call starts the battle
	/// only if the server battle data has already finished loading; otherwise another call is
	/// needed once it has.
	/// </summary>
	public IEnumerator LoadPrefabAsync() {
		yield return null;
		battlePrefab =  Singleton<cViewCache>.Instance.GetView("BattlePrefab");

		rArmyLevels armyLevels = battlePrefab.GetComponent<rArmyLevels>();
		rGroundArmy groundArmy = battlePrefab.GetComponent<rGroundArmy>();

		Singleton<cGroundArmy>.Instance.Open( armyLevels, groundArmy );

		// Parenting under the HUD camera with zero local position and unit scale places the prefab
		// at the camera origin, whatever transform it had in the cache.
		battlePrefab.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		battlePrefab.transform.localPosition = Vector3.zero;
		battlePrefab.transform.localScale = Vector3.one;

		rBattle = battlePrefab.GetComponent<rBattle>();

		rCardPositions = battlePrefab.GetComponent<rCardPositions>();
		rDragonFace = battlePrefab.GetComponent<rDragonFace>();
		rBattleLog = battlePrefab.GetComponent<rBattleLog>();

		rHeroes = battlePrefab.GetComponent<rHeroes> ();


		rMana = battlePrefab.GetComponent<rMana>();


		rTutorialBattle = battlePrefab.GetComponent<rTutorialBattle>();
		rBattleInfo = battlePrefab.GetComponent<rBattleInfo>();
		rSkillAnimations = battlePrefab.GetComponent<rSkillAnimations>();
		rArmyInfo = battlePrefab.GetComponent<rArmyInfo>();
		// Kept inactive so nothing is visible until LoadBattlePrefab runs with complete data.
		battlePrefab.SetActive(false);
		hasBattlePrefabLoaded = true;

		CheckAndInitializeBattlePrefab ();
	}

	/// <summary>
	/// Both the local prefab flag and the server's hasLoadBattlCompleted flag must be true; with
	/// either one missing, the call does nothing.
	/// </summary>
	public void CheckAndInitializeBattlePrefab () {
		if (hasBattlePrefabLoaded && Singleton<cBattleServer>.Instance.hasLoadBattlCompleted) {
			LoadBattlePrefab ();
		}
	}

	/// <summary>
	/// Order matters here. The prefab is activated and pushed on the view stack first, then the
	/// sub-views receive their reference components, heroes spawn, and the labels are filled from
	/// the players' data. The timer and the deferred anchor reset come last.
	/// </summary>
	private void LoadBattlePrefab () {
		Singleton<cAudioUtilities>.Instance.PlayBgmBattle();
		
		battlePrefab.SetActive(true);
		// The view is registered with FleeBtnClicked as its callback, so the back action on the
		// full-screen battle goes through the flee checks.
		PushBattleViewInBackButtonStack();

		Singleton<cArmyStatsView>.Instance.Open(rArmyInfo);
		Singleton<cBattleInfo>.Instance.Open(rBattleInfo);
		Singleton<cBattleInfo>.Instance.Localize();
		Singleton<cBattleInfo>.Instance.ToggleInfo();
		rBuffPositions buffPositions = battlePrefab.GetComponent<rBuffPositions>();
		Singleton<cBuffsHelper>.Instance.Open(buffPositions);

		Singleton<cHeroes>.Instance.SpawnHeroesFirstTime();

		// Turn labels and player names read AttackerPlayer and DefenderPlayer from battleData,
		// which is why the server data has to be loaded before this point.
		SetTurnLables ();
		InitializeElements();
		Localize();

		// Delay 0 runs Tick at once and then every second. Each Tick lowers BattleTime by one
		// through SetBattleTimeToLable. Tick is addressed by its name string here and in every
		// CancelInvoke.
		InvokeRepeating("Tick", 0f, 1f);

		// The anchor reset runs as a coroutine so it happens a frame later, after NGUI has
		// positioned the anchored widgets.
		StartCoroutine(SetElementsInTheirInitialState ());
	}

	/// <summary>
	/// Hides both hero turn labels and both army info holders by setting alpha to 0;
	/// FadeInTurnLables later reveals the labels. It also clears the NGUI anchors of the turn label
	/// parents, altars, leader expand parents and army holders, so those widgets keep their current
	/// placement and are no longer repositioned by anchoring.
	/// </summary>
	private IEnumerator SetElementsInTheirInitialState () {
		yield return null;

		rBattle.myHeroTurn.GetComponent<UIWidget>().alpha = 0;
		rBattle.enemyHeroTurn.GetComponent<UIWidget>().alpha = 0;
		
		// A null held in a GameObject-typed variable makes the compiler pick the GameObject
		// overload of SetAnchor, which a bare null literal would not pin down.
		GameObject go = null;
		rBattle.myHeroTurn.transform.parent.GetComponent<UIWidget>().SetAnchor(go);
		rBattle.enemyHeroTurn.transform.parent.GetComponent<UIWidget>().SetAnchor(go);
		
		rHeroes.myAltar.GetComponent<UISprite>().SetAnchor(go);
		rHeroes.enemyAltar.GetComponent<UISprite>().SetAnchor(go);
		
		Singleton<cBattleView>.Instance.rCardPositions.myLeaderExpand.parent.GetComponent<UIWidget>().SetAnchor(go);
		Singleton<cBattleView>.Instance.rCardPositions.enemyLeaderExpand.parent.GetComponent<UIWidget>().SetAnchor(go);

		rArmyInfo.myArmyHolder.transform.GetComponent<UIWidget>().SetAnchor(go);
		rArmyInfo.enemyArmyHolder.transform.GetComponent<UIWidget>().SetAnchor(go);
		
		rArmyInfo.myInfoHolder.alpha = 0;
		rArmyInfo.enemyInfoHolder.alpha = 0;
	}

	/// <summary>
	/// Each label reads "&lt;kind&gt; Attacks: " plus an optional color prefix plus "used/max". For
	/// example, an attacker with 0 of 3 army turns gets the red prefix before "0/3", while a
	/// defender with 2 of 3 gets no prefix.
	/// </summary>
	public void SetTurnLables () {
		rBattle.myArmyTurn.text = "Army Attacks: " + AddColorForArmy (true) + AttackerPlayer.NumberOfArmyTurns + "/" + AttackerPlayer.MaxNumberOfArmyTurns;
		rBattle.enemyArmyTurn.text = "Army Attacks: " + AddColorForArmy (false) + DefenderPlayer.NumberOfArmyTurns + "/" + DefenderPlayer.MaxNumberOfArmyTurns;
		
		rBattle.myHeroTurn.text = "Hero Attacks: " + AddColorForHero(true) + AttackerPlayer.NumberOfHeroTurns+"/"+AttackerPlayer.MaxNumberOfHeroTurns;
		rBattle.enemyHeroTurn.text = "Hero Attacks: " + AddColorForHero(false) + DefenderPlayer.NumberOfHeroTurns+"/"+DefenderPlayer.MaxNumberOfHeroTurns;
	}

	/// <summary>
	/// A prefix is returned only when the side has fewer than one army turn: red for the attacker,
	/// gray for the defender. Otherwise the empty string keeps the label's default color.
	/// </summary>
	private string AddColorForArmy (bool isAttacker) {
		mBattlePlayer player = (isAttacker) ? AttackerPlayer : DefenderPlayer;
		if (player.NumberOfArmyTurns < 1) {
			return GenericHelper.ColorToHex ( (isAttacker) ? Color.red : Color.gray );
		}
		return string.Empty;
	}

	private string AddColorForHero (bool isAttacker) {
		mBattlePlayer player = (isAttacker) ? AttackerPlayer : DefenderPlayer;
		if (player.NumberOfHeroTurns < 1) {
			return GenericHelper.ColorToHex ( (isAttacker) ? Color.red : Color.gray );
		}
		return string.Empty;
	}

	/// <summary>
	/// After the delay, enables the TweenAlpha on the chosen side's hero turn label.
	/// SetElementsInTheirInitialState set that label's alpha to 0, so this is what brings it back
	/// into view.
	/// </summary>
	public IEnumerator FadeInTurnLables (bool isAttacker, float delay) {
		yield return new WaitForSeconds (delay);
		if (isAttacker) {
			rBattle.myHeroTurn.GetComponent<TweenAlpha>().enabled = true;
		}
		else {
			rBattle.enemyHeroTurn.GetComponent<TweenAlpha>().enabled = true;
		}
	}

	/// <summary>
	/// Resynchronises the health labels with the current step. With no current step it returns at
	/// once.
	/// </summary>
	public void SetHealthAgainToAvoidError(){
		if(CurrentStep == null){
			return;
		}
		// Only the text before the first '/' is parsed. For example, "120/300" yields 120. If the
		// step says 100, both labels are rewritten as "100/300" and both players' Hp values are
		// reset from the step.
		int attackerHealth = GenericHelper.IntValue(rBattle.attackerHealthLbl.text.ToString().Split('/')[0]);
		int defenderHealth = GenericHelper.IntValue(rBattle.defenderHealthLbl.text.ToString().Split('/')[0]);
				
		if(attackerHealth != CurrentStep.AttackerHealth || defenderHealth != CurrentStep.DefenderHealth){
			rBattle.attackerHealthLbl.text = CurrentStep.AttackerHealth + "/" + AttackerPlayer.HealthCap;
			rBattle.defenderHealthLbl.text = CurrentStep.DefenderHealth + "/" + DefenderPlayer.HealthCap;
			AttackerPlayer.Hp = CurrentStep.AttackerHealth;
			DefenderPlayer.Hp = CurrentStep.DefenderHealth;
		}
	}

	/// <summary>
	/// Calls Tick, then waits one second, repeating until the coroutine is stopped; it is an
	/// alternative to the InvokeRepeating timer.
	/// </summary>
	private IEnumerator TickCoroutine () {
		while (true) {
			Tick ();
			yield return new WaitForSeconds (1f);
		}
	}

	/// <summary>
	/// The wait comes before each update and reads intervalTime afresh each time, so a new period
	/// set by UpdateHealthLblCaller applies from the next wait on.
	/// </summary>
	private IEnumerator UpdateDefenderHealthCoroutine () {
		while (true) {
			yield return new WaitForSeconds (intervalTime);
			UpdateDefenderHealthLbl ();
		}
	}

	private IEnumerator UpdateAttackerHealthCoroutine () {
		while (true) {
			yield return new WaitForSeconds (intervalTime);
			UpdateAttackerHealthLbl ();
		}
	}
	
	public void PushBattleViewInBackButtonStack()
	{
		Singleton<cViewStack>.Instance.PushView(battlePrefab,FleeBtnClicked,ViewScreen.FullScreen);
	}

	/// <summary>
	/// Shows the debug panel and the skill labels only while the developer panel's debugMode is on.
	/// </summary>
	void checkForDebug(){

		if(Singleton<cDevFunctionalityPanel>.Instance.debugMode){
			rBattle.debugMode.SetActive(true);
			updateSkillsLbls();
		}
		
	}

	/// <summary>
	/// Both health labels start full as "cap/cap". The timer label first shows the raw seconds, and
	/// the first Tick reformats it as minutes and seconds. The flee-after-attack dialog shows the
	/// honour points lost by fleeing.
	/// </summary>
	public void InitializeElements() {
		rBattle.attackerNameLbl.text = AttackerPlayer.Name;
		rBattle.defenderNameLbl.text = DefenderPlayer.Name;

		rBattle.attackerHealthLbl.text = AttackerPlayer.HealthCap + "/" + AttackerPlayer.HealthCap;
		rBattle.defenderHealthLbl.text = DefenderPlayer.HealthCap + "/" + DefenderPlayer.HealthCap;	
		
		rBattle.timerLbl.text = Singleton<cBattle>.Instance.battleData.BattleTime.ToString();
		rBattle.fleeDialogAfterFirstAttack_HPLose_Text.text = Singleton<cBattle>.Instance.battleData.BattleStake.HonourPtsLossOnFlee.ToString();
	}

	/// <summary>
	/// The two flee dialogs share the KEY_FLEE and KEY_CONTINUE strings; only their body texts use
	/// separate keys.
	/// </summary>
	public void Localize () {
		Singleton<cLocale>.Instance.SetLabelString("KEY_FLEE"					, rBattle.fleeDialogBeforeFirstAttack_Title);
 		Singleton<cLocale>.Instance.SetLabelString("KEY_FLEE_CONFIRMATION"		, rBattle.fleeDialogBeforeFirstAttack_Text);
 		Singleton<cLocale>.Instance.SetLabelString("KEY_CONTINUE"				, rBattle.fleeDialogBeforeFirstAttack_Continue);
 		Singleton<cLocale>.Instance.SetLabelString("KEY_FLEE"					, rBattle.fleeDialogAfterFirstAttack_Title);
 		Singleton<cLocale>.Instance.SetLabelString("KEY_YOU_WILL_LOSE"			, rBattle.fleeDialogAfterFirstAttack_Text1);
 		Singleton<cLocale>.Instance.SetLabelString("KEY_ON_FLEEING"				, rBattle.fleeDialogAfterFirstAttack_Text2);
 		Singleton<cLocale>.Instance.SetLabelString("KEY_CONTINUE"				, rBattle.fleeDialogAfterFirstAttack_Continue);
	}

	/// <summary>
	/// Called by name through InvokeRepeating, so renaming it would break both the scheduling and
	/// every CancelInvoke("Tick").
	/// </summary>
	public void Tick() {
		UpdateBattleTimer();
	}

	public void SetAttackInProgress (Boolean value) {
		isAttackInProgress = value;
	}

	public Boolean IsAttackInProgress {
		get {
			return isAttackInProgress;
		}
	}

	/// <summary>
	/// Above 10 seconds, the label is simply rewritten. At 10 or below, the label grows to 1.3x
	/// over 0.25 s, is rewritten at the midpoint, and shrinks back over 0.25 s, so the decrement
	/// lands 0.25 s after the tick. At 0 or below, StartBattleEndProcess is appended after the
	/// shrink. For example, BattleTime 11 shows "0:11" and becomes 10, so the next tick takes the
	/// animated branch.
	/// </summary>
	public void UpdateBattleTimer()
	{
		if(Singleton<cBattle>.Instance.battleData.BattleTime <= 10)
		{
			float scaleDuration = 0.5f; // Scale animation duration in seconds
			if(Singleton<cBattle>.Instance.battleData.BattleTime <= 0) {
				Sequence sequence = DOTween.Sequence()
					.Append(rBattle.timerLbl.transform.DOScale(new Vector2(1.3f, 1.3f), scaleDuration/2)) // Scale animation
					.AppendCallback(SetBattleTimeToLable)
					.Append(rBattle.timerLbl.transform.DOScale(new Vector2(1f, 1f), scaleDuration/2)); // Scale back animation
				// Tutorial battles do not start the end process when the time runs out.
				if (!Singleton<cTutorialNew>.Instance.IsTutorialMode()) {
					sequence.AppendCallback(StartBattleEndProcess);
				}
				// Needed because DOTween auto play is switched off while the battle is open.
				sequence.Play();
			}
			else {
				DOTween.Sequence()
					.Append(rBattle.timerLbl.transform.DOScale(new Vector2(1.3f, 1.3f), scaleDuration/2)) // Scale animation
					.AppendCallback(SetBattleTimeToLable)
					.Append(rBattle.timerLbl.transform.DOScale(new Vector2(1f, 1f), scaleDuration/2)).Play(); // Scale back animation
			}
		}
		else
		{
			SetBattleTimeToLable();
		}
		
	}
	
	/// <summary>
	/// Turns the label red at 10 or below, clamps a negative time to 0, and formats it as minutes
	/// and two-digit seconds without padding the minutes. For example, 75 becomes "1:15" and 65
	/// becomes "1:05". It then decrements the time.
	/// </summary>
	private void SetBattleTimeToLable()
	{
		if(Singleton<cBattle>.Instance.battleData.BattleTime <= 10)
			rBattle.timerLbl.color = Color.red;
		
		Singleton<cBattle>.Instance.battleData.BattleTime = Mathf.Max(0, Singleton<cBattle>.Instance.battleData.BattleTime);
		
		int mins = Singleton<cBattle>.Instance.battleData.BattleTime / 60;
		int secs = Singleton<cBattle>.Instance.battleData.BattleTime % 60;
		
		string time = "00:00";
		
		if(secs < 10)
		{
			time = string.Empty + mins + ":" + "0" + secs;
		}
		else
		{
			time = string.Empty + mins + ":" + secs;
		}
		
		rBattle.timerLbl.text = time;
		
		// After "0:00" is written, the time drops to -1, which triggers the cancel below and stops
		// the timer.
		Singleton<cBattle>.Instance.battleData.BattleTime--;
		
		if(Singleton<cBattle>.Instance.battleData.BattleTime < 0) {
			// SubmitBattleResults and Close also cancel Tick, so any of the three stops the
			// countdown.
			CancelInvoke("Tick");
		}
	}
	
	/// <summary>
	/// Loads one of the four bg_N textures from Resources and applies it to the background.
	/// </summary>
	private void setBackground()
	{
		string bg = string.Empty;
		
		// The integer overload of Random.Range excludes its maximum, so i is 1 to 4 and the
		// default case is not reached.
		int i = UnityEngine.Random.Range(1, 5);
		
		switch(i)
		{
		case 1:
			bg = "bg_1";
			break;
		case 2:
			bg = "bg_2";
			break;
		case 3:
			bg = "bg_3";
			break;
		case 4:
			bg = "bg_4";
			break;
		default:
			break;
		}
		
		Texture t = Resources.Load(bg) as Texture;
		rBattle.bg.mainTexture= t;
	}

	private void PlayTurnSound () {
		Singleton<cAudioUtilities>.Instance.PlaySfxBattleMyTurn();
	}

	/// <summary>
	/// Handles of the pulse coroutines started by ToggleTurn, kept so the next ToggleTurn can stop
	/// a pulse that is still waiting to start.
	/// </summary>
	Coroutine myGlowPulse, myOutlinePulse;

	/// <summary>
	/// Inside this method, the locals named my* mean the side whose turn begins and enemy* means
	/// the other side, so the attacker branch and the defender branch fill them the other way
	/// round. The active side's circle glow fades in and later pulses, the other side's fades out,
	/// and the dragon face and turn text zoom out and back. Hero and army glows are set from
	/// CanHeroAttack and CanArmyAttack.
	/// </summary>
	public void ToggleTurn(bool isAttacker, bool isStartOfBattle = false)
	{
		cGroupAnimator coinGroup = rDragonFace.coin.GetComponent<cGroupAnimator>();
		cGroupAnimator myCircleOutlineGroup = null;
		cGroupAnimator myCircleGlowGroup = null;
		cGroupAnimator enemyCircleOutlineGroup = null;
		cGroupAnimator enemyCircleGlowGroup = null;
		UISprite myTurnTextImage = null;
		UISprite enemyTurnTextImage = null;

		float zoomInScaleValue = 1.3f;
		float animationTime = 1f;
		// At the start of the battle, every turn animation is held back 0.5 s so it follows the
		// soldier entry and the coin fade-in.
		float delay = (isStartOfBattle) ? 0.5f : 0f;

		// At the start of the battle, only the attacker's turn label fades in, whichever side
		// isAttacker names.
		if (isStartOfBattle) {
			Singleton<cArmyStatsView>.Instance.AnimateSoldierEntry (true, 0.5f, delay);
			StartCoroutine (FadeInTurnLables (true, delay));
			coinGroup.fadeInTime = animationTime / 2;
			coinGroup.FadeIn(delay);
		}

		if(isAttacker)
		{
			myCircleOutlineGroup = rDragonFace.myCirlceOutline.GetComponent<cGroupAnimator>();
			myCircleGlowGroup = rDragonFace.myCirlceGlow.GetComponent<cGroupAnimator>();
			enemyCircleOutlineGroup = rDragonFace.enemyCirlceOutline.GetComponent<cGroupAnimator>();
			enemyCircleGlowGroup = rDragonFace.enemyCirlceGlow.GetComponent<cGroupAnimator>();
			myTurnTextImage = rDragonFace.myTurnTextImage;
			enemyTurnTextImage = rDragonFace.enemyTurnTextImage;

			// A zero-duration scale inserted at the delay works as a delayed switch: the
			// attacker's turn marker appears at scale 1 and the defender's vanishes at scale 0.
			DOTween.Sequence ().Insert (delay, rBattle.myTurn.transform.DOScale (Vector2.one, 0)).Play ();
			DOTween.Sequence ().Insert (delay, rBattle.enemyTurn.transform.DOScale (Vector2.zero, 0)).Play ();

			// The attacker's turn sound waits for the delay, while the defender branch plays its
			// sound at once.
			DOTween.Sequence().InsertCallback(delay, PlayTurnSound).Play();

			Singleton<cArmyStatsView>.Instance.ScaleUpDownArmy (true, 1f, delay);
			Singleton<cAttackerAnimation>.Instance.ScaleHeroes (0.9f, 1f, delay);

			if(AttackerPlayer.CanHeroAttack())
			{
				Singleton<cAttackerAnimation>.Instance.GlowHeroes(true,1f,delay);
			}
			else
			{
				// Without a hero attack available, the glow turns off over 0.3 s with no delay.
				Singleton<cAttackerAnimation>.Instance.GlowHeroes(false,0.3f,0f);
			}
			
			// deactivate defender hero auras
			Singleton<cDefenderAnimation>.Instance.GlowHeroes(false,0.3f,0f,isStartOfBattle);
			
			if(AttackerPlayer.CanArmyAttack())
			{
				Singleton<cArmyStatsView>.Instance.GlowStateToggle(true, true, 1f, delay);
			}
			else
			{
				Singleton<cArmyStatsView>.Instance.GlowStateToggle(true, false, 0.3f, 0);
			}
			// The first argument selects the side, matching ScaleUpDownArmy. This call turns the
			// defender's army glow off on the attacker's turn.
			Singleton<cArmyStatsView>.Instance.GlowStateToggle(false, false, 0.3f, 0f);
		}
		else
		{
			// The defender branch swaps the my and enemy visuals, so the defender's circle and
			// turn text become the active ones.
			myCircleOutlineGroup = rDragonFace.enemyCirlceOutline.GetComponent<cGroupAnimator>();
			myCircleGlowGroup = rDragonFace.enemyCirlceGlow.GetComponent<cGroupAnimator>();
			enemyCircleOutlineGroup = rDragonFace.myCirlceOutline.GetComponent<cGroupAnimator>();
			enemyCircleGlowGroup = rDragonFace.myCirlceGlow.GetComponent<cGroupAnimator>();
			myTurnTextImage = rDragonFace.enemyTurnTextImage;
			enemyTurnTextImage = rDragonFace.myTurnTextImage;

			Singleton<cAudioUtilities>.Instance.PlaySfxBattleEnemyTurn();
			
			DOTween.Sequence().Insert(delay, rBattle.myTurn.transform.DOScale(Vector2.zero, 0)).Play();
			DOTween.Sequence().Insert(delay, rBattle.enemyTurn.transform.DOScale(Vector2.one, 0)).Play();

			Singleton<cArmyStatsView>.Instance.ScaleUpDownArmy (false, 1f, delay);
			Singleton<cDefenderAnimation>.Instance.ScaleHeroes (0.9f, 1f, delay);

			if(DefenderPlayer.CanHeroAttack()) {
				Singleton<cDefenderAnimation>.Instance.GlowHeroes(true,1f,delay,false);
			}
			else {
				Singleton<cDefenderAnimation>.Instance.GlowHeroes(false,0.3f,0f,false);
			}
			
			// deactivate attacker hero auras
			Singleton<cAttackerAnimation>.Instance.GlowHeroes(false,0.3f,0f);
			
			if(DefenderPlayer.CanArmyAttack())
			{
				Singleton<cArmyStatsView>.Instance.GlowStateToggle(false, true, 1f, delay);
			}
			else
			{
				Singleton<cArmyStatsView>.Instance.GlowStateToggle(false, false, 0.3f, 0f);
			}
			Singleton<cArmyStatsView>.Instance.GlowStateToggle(true, false, 0.3f, 0f);
		}

		
		// A pulse still waiting to start from the last turn is stopped with the pulses.
		if (myGlowPulse != null) StopCoroutine(myGlowPulse);
		if (myOutlinePulse != null) StopCoroutine(myOutlinePulse);
		// Any running pulse is stopped before the fades start, so the new fade-in and pulse do not
		// overlap an old one.
		myCircleGlowGroup.StopPulse();
		myCircleOutlineGroup.StopPulse ();
		
		// All four groups get a 0.5 s fade time before FadeIn and FadeOut are called, so those
		// calls use it.
		myCircleOutlineGroup.fadeInTime = animationTime / 2; 
		myCircleGlowGroup.fadeInTime = animationTime / 2;
		enemyCircleOutlineGroup.fadeInTime = animationTime / 2;
		enemyCircleGlowGroup.fadeInTime = animationTime / 2;
		
		myCircleGlowGroup.FadeIn(delay);
		myCircleOutlineGroup.FadeIn(delay);
		
		enemyCircleGlowGroup.StopPulse();
		enemyCircleOutlineGroup.StopPulse();
		
		enemyCircleGlowGroup.FadeOut(delay);
		enemyCircleOutlineGroup.FadeOut(delay);
		
		float delayBeforeStartPulse = 0.10f; // delay between FadeIn and Pulse

		// The pulse delay is the 0.5 s fade time plus the delay plus 0.1 s. That gives 1.1 s at
		// the start of the battle and 0.6 s on later turns.
		myGlowPulse = StartCoroutine(myCircleGlowGroup.StartPulse(myCircleGlowGroup.fadeInTime + delay + delayBeforeStartPulse));
		myOutlinePulse = StartCoroutine(myCircleOutlineGroup.StartPulse(myCircleOutlineGroup.fadeInTime + delay +delayBeforeStartPulse));

		// Crossfades the turn text images: the active side's image goes to alpha 1 and the other
		// side's to 0, each over 0.5 s.
		DOTween.Sequence().Insert(delay, DOTween.ToAlpha(() => myTurnTextImage.color, x => myTurnTextImage.color = x, 1, animationTime/2))
			.Insert(delay, DOTween.ToAlpha(() => enemyTurnTextImage.color, x => enemyTurnTextImage.color = x, 0, animationTime/2)).Play();
		
		// The dragon face and the active turn text grow to 1.3x over the first half second and
		// return to 1 over the second.
		DOTween.Sequence().Insert(delay, rDragonFace.holder.transform.DOScale (zoomInScaleValue, animationTime / 2))
			.Insert(delay, myTurnTextImage.transform.DOScale (zoomInScaleValue, animationTime / 2))
			.Insert(delay + animationTime / 2, rDragonFace.holder.transform.DOScale (1, animationTime / 2))
			.Insert(delay + animationTime / 2, myTurnTextImage.transform.DOScale (1, animationTime / 2)).Play();

		// The tiger eyes fade to alpha 1 over the first half second and back to 0 over the second.
		DOTween.Sequence().Insert(delay, DOTween.ToAlpha(() => rBattle.tigerEyes.color, x => rBattle.tigerEyes.color = x, 1, animationTime / 2))
			.Insert(delay, DOTween.ToAlpha(() => rBattle.tigerEyes.color, x => rBattle.tigerEyes.color = x, 1, animationTime / 2))
			.Insert(delay + animationTime / 2, DOTween.ToAlpha(() => rBattle.tigerEyes.color, x => rBattle.tigerEyes.color = x, 0, animationTime / 2))
			.Insert(delay + animationTime/2, DOTween.ToAlpha(() => rBattle.tigerEyes.color, x => rBattle.tigerEyes.color = x, 0, animationTime / 2)).Play();

		if(isAttacker)
		{
			// The callback is inserted at 1 s and does not include the delay. At the start of the
			// battle it therefore fires while the delayed animations still run until 1.5 s.
			DOTween.Sequence().InsertCallback(1f, ToggleTurnForAttackerComplete).Play();
		}

		// Hero card alpha and the army button are refreshed on every turn change, for both sides.
		ToggleHeroes();
		ToggleArmyButton();
	}

	/// <summary>
	/// Clearing isAttackInProgress here is what lets the player flee or submit again. In the
	/// tutorial, the tutorial is told the player's turn has begun.
	/// </summary>
	public void ToggleTurnForAttackerComplete(){

		SetAttackInProgress(false);
		if(Singleton<cTutorialNew>.Instance.IsTutorialMode()){
			Singleton<cTutorialNew>.Instance.PlayerTurn();
		}
	}

	/// <summary>
	/// Switches the button's enabled flag and sets its visual state at once, with white or grey
	/// label text. DoneBtnClicked tests the enabled flag to refuse early clicks.
	/// </summary>
	private void DoneButtonToggle(UIButton btn, UILabel lbl, bool enable)
	{
		if (enable)
		{
			btn.enabled = true;
			btn.SetState(UIButtonColor.State.Normal, true);
			lbl.color = Color.white;
		}
		else
		{
			btn.enabled = false;
			btn.SetState(UIButtonColor.State.Disabled, true);
			lbl.color = Color.grey;
		}
	}
	
	public void updateSkillsLbls() {
		rBattle.attackerSkill.text = attackerSkill.ToString();
		rBattle.defenderSkill.text = defenderSkill.ToString();
	}

	/// <summary>
	/// Debug mode only. Forces an attacker win with no buffs, gives both sides new skills of the
	/// chosen types, and puts the attacker in slot 1, which is the leader slot. num is not written
	/// anywhere in this class, so the instance ids come out as "01" and "02".
	/// </summary>
	public void overrideStep()
	{
		if(Singleton<cDevFunctionalityPanel>.Instance.debugMode)
		{
			
			updateSkillsLbls();
			
			CurrentStep.AttackerBuffsAndDebuffs.Clear();
			CurrentStep.DefenderBuffsAndDebuffs.Clear();
			
			CurrentStep.AttackerWon = true;
			
			CurrentStep.AttackerSkill = new mHeroSkill();
			
			CurrentStep.AttackerSkill.SkillType = attackerSkill;
			CurrentStep.AttackerSkill.InstanceID = num + "1";
			
			CurrentStep.DefenderSkill = new mHeroSkill();
			
			CurrentStep.DefenderSkill.SkillType = defenderSkill;
			CurrentStep.DefenderSkill.InstanceID = num + "2";
			CurrentStep.AttackerSlot = 1;
		}
	}
	static int num = 0;


	/// <summary>
	/// Zeroes the running damage totals so the next step's FixDeltaAmount deduction does not
	/// subtract damage from an earlier step.
	/// </summary>
	public void ResetHealthDeltas () {
		AttackerPlayer.DeltaHealthAmount = 0;
		DefenderPlayer.DeltaHealthAmount = 0;		
	}
	
	/// <summary>
	/// When no turns remain, zooms the whole prefab to 1.25x over 1 s and returns that duration so
	/// the caller can wait for it. Otherwise it returns 0.
	/// </summary>
	public float CheckAndShowLastAttack () {
		if (!Singleton<cBattleAnimationWire>.Instance.HasMoreTurns ()) {
			float lastAttackDuration = 1;
			
			battlePrefab.transform.DOScale(new Vector2(1.25f, 1.25f), lastAttackDuration).Play();
			return lastAttackDuration;
		}
		
		return 0;
	}
	
	/// <summary>
	/// Undoes the last-attack effects: tints the background back to white over 0.5 s and scales the
	/// prefab back to 1 over 1 s.
	/// </summary>
	public void CheckAndEndLastAttack () {
		if (!Singleton<cBattleAnimationWire>.Instance.HasMoreTurns ()) {
			Tweener bgTweener = DOTween.To(() => rBattle.bg.color, x => rBattle.bg.color = x, Color.white, 0.5f);
			
			DOTween.Sequence().Append(bgTweener).Play();
			
			battlePrefab.transform.DOScale(Vector2.one, 1f).Play();
		}
	}
	
	/// <summary>
	/// The argument is cast with as, so a value that is not a GameObject reaches
	/// NGUITools.SetActive as null.
	/// </summary>
	public void hideGameObject(System.Object obj) {
		GameObject go = obj as GameObject;
		NGUITools.SetActive(go, false);
	}
	
	/// <summary>
	/// Tints the background red over 0.5 s on the last attack; CheckAndEndLastAttack tints it back.
	/// </summary>
	public void TintBackGroundInLastAttack(){
		if (!Singleton<cBattleAnimationWire>.Instance.HasMoreTurns ()) {
			Tweener bgTweener = DOTween.To(() => rBattle.bg.color, x => rBattle.bg.color = x, Color.red, 0.5f);
			DOTween.Sequence().Append(bgTweener).Play();
		}
	}

	/// <summary>
	/// Normal subtracts the amount as given. DeltaAmount subtracts it and adds it to
	/// DeltaHealthAmount. FixDeltaAmount subtracts only what exceeds DeltaHealthAmount, never less
	/// than 0. For example, hits of 20 and 15 with DeltaAmount, followed by a step total of 50 with
	/// FixDeltaAmount, remove 20, 15 and then 15, for a total of 50.
	/// </summary>
	public enum HealthDeduction {
		Normal = 0,
		DeltaAmount = 1,
		FixDeltaAmount = 2
	}
	
	/// <summary>
	/// Shows a floating damage number at pos. A zero-duration alpha tween makes the label fully
	/// opaque first; it then grows to 2x over 0.66 s, pauses 0.1 s, shrinks to 0.4x over 0.66 s,
	/// and is hidden.
	/// </summary>
	public void ShowHpLoss (Vector3 pos) {
		
		rBattle.hpLossLbl.gameObject.SetActive(true);

		//fade
		DOTween.ToAlpha(() => rBattle.hpLossLbl.color, x => rBattle.hpLossLbl.color = x, 1, 0).Play();

		int segmentedHpInCaseOfAttackerAttack = Singleton<cBuffsHelper>.Instance.GetSegmentedHPIfDeBuffIsToApplied(true);
		int segmentedHpInCaseOfDefenderAttack = Singleton<cBuffsHelper>.Instance.GetSegmentedHPIfDeBuffIsToApplied(false);

		rBattle.hpLossLbl.transform.localPosition = new Vector3(pos.x, pos.y, pos.z);
		rBattle.hpLossLbl.transform.localScale = Vector3.one;
		// The loss shown is the losing side's damage minus its segmented debuff HP, plus its frost
		// shield damage. For example, if the attacker won with DefenderDamage 80, segmented HP 30
		// and frost damage 10, the label shows "-60".
		int healthLoss = (CurrentStep.AttackerWon) ? CurrentStep.DefenderDamage - segmentedHpInCaseOfDefenderAttack : CurrentStep.AttackerDamage - segmentedHpInCaseOfAttackerAttack;
		healthLoss += (CurrentStep.AttackerWon) ? CurrentStep.DefenderFrostShieldDamage : CurrentStep.AttackerFrostShieldDamage;
		rBattle.hpLossLbl.text = "-" + healthLoss;

		var scaleUp = rBattle.hpLossLbl.transform.DOScale(new Vector3(2, 2, 2), 0.66f);
		var scaleDown = rBattle.hpLossLbl.transform.DOScale(new Vector3(0.4f, 0.4f, 0.4f), 0.66f);

		DOTween.Sequence().Append(scaleUp).AppendInterval(0.1f).Append(scaleDown).AppendCallback(HideHpLoss).Play();
	}

	private void HideHpLoss(){
		rBattle.hpLossLbl.gameObject.SetActive(false);
	}

	/// <summary>
	/// Slot type 1 is the leader slot, 2 the left hand and 3 the right hand; any other value
	/// returns null.
	/// </summary>
	public mCardSlot GetHeroCardSlotBySlotType (int slotType, bool isAttacker)
	{
		mBattlePlayer player = (isAttacker) ? AttackerPlayer : DefenderPlayer;
		mCardSlot heroCardSlot = default (mCardSlot);

		switch (slotType)
		{
		case 1:
			heroCardSlot = player.LeaderSlot;
			break;
		case 2:
			heroCardSlot = player.LHandSlot;
			break;
		case 3:
			heroCardSlot = player.RHandSlot;
			break;
		default:
			break;
		}
		
		return heroCardSlot;
	}

	/// <summary>
	/// Returns the slot's BattleHero, or null when the slot type does not map to a slot or the slot
	/// is null.
	/// </summary>
	public mHero GetHeroDataBySlotType(int slotType, bool isAttacker)
	{	
		mCardSlot heroCardSlot = GetHeroCardSlotBySlotType(slotType, isAttacker);;
		if (heroCardSlot != null) {
			return GetHeroCardSlotBySlotType(slotType, isAttacker).BattleHero;
		}
		return null;
	}

	/// <summary>
	/// Maps hero Order to a slash sprite for the given side: 1 is fire, 2 ice, 3 arcane and 4
	/// strength. A null hero gets the fire slash, and any other Order returns null.
	/// </summary>
	public UISprite getOrderSpecificSlash(mHero hero, bool isAttacker){
		
		UISprite slash = null;
		if(hero == null) {
			return (isAttacker) ? rBattle.attackerSlashFire : rBattle.defenderSlashFire;
		}
		
		switch(hero.Order){
		
		case 1	:	slash = (isAttacker) ? rBattle.attackerSlashFire : rBattle.defenderSlashFire;
			break;
		case 2	:	slash = (isAttacker) ? rBattle.attackerSlashIce : rBattle.defenderSlashIce;
			break;
		case 4	:	slash = (isAttacker) ? rBattle.attackerSlashStrength : rBattle.defenderSlashStrength;
			break;
		case 3	:	slash = (isAttacker) ? rBattle.attackerSlashArcane : rBattle.defenderSlashArcane;
			break;
		
		default					:
			break;
		
		}
		return slash;
	}

	/// <summary>
	/// Returns a new instantiated copy of the hit effect, which nothing here destroys, so the
	/// caller owns it. A null hero gets a copy of the fire hit. For any other hero, Order must be 1
	/// to 4; otherwise hit stays null and dereferencing it throws.
	/// </summary>
	public GameObject getOrderSpecificHit(mHero hero){
		
		UISprite hit = null;
		
		if(hero == null) {
			return (GameObject) GameObject.Instantiate(rBattle.hitFire.gameObject);
		}
		
		switch(hero.Order){
		
		case 1	:	hit = rBattle.hitFire;
			break;
		case 2	:	hit = rBattle.hitIce;
			break;
		case 4	:	hit = rBattle.hitStrength;
			break;
		case 3	:	hit = rBattle.hitArcane;
			break;
		
		default					:
			break;
		
		}
		return GameObject.Instantiate(hit.gameObject) as GameObject;
	}

	/// <summary>
	/// Slot type 6 plays the army slash, or its echo variant on the last attack. Hero slots play
	/// the slash sound for the hero's Order. A missing hero, or an Order outside 1 to 4, plays
	/// nothing.
	/// </summary>
	public void PlayHitAudio (bool isAttacker, bool lastAttack) {
		int slotType = (isAttacker) ? CurrentStep.AttackerSlot : CurrentStep.DefenderSlot;

		if (slotType == 6) {
			if(!lastAttack) {
				Singleton<cAudioUtilities>.Instance.PlaySfxBattleArmySlash ();
			}
			else {
				Singleton<cAudioUtilities>.Instance.PlaySfxBattleArmySlashEcho ();
			}
		}
		else {
			mHero hero = GetHeroDataBySlotType (slotType, isAttacker);
			if (hero == null) {
				return;
			}
			
			switch (hero.Order) {
			
			case 1	:	Singleton<cAudioUtilities>.Instance.PlaySfxBattleFireSlash();
				break;
			case 2	:	Singleton<cAudioUtilities>.Instance.PlaySfxBattleIceSlash();
				break;
			case 4	:	Singleton<cAudioUtilities>.Instance.PlaySfxBattleStrengthSlash();
				break;
			case 3	:	Singleton<cAudioUtilities>.Instance.PlaySfxBattleArcaneSlash();
				break;
				
			default					:
				break;
				
			}
		}
	}

	/// <summary>
	/// These accessors read the singletons on every access, so they never hold an earlier step or
	/// player.
	/// </summary>
	public mBattleStep CurrentStep {
		get {
			return Singleton<cBattleStepHelper>.Instance.CurrentStep;
		}
	}

	public mBattlePlayer AttackerPlayer {
		get {
			return Singleton<cBattle>.Instance.battleData.AttackerPlayer;
		}
	}

	public mBattlePlayer DefenderPlayer {
		get {
			return Singleton<cBattle>.Instance.battleData.DefenderPlayer;
		}
	}

	/// <summary>
	/// Applies the current step's damage to both sides in FixDeltaAmount mode, so damage already
	/// shown through DeltaAmount hits is not applied twice. A side with segmented debuff HP takes
	/// its damage minus that HP over 0.5 s; otherwise it takes the full damage over 1 s.
	/// </summary>
	public void ShowResultStats (float delayTime) {
		DOTween.Sequence().AppendInterval(0.1f).AppendCallback(TigerEyesCallback).Play();
		
		int segmentedHpInCaseOfAttackerAttack = Singleton<cBuffsHelper>.Instance.GetSegmentedHPIfDeBuffIsToApplied(true);
		int segmentedHpInCaseOfDefenderAttack = Singleton<cBuffsHelper>.Instance.GetSegmentedHPIfDeBuffIsToApplied(false);
		
		if(segmentedHpInCaseOfAttackerAttack > 0) {
			ApplyHPDamageToAttacker (CurrentStep.AttackerDamage - segmentedHpInCaseOfAttackerAttack, 0.5f, delayTime, HealthDeduction.FixDeltaAmount);
		}
		else {
			ApplyHPDamageToAttacker (CurrentStep.AttackerDamage, 1f, delayTime, HealthDeduction.FixDeltaAmount);
		}
		
		if(segmentedHpInCaseOfDefenderAttack > 0) {
			ApplyHPDamageToDefender (CurrentStep.DefenderDamage - segmentedHpInCaseOfDefenderAttack, 0.5f, delayTime, HealthDeduction.FixDeltaAmount);
		}
		else {
			ApplyHPDamageToDefender (CurrentStep.DefenderDamage, 1f, delayTime, HealthDeduction.FixDeltaAmount);
		}
	}

	private void TigerEyesCallback () {
	}

	/// <summary>
	/// Adjusts amount according to healthDeduction and lowers Hp. After delayTime, the red bar
	/// snaps to Hp/HealthCap. A glow sized to the lost part sits at the new end of the red bar,
	/// then shrinks to 0 and fades over animTime. The label then steps down through
	/// UpdateHealthLblCaller.
	/// </summary>
	public void ApplyHPDamageToAttacker (int amount, float animTime, float delayTime, HealthDeduction healthDeduction) {

		if (healthDeduction == HealthDeduction.DeltaAmount) {
			AttackerPlayer.DeltaHealthAmount += amount;
		}
		else if (healthDeduction == HealthDeduction.FixDeltaAmount) {
			amount -= AttackerPlayer.DeltaHealthAmount;
			amount= Mathf.Max(0, amount);
		}

		AttackerPlayer.Hp -= amount;

		float healthFactor = (float)AttackerPlayer.Hp / (float)AttackerPlayer.HealthCap;
		// For example, with HealthCap 200 and Hp falling from 150 to 100, healthFactor is 0.5. If
		// the red bar's scale is still 0.75, the glow scale is 0.25, the part just lost. The scale
		// is read before the delayed snap.
		float trackerPos = rBattle.attackerhealthBarRed.transform.localPosition.x + rBattle.attackerhealthBarRed.localSize.x * healthFactor;
		float scale = rBattle.attackerhealthBarRed.transform.localScale.x - healthFactor;
		GenericHelper.SetLocalPositionX (rBattle.attackerHealthBarGlow.transform, trackerPos);

		DOTween.Sequence().Insert(delayTime, rBattle.attackerHealthBarGlow.transform.DOScaleX(scale, 0f)).Insert(delayTime, DOTween.ToAlpha(() => rBattle.attackerHealthBarGlow.color, x => rBattle.attackerHealthBarGlow.color = x, 1, 0)).Insert(delayTime + 0.01f, rBattle.attackerHealthBarGlow.transform.DOScaleX(0, animTime)).Insert(delayTime + 0.01f, DOTween.ToAlpha(() => rBattle.attackerHealthBarGlow.color, x => rBattle.attackerHealthBarGlow.color = x, 0, animTime)).Play();

		DOTween.Sequence().AppendInterval(delayTime).Append(rBattle.attackerhealthBarRed.transform.DOScaleX(healthFactor, 0f)).AppendCallback(() => UpdateHealthLblCaller(true, animTime)).Play();
	}

	public void ApplyHPDamageToDefender (int amount, float animTime, float delayTime, HealthDeduction healthDeduction) {

		if (healthDeduction == HealthDeduction.DeltaAmount) {
			DefenderPlayer.DeltaHealthAmount += amount;
		}
		else if (healthDeduction == HealthDeduction.FixDeltaAmount) {
			amount -= DefenderPlayer.DeltaHealthAmount;
			amount= Mathf.Max(0, amount);
		}

		DefenderPlayer.Hp -= amount;
		
		float healthFactor = (float)DefenderPlayer.Hp / (float)DefenderPlayer.HealthCap;
		// The defender's bar is mirrored, so the glow position is measured leftward, subtracting
		// the bar width times the factor.
		float trackerPos = rBattle.defenderhealthBarRed.transform.localPosition.x - rBattle.defenderhealthBarRed.localSize.x * healthFactor;
		float scale = rBattle.defenderhealthBarRed.transform.localScale.x - healthFactor;
		GenericHelper.SetLocalPositionX (rBattle.defenderHealthBarGlow.transform, trackerPos);

		DOTween.Sequence().Insert(delayTime, rBattle.defenderHealthBarGlow.transform.DOScaleX(scale, 0f)).Insert(delayTime, DOTween.ToAlpha(() => rBattle.defenderHealthBarGlow.color, x => rBattle.defenderHealthBarGlow.color = x, 1, 0)).Insert(delayTime + 0.01f, rBattle.defenderHealthBarGlow.transform.DOScaleX(0, animTime)).Insert(delayTime + 0.01f, DOTween.ToAlpha(() => rBattle.defenderHealthBarGlow.color, x => rBattle.defenderHealthBarGlow.color = x, 0, animTime)).Play();

		DOTween.Sequence().AppendInterval(delayTime).Append(rBattle.defenderhealthBarRed.transform.DOScaleX(healthFactor, 0f)).AppendCallback(() => UpdateHealthLblCaller(false, animTime)).Play();
	}

	/// <summary>
	/// Steps the label from PreviousHealth toward Hp. repCount is ceil(animTime/0.15),
	/// effectiveRepCount is the smaller of |damage| and repCount, and the period is
	/// animTime/effectiveRepCount but at least 0.15 s. For example, with animTime 1 and damage 50,
	/// that gives 7 reps, a 0.15 s period, an increment of 7 and a remainder of 1. With damage 3,
	/// it gives 3 reps, 0.333 s and an increment of 1.
	/// </summary>
	private void UpdateHealthLblCaller (bool isAttacker, float animTime)
	{
		mBattlePlayer player = (isAttacker) ? AttackerPlayer : DefenderPlayer;
		// This local is the 0.15 s floor; the period actually used is stored in the field as
		// this.intervalTime.
		float intervalTime = 0.15f;
		int totalDamage = player.PreviousHealth - player.Hp;

		// With no animation time, or no change to show, the label snaps to Hp at once and
		// PreviousHealth is synced to it.
		if (animTime == 0 || totalDamage == 0) {
			if (isAttacker) {
				UnscheduleUpdateAttackerHealthLbl ();
			}
			else {
				UnscheduleUpdateDefenderHealthLbl ();
			}
			return;
		}

		int repCount = (int)Mathf.Ceil (animTime / intervalTime);

		int effectiveRepCount = Mathf.Min (Mathf.Abs(totalDamage), repCount);

		this.intervalTime = animTime / effectiveRepCount;
		this.intervalTime = Mathf.Max (this.intervalTime, intervalTime);

		// Integer division. A negative totalDamage, meaning health went up, gives a negative
		// increment, which the label updaters count upward.
		player.HealthIncrement = (totalDamage) / effectiveRepCount;
		player.RemainingAdjustmentHealth = (totalDamage) % effectiveRepCount;

		string methodName = (isAttacker) ? "UpdateAttackerHealthLbl" : "UpdateDefenderHealthLbl";
		// The method names are passed as strings, so they must match the updater methods exactly.
		// The tiny first delay starts the stepping almost at once.
		InvokeRepeating (methodName, 0.0001f, this.intervalTime);
	}

	/// <summary>
	/// Each call moves PreviousHealth by getAdjustedHealthIncrement. For damage, the label shows
	/// PreviousHealth while it stays above Hp; once it reaches Hp, the label shows Hp and the
	/// repetition stops. For healing, the label shows PreviousHealth while it is at or below Hp,
	/// and stops on the call after it passes Hp. A zero increment shows Hp and stops at once.
	/// </summary>
	private void UpdateAttackerHealthLbl () {
		
		if(AttackerPlayer.HealthIncrement == 0)
		{
			rBattle.attackerHealthLbl.text = AttackerPlayer.Hp + "/" + AttackerPlayer.HealthCap;
			CancelInvoke("UpdateAttackerHealthLbl");
			return ;
		}

		// PreviousHealth is not reset to Hp when stepping stops here, so its final value becomes
		// the starting point for the next UpdateHealthLblCaller.
		AttackerPlayer.PreviousHealth -= AttackerPlayer.getAdjustedHealthIncrement();
		
		if(AttackerPlayer.HealthIncrement > 0) {
			
			if(AttackerPlayer.PreviousHealth > AttackerPlayer.Hp) {
				rBattle.attackerHealthLbl.text = AttackerPlayer.PreviousHealth + "/" + AttackerPlayer.HealthCap;
			}
			else {
				rBattle.attackerHealthLbl.text = AttackerPlayer.Hp + "/" + AttackerPlayer.HealthCap;
				CancelInvoke("UpdateAttackerHealthLbl");
			}
		}
		else if(AttackerPlayer.HealthIncrement < 0){
			if(AttackerPlayer.PreviousHealth <= AttackerPlayer.Hp) {
				rBattle.attackerHealthLbl.text = AttackerPlayer.PreviousHealth + "/" + AttackerPlayer.HealthCap;
			}
			else {
				rBattle.attackerHealthLbl.text = AttackerPlayer.Hp + "/" + AttackerPlayer.HealthCap;
				CancelInvoke("UpdateAttackerHealthLbl");
			}
		}
	}

	/// <summary>
	/// The defender's counterpart of UpdateAttackerHealthLbl, with the same stepping and stop
	/// rules.
	/// </summary>
	private void UpdateDefenderHealthLbl () {
		
		if(DefenderPlayer.HealthIncrement == 0)
		{
			rBattle.defenderHealthLbl.text = DefenderPlayer.Hp + "/" + DefenderPlayer.HealthCap;
			CancelInvoke("UpdateDefenderHealthLbl");
			return ;
		}

		DefenderPlayer.PreviousHealth -= DefenderPlayer.getAdjustedHealthIncrement();
		
		if(DefenderPlayer.HealthIncrement > 0) {
			if(DefenderPlayer.PreviousHealth > DefenderPlayer.Hp) {
				rBattle.defenderHealthLbl.text = DefenderPlayer.PreviousHealth + "/" + DefenderPlayer.HealthCap;
			}
			else {
				rBattle.defenderHealthLbl.text = DefenderPlayer.Hp + "/" + DefenderPlayer.HealthCap;
				CancelInvoke("UpdateDefenderHealthLbl");
			}
		}
		else if(DefenderPlayer.HealthIncrement < 0){
			if(DefenderPlayer.PreviousHealth <= DefenderPlayer.Hp) {
				rBattle.defenderHealthLbl.text = DefenderPlayer.PreviousHealth + "/" + DefenderPlayer.HealthCap;
			}
			else {
				rBattle.defenderHealthLbl.text = DefenderPlayer.Hp + "/" + DefenderPlayer.HealthCap;
				CancelInvoke("UpdateDefenderHealthLbl");
			}
		}
	}

	/// <summary>
	/// Stops stepping and syncs PreviousHealth to Hp, so the next damage is measured from the value
	/// the label shows.
	/// </summary>
	private void UnscheduleUpdateAttackerHealthLbl () {
		CancelInvoke("UpdateAttackerHealthLbl");
		AttackerPlayer.PreviousHealth = AttackerPlayer.Hp;
		rBattle.attackerHealthLbl.text = AttackerPlayer.Hp + "/" + AttackerPlayer.HealthCap;
	}

	private void UnscheduleUpdateDefenderHealthLbl () {
		CancelInvoke("UpdateDefenderHealthLbl");
		DefenderPlayer.PreviousHealth = DefenderPlayer.Hp;
		rBattle.defenderHealthLbl.text = DefenderPlayer.Hp + "/" + DefenderPlayer.HealthCap;
	}
	
	public void StartBattleEndProcess () {
		SubmitBattleResults ();
	}

	/// <summary>
	/// Fleeing always records a loss. AttackerFlees is set only after at least one battle step, so
	/// fleeing before the first step does not apply the flee penalty. StartBattleEndProcess does
	/// nothing while an attack is in progress or a submit has started.
	/// </summary>
	public void ContinueFleeBtnClicked()
	{
		HideFleeDialog();

		Singleton<cBattle>.Instance.battleData.AttackerWon = false;
		if(Singleton<cBattleStepHelper>.Instance.BattleStepsCounter > 0) {
			Singleton<cBattle>.Instance.battleData.AttackerFlees = true;
		}
		StartBattleEndProcess();
	}

	public void CloseFleeBtnClicked()
	{
		HideFleeDialog();
	}

	/// <summary>
	/// Ignored during an attack, after completion, and in the tutorial. Once a step has been fought
	/// and stamina is 0 or less, the player is offered a stamina purchase or, if a boost is owned,
	/// a refill instead of the dialog. Otherwise the after-attack or before-attack flee dialog
	/// opens, with cBattle's CloseFleeBtnClicked registered as its view stack callback.
	/// </summary>
	public void FleeBtnClicked( )
	{
		if (isAttackInProgress || battleCompleted || Singleton<cTutorialNew>.Instance.IsTutorialMode()) {
			return;
		}

		if (Singleton<cBattleStepHelper>.Instance.BattleStepsCounter > 0 && Singleton<cData>.Instance.PlayerData.Stamina <= 0) {

			if (Singleton<cData>.Instance.GameData.BoostStaminaObject.OwnedCount <= 0) {
				Singleton<cBoostPurchaseDialog>.Instance.Open(cBoostPurchaseDialog.BoostType.Stamina, true);
			}
			else if (Singleton<cData>.Instance.GameData.BoostStaminaObject.OwnedCount > 0) {
				Singleton<cRefillDialogView>.Instance.Open(cRefillDialogView.BoostType.Stamina, true);
			}
		}
		else if(Singleton<cBattleStepHelper>.Instance.BattleStepsCounter > 0){
			NGUITools.SetActive(rBattle.fleeDialogAfterFirstAttack.gameObject, true);
			Singleton<cViewStack>.Instance.PushView(rBattle.fleeDialogAfterFirstAttack.gameObject, Singleton<cBattle>.Instance.CloseFleeBtnClicked, ViewScreen.Dialog);
		}
		else {
			NGUITools.SetActive(rBattle.fleeDialogBeforeFirstAttack.gameObject, true);
			Singleton<cViewStack>.Instance.PushView(rBattle.fleeDialogBeforeFirstAttack.gameObject, Singleton<cBattle>.Instance.CloseFleeBtnClicked, ViewScreen.Dialog);
		}
	}
	
	/// <summary>
	/// Runs once per battle, and not while an attack is in progress. It stops the timer and closes
	/// overlays. If any step was fought, it shows the end dialog, which waits for the server
	/// result; otherwise it goes straight to DoneBtnClicked. In both cases the results are then
	/// submitted under BattleUID, which is read before DoneBtnClicked can close the battle.
	/// </summary>
	private void SubmitBattleResults()
	{	
		if(!battleSubmitInProgress && !isAttackInProgress)
		{
			battleSubmitInProgress = true;

			CancelInvoke("Tick");

			CloseAllGUIs();

			int battleStepsLength = Singleton<cBattleStepHelper>.Instance.BattleStepsCounter;

			string BattleUID = Singleton<cBattle>.Instance.battleData.BattleUID;
			if(battleStepsLength > 0) {
				ShowBattleEndDialog();
			} else {
				DoneBtnClicked();
			}
			Singleton<cBattleServer>.Instance.SubmitBattleResults(BattleUID);
		}
	}

	/// <summary>
	/// Pops and hides whichever flee dialog is active, checking the before-attack dialog first; if
	/// neither is active, nothing changes.
	/// </summary>
	private void HideFleeDialog()
	{
		if(rBattle.fleeDialogBeforeFirstAttack.gameObject.activeSelf) {
			Singleton<cViewStack>.Instance.PopView(rBattle.fleeDialogBeforeFirstAttack);
			NGUITools.SetActive(rBattle.fleeDialogBeforeFirstAttack, false);
		}
		else if(rBattle.fleeDialogAfterFirstAttack.gameObject.activeSelf) {
			NGUITools.SetActive(rBattle.fleeDialogAfterFirstAttack, false);
			Singleton<cViewStack>.Instance.PopView(rBattle.fleeDialogAfterFirstAttack);
		}
	}

	/// <summary>
	/// The attacker's hero cards are fully opaque while hero turns remain, or while the step helper
	/// is in AttackerSelection mode; otherwise they drop to alpha 0.5. Empty slots are skipped.
	/// </summary>
	public void ToggleHeroes () {
		float toggleValue = 1;
		if (AttackerPlayer.NumberOfHeroTurns > 0 || Singleton<cBattleStepHelper>.Instance.Mode == cBattleStepHelper.TurnMode.AttackerSelection) {
			toggleValue = 1;
		}
		else {
			toggleValue = 0.5f;
		}

		if (AttackerPlayer.LeaderSlot != null) {
			AttackerPlayer.LeaderSlot.AnimCard.tex.alpha = toggleValue;
		}

		if (AttackerPlayer.LHandSlot != null) {
			AttackerPlayer.LHandSlot.AnimCard.tex.alpha = toggleValue;
		}

		if (AttackerPlayer.RHandSlot != null) {
			AttackerPlayer.RHandSlot.AnimCard.tex.alpha = toggleValue;
		}
	}

	/// <summary>
	/// Unlike ToggleHeroes, AttackerSelection mode disables the army button here, as does having no
	/// army turns left.
	/// </summary>
	public void ToggleArmyButton () {
		bool toggleValue = true;

		if(AttackerPlayer.NumberOfArmyTurns < 1 || Singleton<cBattleStepHelper>.Instance.Mode == cBattleStepHelper.TurnMode.AttackerSelection) {
			toggleValue = false;
		}

		float animTime = 0.01f;
		UISprite soldier = rBattle.armyAttackBtn.GetComponent<UISprite>();

		rBattle.armyAttackBtn.enabled = toggleValue;
		rBattle.armyAttackBtn.SetState (((toggleValue) ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled), true);

		// Nine appended 0.01 s tweens, about 0.09 s in all, tint the army art white or grey and
		// set its alpha to 1 or 0.5 to match the button state.
		DOTween.Sequence().Append(DOTween.To(() => rBattle.amrySoldierTopBg.color, x => rBattle.amrySoldierTopBg.color = x, ((toggleValue) ? Color.white : Color.grey), animTime))
			.Append(DOTween.To(() => rBattle.amrySoldierDownBg.color, x => rBattle.amrySoldierDownBg.color = x, ((toggleValue) ? Color.white : Color.grey), animTime))
			.Append(DOTween.To(() => rBattle.pony.color, x => rBattle.pony.color = x, ((toggleValue) ? Color.white : Color.grey), animTime))
			.Append(DOTween.To(() => rBattle.belt.color, x => rBattle.belt.color = x, ((toggleValue) ? Color.white : Color.grey), animTime))
			.Append(DOTween.ToAlpha(() => rBattle.amrySoldierTopBg.color, x => rBattle.amrySoldierTopBg.color = x, ((toggleValue) ? 1 : 0.5f), animTime))
			.Append(DOTween.ToAlpha(() => rBattle.amrySoldierDownBg.color, x => rBattle.amrySoldierDownBg.color = x, ((toggleValue) ? 1 : 0.5f), animTime))
			.Append(DOTween.ToAlpha(() => rBattle.pony.color, x => rBattle.pony.color = x, ((toggleValue) ? 1 : 0.5f), animTime))
			.Append(DOTween.ToAlpha(() => rBattle.belt.color, x => rBattle.belt.color = x, ((toggleValue) ? 1 : 0.5f), animTime))
			.Append(DOTween.ToAlpha(() => soldier.color, x => soldier.color = x, ((toggleValue) ? 1 : 0.5f), animTime)).Play();
	}

	private void CloseAllGUIs()
	{
		HideFleeDialog();

		Singleton<cArmyInfoDialog>.Instance.Close();

		Singleton<cBattleLog>.Instance.HideBattleLogClicked();
	}


	/// <summary>
	/// The looping dots animation started by SubmittingResultsAnim and killed by
	/// ShowBattleEndDialogComplete.
	/// </summary>
	private DG.Tweening.Sequence loadingAnimation;
	/// <summary>
	/// Fades the three dots out over 1 s, with dot2 and dot3 both starting 0.4 s after dot1, and
	/// repeats without end. The Done button is disabled until ShowBattleEndDialogComplete, so
	/// DoneBtnClicked ignores clicks in the meantime.
	/// </summary>
	public void SubmittingResultsAnim()
	{
		float blinkRate = 1;
		float dotDelay = 0.4f;
		loadingAnimation = DOTween.Sequence();
		loadingAnimation.Append(DOTween.ToAlpha(() => rBattleEnd.dot1.color, x => rBattleEnd.dot1.color = x, 0, blinkRate));
		loadingAnimation.Join(DOTween.ToAlpha(() => rBattleEnd.dot2.color, x => rBattleEnd.dot2.color = x, 0, blinkRate).SetDelay(dotDelay));
		loadingAnimation.Join(DOTween.ToAlpha(() => rBattleEnd.dot3.color, x => rBattleEnd.dot3.color = x, 0, blinkRate).SetDelay(dotDelay));
		loadingAnimation.Play();
		loadingAnimation.SetLoops(-1);
		DoneButtonToggle(rBattleEnd.battleEndDoneBtn, rBattleEnd.battleEndDoneBtnLbl, false);
	}

	/// <summary>
	/// Acts only while cBattle is open. It enables Done, kills the dot loop without completing it,
	/// and hides the dots.
	/// </summary>
	public void ShowBattleEndDialogComplete()
	{
		if (Singleton<cBattle>.Instance.isOpen) {
			DoneButtonToggle(rBattleEnd.battleEndDoneBtn, rBattleEnd.battleEndDoneBtnLbl, true);
			loadingAnimation.Kill(false);
			rBattleEnd.dot1.gameObject.SetActive(false);
			rBattleEnd.dot2.gameObject.SetActive(false);
			rBattleEnd.dot3.gameObject.SetActive(false);
		} else {
			return;
		}
	}


	/// <summary>
	/// Instantiates the end dialog as a child of the battle prefab, so Close destroys it with the
	/// prefab. The dialog is registered with cBattle's DoneBtnClicked and bounces in. It then fills
	/// the reward labels and flags for a win or a loss, and the league icon, banner and division
	/// for the league the player ends in.
	/// </summary>
	public void ShowBattleEndDialog()
	{
		Singleton<cAudioUtilities>.Instance.StopBgm();

		GameObject go = GameObject.Instantiate(Resources.Load("battleEndDialogParent")) as GameObject;
		rBattleEnd = go.GetComponent<rBattleEnd>();
		
		go.transform.parent = battlePrefab.transform;
		
		go.transform.localPosition = new Vector3(61.5f,0,0);
		go.transform.localScale = Vector3.one;
		
		Singleton<cLocale>.Instance.SetLabelString("KEY_CONTINUE",rBattleEnd.battleEndDoneBtnLbl); 
		
		SubmittingResultsAnim();

		rBattleEnd.battleEndHero.mainTexture = Singleton<cData>.Instance.PlayerData.Leader.GetImageNameAccToEvolution();
		
		Singleton<cViewStack>.Instance.PushView(rBattleEnd.battleEndDialogParent, Singleton<cBattle>.Instance.DoneBtnClicked, ViewScreen.Dialog);
		//bounce in
		
		rBattleEnd.battleEndDialog.transform.localScale = new Vector3(2,2,2);
		
		// The dialog shrinks from 2x to 1x in 0.17 s. It then makes four relative moves of -6, +6,
		// -6 and +6 on both axes, 0.055 s each, which end at the starting position.
		float scaleDuration = 0.17f;
		
		float shakeDuration = 0.055f;
		float strengthFactor = 6;
		
		DOTween.Sequence()
			.Append(rBattleEnd.battleEndDialog.transform.DOScale(Vector3.one, scaleDuration).SetEase(Ease.InSine))
			.Append(rBattleEnd.battleEndDialog.transform.DOLocalMove(new Vector2(-strengthFactor, -strengthFactor), shakeDuration).SetRelative(true))
				.Append(rBattleEnd.battleEndDialog.transform.DOLocalMove(new Vector2(strengthFactor, strengthFactor), shakeDuration).SetRelative(true))
				.Append(rBattleEnd.battleEndDialog.transform.DOLocalMove(new Vector2(-strengthFactor, -strengthFactor), shakeDuration).SetRelative(true))
				.Append(rBattleEnd.battleEndDialog.transform.DOLocalMove(new Vector2(strengthFactor, strengthFactor), shakeDuration).SetRelative(true))
				.Play();
		

		int battleEndCoins = Singleton<cBattle>.Instance.battleData.BattleStake.Battle_Win_Coins;
		int battleEndXP = Singleton<cBattle>.Instance.battleData.BattleStake.Battle_Win_XP;
		int battleEndHP = Singleton<cBattle>.Instance.battleData.BattleStake.HonourPtsGain;
		
		// A fled battle costs the flee penalty instead of the normal loss penalty.
		int battleLostHP = Singleton<cBattle>.Instance.battleData.AttackerFlees ?
			Singleton<cBattle>.Instance.battleData.BattleStake.HonourPtsLossOnFlee : Singleton<cBattle>.Instance.battleData.BattleStake.HonourPtsLoss;
		
		// With no steps fought, the honour loss shown is 0.
		battleLostHP = Singleton<cBattleStepHelper> .Instance.BattleStepsCounter > 0 ? battleLostHP : 0;
		
		if(Singleton<cBattle>.Instance.battleData.AttackerWon) {
			RotateGlowInBattleEnd ();
			Singleton<cAudioUtilities>.Instance.PlaySfxBattleWin();

			rBattleEnd.battleEndCoinsLbl.text = battleEndCoins + string.Empty;
			rBattleEnd.battleEndXpLbl.text = battleEndXP + string.Empty;
			// A sign is added only to a positive gain, so 0 shows as "0".
			rBattleEnd.battleEndHonorPointsLbl.text = battleEndHP > 0 ? "+" + battleEndHP : battleEndHP.ToString();
			rBattleEnd.battleEndLeagueBonusCoinsLbl.text = "+" + Singleton<cBattle>.Instance.battleData.BattleStake.LeagueBonus;
			
			Singleton<cLocale>.Instance.SetLocalTexture("KEY_IMG_BATTLE_WON", rBattleEnd.battleEndWonTitleText, true);
			
			rBattleEnd.battleEndWonTitleText.transform.localPosition = new Vector3(-4, 193.5f, 0);
			rBattleEnd.lootBonusObj.transform.localPosition = new Vector3(-11.4f, 0, 1);
			rBattleEnd.leagueBonusObj.transform.localPosition = new Vector3(146, 44, 1);

			rBattleEnd.battleEndWonDialog.SetActive(true);
			rBattleEnd.flagVicotry.gameObject.SetActive (true);
			rBattleEnd.flagDefeat.gameObject.SetActive (false);
			rBattleEnd.battleEndLossDialog.SetActive(false);
		}
		else {
			Singleton<cAudioUtilities>.Instance.PlaySfxBattleLoss();

			rBattleEnd.battleEndCoinsLbl.text = "0";
			rBattleEnd.battleEndXpLbl.text = "0";
			rBattleEnd.battleEndHonorPointsLbl.text = battleLostHP > 0 ? "-" + battleLostHP : battleLostHP.ToString();
			rBattleEnd.battleEndLeagueBonusCoinsLbl.text = "0";
			
			rBattleEnd.lootBonusObj.transform.localPosition = new Vector3(0, 0, 1);
			rBattleEnd.leagueBonusObj.transform.localPosition = new Vector3(140, 44, 1);

			Singleton<cLocale>.Instance.SetLocalTexture("KEY_IMG_BATTLE_LOSS", rBattleEnd.battleEndWonTitleText, false);
			rBattleEnd.battleEndWonTitleText.transform.localPosition = new Vector3(-10, 190, 0);

			rBattleEnd.battleEndWonDialog.SetActive(false);
			rBattleEnd.flagVicotry.gameObject.SetActive (false);
			rBattleEnd.flagDefeat.gameObject.SetActive (true);
			rBattleEnd.battleEndLossDialog.SetActive(true);
		}
		
		int leagueStatusChange = 0;
		// The flee case is checked first, so a flee demotion takes precedence over the win and
		// loss cases.
		if(Singleton<cBattle>.Instance.battleData.AttackerFlees && Singleton<cBattle>.Instance.battleData.LeagueDemotedInCaseFlee.Equals(2)){//demoted
			rBattleEnd.battleEndLeagueDemotedLbl.gameObject.SetActive(true);
			leagueStatusChange = -1;
		}
		else if(Singleton<cBattle>.Instance.battleData.AttackerWon){
			if(Singleton<cBattle>.Instance.battleData.LeagueStatusInWin.Equals(1)){
				rBattleEnd.battleEndLeaguePromotedLbl.gameObject.SetActive(true);
				leagueStatusChange = +1;
			}
		}
		else if(!Singleton<cBattle>.Instance.battleData.AttackerWon){
			if(Singleton<cBattle>.Instance.battleData.LeagueStatusInLose.Equals(2)){//demoted
				rBattleEnd.battleEndLeagueDemotedLbl.gameObject.SetActive(true);
				leagueStatusChange = -1;
			}
		}
		Dictionary<string,mLeague> leaguesData = Singleton<cData>.Instance.GameData.LeaguesData;
		// Looks up the league whose key is the current league number plus the change. For example,
		// a current league "5" with a promotion looks up "6".
		mLeague currentLeague = GenericHelper.GetValue<string,mLeague>(leaguesData, (GenericHelper.IntValue(Singleton<cData>.Instance.PlayerData.CurrentLeague)+leagueStatusChange).ToString());
		rBattleEnd.leagueIcon.mainTexture = Singleton<cCatalog>.Instance.GetImage(currentLeague.ImageDic);
		// Category and Division are 1-based indexes into the kLeaderboard arrays, so both must be
		// at least 1 and within those arrays.
		rBattleEnd.leagueBanner.spriteName = kLeaderboard.LEAGUE_TEXTHOLDERS[currentLeague.Category-1];
		rBattleEnd.leagueLvl.text = kLeaderboard.ROMAN_NUMERALS[currentLeague.Division-1];
		rBattleEnd.leagueName.text = currentLeague.Name.Split(' ')[0];
		rBattleEnd.leagueLvlUnderName.text = kLeaderboard.ROMAN_NUMERALS[currentLeague.Division-1];

		if (Singleton<cTutorialNew>.Instance.IsTutorialMode()) {
			Singleton<cTutorialNew>.Instance.BattleComplete();
		}
	}

	/// <summary>
	/// Spins the win glow by a full turn every 25 s at constant speed, looping without end.
	/// </summary>
	private void RotateGlowInBattleEnd ()
	{
		Sequence seq = DOTween.Sequence ();
		seq.Append (rBattleEnd.wonGlow.transform.DORotate (new Vector3 (0, 0, -360), 25, RotateMode.LocalAxisAdd).SetEase (Ease.Linear));
		seq.SetLoops (-1);
		seq.Play ();
	}

	/// <summary>
	/// Refused while the end dialog's Done button is disabled, that is, while results are still
	/// pending. When there is no dialog, as after a battle with no steps, it proceeds. It records
	/// the raid result and updates goals before cBattle closes, then either notifies the tutorial
	/// or returns to the screen the battle started from.
	/// </summary>
	public void DoneBtnClicked()
	{
		if(rBattleEnd != null && !rBattleEnd.battleEndDoneBtn.enabled) {
			return;
		}

		Singleton<cRaids>.Instance.isBattleWon = Singleton<cBattle>.Instance.battleData.AttackerWon;
		CheckGoals();

		Singleton<cBattle>.Instance.Close();


		if(Singleton<cTutorialNew>.Instance.IsTutorialMode()) {
			 Singleton<cAudioUtilities>.Instance.PlayBgmIsomap();
			Singleton<cTutorialNew>.Instance.BattleClosed();
		}
		else {
			OpenRespectiveModule();
		}
	}

	/// <summary>
	/// The raid goal advances only on a win; the card goal advances after every battle.
	/// </summary>
	private void CheckGoals()
	{
		if(Singleton<cBattle>.Instance.battleData.AttackerWon) {
			Singleton<cGoalsUpdate>.Instance.Update_GOAL_RAID ();
		}

		Singleton<cGoalsUpdate>.Instance.Update_GOAL_BATLE_MASTER_CARD ();
	}

	/// <summary>
	/// Restores global settings and reopens the screen that cBattle.uiState names. Any other
	/// uiState opens nothing.
	/// </summary>
	private void OpenRespectiveModule()
	{
		CustomGlobalSettings(false);
		if(Singleton<cBattle>.Instance.uiState == typeof(cRaids)) {
			Singleton<cRaids>.Instance.ShowRaids();
			Singleton<cLevelUp>.Instance.CheckForLevelUp();
		}
		else if(Singleton<cBattle>.Instance.uiState == typeof(cSpyHUD)) {
			Singleton<cSpyHUD>.Instance.BackClicked();
		}
		else if(Singleton<cBattle>.Instance.uiState == typeof(cInbox))
		{
			Singleton<cInbox>.Instance.OpenView();
		}
	}

	/// <summary>
	/// While the battle is open, marks the UI as open, switches DOTween auto play off and disables
	/// multitouch. Switching back sets fixed values, AutoPlay.All and multitouch on, rather than
	/// whatever was set before.
	/// </summary>
	private void CustomGlobalSettings (bool isCustom) {
		if (isCustom) {
			Singleton<cIso>.Instance.isUIOpen = true;
			DOTween.defaultAutoPlay = AutoPlay.None;
			UICamera.mainCamera.GetComponent<UICamera>().allowMultiTouch = false;
		}
		else {
			Singleton<cIso>.Instance.isUIOpen = false;
			DOTween.defaultAutoPlay = AutoPlay.All;
			UICamera.mainCamera.GetComponent<UICamera>().allowMultiTouch = true;
		}
	}

	/// <summary>
	/// Tears down the battle. The end dialog is popped only if it was shown, which requires at
	/// least one step. Timer, flags and references are reset. Destroying rBattle's GameObject
	/// destroys the prefab root, since rBattle was taken from it, along with the end dialog
	/// parented under it. Clearing hasBattlePrefabLoaded means the next battle must run
	/// LoadPrefabAsync again.
	/// </summary>
	public void Close()
	{
		if(Singleton<cBattleStepHelper>.Instance.BattleStepsCounter > 0 && rBattleEnd != null) {
			Singleton<cViewStack>.Instance.PopView(rBattleEnd.battleEndDialogParent);
		}

		Singleton<cBattleInfo>.Instance.Close();
		Singleton<cViewStack>.Instance.PopView(battlePrefab);
		Singleton<cBuffsHelper>.Instance.Close();
		CancelInvoke("Tick");
		
		SetAttackInProgress(false);
		battleCompleted = false;

		Destroy(rBattle.gameObject);

		rBattle = null;
		battlePrefab = null;
		
		rBattleEnd = null;
		hasBattlePrefabLoaded = false;

		GenericHelper.FreeMemory(0f);
		CustomGlobalSettings (false);
	}
}
