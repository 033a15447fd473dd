/*
 * Animates the hero card frames on each side between two layouts, expanded and collapsed. Expand
 * and Collapse first check a per-side state, so repeated calls do nothing. Each builds a
 * dictionary that maps a target position to each hero card's parent transform, then AnimateFrames
 * tweens every entry over 0.3 s. The builders read the occupied card slots from
 * cBattleSharedAnimations and the anchor positions from cBattleView's rCardPositions. They also
 * reset each card's depth through cHeroes to match the place it is moved to.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class cFramesView : Singleton<cFramesView> 
{
	/// <summary>
	/// Both sides start as Collapse until Init marks them Expand.
	/// </summary>
	public cFramesView.State attackerState = cFramesView.State.Collapse;
	public cFramesView.State defenderState = cFramesView.State.Collapse;

	public enum State
	{
		Collapse,
		Expand
	}

	public void Init()
	{
		attackerState = cFramesView.State.Expand;
		defenderState = cFramesView.State.Expand;
	}

	public void ToggleFrameState()
	{
		if(attackerState == State.Collapse)
		{
		}
		else if(attackerState == State.Expand)
		{
		}
	}

	/// <summary>
	/// The state is updated before the animation starts, so a second call during the 0.3 s tween
	/// returns early.
	/// </summary>
	public void Expand(bool isAttacker, bool isDuringAttack)
	{
		if(isAttacker)
		{
			if(attackerState == cFramesView.State.Expand)
			{
				return;
			}
			attackerState = cFramesView.State.Expand;
		}
		else
		{
			if(defenderState == cFramesView.State.Expand)
			{
				return;
			}
			defenderState = cFramesView.State.Expand;
		}

		float animTime	 = 0.3f;
		Dictionary<string, cFramesView.HeroPosition> heroPositions = new Dictionary<string, HeroPosition>();
		heroPositions = GetHeroesTransformForExpanding(isAttacker, isDuringAttack);

		if(isAttacker)
		{
			// Only the attacker's side calls cBattleView.ToggleHeroes before its frames move.
			Singleton<cBattleView>.Instance.ToggleHeroes();
		}
		AnimateFrames(animTime, heroPositions);
	}

	/// <summary>
	/// When isCardMoving is true, the hero in the current step's acting slot is left out, so the
	/// card already moving is not tweened as well.
	/// </summary>
	public void Collapse(bool isAttacker, bool isCardMoving )
	{
		if(isAttacker)
		{
			if(attackerState == cFramesView.State.Collapse)
			{
				return;
			}
			attackerState = cFramesView.State.Collapse;
		}
		else
		{
			if(defenderState == cFramesView.State.Collapse)
			{
				return;
			}
			defenderState = cFramesView.State.Collapse;
		}

		float animTime	 = 0.3f;
		Dictionary<string, cFramesView.HeroPosition> heroPositions = new Dictionary<string, HeroPosition>();
		heroPositions = GetHeroesTransformForCollapse(isAttacker, isCardMoving);
		AnimateFrames(animTime, heroPositions);
	}

	/// <summary>
	/// Looks entries up by the keys "0", "1", … up to Count-1. This relies on both builders adding
	/// keys in that order, with no gaps.
	/// </summary>
	private void AnimateFrames(float animTime, Dictionary<string, HeroPosition> heroPositions)
	{
		for(int i=0; i<heroPositions.Count; i++)
		{
			HeroPosition heroPos = heroPositions[i.ToString()];
			DG.Tweening.DOTween.Sequence()
				.Insert(0,heroPos.trans.DOLocalMove( heroPos.position, animTime, false))
					.Play();
		}
	}

	/// <summary>
	/// Returns the three expanded anchors in a fixed order: leader, right hand, left hand.
	/// countOfHeroes does not change the result.
	/// </summary>
	private List<Vector3> GetExpandPositions(int countOfHeroes, bool isAttacker)
	{
		Vector2 leaderPosition = isAttacker? this.rCardPositions.myLeaderExpand.localPosition : this.rCardPositions.enemyLeaderExpand.localPosition;
		Vector2 rightPosition = isAttacker? this.rCardPositions.myRHandExpand.localPosition : this.rCardPositions.enemyRHandExpand.localPosition;
		Vector2 leftPosition = isAttacker? this.rCardPositions.myLHandExpand.localPosition : this.rCardPositions.enemyLHandExpand.localPosition;

		List<Vector3> expandPositions = new List<Vector3>();
		expandPositions.Add(leaderPosition);
		expandPositions.Add(rightPosition);
		expandPositions.Add(leftPosition);
		return expandPositions;
	}

	/// <summary>
	/// The collapsed version of GetExpandPositions, in the same leader, right hand, left hand
	/// order.
	/// </summary>
	private List<Vector3> GetCollapsePositions(int countOfHeroes, bool isAttacker)
	{
		Vector2 leaderPosition = isAttacker? this.rCardPositions.myLeaderCollapse.localPosition : this.rCardPositions.enemyLeaderCollapse.localPosition;
		Vector2 rightPosition = isAttacker? this.rCardPositions.myRHandCollapse.localPosition : this.rCardPositions.enemyRHandCollapse.localPosition;
		Vector2 leftPosition = isAttacker? this.rCardPositions.myLHandCollapse.localPosition : this.rCardPositions.enemyLHandCollapse.localPosition;

		List<Vector3> expandPositions = new List<Vector3>();
		expandPositions.Add(leaderPosition);
		expandPositions.Add(rightPosition);
		expandPositions.Add(leftPosition);
		return expandPositions;
	}

	/// <summary>
	/// This is a class, not a struct, so the builders can change position.x in place through the
	/// dictionary indexer after an entry is added.
	/// </summary>
	class HeroPosition
	{
		public Transform trans;
		public Vector3 position;
	}

	/// <summary>
	/// Occupied slots are gathered in the order left hand, leader, right hand. They are then packed
	/// into display places by their order in that list, not by which slot they came from.
	/// </summary>
	private Dictionary<string, cFramesView.HeroPosition> GetHeroesTransformForExpanding(bool isAttacker, bool isDuringAttack)
	{
		Dictionary<string, cFramesView.HeroPosition> heroPositions = new Dictionary<string, cFramesView.HeroPosition>();
		Vector3 leaderPosition = isAttacker? this.rCardPositions.myLeaderExpand.localPosition : this.rCardPositions.enemyLeaderExpand.localPosition;
		Vector3 rightPosition = isAttacker? this.rCardPositions.myRHandExpand.localPosition : this.rCardPositions.enemyRHandExpand.localPosition;
		Vector3 leftPosition = isAttacker? this.rCardPositions.myLHandExpand.localPosition : this.rCardPositions.enemyLHandExpand.localPosition;
		
		mBattlePlayer currentPlayer = isAttacker? AttackerPlayer : DefenderPlayer;
		
		List<mCardSlot> slots = new List<mCardSlot>();
		
		if(currentPlayer.LHandSlot.BattleHero!=null)
		{
			slots.Add(currentPlayer.LHandSlot);
		}
		if(currentPlayer.LeaderSlot.BattleHero!=null)
		{
			slots.Add(currentPlayer.LeaderSlot);
		}
		if(currentPlayer.RHandSlot.BattleHero!=null)
		{
			slots.Add(currentPlayer.RHandSlot);
		}
		int heroCount = 0;
		if(slots.Count >  0)
		{
			HeroPosition position1 = new HeroPosition();
			position1.trans = slots[0].AnimCard.parent;
			// The attacker's first hero goes to the left anchor; the defender's goes to the right,
			// mirroring the two sides.
			position1.position = isAttacker? leftPosition : rightPosition;
			heroPositions.Add(heroCount.ToString(), position1);
			
			rHero hero1 = slots[0].AnimCard.parent.GetComponent<rHero>();
			kHero.HeroId hero1Id = isAttacker? kHero.HeroId.HeroLeft : kHero.HeroId.DirectiveLeft;
			// Each card's depth comes from the display place it lands in. For example, the first
			// attacker card uses the HeroLeft slot depth even when it is the leader.
			Singleton<cHeroes>.Instance.UpdateZindex(hero1, Singleton<cHeroes>.Instance.GetSlotDepth(hero1Id), isAttacker);
			heroCount ++;
		}
		
		// With only the leader and right hand filled, the leader becomes slots[0] and goes to the
		// side anchor, while the right-hand card takes the leader anchor.
		if(slots.Count > 1)
		{
			HeroPosition position2 = new HeroPosition();
			position2.trans = slots[1].AnimCard.parent;
			position2.position = leaderPosition;
			heroPositions.Add(heroCount.ToString(), position2);
			
			rHero hero2 = slots[1].AnimCard.parent.GetComponent<rHero>();
			kHero.HeroId hero2Id = isAttacker? kHero.HeroId.Tactician : kHero.HeroId.Commander;
			Singleton<cHeroes>.Instance.UpdateZindex(hero2, Singleton<cHeroes>.Instance.GetSlotDepth(hero2Id), isAttacker);
			heroCount ++;
		}
		
		if(slots.Count > 2)
		{
			HeroPosition position3 = new HeroPosition();
			position3.trans = slots[2].AnimCard.parent;
			position3.position = isAttacker? rightPosition : leftPosition;
			heroPositions.Add(heroCount.ToString(), position3);
			
			rHero hero3 = slots[2].AnimCard.parent.GetComponent<rHero>();
			kHero.HeroId hero3Id = isAttacker? kHero.HeroId.HeroRight : kHero.HeroId.DirectiveRight;
			Singleton<cHeroes>.Instance.UpdateZindex(hero3, Singleton<cHeroes>.Instance.GetSlotDepth(hero3Id), isAttacker);
			heroCount ++;
		}
		bool hasNextHero = true;
		if(isAttacker)
		{
			// A null or empty next-hero instance on the current step means no further hero
			// follows, and the spacing below changes.
			if(Singleton<cBattleView>.Instance.CurrentStep.NextAttackerHeroInstance == null || Singleton<cBattleView>.Instance.CurrentStep.NextAttackerHeroInstance.Equals(string.Empty))
			{
				hasNextHero = false;
			}
		}
		else
		{
			if(Singleton<cBattleView>.Instance.CurrentStep.NextDefenderHeroInstance == null || Singleton<cBattleView>.Instance.CurrentStep.NextDefenderHeroInstance.Equals(string.Empty))
			{
				hasNextHero = false;
			}
		}

		if(!hasNextHero)
		{
			// Without a next hero, two cards are pulled inward by 35 units from the opposite side
			// anchors. For example, with the right anchor at x = 100 and the left at x = -100, key
			// "0" goes to x = 65 and key "1" to x = -65, each keeping that anchor's y.
			int slotCount = heroPositions.Count;
			if(slotCount == 2)
			{
				heroPositions["0"].position.x = rightPosition.x - 35;
				heroPositions["0"].position.y = rightPosition.y;
				heroPositions["1"].position.x = leftPosition.x + 35;
				heroPositions["1"].position.y = leftPosition.y;
			}
			else if(slotCount == 1)
			{
				// A single card is placed at the leader's x and the right anchor's y, with z set
				// to 0.
				heroPositions["0"].position = new Vector3(leaderPosition.x, rightPosition.y, 0);
			}
		}

		return heroPositions;
	}

	/// <summary>
	/// Uses the same three-place packing and depth assignment as the expand builder, but with the
	/// collapsed anchors and no next-hero spacing.
	/// </summary>
	private Dictionary<string, cFramesView.HeroPosition> GetHeroesTransformForCollapse(bool isAttacker, bool isCardMoving)
	{
		Vector3 leaderPosition = isAttacker? this.rCardPositions.myLeaderCollapse.localPosition : this.rCardPositions.enemyLeaderCollapse.localPosition;
		Vector3 rightPosition = isAttacker? this.rCardPositions.myRHandCollapse.localPosition : this.rCardPositions.enemyRHandCollapse.localPosition;
		Vector3 leftPosition = isAttacker? this.rCardPositions.myLHandCollapse.localPosition : this.rCardPositions.enemyLHandCollapse.localPosition;
		Dictionary<string, cFramesView.HeroPosition> heroPositions = new Dictionary<string, cFramesView.HeroPosition>();
		
		// The current step gives the acting slot as an integer, which is compared with the
		// mBattlePlayer.Slot values cast below.
		int currentSlot = isAttacker? Singleton<cBattleView>.Instance.CurrentStep.AttackerSlot : Singleton<cBattleView>.Instance.CurrentStep.DefenderSlot;
		
		int leaderSlotNo = (int)mBattlePlayer.Slot.Leader;
		int rightSlotNo = (int)mBattlePlayer.Slot.RHand;
		int leftSlotNo = (int)mBattlePlayer.Slot.LHand;
		
		mBattlePlayer currentPlayer = isAttacker? AttackerPlayer : DefenderPlayer;
		
		List<mCardSlot> slots = new List<mCardSlot>();
		
		if(currentPlayer.LHandSlot.BattleHero!=null)
		{
			// For example, if the attacker's acting slot is the left hand and a card is moving,
			// the left hand is skipped. The leader then takes the left place and the right hand
			// takes the leader place.
			if(currentSlot != leftSlotNo || !isCardMoving)
			{
				slots.Add(currentPlayer.LHandSlot);
			}
		}
		if(currentPlayer.LeaderSlot.BattleHero!=null)
		{
			if(currentSlot != leaderSlotNo || !isCardMoving)
			{
				slots.Add(currentPlayer.LeaderSlot);
			}
		}
		if(currentPlayer.RHandSlot.BattleHero!=null)
		{
			if(currentSlot != rightSlotNo || !isCardMoving)
			{
				slots.Add(currentPlayer.RHandSlot);
			}
		}
		int heroCount = 0;
		if(slots.Count >  0)
		{
			HeroPosition position1 = new HeroPosition();
			position1.trans = slots[0].AnimCard.parent;
			position1.position = isAttacker? leftPosition : rightPosition;
			heroPositions.Add(heroCount.ToString(), position1);
			
			rHero hero1 = slots[0].AnimCard.parent.GetComponent<rHero>();
			kHero.HeroId hero1Id = isAttacker? kHero.HeroId.HeroLeft : kHero.HeroId.DirectiveLeft;
			Singleton<cHeroes>.Instance.UpdateZindex(hero1, Singleton<cHeroes>.Instance.GetSlotDepth(hero1Id), isAttacker);
			heroCount ++;
		}
		
		if(slots.Count > 1)
		{
			HeroPosition position2 = new HeroPosition();
			position2.trans = slots[1].AnimCard.parent;
			position2.position = leaderPosition;
			heroPositions.Add(heroCount.ToString(), position2);
			
			rHero hero2 = slots[1].AnimCard.parent.GetComponent<rHero>();
			kHero.HeroId hero2Id = isAttacker? kHero.HeroId.Tactician : kHero.HeroId.Commander;
			Singleton<cHeroes>.Instance.UpdateZindex(hero2, Singleton<cHeroes>.Instance.GetSlotDepth(hero2Id), isAttacker);
			heroCount ++;
		}
		
		if(slots.Count > 2)
		{
			HeroPosition position3 = new HeroPosition();
			position3.trans = slots[2].AnimCard.parent;
			position3.position = isAttacker? rightPosition : leftPosition;
			heroPositions.Add(heroCount.ToString(), position3);
			
			rHero hero3 = slots[2].AnimCard.parent.GetComponent<rHero>();
			kHero.HeroId hero3Id = isAttacker? kHero.HeroId.HeroRight : kHero.HeroId.DirectiveRight;
			Singleton<cHeroes>.Instance.UpdateZindex(hero3, Singleton<cHeroes>.Instance.GetSlotDepth(hero3Id), isAttacker);
			heroCount ++;
		}
		
		return heroPositions;
	}

	private rHeroes rHeroes
	{
		get{ return Singleton<cBattleView>.Instance.rHeroes; }
	}
	
	private rCardPositions rCardPositions
	{
		get{ return Singleton<cBattleView>.Instance.rCardPositions; }
	}
	
	private mBattlePlayer AttackerPlayer
	{		
		get { return Singleton<cBattleSharedAnimations>.Instance.AttackerPlayer; }
	}
	
	private mBattlePlayer DefenderPlayer
	{		
		get { return Singleton<cBattleSharedAnimations>.Instance.DefenderPlayer; }
	}

	public void Close ()
	{
	}

}
