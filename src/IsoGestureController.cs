/*
 * Pans, pinch-zooms and animates an isometric map by moving a tk2dCameraAnchor's pixel offset and
 * scaling the iso view transform, and turns taps and drags into object selection and ghost
 * placement. Each frame Update dispatches on touch count: one touch goes to SingleTouchAction,
 * which arms a click, starts a map or object drag, or calls processClick, and two or more go to
 * MultiTouchAction for pinch zoom. The mode field carries gesture state between frames, and
 * CancelTouchMode returns it to None when fingers lift or land on UI. Offsets written by drags,
 * pinches and animations pass through CheckMapBounds, which clamps against currentScale, so
 * currentScale must track the view's real scale. Initialize and SetAnchor must run before Update
 * or any animation, because they set the screen size, scale limits and worldAnchor.
 */
using UnityEngine;

public class IsoGestureController : MonoBehaviour
{
    /// <summary>
    /// None covers an idle finger that may still become a click; Drag pans the map, DragObject
    /// moves the ghost box, PinchZoom scales around the finger midpoint.
    /// </summary>
    public enum TouchMode {None, Drag, DragObject, PinchZoom, Animating}

    public static bool scaleToMin = false;
    /// <summary>
    /// Counts consecutive near-still frames during a drag; on every third one the fling measurement
    /// restarts from the current point.
    /// </summary>
    private int continousTouchReturnsCount;
	private DG.Tweening.Tweener moveTweener;
	private DG.Tweening.Tweener scaleTweener;
    /// <summary>
    /// Set outside this class and consumed once by Update, which resets the view to minScale, drops
    /// the cached iso references and replays the intro zoom.
    /// </summary>
    public static bool isoViewReloaded = false;

	public string mapName = "bgGround";
	/// <summary>
	/// Width of the zoom range: maxScale is always minScale plus this value.
	/// </summary>
	private float scaleMaxBy = 0.7f;
    /// <summary>
    /// UpdateScale divides the map size by this, so at minScale 90% of the map spans the screen on
    /// its tighter axis.
    /// </summary>
    private float minScaleFactor = 0.9f;
    /// <summary>
    /// Intro zoom target is (minScale + maxScale) times this factor, then clamped by Animate.
    /// </summary>
    private float scaleToFactor = 0.55f;
    private float animationTime = 2f;
	/// <summary>
	/// Stored in both anchor deltas when a pinch finger lifts, marking them stale so the next
	/// moving pinch frame recomputes them.
	/// </summary>
	private float pinchZoomAnchorInvalidateValue = 1.2f;
    /// <summary>
    /// Pixels a single touch may move from where it landed, on either axis, before the tap turns
    /// into a drag.
    /// </summary>
    private float clickDelta = 15f;
	private Vector2 animatePosition = new Vector2 (-200f, -250f);
    private float maxDistanceDiffToZoom = 5f;
	private float minDistanceToZoom = 100;
	private tk2dCameraAnchor worldAnchor;
	/// <summary>
	/// Multiplies the anchor offset read by CalculateAnchorDelta; SetAnchor resets it to 1.
	/// </summary>
	private float worldAnchorFactor = 1f;

    public TouchMode mode;
    /// <summary>
    /// lastTouch is the previous frame's first touch and the base for pan deltas; onDragObject
    /// keeps it only while the ghost moves.
    /// </summary>
    private Touch lastTouch, objectDragLastTouch;
    private float currentDistanceToZoom;
    private float lastDistance;
    private float screenWidth, screenHeight;
    private float mapWidth, mapHeight;

    private float currentScale;
    public float minScale, maxScale;
    private float maxOffsetX, maxOffsetY;
    private float percentX, percentY;
    /// <summary>
    /// Pinch midpoint as a fraction of the scaled map measured from its centre, about -0.5 to 0.5
    /// while the midpoint is over the map.
    /// </summary>
    private float anchorXDelta, anchorYDelta;
    /// <summary>
    /// dragStartTime, dragStartPosition and lastDragDelta measure the current fling;
    /// CancelTouchMode turns them into velocity in pixels per second.
    /// </summary>
    private float dragStartTime;
    private Vector2 dragStartPosition;
    private Vector2 lastDragDelta;
    private Vector2 velocity;
    /// <summary>
    /// True while a single touch is still close enough to its landing point to count as a click.
    /// </summary>
    private bool doClickHaveChance;
    private Vector2 touchDown;

    public IsoLib isoLib;
    public IsoView isoView;
    /// <summary>
    /// Public targets that Animate reuses as tween value holders and AnimateUpdate steps toward.
    /// </summary>
    public float animateToScale;
    public Vector2 animateToPosition;
	public System.Action animEndCallback;
	private float minDistanceToPosition;
	/// <summary>
	/// For AnimateUpdate, a velocity of -1 means reach the target in one frame instead of moving at
	/// a fixed rate.
	/// </summary>
	private float moveVelocity;
	private float scaleVelocity;

	public bool multipleBuildingsDrag = false; 
	private RaycastHit hit;
	private Ray ray;
    public bool enable
    {
        get; set;
    }

    /// <summary>
    /// The screen size must be set before UpdateScale, and animateToPosition uses the mapHeight
    /// that UpdateScale has just read; clearing isoLib and isoView makes Update fetch them again.
    /// </summary>
    public void Initialize()
    {
        screenWidth = UnityEngine.Screen.width;
        screenHeight = UnityEngine.Screen.height;
        UpdateScale();
        currentDistanceToZoom = 0f;
        velocity = new Vector2(0f, 0f);
        animateToPosition = new Vector2(0f, -mapHeight*0.2f);
        SetAnchor();
        isoLib = null;
        isoView = null;
    }

	/// <summary>
	/// Example: a 1920x1080 screen and a 2000x1500 collider give 1920/1800 = 1.067 and 1080/1350 =
	/// 0.8, so minScale is 1.067 and maxScale 1.767.
	/// </summary>
	public void UpdateScale()
	{
		mapWidth = gState.world.background.GetComponent<BoxCollider> ().size.x;
		mapHeight = gState.world.background.GetComponent<BoxCollider> ().size.y;
		minScale = screenWidth / (mapWidth *minScaleFactor ) > screenHeight / (mapHeight *minScaleFactor ) ? screenWidth / (mapWidth *minScaleFactor ) : screenHeight / (mapHeight *minScaleFactor );
		maxScale = minScale + scaleMaxBy;
	}

	/// <summary>
	/// worldAnchor must be set before any pan, zoom, animation or CheckMapBounds caller runs, since
	/// they all read its offset.
	/// </summary>
	public void SetAnchor()
	{
		worldAnchorFactor = 1f;
		worldAnchor = gState.world.isoView.GetComponent<tk2dCameraAnchor>();
	}

    void Update()
    {
        // Gestures run only when the view stack is empty or in spy mode.
        if (cViewStack.Instance.IsStackEmpty() || cData.Instance.GameData.IsSpyMode) {

            if (isoViewReloaded) {
				gState.world.isoView.transform.localScale = new Vector2 (minScale, minScale);
                isoView = null;
                isoLib = null;
                CameraScaleAnimation(null);
				currentScale = gState.world.isoView.transform.localScale.x;
                isoViewReloaded = false;
            }

            // The frame that fetches isoLib and isoView does no touch work, so gestures start on
            // the following frame.
            if(isoLib == null || isoView == null){
				isoLib = cIso.Instance.isoLib;
				if(isoLib != null){
					isoView = isoLib.theIsoView;
				}
				return;
			}
			if(gState.world.uiCamera != null && Input.touchCount > 0){
				Touch touch = Input.touches [0];
				ray = UICamera.mainCamera.ScreenPointToRay (touch.position);
				// The physics raycast uses an inverted mask, so any hit on a collider outside the
				// ISO layer counts like a pointer over UI.
				if(UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject () || Physics.Raycast (ray, out hit, Mathf.Infinity,~(1 << LayerMask.NameToLayer ("ISO")))){
					// Only the begin, end and cancel phases are swallowed here; moved and
					// stationary touches over UI fall through to the checks below.
					if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Began) {
						CancelTouchMode ();
						return;
					}
				}
			}

            if (Input.touchCount == 0 && mode != TouchMode.None)
            {
                CancelTouchMode();
                // ApplyVelocity runs only while both velocity components are nonzero.
                if(velocity.x != 0f && velocity.y != 0f)
                {
                    ApplyVelocity();
                }
            }
            else if (Input.touchCount == 0 && mode == TouchMode.None && velocity.x != 0f && velocity.y != 0f)
            {
                ApplyVelocity();
            }
            else if (Input.touchCount == 1 && !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject() && UICamera.CountInputSources() == 0)
            {
                SingleTouchAction();
            }
            else if (Input.touchCount >= 2 && !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject() && UICamera.CountInputSources() == 0)
            {
                MultiTouchAction();
            }
        }
    }

	/// <summary>
	/// Per-frame stepper toward animateToPosition and animateToScale; StopAnimation runs only once
	/// both the position and the scale have arrived.
	/// </summary>
	public void AnimateUpdate()
	{
		bool positionAnimEnd = false;
		bool scaleAnimEnd = false;
		Vector2 position = worldAnchor.AnchorOffsetPixels;
		if(!position.Equals(animateToPosition))
		{
			Vector2 deltaPosition = animateToPosition - position;
			Vector2 vel = Vector2.zero;
			if(moveVelocity != -1f)
			{
				// Moves moveVelocity pixels per second along the straight line to the target.
				vel = deltaPosition.normalized * moveVelocity * Time.deltaTime;
			}
			else
			{
				vel = deltaPosition;
			}
			float deltaX = vel.x;
			float deltaY = vel.y;
			float x = position.x + deltaX;
			float y = position.y + deltaY;
			float mag = (animateToPosition - new Vector2(x,y)).magnitude;
            // A step is kept only while it brings the offset closer than the best distance so far;
            // once a step would overshoot, the offset snaps to the clamped target.
            if (mag < minDistanceToPosition)
            {
                minDistanceToPosition = mag;
                Vector2 checkedBounds = CheckMapBounds(position.x + deltaX, position.y + deltaY);
                worldAnchor.AnchorOffsetPixels = checkedBounds;
            }
            else
            {
                Vector2 checkedBounds = CheckMapBounds(animateToPosition.x, animateToPosition.y);
                worldAnchor.AnchorOffsetPixels = checkedBounds;
                positionAnimEnd = true;
            }
		}
		else
		{
			positionAnimEnd = true;
		}

		currentScale = gState.world.isoView.transform.localScale.x;
		if(currentScale != animateToScale)
		{
            isoView.isZooming = true;
			float scaleDelta = 0f;
			if(scaleVelocity != -1f)
			{
				// The scale moves by scaleVelocity per second and is clamped to the zoom range
				// below.
				scaleDelta = scaleVelocity * Time.deltaTime;
			}
			else
			{
				scaleDelta = animateToScale - currentScale;
			}
			float checkedScale = currentScale + scaleDelta;
			if(checkedScale < minScale)
			{
				checkedScale = minScale;
			}
			else if(checkedScale > maxScale)
			{
				checkedScale = maxScale;
			}
			// Within 0.02 of the target the scale snaps exactly to it and counts as finished.
			if(Mathf.Abs(animateToScale - checkedScale) <= 0.02f)
			{
				currentScale = animateToScale;
				gState.world.isoView.transform.localScale = new Vector3(currentScale, currentScale, currentScale);
				scaleAnimEnd = true;
			}
			else
			{
				currentScale = checkedScale;
				gState.world.isoView.transform.localScale = new Vector3(currentScale, currentScale, currentScale);
			}
		}
		else
		{
			scaleAnimEnd = true;
		}

		if(positionAnimEnd && scaleAnimEnd)
		{
			StopAnimation();
		}
	}

    /// <summary>
    /// Clamps the scale to the zoom range, applies it at once and recentres the map by zeroing the
    /// anchor offset.
    /// </summary>
    public void ScaleImmediately(float scale)
    {
        if(scale < minScale)
        {
            scale = minScale;
        }
        else if(scale > maxScale)
        {
            scale = maxScale;
        }
        gState.world.isoView.transform.localScale = new Vector3(scale, scale, scale);
        worldAnchor.AnchorOffsetPixels = Vector2.zero;
        currentScale = scale;

    }
    /// <summary>
    /// Snaps to minScale, then tweens over animationTime seconds; with min 1.067 and max 1.767 the
    /// target is 2.833 * 0.55 = 1.558.
    /// </summary>
    public void CameraScaleAnimation(System.Action callback)
    {
        currentScale = minScale;
        float scale = (minScale + maxScale) * scaleToFactor;
		gState.world.isoView.transform.localScale = new Vector3(minScale, minScale, minScale);
        ScaleTo(scale, animationTime, callback);
        scaleToMin = false;
    }
    public void SetIsoPositionBeforeScout()
    {
        worldAnchor.AnchorOffsetPixels = new Vector2(0f, -100f);
    }

	/// <summary>
	/// Passes a move time of 0, so only the scale tween runs and the map position is left as is.
	/// </summary>
	public void ScaleTo (float scale, float time, System.Action callback)
	{
		Animate (Vector2.zero, scale, 0f, time, callback);
	}

	/// <summary>
	/// Passes a scale of 0 and a scale time of 0, so the current scale is kept and only the move
	/// tween runs.
	/// </summary>
	public void MoveTo(Vector2 position, float time, System.Action callback)
    {
        Animate(position, 0f, time, 0f, callback);
    }

	/// <summary>
	/// Starts DOTween tweens for position and scale; a zero time skips that tween, and when both
	/// times are zero no tween starts and the callback is not invoked.
	/// </summary>
	public void Animate(Vector2 position, float scale, float mTime, float sTime, System.Action callback)
	{
        float animateToScale;
        // The local animateToScale hides the field: a scale of 0 or below means keep the current
        // scale, and any other value is clamped to the zoom range.
        if (scale > 0f)
        {
            animateToScale = scale;
            if (animateToScale < minScale)
            {
                animateToScale = minScale;
            }
            if (animateToScale > maxScale)
            {
                animateToScale = maxScale;
            }
        }
        else
        {
            animateToScale = gState.world.isoView.transform.localScale.x;
        }

		// The target offset is clamped against the target scale, so it stays inside the bounds the
		// map will have when the zoom ends.
		Vector2 checkedBounds = CheckMapBounds(position.x, position.y, animateToScale);
		// The tweens start from currentScale and from the live anchor position.
		// The move tween therefore runs from where the map is now to the target.
		this.animateToScale = currentScale;
		animateToPosition = worldAnchor.AnchorOffsetPixels;
		animEndCallback = callback;

        // Moving map
		if(mTime != 0f)
		{
			if(moveTweener != null && moveTweener.IsPlaying())
			{
				moveTweener.Kill();
			}
			// Linear tween of animateToPosition; each update clamps against currentScale, which
			// the scale tween keeps updating, so the bounds track the zoom while both run.
			moveTweener = DG.Tweening.DOTween.To(()=>{return animateToPosition;}, x=> {animateToPosition = x;}, checkedBounds , mTime).SetEase(DG.Tweening.Ease.Linear).OnUpdate(()=>{
				Vector2 checkedBounds_ = CheckMapBounds(animateToPosition.x, animateToPosition.y);
				worldAnchor.AnchorOffsetPixels = checkedBounds_;
			}).OnComplete(()=>{
				// Whichever tween is longer calls StopAnimation; on equal times the move tween
				// does.
				if(mTime >= sTime)
				{
					StopAnimation();
				}
			});
		}
		if(sTime != 0f)
		{
			// Scaling
			if(scaleTweener != null && scaleTweener.IsPlaying())
			{
				scaleTweener.Kill();
			}
			// Tweens the field from currentScale to the clamped local target and applies it to the
			// view on every update.
			scaleTweener = DG.Tweening.DOTween.To(()=>{return this.animateToScale;}, x=> {this.animateToScale = x;}, animateToScale , sTime).SetEase(DG.Tweening.Ease.Linear).OnUpdate(()=>{
				currentScale = this.animateToScale;
				gState.world.isoView.transform.localScale = new Vector3(this.animateToScale, this.animateToScale, this.animateToScale);
			}).OnComplete(()=>{
				if (sTime > mTime) {
					StopAnimation ();
				}
			});
		}
	}

	/// <summary>
	/// Resets mode to None and invokes the callback; the callback stays assigned until the next
	/// Animate replaces it.
	/// </summary>
	public void StopAnimation()
	{
		mode = TouchMode.None;
		if(animEndCallback != null)
		{
			animEndCallback ();
		}
	}

    void ApplyVelocity()
    {
        // Decays each component toward zero by deltaTime*8 per frame: at 60 fps t is about 0.133,
        // so 100 becomes about 86.7; once every component is within 0.001 it snaps to zero.
        if (velocity.x > 0.001f || velocity.y > 0.001f || velocity.x < -0.001f || velocity.y < -0.001f)
        {
            velocity.x = Mathf.Lerp(velocity.x, 0f, tk2dUITime.deltaTime * 8f);
            velocity.y = Mathf.Lerp(velocity.y, 0f, tk2dUITime.deltaTime * 8f);
        }
        else
        {
            velocity = Vector2.zero;
        }
    }

    /// <summary>
    /// Ends the current gesture: stores a fling velocity, clears the zoom and pan flags, reports
    /// the end to isoLib, settles the ghost box state and leaves mode at None.
    /// </summary>
    void CancelTouchMode()
    {
        if(mode == TouchMode.Drag || mode == TouchMode.None)
        {
            // Fling velocity is the distance from the drag start to the last touch over the
            // elapsed real time; 300 px in 0.2 s gives 1500 px/s.
            float timeBetween = Time.realtimeSinceStartup - dragStartTime;
            Vector2 vel = lastTouch.position - dragStartPosition;
            velocity = vel / timeBetween;
        }

        this.isoView.isZooming = false;
        this.isoView.isPanning = false;

        // A touch still in None was never a drag, so only the touch-end status is reported.
        if(mode == TouchMode.None)
        {
            this.isoLib.setIsoLibStatus(kIso._ISO_LIB_STATUS_.ISO_STATUS_TOUCHES_ENDED);
            isoView.touchesBegan = false;
        }
        else
        {
            if(mode == TouchMode.DragObject || mode == TouchMode.Drag)
            {
                this.isoLib.setIsoLibStatus(kIso._ISO_LIB_STATUS_.ISO_STATUS_MAP_DRAGGING_END);
            }

            // Every case with a ghost box unpresses it; with a selected object, DragObject also
            // completes the ghost move, and modes other than Drag, DragObject and PinchZoom also
            // clear the selection.
            if(isoView.selectedObject == null && isoView.ghostBox != null)
            {
                isoView.ghostBoxPressed = false;
            }
            else if(isoView.selectedObject != null && isoView.ghostBox != null)
            {
                isoView.ghostBoxPressed = false;

                if(mode != TouchMode.PinchZoom)
                {
                    if(isoView.selectedObject != null && mode != TouchMode.Drag)
                    {
                        isoView.MoveGhostComplete();
                    }
                    if(mode != TouchMode.DragObject && mode != TouchMode.Drag)
                    {
                        isoView.selectedObject = null;
                    }
                }
            }
        }
        mode = TouchMode.None;
    }

    /// <summary>
    /// Handles one finger: in Drag or DragObject it pans the map or moves the ghost, and in None it
    /// arms a click, fires it on release, or promotes the touch to a drag once it moves far enough.
    /// </summary>
    public void SingleTouchAction(){
		Touch touch = Input.touches[0];
        
        if (mode == TouchMode.Drag || mode == TouchMode.DragObject) {
			// The still-finger threshold is 5 px at 318 dpi and scales with density, 10 px at 636
			// dpi; if Screen.dpi reports 0 the threshold is 0 and no frame counts as still.
			if (Mathf.Abs (lastTouch.position.x - touch.position.x) < 5f * (Screen.dpi/318f)) {
				if (Mathf.Abs (lastTouch.position.y - touch.position.y) < 5f * (Screen.dpi/318f)) {
					++continousTouchReturnsCount;
					if (continousTouchReturnsCount == 3) {
						continousTouchReturnsCount = 0;
						dragStartPosition = touch.position;
						dragStartTime = Time.realtimeSinceStartup;
						velocity = new Vector2 (0f, 0f);
					}
					// Returning here skips the lastTouch update, so small moves add up until one
					// crosses the threshold.
					return;
				}
			}
			continousTouchReturnsCount = 0;
			if (touch.phase == TouchPhase.Moved) {
				if (mode == TouchMode.DragObject) {
					onDragObject ();
				} else {
					Vector2 deltaPosition = touch.position - lastTouch.position;
					// Spy mode inverts the pan, so the map moves against the finger.
					if (cData.Instance.GameData.IsSpyMode) {
						deltaPosition *= -1f;
					}
					float deltaX = deltaPosition.x;
					float deltaY = deltaPosition.y;

					Vector2 anchorOffsetPixels = worldAnchor.AnchorOffsetPixels;
					Vector2 checkedBounds = CheckMapBounds (anchorOffsetPixels.x + deltaX, anchorOffsetPixels.y + deltaY);
					worldAnchor.AnchorOffsetPixels = checkedBounds;
					// A sign change on either axis against the last delta restarts the fling
					// measurement, so a fling reflects only the final stroke direction.
					if (lastDragDelta.x >= 0 && deltaX < 0 || (lastDragDelta.x <= 0 && deltaX > 0) || (lastDragDelta.y >= 0 && deltaY < 0) || (lastDragDelta.y <= 0 && deltaY > 0)) {
						dragStartPosition = touch.position;
						dragStartTime = Time.realtimeSinceStartup;
						velocity = new Vector2 (0f, 0f);
					}
					lastDragDelta = deltaPosition;
				}
			}
		}
		else{
			if (mode == TouchMode.None)
            {
				if (touch.phase == TouchPhase.Began) {
					this.isoLib.setIsoLibStatus (kIso._ISO_LIB_STATUS_.ISO_STATUS_TOUCHES_BEGAN);
					onTouchStarted ();
				}

				// A Began touch, or any touch while no click is armed, records the landing point
				// and arms a click; in that state even an Ended phase only re-arms.
				if (!doClickHaveChance || touch.phase == TouchPhase.Began) {
					dragStartPosition = touch.position;
					doClickHaveChance = true;
				} else if (touch.phase == TouchPhase.Ended) {
					this.isoLib.setIsoLibStatus (kIso._ISO_LIB_STATUS_.ISO_STATUS_TOUCHES_ENDED);
					processClick (touch);
					isoView.touchesBegan = false;
				} else if (touch.phase == TouchPhase.Canceled) {
					this.isoLib.setIsoLibStatus (kIso._ISO_LIB_STATUS_.ISO_STATUS_TOUCHES_ENDED);
					doClickHaveChance = false;
					isoView.touchesBegan = false;
				} else if (touch.phase == TouchPhase.Moved) {
					Vector2 delta = dragStartPosition - touch.position;
					// Leaving a clickDelta box of 15 px on either axis starts a drag: an object
					// drag if onTouchStarted found the ghost box pressed, a map pan otherwise.
					if (Mathf.Abs (delta.x) > clickDelta || Mathf.Abs (delta.y) > clickDelta) {
						doClickHaveChance = false;
						dragStartPosition = touch.position;
						if (isoView.ghostBoxPressed) {
							mode = TouchMode.DragObject;
						} else {
							mode = TouchMode.Drag;
						}
						dragStartTime = Time.realtimeSinceStartup;
						velocity = new Vector2 (0f, 0f);
					}
				}
			}
		}
		// During DragObject, lastTouch is left to onDragObject, which updates it only when the
		// ghost actually moves.
		if (mode != TouchMode.DragObject) {
			lastTouch = touch;
		}

    }

    /// <summary>
    /// A second finger cancels any pending click; an object drag keeps following the first finger,
    /// while an idle touch or map pan becomes a pinch.
    /// </summary>
    void MultiTouchAction()
    {
        doClickHaveChance = false;
        if(mode == TouchMode.DragObject){
            onDragObject();
        }
        else if(mode == TouchMode.None || mode == TouchMode.Drag){
            this.isoLib.setIsoLibStatus(kIso._ISO_LIB_STATUS_.ISO_STATUS_TOUCHES_ENDED);
			isoView.touchesBegan = false;
			Vector2 touchDelta = Input.touches [0].position - Input.touches [1].position;
			// The starting finger distance is the base against which the scale change is measured.
			lastDistance = touchDelta.magnitude;

            mode = TouchMode.PinchZoom;
            CalculateAnchorDelta();

            velocity = new Vector2(0f, 0f);
        }
        else if(mode == TouchMode.PinchZoom){
			Vector2 touchDelta = Input.touches [0].position - Input.touches [1].position;
            // Zooming needs a moving finger and fingers more than 100 px apart.
            if((Input.touches[0].phase == TouchPhase.Moved || Input.touches[1].phase == TouchPhase.Moved) && touchDelta.magnitude > minDistanceToZoom){
				this.isoView.isZooming = true;
				Vector2 anchorOffsetPixels = worldAnchor.AnchorOffsetPixels;
				currentScale = gState.world.isoView.transform.localScale.x;

				// After a finger lifted mid-pinch both deltas hold the sentinel, so the zoom
				// anchor is recomputed from the current midpoint.
				if(anchorXDelta == pinchZoomAnchorInvalidateValue && anchorYDelta == pinchZoomAnchorInvalidateValue)
				{
					CalculateAnchorDelta();
				}
				currentDistanceToZoom = touchDelta.magnitude;
				// lastDistance changes only when a zoom step is applied, so movements of 5 px or
				// less add up until one step fires.
				if(Mathf.Abs(currentDistanceToZoom - lastDistance) > maxDistanceDiffToZoom)
				{
					// Example: fingers going from 200 to 250 px apart give (1 - 0.8) * 0.57 =
					// 0.114 added to the scale; pinching in gives a negative delta.
					float deltaScale = 1f - (lastDistance / currentDistanceToZoom);
					deltaScale *= 0.57f;
					float checkedScale = currentScale + deltaScale;
					if(checkedScale < minScale)
					{
						checkedScale = minScale;
					}
					else if(checkedScale > maxScale)
					{
						checkedScale = maxScale;
					}
					// The change in scaled map size, shifted by the anchor fraction, keeps the
					// point under the pinch midpoint roughly in place; a midpoint at the map
					// centre has fraction 0 and shifts nothing.
					float deltaWidth = (currentScale * mapWidth) - (checkedScale * mapWidth);
					float deltaHeight = (currentScale * mapHeight) - (checkedScale * mapHeight);
					currentScale = checkedScale;
					gState.world.isoView.transform.localScale = new Vector3(currentScale, currentScale, currentScale);
					worldAnchor.AnchorOffsetPixels = CheckMapBounds(anchorOffsetPixels.x + (anchorXDelta * deltaWidth), 
						anchorOffsetPixels.y + (anchorYDelta * deltaHeight));
					lastDistance = currentDistanceToZoom;
				}
			}
			else if(Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled ||
				Input.touches[1].phase == TouchPhase.Ended || Input.touches[1].phase == TouchPhase.Canceled)
			{
				this.isoView.isZooming = false;
				currentDistanceToZoom = 0f;

				anchorXDelta = pinchZoomAnchorInvalidateValue;
				anchorYDelta = pinchZoomAnchorInvalidateValue;
			}
        }

    }

    /// <summary>
    /// Finds where the pinch midpoint falls on the scaled map, from -0.5 at one edge to 0.5 at the
    /// other.
    /// </summary>
    void CalculateAnchorDelta()
    {
        // Replaces the collider-based map size with the iso map's own size, which CheckMapBounds
        // then uses until UpdateScale runs again.
        mapWidth = this.isoView.theIsoMap.mapWidth;
        mapHeight = this.isoView.theIsoMap.mapHeight;
        Vector2 anchorOffsetPixels = worldAnchorFactor * worldAnchor.AnchorOffsetPixels;
        currentScale = gState.world.isoView.transform.localScale.x;
        float diffX = (mapWidth * currentScale - screenWidth) / 2f; 
        float diffY = (mapHeight * currentScale - screenHeight) / 2f;
        Vector2 mid = (Input.touches[0].position + Input.touches[1].position) / 2f;
        // Example: a 2000 px map at scale 1 on a 1000 px screen with offset 0 has diffX 500; a
        // midpoint at x 500 gives 1000/2000 - 0.5 = 0, the map centre.
        anchorXDelta = (diffX + mid.x - anchorOffsetPixels.x) / (mapWidth * currentScale) - 0.5f;
        anchorYDelta = (diffY + mid.y - anchorOffsetPixels.y) / (mapHeight * currentScale) - 0.5f;
    }

    Vector2 CheckMapBounds(float x, float y)
    {
        return CheckMapBounds(x, y, currentScale);
    }
    /// <summary>
    /// Clamps an offset so the scaled map stays within half its size difference from the screen on
    /// each axis.
    /// </summary>
    Vector2 CheckMapBounds(float x, float y, float scale)
    {
        // Example: a 2000 px map at scale 1.2 is 2400 px wide, so on a 1920 px screen x is limited
        // to ±240.
        maxOffsetX = Mathf.Abs(mapWidth * scale - screenWidth) / 2f;
        maxOffsetY = Mathf.Abs(mapHeight * scale - screenHeight) / 2f;
        if(x > maxOffsetX)
        {
            x = maxOffsetX;
        }
        else if(x < -maxOffsetX)
        {
            x = -maxOffsetX;
        }
		if(y > maxOffsetY)
        {
            y = maxOffsetY;
        }
        else if(y < -maxOffsetY)
        {
            y = -maxOffsetY;
        }
        return new Vector2(x, y);
    }

    /// <summary>
    /// Converts finger motion into a one-tile ghost move, then pans the map if the ghost has
    /// reached a screen edge.
    /// </summary>
    void onDragObject(){

		if (this.isoView.ghostBox == null) {
			return;
		}

		Touch touch = Input.touches [0];
		float currentScale = gState.world.isoView.transform.localScale.x; 
		// Moves shorter than half a scaled tile offset on both axes are ignored and lastTouch is
		// kept, so they add up.
		if( Mathf.Abs(touch.position.x - lastTouch.position.x) < (IsoMapDefinition.MAP_TILE_X_OFFSET / 2f) * currentScale){
			if(Mathf.Abs(touch.position.y - lastTouch.position.y) < (IsoMapDefinition.MAP_TILE_X_OFFSET / 2f) * currentScale){
				return;
			}
		}

		// tileX and tileY are the pan step, 70% of a scaled tile; a purely horizontal or vertical
		// stroke triples it on that axis and zeroes the other.
		float tileX = isoTiles.tileWidth * currentScale * 0.7f;
        float tileY = isoTiles.tileHeight * currentScale * 0.7f;
        float animX = 0;
        float animY = 0;
        int disX = 0;
        int disY = 0;
		Vector2 current = touch.position;
		Vector2 prev = lastTouch.position;
		float xOffset = (IsoMapDefinition.MAP_TILE_X_OFFSET / 2f) * currentScale;
		float yOffset = (IsoMapDefinition.MAP_TILE_X_OFFSET / 2f) * currentScale;
        float CGPointDiffX = Mathf.Abs(current.x - prev.x);
        float CGPointDiifY = Mathf.Abs(current.y - prev.y);

        // Each screen quadrant of the motion picks one step on one iso axis; a mostly horizontal
        // or mostly vertical stroke adds a step on the other axis, so the ghost follows the screen
        // axis.
        if (current.x < prev.x && current.y < prev.y)
        {
            animX = tileX;
            animY = tileY;
            disY += 1;

            if (CGPointDiifY < (yOffset / 3) && CGPointDiffX > xOffset)
            {//left
                disX -= 1;
                animX = tileX * 3;
                animY = 0;
            }
            else if (CGPointDiffX < (xOffset / 3) && CGPointDiifY > yOffset)
            {//right
                disX += 1;
                animX = 0;
                animY = tileY * 3;
            }
        }
        else if (current.x < prev.x && current.y >= prev.y)
        {
            animX = tileX;
            animY = -tileY;
            disX -= 1;

            if (CGPointDiifY < (yOffset / 3) && CGPointDiffX > xOffset)
            {//left
                disY += 1;
                animX = tileX * 3;
                animY =0 ;
            }
            else if (CGPointDiffX < (xOffset / 3) && CGPointDiifY > yOffset)
            {//right
                disY -= 1;
                animX = 0;
                animY = -tileY*3;
            }
        }
        else if (current.x >= prev.x && current.y < prev.y)
        {
            animX = -tileX;
            animY = tileY;
            disX += 1;

            if (CGPointDiifY < (yOffset / 3) && CGPointDiffX > xOffset)
            {//left
                disY -= 1;
                animX = -tileX * 3;
                animY = 0;
            }
            else if (CGPointDiffX < (xOffset / 3) && CGPointDiifY > yOffset)
            {//right
                disY += 1;
                animX = 0;
                animY = tileY * 3;
            }
        }
        else if (current.x >= prev.x && current.y >= prev.y)
        {
            animX = -tileX;
            animY = -tileY;
            disY -= 1;

            if (CGPointDiifY < (yOffset / 3) && CGPointDiffX > xOffset)
            {//left
                disX += 1;
                animX = -tileX * 3;
                animY = 0;
            }
            else if (CGPointDiffX < (xOffset / 3) && CGPointDiifY > yOffset)
            {//right
                disX -= 1;
                animX = 0;
                animY = -tileY * 3;
            }
        }
        bool result = false;
        if (disX != 0 || disY != 0)
        {
            if (this.isoView.selectedObject != null || this.isoView.ghostBox != null)
            {
                if (this.isoView.ghostBox == null)
                {
                    this.isoView.selectedObjectOriginalPos = new Vector3(this.isoView.selectedObject.locationOnMap.x, this.isoView.selectedObject.locationOnMap.y, this.isoView.selectedObject.locationOnMap.z);
                }
            }
        }
        // moveGhost gets the ghost's tile position plus the step; on a false result the method
        // stops and lastTouch is kept.
        Vector3 pos = this.isoView.ghostBox.isoObject.locationOnMap + new Vector3(disX, disY, 0);
		result = this.isoView.moveGhost(pos.x, pos.y);
        
        if (!result){
			return;
		}

        this.isoLib.setIsoLibStatus(kIso._ISO_LIB_STATUS_.ISO_STATUS_OBJ_IS_DRAGGING);

        Vector3 ghostPos = Vector3.zero;

        // Converts the ghost's position to screen pixels: add the iso layer offset, scale by the
        // view scale, then add the view offset and half the screen.
        ghostPos = new Vector3(this.isoView.ghostBox.position.x, this.isoView.ghostBox.position.y, 0) +
            gState.world.isoLayer.transform.localPosition;


        ghostPos = ghostPos * currentScale;
        ghostPos = ghostPos + gState.world.isoView.transform.localPosition + new Vector3(screenWidth/2, screenHeight/2);



        float xDist = 0;
        float yDist = 0;

        bool execute = false;

        // The edge margin is four tile heights at 318 dpi and grows with screen density.
        float screenCheckXFactor = isoTiles.tileHeight * (Screen.dpi / 318) * 4;
        float screenCheckYFactor = isoTiles.tileHeight * (Screen.dpi / 318) * 4;

        // Only the screen edges the ghost is heading toward are tested, using the object's
        // footprint size to find its leading corner.
        if (disY > 0)
        {
            xDist = ghostPos.x - (this.isoView.ghostBox.isoObject.size.x - 0.5f) * tileX;
            yDist = ghostPos.y - (this.isoView.ghostBox.isoObject.size.y - 0.5f) * tileY;
            execute = (xDist < screenCheckXFactor || yDist < screenCheckYFactor);
        }
        else if (disY < 0)
        {
            xDist = ghostPos.x + (this.isoView.ghostBox.isoObject.size.x - 0.5f) * tileX;
            yDist = ghostPos.y + (0.5f) * tileY;
			execute = (xDist > screenWidth - screenCheckXFactor || yDist > screenHeight - screenCheckYFactor);
        }
        else if (disX > 0)
        {
            xDist = ghostPos.x + (this.isoView.ghostBox.isoObject.size.x - 0.5f) * tileX;
            yDist = ghostPos.y - (this.isoView.ghostBox.isoObject.size.y - 0.5f) * tileY;
			execute = (xDist > screenWidth - screenCheckXFactor || yDist < screenCheckYFactor);
        }
        else if (disX < 0)
        {
            xDist = ghostPos.x - (this.isoView.ghostBox.isoObject.size.x - 0.5f) * tileX;
            yDist = ghostPos.y + (0.5f) * tileY;
			execute = (xDist < screenCheckXFactor || yDist > screenHeight - screenCheckYFactor);
        }


        // The pan is clamped like any other offset change.
        if (execute)
        {
            Vector2 currPos = this.worldAnchor.AnchorOffsetPixels;
            currPos = CheckMapBounds(currPos.x + animX, currPos.y + animY);
			worldAnchor.AnchorOffsetPixels = currPos;
        }

        lastTouch = touch;
    }

    /// <summary>
    /// Handles a tap: forwards hits on hovering icons, ends the gesture, then deselects the current
    /// object, or selects a new one and gives it a ghost box.
    /// </summary>
    public void processClick(Touch touch)
    {
		// The ray uses the iso camera, unlike the UI check in Update that casts from the NGUI
		// camera.
		ray = gState.world.isoCamera.GetComponent<Camera>().ScreenPointToRay(touch.position);
		if (Physics.Raycast(ray,out hit,Mathf.Infinity))
        {
			if (GenericHelper.IsHoveringIcon (hit.collider.name)) {
				hit.collider.gameObject.GetComponent<eHoveringIcon> ().HoveringIconClicked ();
			}
        }
        doClickHaveChance = false;
        velocity = new Vector2(0f, 0f);
        mode = TouchMode.None;

        // With a popup selected the tap stops after clearing the gesture, leaving the selection
        // and the isoLib status unchanged.
        if (isoView.isPopupSelected)
        {
            return;
        }
        this.isoView.ghostBoxPressed = false;
        if (this.isoView.selectedObject != null && this.isoView.selectedObject != null && this.isoView.ghostBox != null)
        {
            bool isValid = this.isoView.ghostBox.isValid;
            // An invalid placement is cancelled, except that when the sprite's flipX differs from
            // the flipped flag the method returns and the ghost is left in place.
            if (!isValid)
            {
                if (this.isoView.selectedObject.sprite.flipX != this.isoView.selectedObject.flipped)
                {
                    return;
                }
                this.isoView.cancelObjectAdding();
            }
			this.isoView.RemoveSelectedObjectGhost();
			this.isoView.selectedObject = null;
        }

        if (this.isoView.ghostBox == null)
        {
            if (isoView.IsHoveringIconOrIsoObjectSelected == true && isoView.hoveringIconIsoObject != null)
            {
                // A false result from ProcessAlternateSelections makes the hovered object the new
                // selection; in spy mode it is selected without a ghost box.
                if (!this.isoView.ProcessAlternateSelections(isoView.hoveringIconIsoObject))
                {
                    cIso.Instance.isoLib.theIsoView.selectedObject = isoView.hoveringIconIsoObject;
                    cIso.Instance.isoLib.theIsoView.selectedObject.iAmTouched = true;
                    mode = TouchMode.None;


                    if (cData.Instance.GameData.IsSpyMode)
                    {
                        return;
                    }



                    this.isoView.CreateSelectedObjectGhost();
                    this.isoView.selectedObjectOriginalPos = new Vector3(this.isoView.selectedObject.locationOnMap.x, this.isoView.selectedObject.locationOnMap.y, this.isoView.selectedObject.locationOnMap.z);

                    this.isoView.theIsoLib.setIsoLibStatus(kIso._ISO_LIB_STATUS_.ISO_STATUS_OBJ_SELECTED);
                }
                // The hovering state is cleared on both branches above, but the spy-mode return
                // skips this.
                isoView.IsHoveringIconOrIsoObjectSelected = false;
                isoView.hoveringIconIsoObject = null;
            }
            else
            {
                // After a true result, the ghost and the original position come from
                // isoView.selectedObject.
                if (this.isoView.detectTouchOnWorldObjects(touch.position))
                {
                    mode = TouchMode.None;
                    if (cData.Instance.GameData.IsSpyMode)
                    {
                        return;
                    }

                    this.isoView.CreateSelectedObjectGhost();
                    this.isoView.selectedObjectOriginalPos = new Vector3(this.isoView.selectedObject.locationOnMap.x, this.isoView.selectedObject.locationOnMap.y, this.isoView.selectedObject.locationOnMap.z);
                }
            }
        }


        // Early returns above skip this, so the idle status is set only when the tap finishes all
        // steps.
        if (!this.isoView.redesigning)
        {
            this.isoLib.setIsoLibStatus(kIso._ISO_LIB_STATUS_.ISO_STATUS_IDLE);
        }
    }

	public void Tests()
	{
	}

    /// <summary>
    /// Called on a Began touch in None mode: it stamps the start time, stores the touch point and
    /// decides whether the finger landed on the ghost box or the selected object.
    /// </summary>
    public void onTouchStarted(){
        // Start time is in seconds since the Unix epoch in UTC.
        this.isoView.startingTime = (System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalSeconds;

		this.isoView.touchesBegan = true;
        this.isoView.isLongPress = false;
        this.isoView.timeDelta = 0;

        var touch = Input.touches[0];

        this.isoView.deployTouchPoint = Geometry.CGPointMakeFromVector2(touch.position);

        if (this.isoView.isLongPress)
        {
            return;
        }
        this.isoView.isPopupSelected = false;

        if (this.isoView.ghostBox != null)
        {
            IsoTile tileTouch = this.isoView.theIsoMap.getTileForTouchLocation(touch.position);
            if (this.isoView.ghostBox != null)
            {
				// The press counts if the touched tile lies inside the ghost's object or the touch
				// falls within its sprite offset; this flag makes SingleTouchAction choose
				// DragObject over Drag.
				this.isoView.ghostBoxPressed = (this.isoView.ghostBox.isoObject.contains(tileTouch)) || (this.isoView.ghostBox.ClickWithinSpriteOffset(touch.position));
            }
        }
        else if (this.isoView.selectedObject != null)
        {
            IsoTile tileTouch = this.isoView.theIsoMap.getTileForTouchLocation(touch.position);
            // With no ghost box, a touch off the map yields no tile and leaves the selected object
            // unpressed.
            if (tileTouch != null)
            {
                this.isoView.ghostBoxPressed = ((this.isoView.selectedObject.contains(tileTouch)) || (this.isoView.selectedObject.ClickWithinSpriteOffset(touch.position)));
            }
            else
            {
                this.isoView.ghostBoxPressed = false;
            }
        }
    }
}
