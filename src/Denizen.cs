using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Drives one townsperson. It loops between idle and walking to a random tile along an A* path, and
/// picks a per-direction animation that the shadow sprite mirrors.
/// </summary>
public class Denizen : MonoBehaviour {

	public mDenizen denizenModel;

	private DenizenState _currentDenizenState;

	/// <summary>
	/// Forced, because _currentDenizenState may already equal Idle, which would otherwise skip
	/// starting the clip.
	/// </summary>
	public void SelectState() {
		PlayDenizenAnimation(DenizenState.Idle, true);
		StartCoroutine(SelectStateCoroutine());
	}

	public IEnumerator SelectStateCoroutine() {

		// Never ends on its own; it runs until the coroutine is stopped or the object is disabled
		// or destroyed.
		while(true) {
			// select an action - IDLE or MOVE
			if(Random.value <= 0.5f) {
				yield return StartCoroutine(MakeIdle());
			}
			else {
				yield return StartCoroutine(MoveAlongPath());
			}
		}

	}

	/// <summary>
	/// Idle lasts a random 4 to 10 seconds before the loop picks again.
	/// </summary>
	public IEnumerator MakeIdle() {
		denizenModel.state = DenizenState.Idle;

		// play the idle animation
		PlayDenizenAnimation(denizenModel.state, true);
		
		yield return new WaitForSeconds(Random.Range (4f, 10f));
	}
	
	public IEnumerator MoveAlongPath() {
		
		// select a goal - random
		List<Coordinates> coors = denizenModel.hasFlight ? Singleton<cDenizenMap>.Instance.GetWalkableFlightTiles() : Singleton<cDenizenMap>.Instance.GetWalkableGroundTiles();
		// The tile list must not be empty: with zero tiles Random.Range returns 0 and indexing
		// throws. The goal may be the current tile.
		denizenModel.goalTile = coors[Random.Range(0, coors.Count)];

		// sleep for 1 frame, otherwise we lag the game by 5 seconds, every time this method is called
		yield return null;

		// create the a star map
		int[,] mapArray = denizenModel.hasFlight ? Singleton<cDenizenMap>.Instance.flightMap : Singleton<cDenizenMap>.Instance.groundMap;
		AStarMap2D map = new AStarMap2D(mapArray, int.MaxValue);
		
		// sleep for 1 frame, otherwise we lag the game by 5 seconds, every time this method is called
		yield return null;

		// find the path using a star
		denizenModel.path = new AStar().FindPath(map, denizenModel.currentTile, denizenModel.goalTile);

		// sleep for 1 frame, otherwise we lag the game by 5 seconds, every time this method is called
		yield return null;
		
		// With no path the denizen stays put and the loop picks a new action.
		if(denizenModel.path == null)
			yield break;
		
		// Each step updates currentTile, so the next step's direction is measured from the tile
		// just reached.
		for(int i = 0; i < denizenModel.path.Count; i++) {
			if(denizenModel.path != null)
			{
				yield return StartCoroutine(MoveToTile(denizenModel.path[i], denizenModel.tileMovementTime));
			}
		}
	
		// Cleared so path only holds a route while one is being walked.
		denizenModel.path = null;
		
	}
	
	/// <summary>
	/// The step takes time seconds whatever the frame rate, e.g. time 0.5 gives rate 2, about 15
	/// frames at 30 fps. time must be positive: a negative value gives a negative rate and t never
	/// reaches 1. Zero gives an infinite rate and jumps straight to the end tile.
	/// </summary>
	private IEnumerator MoveToTile(Coordinates coor, float time) {

		// update the state
		denizenModel.state = GetDenizenMoveState(denizenModel.currentTile, coor);

		PlayDenizenAnimation(denizenModel.state);

		CCSprite sprite = denizenModel.sprite;
		IsoMap isomap = Singleton <cIso>.Instance.isoLib.theIsoView.theIsoMap;
		IsoTile startTile = isomap.getTileAt (denizenModel.currentTile.x, denizenModel.currentTile.y);
		IsoTile endTile = isomap.getTileAt (coor.x, coor.y);
		// z carries the map's z-order for the tile position and is interpolated with x and y;
		// heightOffset lifts only the drawn y, not the z-order.
		Vector3 start = new Vector3 (startTile.position.x, startTile.position.y, isomap.getZOrderForLoc (startTile.position.x, startTile.position.y));
		Vector3 end = new Vector3 (endTile.position.x, endTile.position.y, isomap.getZOrderForLoc (endTile.position.x, endTile.position.y));
		
		float t = 0;
		float rate = 1/time;
		while (t < 1) {
			t += Time.deltaTime * rate;
			Vector3 p = Vector3.Lerp (start, end, t);
			sprite.setX (p.x);
			sprite.setY (p.y + denizenModel.heightOffset);
			sprite.setZOrder (p.z);
			yield return null;
		}
		// The final position is set exactly to the end tile.
		sprite.setX (end.x);
		sprite.setY (end.y + denizenModel.heightOffset);
		sprite.setZOrder (end.z);

		// Updated only on arrival, so currentTile always names the last tile reached.
		denizenModel.currentTile = coor;
	}
	
	/// <summary>
	/// Only a step along a single axis gives a move state, e.g. (2,3) to (3,3) is MoveDownRight.
	/// Diagonal or zero steps give Idle, so the idle clip plays while the sprite still slides.
	/// </summary>
	private DenizenState GetDenizenMoveState(Coordinates start, Coordinates goal) {
		int diffX = goal.x - start.x;
		int diffY = goal.y - start.y;
		if(diffX > 0 && diffY == 0) {
			return DenizenState.MoveDownRight;
		}
		else if(diffX < 0 && diffY == 0) {
			return DenizenState.MoveUpLeft;
		}
		else if(diffX == 0 && diffY > 0) {
			return DenizenState.MoveDownLeft;
		}
		else if(diffX == 0 && diffY < 0) {
			return DenizenState.MoveUpRight;
		}

		return DenizenState.Idle;
	}

	/// <summary>
	/// Skipping an unchanged state keeps one clip running across consecutive steps in the same
	/// direction instead of restarting it on every tile.
	/// </summary>
	private void PlayDenizenAnimation(DenizenState denizenState, bool forceStartAnimation = false) {

		// don't bother to play the same state
		if(!forceStartAnimation && _currentDenizenState == denizenState) {
			return;
		}
		_currentDenizenState = denizenState;

		switch(denizenState) {
			case DenizenState.MoveUpLeft:
			{
				PlayDenizenMoveUpLeftAnimation(denizenModel.denizenType, denizenModel.sprite);
			}
			break;

			case DenizenState.MoveDownLeft:
			{
				PlayDenizenMoveDownLeftAnimation(denizenModel.denizenType, denizenModel.sprite);
			}
			break;

			case DenizenState.MoveDownRight:
			{
				PlayDenizenMoveDownRightAnimation(denizenModel.denizenType, denizenModel.sprite);
			}
			break;

			case DenizenState.MoveUpRight:
			{
				PlayDenizenMoveUpRightAnimation(denizenModel.denizenType, denizenModel.sprite);
			}
			break;

			default:
			{
				PlayDenizenIdleAnimation(denizenModel.denizenType, denizenModel.sprite);
			}
			break;
		}
	}

	private void PlayDenizenIdleAnimation(DenizenType denizenType, CCSprite sprite) {

		// Get the FIRST sprite animator - i.e. denizen sprite
		tk2dSpriteAnimator mainSpriteAnimator = sprite.GetComponent<tk2dSpriteAnimator>();

		// get the animation config
		DenizenAnimation denizenAnimationStates = kDenizen.DENIZEN_ANIMATIONS[denizenType];
		// Idle picks a random facing on every call; move states take their facing from the type's
		// config.
		sprite.FlipX = Random.value > 0.5f ? true : false;
		mainSpriteAnimator.Play(denizenAnimationStates.animationClipIdle);

		// now check if this denizen has a shadow
		if(denizenModel.hasShadow) {

			// Get the SECOND sprite animator - i.e. shadow sprite
			CCSprite shadow = sprite.transform.GetChild(0).GetComponent<CCSprite>();
			// The shadow must be the first child and carry CCSprite and tk2dSpriteAnimator
			// whenever hasShadow is set. It copies the body's flip and plays the same clip name,
			// so both face the same way.
			shadow.FlipX = sprite.FlipX;
			mainSpriteAnimator = shadow.GetComponent<tk2dSpriteAnimator>();
			mainSpriteAnimator.Play(denizenAnimationStates.animationClipIdle);
		}
	}

	/// <summary>
	/// The four move methods follow the idle pattern, but FlipX comes from the per-type config
	/// instead of a random choice.
	/// </summary>
	private void PlayDenizenMoveUpLeftAnimation(DenizenType denizenType, CCSprite sprite) {
		
		// Get the FIRST sprite animator - i.e. denizen sprite
		tk2dSpriteAnimator mainSpriteAnimator = sprite.GetComponent<tk2dSpriteAnimator>();
		
		// get the animation config
		DenizenAnimation denizenAnimationStates = kDenizen.DENIZEN_ANIMATIONS[denizenType];
		sprite.FlipX = denizenAnimationStates.moveUpLeftFlipX;
		mainSpriteAnimator.Play(denizenAnimationStates.animationClipMoveUpLeft);
		
		// now check if this denizen has a shadow
		if(denizenModel.hasShadow) {
			
			// Get the SECOND sprite animator - i.e. shadow sprite
			CCSprite shadow = sprite.transform.GetChild(0).GetComponent<CCSprite>();
			shadow.FlipX = sprite.FlipX;
			mainSpriteAnimator = shadow.GetComponent<tk2dSpriteAnimator>();
			mainSpriteAnimator.Play(denizenAnimationStates.animationClipMoveUpLeft);
		}
	}

	private void PlayDenizenMoveDownLeftAnimation(DenizenType denizenType, CCSprite sprite) {
		
		// Get the FIRST sprite animator - i.e. denizen sprite
		tk2dSpriteAnimator mainSpriteAnimator = sprite.GetComponent<tk2dSpriteAnimator>();
		
		// get the animation config
		DenizenAnimation denizenAnimationStates = kDenizen.DENIZEN_ANIMATIONS[denizenType];
		sprite.FlipX = denizenAnimationStates.moveDownLeftFlipX;
		mainSpriteAnimator.Play(denizenAnimationStates.animationClipMoveDownLeft);
		
		// now check if this denizen has a shadow
		if(denizenModel.hasShadow) {
			
			// Get the SECOND sprite animator - i.e. shadow sprite
			CCSprite shadow = sprite.transform.GetChild(0).GetComponent<CCSprite>();
			shadow.FlipX = sprite.FlipX;
			mainSpriteAnimator = shadow.GetComponent<tk2dSpriteAnimator>();
			mainSpriteAnimator.Play(denizenAnimationStates.animationClipMoveDownLeft);
		}
	}

	private void PlayDenizenMoveDownRightAnimation(DenizenType denizenType, CCSprite sprite) {
		
		// Get the FIRST sprite animator - i.e. denizen sprite
		tk2dSpriteAnimator mainSpriteAnimator = sprite.GetComponent<tk2dSpriteAnimator>();
		
		// get the animation config
		DenizenAnimation denizenAnimationStates = kDenizen.DENIZEN_ANIMATIONS[denizenType];
		sprite.FlipX = denizenAnimationStates.moveDownRightFlipX;
		mainSpriteAnimator.Play(denizenAnimationStates.animationClipMoveDownRight);
		
		// now check if this denizen has a shadow
		if(denizenModel.hasShadow) {

			// Get the SECOND sprite animator - i.e. shadow sprite
			CCSprite shadow = sprite.transform.GetChild(0).GetComponent<CCSprite>();
			shadow.FlipX = sprite.FlipX;
			mainSpriteAnimator = shadow.GetComponent<tk2dSpriteAnimator>();
			mainSpriteAnimator.Play(denizenAnimationStates.animationClipMoveDownRight);
		}
	}

	private void PlayDenizenMoveUpRightAnimation(DenizenType denizenType, CCSprite sprite) {
		
		// Get the FIRST sprite animator - i.e. denizen sprite
		tk2dSpriteAnimator mainSpriteAnimator = sprite.GetComponent<tk2dSpriteAnimator>();
		
		// get the animation config
		DenizenAnimation denizenAnimationStates = kDenizen.DENIZEN_ANIMATIONS[denizenType];
		sprite.FlipX = denizenAnimationStates.moveUpRightFlipX;
		mainSpriteAnimator.Play(denizenAnimationStates.animationClipMoveUpRight);
		
		// now check if this denizen has a shadow
		if(denizenModel.hasShadow) {
			
			// Get the SECOND sprite animator - i.e. shadow sprite
			CCSprite shadow = sprite.transform.GetChild(0).GetComponent<CCSprite>();
			shadow.FlipX = sprite.FlipX;
			mainSpriteAnimator = shadow.GetComponent<tk2dSpriteAnimator>();
			mainSpriteAnimator.Play(denizenAnimationStates.animationClipMoveUpRight);
		}
	}
}
