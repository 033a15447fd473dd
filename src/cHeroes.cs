/*
 * Places the six battle hero cards for attacker and defender on screen and wires their labels,
 * skill buttons, layering and click routing. SpawnHeroesFirstTime staggers all six slots. The
 * SpawnHeroes coroutine refills at most one slot per side from the current battle step. Both start
 * CreateHero coroutines, which clone the card prefab, fill it from the slot's hero and tween it to
 * a target chosen by FinalTransform. Each spawn path ends with a DOTween callback timed to fire
 * after its cards have started, and battle data, turn and step are read live through the singleton
 * properties at the bottom.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using DormeLix;
using Dev.Shared.Enums;
using Dev.Shared;

public class cHeroes : Singleton<cHeroes>
{
	/// <summary>
	/// Worked timing: attacker cards start at 0.4, 0.6 and 0.8 s as count runs from 2 to 4. Then
	/// delay becomes 0.2 * 5 = 1.0 s, and defender cards start at 1.2, 1.4 and 1.6 s.
	/// </summary>
	public void SpawnHeroesFirstTime()
	{
		float delay = 0.2f;
		int count = 2;
		StartCoroutine(CreateHero(delay * count++, AttackerPlayer.LHandSlot, kHero.HeroId.AttackerLHand, true, true));
		StartCoroutine(CreateHero(delay * count++, AttackerPlayer.LeaderSlot, kHero.HeroId.AttackerLeader, true, true));
		StartCoroutine(CreateHero(delay * count++, AttackerPlayer.RHandSlot, kHero.HeroId.AttackerRHand, true, true));
		delay *= count;
		count = 1;

		float delayForDefender = 0.2f; 
		StartCoroutine (CreateHero (delay + delayForDefender * count++, DefenderPlayer.LeaderSlot, kHero.HeroId.DefenderLeader, false, true));
		StartCoroutine (CreateHero (delay + delayForDefender * count++, DefenderPlayer.RHandSlot, kHero.HeroId.DefenderRHand, false, true));
		StartCoroutine (CreateHero (delay + delayForDefender * count++, DefenderPlayer.LHandSlot, kHero.HeroId.DefenderLHand, false, true));

		// With count at 4 this gives 0.2 * 4 + 0.3 = 1.1 s, so the completion callback fires at
		// 1.0 + 1.1 = 2.1 s, after the last defender card's 0.3 s tween has ended.
		delayForDefender *= count;
		delayForDefender += 0.3f;
		DOTween.Sequence ()
			.AppendInterval (delay+delayForDefender)
			.AppendCallback(SpawnHeroesFirstTimeComplete)
		.Play ();

		// Soldier entry is timed to the same 2.1 s mark. The turn labels then get
		// delayForDefender, now 1.1 + 0.5 = 1.6 s, as their own delay.
		float delayTimeForlimit = 0.5f;
		Singleton<cArmyStatsView>.Instance.AnimateSoldierEntry(false, delayTimeForlimit, delay+delayForDefender);
		delayForDefender += delayTimeForlimit;

		StartCoroutine (Singleton<cBattleView>.Instance.FadeInTurnLables (false, delayForDefender));
	}
	/// <summary>
	/// Runs when the first-time spawn sequence ends: gives the first move to the attacker and shows
	/// the turn indicator.
	/// </summary>
	void SpawnHeroesFirstTimeComplete()
	{
		Singleton<cBattleStepHelper>.Instance.Mode = (cBattleStepHelper.TurnMode.AttackerMove);
		Singleton<cBattleView>.Instance.ToggleTurn (true, true);
	}

	/// <summary>
	/// At most one attacker slot and one defender slot are refilled. For each side it is the first
	/// of Leader, RHand, LHand that is marked used while the step names a non-empty next hero
	/// instance. The slot's BattleHero is swapped to that instance from the player's HeroDic before
	/// CreateHero reads it, and IsUsed is cleared so the slot is not picked again.
	/// </summary>
	public IEnumerator SpawnHeroes(float delay)
	{
		yield return new WaitForSeconds (delay);
		delay = 0.65f;
		int count = 0;
		if (AttackerPlayer.LeaderSlot.IsUsed && CurrentStep.NextAttackerHeroInstance != null && !CurrentStep.NextAttackerHeroInstance.Equals(String.Empty))
		{
			AttackerPlayer.LeaderSlot.BattleHero = AttackerPlayer.HeroDic[CurrentStep.NextAttackerHeroInstance];
			StartCoroutine (CreateHero (delay * ++count, AttackerPlayer.LeaderSlot, kHero.HeroId.AttackerLeader, true, false));
			AttackerPlayer.LeaderSlot.IsUsed = false;
		} 
		else if (AttackerPlayer.RHandSlot.IsUsed && CurrentStep.NextAttackerHeroInstance != null && !CurrentStep.NextAttackerHeroInstance.Equals(String.Empty))
		{
			AttackerPlayer.RHandSlot.BattleHero = AttackerPlayer.HeroDic[CurrentStep.NextAttackerHeroInstance];
			StartCoroutine (CreateHero (delay * ++count, AttackerPlayer.RHandSlot, kHero.HeroId.AttackerRHand, true, false));
			AttackerPlayer.RHandSlot.IsUsed = false;
		} 
		else if (AttackerPlayer.LHandSlot.IsUsed && CurrentStep.NextAttackerHeroInstance != null && !CurrentStep.NextAttackerHeroInstance.Equals(String.Empty))
		{
			AttackerPlayer.LHandSlot.BattleHero = AttackerPlayer.HeroDic[CurrentStep.NextAttackerHeroInstance];
			StartCoroutine (CreateHero (delay * ++count, AttackerPlayer.LHandSlot, kHero.HeroId.AttackerLHand, true, false));
			AttackerPlayer.LHandSlot.IsUsed = false;
		}

		// count is 1 if an attacker card was scheduled and 0 otherwise, so delay becomes 0.65 s or
		// 0.
		delay *= count;
		count = 1;

		float delayForDefender = 0.3f; 
		if (DefenderPlayer.LeaderSlot.IsUsed && CurrentStep.NextDefenderHeroInstance != null && !CurrentStep.NextDefenderHeroInstance.Equals(string.Empty))
		{
			DefenderPlayer.LeaderSlot.BattleHero = DefenderPlayer.HeroDic[CurrentStep.NextDefenderHeroInstance];
			StartCoroutine (CreateHero (delay+delayForDefender * count++, DefenderPlayer.LeaderSlot, kHero.HeroId.DefenderLeader, false, false));
			DefenderPlayer.LeaderSlot.IsUsed = false;
		}
		else if (DefenderPlayer.RHandSlot.IsUsed && CurrentStep.NextDefenderHeroInstance != null && !CurrentStep.NextDefenderHeroInstance.Equals(string.Empty))
		{
			DefenderPlayer.RHandSlot.BattleHero = DefenderPlayer.HeroDic[CurrentStep.NextDefenderHeroInstance];
			StartCoroutine (CreateHero (delay+delayForDefender * count++, DefenderPlayer.RHandSlot, kHero.HeroId.DefenderRHand, false, false));
			DefenderPlayer.RHandSlot.IsUsed = false;
		}
		else if (DefenderPlayer.LHandSlot.IsUsed && CurrentStep.NextDefenderHeroInstance != null && !CurrentStep.NextDefenderHeroInstance.Equals(string.Empty))
		{
			DefenderPlayer.LHandSlot.BattleHero = DefenderPlayer.HeroDic[CurrentStep.NextDefenderHeroInstance];
			StartCoroutine (CreateHero (delay+delayForDefender * count++, DefenderPlayer.LHandSlot, kHero.HeroId.DefenderLHand, false, false));
			DefenderPlayer.LHandSlot.IsUsed = false;
		}

		// count ends at 2 when a defender card was scheduled, so with both sides refilled the
		// callback fires 0.65 + 0.3 * 2 = 1.25 s after the initial wait. With only the attacker
		// refilled it fires at 0.95 s, and with nothing refilled at 0.3 s.
		DOTween.Sequence ()
			.AppendInterval (delay + delayForDefender * count)
			.AppendCallback (Singleton<cBattleAnimationWire>.Instance.SpawningComplete)
			.Play ();
	}

	/// <summary>
	/// Builds one card after delayTime. It reads slot.BattleHero, so the slot must already hold the
	/// hero to show. The card is parented under the target transform's parent and starts at
	/// InitialPos, then scales to 0.65 and moves to the target's local position over 0.3 s.
	/// </summary>
	IEnumerator CreateHero(float delayTime, mCardSlot slot, kHero.HeroId heroId, bool isAttacker, bool isFirstTime = false)
	{
		yield return new WaitForSeconds (delayTime);
		Singleton<cAudioUtilities>.Instance.PlaySfxBattleCardSwoosh ();
		yield return null;
		mHero hero = slot.BattleHero; 

		GameObject cachedHeroParent = (GameObject)Instantiate (rHeroes.cachedHeroParent);
		rHero rhero = cachedHeroParent.GetComponent<rHero> ();

		cachedHeroParent.name = (isAttacker ? "Attacker_" : "Defender_") + hero.GetHeroName ();
		UITexture heroTex = rhero.heroTex;
		cachedHeroParent.transform.parent = FinalTransform (heroId, isAttacker, isFirstTime).parent;
		cachedHeroParent.transform.localScale = Vector2.one;
		cachedHeroParent.transform.localPosition = InitialPos (heroId);
		heroTex.transform.localScale = Vector2.one;
		heroTex.transform.localPosition = Vector2.zero;


		cachedHeroParent.gameObject.SetActive (true);

		Texture heroImage = hero.GetImageNameAccToEvolution ();
		heroTex.mainTexture = heroImage;
		eHero heroEvent = heroTex.gameObject.GetComponent<eHero> ();
		heroEvent.heroId = heroId;

		rhero.attack.text = hero.Attack.ToString ();
		rhero.defence.text = hero.Defense.ToString ();
		rhero.skillLbl.text = hero.GetHeroSkillName ();
		// The in-card skill label and holder start hidden; the cover labels filled below are what
		// the card shows on arrival.
		rhero.skillLbl.gameObject.transform.parent.gameObject.SetActive (false);
		rhero.holder.SetActive (false);
		FixHeroBorders (heroTex, hero, 1, rhero);


		// The slot takes the texture as its card before ResetAnimCard, and the later tweens and
		// rotation act on that texture's parent transform.
		slot.HeroCard = heroTex;
		slot.ResetAnimCard ();

		rhero.coverAttack.text = hero.Attack.ToString ();
		rhero.coverDefence.text = hero.Defense.ToString ();
		rhero.coverSkillLbl.text = hero.GetHeroSkillName ();
		rhero.manaCostLbl.text = hero.RequiredMana.ToString ();

		// Cards with no skill, or with an enhancement skill, get no skill button and move their
		// stats block down to y = -293. Other cards get a button colored by hero order, and
		// defender cards cannot click it.
		if (hero.Skill == null || GenericHelper.IsEnhancementSkill (hero.Skill.SkillType))
		{
			rhero.coverSkillLbl.transform.parent.gameObject.SetActive(false);
			rhero.statsHolder.transform.localPosition = new Vector2 (0, -293);
		}
		else
		{
			AssignSKillBtnColor (rhero.skillButtonBg, hero.Order);
			if (!isAttacker)
				rhero.skillButtonBg.gameObject.GetComponent<BoxCollider> ().enabled = false;
			
			rhero.coverSkillLbl.transform.parent.gameObject.SetActive (true);
			rhero.skillActiveStateGlow.gameObject.SetActive (false);

			var cast = rhero.skillButtonBg.GetComponent<eHeroCast> ();
			cast.heroId = heroId;

		}
			
		rhero.infoHolder.alpha = 1;

		Vector2 finalPos = FinalTransform (heroId, isAttacker, isFirstTime).localPosition;
		// Rotation snaps to the target at once; only scale and position are tweened.
		slot.HeroCard.transform.parent.localRotation = FinalTransform (heroId, isAttacker, isFirstTime).localRotation;

		Vector3 cardSize = new Vector3 (0.65f, 0.65f, 0.65f);
		float animTime = 0.3f;
		DOTween.Sequence ()
			.Insert (0, slot.HeroCard.transform.parent.transform.DOScale (cardSize, animTime))
			.Insert (0, slot.HeroCard.transform.parent.transform.DOLocalMove (finalPos, animTime))
			.Play ();

		// Defender cards take no clicks on their texture, matching the disabled skill button
		// above.
		if (!isAttacker)
			slot.HeroCard.gameObject.GetComponent<BoxCollider> ().enabled = false;
		slot.SetAnimCard ();

		// First-time cards layer by their own slot. Refilled cards always land on the attacker
		// right-hand or defender left-hand spot and use that side's leader depth, 50 or 35, which
		// is the highest slot depth of that side.
		int depth = 1;
		if (isFirstTime) {
			depth = GetSlotDepth (heroId);
		} else {
			depth = GetSlotDepth (isAttacker ? kHero.HeroId.AttackerLeader : kHero.HeroId.DefenderLeader);
		}
		UpdateZindex (rhero, depth, isAttacker);
	}

	/// <summary>
	/// Lays the card's widgets out in NGUI depth order from depth - 1 upward. Example with depth
	/// 50: grey background 49, border 50, border effect and glow 51, hero texture 52, stats
	/// background 53, cover stats and icons 54, skill button 55, its glow 56, skill label 57, mana
	/// icon 58, mana label 59, so one card spans 11 depth values.
	/// </summary>
	public void UpdateZindex(rHero rHero, int depth, bool isAttacker)
	{
		rHero.greyBg.depth = depth - 1;
		rHero.border.depth = depth;
		rHero.borderEffect.depth = depth + 1;
		// Only the glow for the card's own side is given a depth.
		if (isAttacker) {
			rHero.activeStateGlow.depth = ++depth;
		} else {
			rHero.enemyActiveGlow.depth = ++depth;
		}
		rHero.heroTex.depth = ++depth;
		rHero.statsBg.depth = ++depth;
		rHero.coverAttack.depth = ++depth;
		rHero.coverDefence.depth = depth;
		rHero.coverDefenceIcon.depth = depth;
		rHero.coverAttackIcon.depth = depth;
		rHero.skillButtonBg.depth = ++depth;
		rHero.skillActiveStateGlow.depth = ++depth;
		rHero.coverSkillLbl.depth = ++depth;
		rHero.manaCostIcon.depth = ++depth;
		rHero.manaCostLbl.depth = ++depth;
	}

	/// <summary>
	/// Order 1 gives red, 2 blue and 3 purple; 4 and any other value keep green.
	/// </summary>
	void AssignSKillBtnColor (UISprite button, int order)
	{
		string spriteName = "green_button";

		switch (order)
			{
			case 1:
				spriteName = "red_button";
				break;
			case 2:
				spriteName = "blue_button";
				break;
			case 4:
				spriteName = "green_button";
				break;
			case 3:
				spriteName = "purple_button";
				break;
			default:
				break;
			}

		button.spriteName = spriteName;
	}

	/// <summary>
	/// Start point before the move tween. After the shared 100 offset below, attacker cards start
	/// at (-300, -300) and defender cards at (100, -300); an unmatched id gives (-100, -100).
	/// </summary>
	Vector2 InitialPos(kHero.HeroId heroId)
	{
		Vector2 pos = Vector2.zero;
		switch (heroId)
		{
		case kHero.HeroId.AttackerLeader:
		case kHero.HeroId.AttackerLHand:
		case kHero.HeroId.AttackerRHand:
			pos = new Vector2 (-200, -200); 
			break;
		case kHero.HeroId.DefenderLHand:
		case kHero.HeroId.DefenderLeader:
		case kHero.HeroId.DefenderRHand:
			pos = new Vector2 (200, -200); 
			break;
		default:
			break;
		}
		pos.x -= 100;
		pos.y -= 100;
		return pos;
	}
	/// <summary>
	/// Base NGUI depth for each slot, passed to UpdateZindex; unmatched ids give -1. Both left-hand
	/// slots share 15.
	/// </summary>
	public int  GetSlotDepth (kHero.HeroId heroId)
	{
		int depth = -1;
		switch (heroId)
		{
		case kHero.HeroId.AttackerLeader:
			depth = 50; 
			break;
		case kHero.HeroId.AttackerRHand:
			depth = 30; 
			break;
		case kHero.HeroId.AttackerLHand:
			depth = 15; 
			break;
		case kHero.HeroId.DefenderLeader:
			depth = 35; 
			break;
		case kHero.HeroId.DefenderRHand:
			depth = 20; 
			break;
		case kHero.HeroId.DefenderLHand:
			depth = 15; 
			break;
		default:
			break;
		}
		return depth;
	}
	/// <summary>
	/// Collapsed-frame target for a card. Outside the first spawn the heroId is ignored: attackers
	/// map to the right-hand spot and defenders to the left-hand spot, as in FinalTransform.
	/// Unmatched ids return null. The argument order is isFirstTime then isAttacker, the reverse of
	/// FinalTransform.
	/// </summary>
	public Transform GetTransformCollapse (kHero.HeroId heroId, bool isFirstTime, bool isAttacker)
	{
		Transform hero = null;
		if (!isFirstTime) {
			hero = isAttacker ? Singleton<cBattleView>.Instance.rCardPositions.myRHandCollapse : Singleton<cBattleView>.Instance.rCardPositions.enemyLHandCollapse;
			return hero;
		}
		switch (heroId)
		{
		case kHero.HeroId.AttackerLeader:
			hero = Singleton<cBattleView>.Instance.rCardPositions.myLeaderCollapse; 
			break;
		case kHero.HeroId.AttackerRHand:
			hero = Singleton<cBattleView>.Instance.rCardPositions.myRHandCollapse; 
			break;
		case kHero.HeroId.AttackerLHand:
			hero = Singleton<cBattleView>.Instance.rCardPositions.myLHandCollapse; 
			break;
		case kHero.HeroId.DefenderLeader:
			hero = Singleton<cBattleView>.Instance.rCardPositions.enemyLeaderCollapse; 
			break;
		case kHero.HeroId.DefenderRHand:
			hero = Singleton<cBattleView>.Instance.rCardPositions.enemyRHandCollapse; 
			break;
		case kHero.HeroId.DefenderLHand:
			hero = Singleton<cBattleView>.Instance.rCardPositions.enemyLHandCollapse; 
			break;
		default:
			break;
		}
		return hero;
	}
	/// <summary>
	/// Expanded-frame counterpart of GetTransformCollapse, with the same heroId, null and
	/// argument-order rules.
	/// </summary>
	public Transform GetTransformExpand (kHero.HeroId heroId, bool isFirstTime, bool isAttacker)
	{
		Transform hero = null;
		if (!isFirstTime) {
			hero = isAttacker ? Singleton<cBattleView>.Instance.rCardPositions.myRHandExpand : Singleton<cBattleView>.Instance.rCardPositions.enemyLHandExpand;
			return hero;
		}

		switch (heroId)
		{
		case kHero.HeroId.AttackerLeader:
			hero = Singleton<cBattleView>.Instance.rCardPositions.myLeaderExpand; 
			break;
		case kHero.HeroId.AttackerRHand:
			hero = Singleton<cBattleView>.Instance.rCardPositions.myRHandExpand; 
			break;
		case kHero.HeroId.AttackerLHand:
			hero = Singleton<cBattleView>.Instance.rCardPositions.myLHandExpand; 
			break;
		case kHero.HeroId.DefenderLeader:
			hero = Singleton<cBattleView>.Instance.rCardPositions.enemyLeaderExpand; 
			break;
		case kHero.HeroId.DefenderRHand:
			hero = Singleton<cBattleView>.Instance.rCardPositions.enemyRHandExpand; 
			break;
		case kHero.HeroId.DefenderLHand:
			hero = Singleton<cBattleView>.Instance.rCardPositions.enemyLHandExpand; 
			break;
		default:
			break;
		}
		return hero;
	}

	/// <summary>
	/// Target transform for a spawned card; CreateHero uses its parent, local position and local
	/// rotation. On the first spawn every card goes to its slot's expanded position whatever the
	/// frame state. Later spawns go to the attacker right-hand or defender left-hand spot, expanded
	/// or collapsed to match that side's current cFramesView state.
	/// </summary>
	public Transform FinalTransform (kHero.HeroId heroId, bool isAttacker, bool isFirstTime)
	{
		Transform hero = null;

		bool isExpand = false;
		if (isAttacker) {
			isExpand = Singleton<cFramesView>.Instance.attackerState == cFramesView.State.Expand ? true : false;
		} else {
			isExpand = Singleton<cFramesView>.Instance.defenderState == cFramesView.State.Expand ? true : false;
		}


		if (!isFirstTime) {
			
			if (isAttacker) {
				hero = isExpand ? Singleton<cBattleView>.Instance.rCardPositions.myRHandExpand : Singleton<cBattleView>.Instance.rCardPositions.myRHandCollapse;
			} else {
				hero = isExpand ? Singleton<cBattleView>.Instance.rCardPositions.enemyLHandExpand : Singleton<cBattleView>.Instance.rCardPositions.enemyLHandCollapse;
			}
		} else {
			switch (heroId)
			{
			case kHero.HeroId.AttackerLeader:
				hero = Singleton<cBattleView>.Instance.rCardPositions.myLeaderExpand; 
				break;
			case kHero.HeroId.AttackerRHand:
				hero = Singleton<cBattleView>.Instance.rCardPositions.myRHandExpand; 
				break;
			case kHero.HeroId.AttackerLHand:
				hero = Singleton<cBattleView>.Instance.rCardPositions.myLHandExpand; 
				break;
			case kHero.HeroId.DefenderLeader:
				hero = Singleton<cBattleView>.Instance.rCardPositions.enemyLeaderExpand; 
				break;
			case kHero.HeroId.DefenderRHand:
				hero = Singleton<cBattleView>.Instance.rCardPositions.enemyRHandExpand; 
				break;
			case kHero.HeroId.DefenderLHand:
				hero = Singleton<cBattleView>.Instance.rCardPositions.enemyLHandExpand; 
				break;
			default:
				break;
			}
		}

		return hero;
	}

	/// <summary>
	/// A nonzero modifier starts a 2 s AnimateInteger with a + or - sign and the modifier's
	/// magnitude, and moves the holder from x = -88 to x = -123, the integer halves of -176 and
	/// -246. A zero modifier writes the plain value and restores the normal position. Example:
	/// AttackModifier -3 passes 3 with "-" and changeColorHex.
	/// </summary>
	public void UpdateHeroStats (rHero rHero, mHero hero)
	{
		Vector2 normalPosition = new Vector2 (-176 / 2, -200 / 2);

		Vector2 animatedPosition = new Vector2 (-246/2, -200 / 2);

		string changeColorHex = GenericHelper.ColorToHex(new Color(255, 0, 0));
		string unchangeColorHex = GenericHelper.ColorToHex(new Color(0, 255, 0));

		if (hero.AttackModifier > 0) {
			StartCoroutine(Singleton<cBattleSharedAnimations>.Instance.AnimateInteger(rHero.attack, 2f, hero.Attack, unchangeColorHex, hero.AttackModifier, "+","")); 
			rHero.attackHolder.transform.localPosition = animatedPosition;
		} else if (hero.AttackModifier < 0) {
			StartCoroutine(Singleton<cBattleSharedAnimations>.Instance.AnimateInteger(rHero.attack, 2f, hero.Attack, changeColorHex, Mathf.Abs (hero.AttackModifier), "-","")); 
			rHero.attackHolder.transform.localPosition = animatedPosition; 
		} else {
			rHero.attack.text = hero.Attack.ToString ();
			rHero.attackHolder.transform.localPosition = normalPosition; 
		}

		if (hero.DefenceModifier > 0) {
			StartCoroutine (Singleton<cBattleSharedAnimations>.Instance.AnimateInteger(rHero.defence, 2f, hero.Defense, unchangeColorHex, hero.DefenceModifier, "+","")); 
			rHero.defencekHolder.transform.localPosition = animatedPosition;
		} else if (hero.DefenceModifier < 0) {
			StartCoroutine(Singleton<cBattleSharedAnimations>.Instance.AnimateInteger(rHero.defence, 2f, hero.Defense, changeColorHex, Mathf.Abs (hero.DefenceModifier), "-","")); 
			rHero.defencekHolder.transform.localPosition = animatedPosition; 
		} else {
			rHero.defence.text = hero.Defense.ToString ();
			rHero.defencekHolder.transform.localPosition = normalPosition; 
		}
	}

	/// <summary>
	/// On the attacker's turn a click is an attack choice; on any other turn it goes to
	/// MoveAttackerHeroOnMySelection.
	/// </summary>
	public void HeroClicked(kHero.HeroId heroId)
	{
		if (CurrentTurn == cBattleStepHelper.CurrentTurn.Attacker) 
			InCaseOfAttackerTurn (heroId);
		else 
			InCaseOfDefenderTurn (heroId);
	}

	void InCaseOfDefenderTurn (kHero.HeroId heroId)
	{
		Singleton<cBattleAnimationWire>.Instance.MoveAttackerHeroOnMySelection (heroId);
	}

	void InCaseOfAttackerTurn (kHero.HeroId heroId)
	{
		Singleton<cBattleAnimationWire>.Instance.HeroAttackClicked (heroId);
	}

	/// <summary>
	/// Grade is read as 1-based: grade 1 takes the first BASE_COLORS entry, so a grade of 0 or one
	/// above the table's size fails on the index.
	/// </summary>
	void FixHeroBorders(UITexture heroSprite, mHero hero, int depth, rHero rHero)
	{
		rHero.border.color =  kAltarOfHeroes.BASE_COLORS[hero.Grade - 1] ;
	}

	/// <summary>
	/// These properties read through the singletons on every access, so they follow the current
	/// battle, turn and step rather than a cached copy.
	/// </summary>
	rHeroes rHeroes
	{
		get{ return Singleton<cBattleView>.Instance.rHeroes; }
	}

	mBattlePlayer AttackerPlayer
	{
		get{ return Singleton<cBattle>.Instance.battleData.AttackerPlayer;}
	}

	mBattlePlayer DefenderPlayer
	{
		get{ return Singleton<cBattle>.Instance.battleData.DefenderPlayer;}
	}

	cBattleStepHelper.CurrentTurn CurrentTurn
	{
		get	{ return Singleton<cBattleStepHelper>.Instance.Turn;}
	}
	public mBattleStep CurrentStep {
		get { return Singleton<cBattleStepHelper>.Instance.CurrentStep; }
	}
}
