/*
 * Moves a runner character every physics step. A CharacterController carries it forward at a speed
 * that ramps toward a cap, gravity pulls it down, and device tilt (or a forced trip offset) steers
 * it sideways inside the current segment's path. It also places a camera target behind or above
 * the player. HandleInput turns swipes into stored requests (turn direction, trip, wall run,
 * jump/slide queueing), which FixedUpdate and the turn methods use on later steps. Die picks a
 * death animation from the components on the object that killed the player; with the resurrection
 * power-up it instead pauses and later calls RepositionPlayerForRessurection to respawn the player
 * on the segment. Awake caches components and calls Init, which resets the run state and positions
 * the camera target before any step moves the player.
 */
using UnityEngine;

/// <summary>
/// The required CharacterController means the GetComponent call in Awake finds one; every movement
/// in this class goes through it or through direct transform writes while it is disabled.
/// </summary>
[RequireComponent(typeof(CharacterController))]
[AddComponentMenu("Control Script/3rd Person Controller")]
public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Init and UpdateCameraTargetPosition move this transform; Init reads it without a null check,
    /// so it must be assigned before Awake runs.
    /// </summary>
    public Transform cameraTarget;
    /// <summary>
    /// Optional; Die spawns it only on the resurrection path, and only when showSmoke is true.
    /// </summary>
    public GameObject deathSmokePrefab;

    /// <summary>
    /// Gates HandleInput; Die clears it, so swipes are ignored from death until something sets
    /// IsPlayerInputEnabled again.
    /// </summary>
    public bool enablePlayerInput = false;

    /// <summary>
    /// Used as an absolute world height during boost: the delta from the player's y is added back
    /// to the player's y, so y 3.0 gives a delta of -1.8 and a camera point at y 1.2.
    /// </summary>
    private float _FPSCamHeight = 1.2f;
    public float FPSCamHeight
    {
        get { return _FPSCamHeight; }
        set { _FPSCamHeight = value; }
    }


    /// <summary>
    /// Backing value for GravitySetting, which EnableGravity copies into gravity; it is separate
    /// from the public gravity field that movement reads.
    /// </summary>
    private float gravitySettings = 30.0f;
	
    /// <summary>
    /// Overwritten on every active FixedUpdate (speed-based while steering, 10 while tripping), so
    /// a value set here only holds until the first physics step.
    /// </summary>
    public float tiltDamping = 3;
    private float lerpVal = 0.0f;
    /// <summary>
    /// Added to tiltDamping as the lateral Lerp rate; Init resets it to 0.
    /// </summary>
    public float forceTiltFactor = 0.0f;

    public float GravitySetting
    {
        get
        {
            return gravitySettings;
        }
        set
        {
            // Clamps to a floor of 10, so setting 5 stores 10; this keeps EnableGravity from
            // restoring a very low or zero gravity.
            if(value < 10.0f)
            {
                gravitySettings = 10.0f;
            }
            else
            {
                gravitySettings = value;
            }
        }
    }
    
    //Indicates which direction the player is trapping towards
    enum TripDirections
    {
        /// <summary>
        /// none means no trip is requested; left and right make FixedUpdate force the tilt to -1.2
        /// or +1.2 instead of reading the accelerometer.
        /// </summary>
        left=0, right, none
    }
    
    /// <summary>
    /// Set only by left/right swipes while grounded, and cleared by FixedUpdate once the trip
    /// finishes, in states where steering is skipped, or by Die on resurrection.
    /// </summary>
    TripDirections tripDirection = TripDirections.none;
    //For use only after the first trap
    public bool allowTrippingInput = true;
    /// <summary>
    /// True after the trip has fired for the current tripDirection; the next approach to within 0.1
    /// of the target then clears both it and tripDirection.
    /// </summary>
    private bool tripOnce = false;

    /// <summary>
    /// Armed by EnableRunOnWallInput and disarmed once a matching swipe starts the wall run.
    /// </summary>
    private bool allowRunOnWallInput = false;
    private RunOnWallTrigger.WallSide wallSide;
    /// <summary>
    /// Stored by Die so that RessurectAfterDeath and RepositionPlayerForRessurection can read the
    /// killing object later.
    /// </summary>
    private GameObject deathObject = null;

    public bool IsPlayerInputEnabled
    {
        get { return enablePlayerInput; }
        set { enablePlayerInput = value; }
    }

    public bool IsTrippingEnable
    {
        get { return allowTrippingInput; }
    }

    public RunOnWallTrigger.WallSide WallSide
    {
        get { return wallSide; }
    }

    /// <summary>
    /// Set by swipes and AutoTurn together with turningVector; ActivateTurn and Turn reset it to
    /// None.
    /// </summary>
    Segment.TurnDirections turningDirection = Segment.TurnDirections.None;

    /// <summary>
    /// Clamped to 0..90 and divided by 90 to blend the camera direction from behind toward straight
    /// up; 45 gives a blend factor of 0.5.
    /// </summary>
    public float camPosAngle = 0.0f;
    /// <summary>
    /// Distance from the player's centre point to the camera target. It is zeroed while a boost
    /// runs and restored from tempCamDist by OnBoostWarningStarted or Init.
    /// </summary>
    public float camDist = 0.0f;
	/// <summary>
	/// Offset from the camera target to the player's ground-level centre, captured by
	/// OnBoostStarted as the start point of the boost camera glide.
	/// </summary>
	public Vector3 camDistVectorInitial = Vector3.zero;
    /// <summary>
    /// Reset by OnBoostStarted and OnBoostWarningStarted; the camera glide progress is measured
    /// from it.
    /// </summary>
    public float boostStartTime;

    /// <summary>
    /// Grows each step by the distance covered times GameManager's multiplier, so at a multiplier
    /// of 2 it rises twice as fast as DistanceTravelled.
    /// </summary>
    public float LevelDistanceScore { get; private set; }

    private Player player;

    /// <summary>
    /// Initial value for both Speed and wantedSpeed in Init, and the floor used by
    /// DeactivateTurboSpeed.
    /// </summary>
    public float startSpeed = 20.0f;
    /// <summary>
    /// Target that Speed is lerped toward each step; it is raised by acceleration until it reaches
    /// MaxSpeed.
    /// </summary>
    public float wantedSpeed = 10.0f;
    private float speed = 10.0f;		//10

    public Segment.TurnDirections TurningDirection
    {
        get { return turningDirection; }
        set { turningDirection = value; }
    }
    
    public float jumpSpeed = 8.0f;
    public float gravity = 30.0f;
	
    public float Acceleration { get; set; }
    /// <summary>
    /// Added to wantedSpeed on every active physics step below MaxSpeed; at 0.5 and a 0.02 s fixed
    /// step this is 25 units per second.
    /// </summary>
    public float acceleration = 0.5f;
	
    /// <summary>
    /// Lerp rate for Speed toward wantedSpeed; with 2 and a 0.02 s step, Speed closes 4% of the
    /// remaining gap per step.
    /// </summary>
    public float speedDamping = 2.0f;
	
	private float tiltSensitivity = 0.5f;

    public float Speed
    {
        get { return speed; }
        // Writes player.RunAnimationSpeed, so player must already be assigned; Awake fetches
        // Player before Init sets Speed for this reason.
        set 
        { 
            speed = value;
            // Above 16 the run animation speeds up by 0.025 per unit: Speed 36 gives 1.0 + 20 *
            // 0.025 = 1.5.
            if(value > 16.0f)
            {
                player.RunAnimationSpeed = 1.0f + (Mathf.Abs(value - 16.0f)*0.025f);
            }
            else
            {
                player.RunAnimationSpeed = 1.0f;
            }

        }
    }
   
    /// <summary>
    /// This is a variable that stores the Segment's Center
    /// </summary>
    private Vector3 currentSegmentCenter = Vector3.zero;

    /// <summary>
    /// This is a variable that stores the full width of the path
    /// </summary>
    public float pathWidth = 0.825f;

    /// <summary>
    /// Velocity handed to controller.Move. Grounded steps reset it to forward * speed, dropping any
    /// vertical part; airborne steps keep it, so gravity accumulates in its y.
    /// </summary>
    private Vector3 moveDirection = Vector3.zero;

    /// <summary>
    /// Point on the segment's centre line level with the player. It takes the player's coordinate
    /// along the travel axis and the segment centre's coordinate on the sideways axis, and keeps
    /// the player's y except during the wall-run start and end states.
    /// </summary>
    private Vector3 playerCenterPos;
    public Vector3 PlayerCenterPos
    {
        get { return playerCenterPos; }
    }

    private CharacterController controller;

    public Vector3 MoveDirection
    {
        get { return moveDirection; }
    }

    /// <summary>
    /// Direction the player will face after the next turn; zero means no turn is requested, and
    /// ActivateTurn and Turn then only clear state.
    /// </summary>
    private Vector3 turningVector = Vector3.zero;
    private Vector3 tiltVector = Vector3.zero;
    /// <summary>
    /// Target apex height for CalculateJumpVerticalSpeed; SetJumpHeight changes it and the jump
    /// animation together.
    /// </summary>
    public float jumpHeight = 1.0f;
    private Vector3 rigidbodyVelocity = Vector3.zero;
    private Vector3 rigidbodyAngularVelocity = Vector3.zero;
    /// <summary>
    /// Wall-run endpoints stored by EnableRunOnWallInput and passed to player.StartRunOnWall,
    /// either right away or when a queued run starts on landing.
    /// </summary>
    private Vector3 wallStartPos = Vector3.zero;
    private Vector3 wallEndPos = Vector3.zero;

    private float currentTilt = 0.0f;
    private float lastTilt = 0.0f;
    
    //Test Variable to speed up the player
    public float MaxSpeed = 10.0f;

    /// <summary>
    /// Accumulates speed * deltaTime, so it follows the nominal speed rather than the actual
    /// displacement; milestones and distance achievements read it.
    /// </summary>
    private float distanceTravelled = 0.0f;
    /// <summary>
    /// Set by AllowTurnInput and cleared by ActivateTurn, Turn, DisableTurnInput and the
    /// resurrection paths; turn swipes count only while it is true.
    /// </summary>
    public bool allowTurnInput = false;
    public float DistanceTravelled
    {
        get { return distanceTravelled; }
        set { distanceTravelled = value; }
    }
    /// <summary>
    /// Next distance that shows a HUD message: every 250 m below 1000, then every 500 m.
    /// </summary>
    private int nextMilestone = 250;

    /// <summary>
    /// Counts AllowTurnInput calls.
    /// </summary>
    private int SegmentsCrossed = 0;
    /// <summary>
    /// wantedSpeed saved when turbo starts; DeactivateTurboSpeed restores it and sets this back to
    /// 0.
    /// </summary>
    private float speedAtTurbo = 0;
    private float MaxSpeedTemp;
    /// <summary>
    /// Set and cleared by Pause and Unpause; while true FixedUpdate returns at its first check.
    /// </summary>
    private bool isPaused = false;

    private bool doReduceJumpSpeed = false;

    /// <summary>
    /// Cleared by StopJumpInput during transitions. A grounded jump swipe is then forwarded to
    /// jumpEventHandler instead of jumping.
    /// </summary>
    private bool canJump = true;

    /// <summary>
    /// Receives a broadcast "Jump" message when a jump swipe cannot make the player jump itself;
    /// set through SetJumpEventHandler.
    /// </summary>
    private GameObject jumpEventHandler;

    /// <summary>
    /// Point at which a deferred turn fires: once willTurn is set by ActivateTurn1, FixedUpdate
    /// waits until the player passes this point along its travel axis and then calls Turn.
    /// </summary>
    private Vector3 turnCenter = Vector3.zero;
    private bool willTurn = false;
    private string debugMsg = "";
    
    /// <summary>
    /// Accelerometer reading for this step, with x quantized and clamped, or forced to ±1.2 during
    /// a trip; Turn also receives its x.
    /// </summary>
    public Vector3 deviceTilt = Vector3.zero;
	
	/// <summary>
	/// Window during a jump in which a second swipe is stored as Player.queuedInput. It opens 0.3 s
	/// after a jump through the AllowToQueueJump invoke, and closes on landing or when used.
	/// </summary>
	public bool canQueueInputOnJump = false;
	/// <summary>
	/// Set when the matching wall-run swipe arrives in mid-air; FixedUpdate starts the wall run on
	/// the first grounded step and clears it.
	/// </summary>
	private bool runOnWallQueued = false;

	/// <summary>
	/// camDist saved by OnBoostStarted; Init and OnBoostWarningStarted put it back because the
	/// boost zeroes camDist.
	/// </summary>
	private float tempCamDist = 0f;

    /// <summary>
    /// Kept as fields between camera updates; the normal camera branch recomputes dir from the
    /// current target position each step.
    /// </summary>
    private Vector3 dir = default(Vector3);
    private Vector3 camPos = default(Vector3);
	
    /// <summary>
    /// Called by name through Invoke and CancelInvoke, so renaming it breaks those string
    /// references.
    /// </summary>
    internal void AllowToQueueJump()
    {
        canQueueInputOnJump = true;
    }

    /// <summary>
    /// This function checks input and changes orientation etc. based on input
    /// It is called by the InputManager
    /// when there is input
    /// </summary>
    public void HandleInput(FingerGestures.SwipeDirection direction)
    {
        // Swipes do nothing unless input is enabled, the game is not paused and the HUD menu is
        // showing.
        if (!enablePlayerInput || GameManager.Instance.IsPaused() || MenuManager.Instance.currentMenuState != MenuStates.HUD) return;

        switch (direction)
        {
            case FingerGestures.SwipeDirection.Left:
                // Only records the turn; the rotation happens later in ActivateTurn or Turn when
                // the player reaches the corner. In auto mode, AutoTurn supplies the direction
                // instead.
                if (allowTurnInput && !GameManager.Instance.RunInAutoMode)
                {
                    TurningDirection = Segment.TurnDirections.Left;
                    turningVector = -transform.right;
                }
                // A wall-run swipe takes priority over a trip. On the ground it starts the run at
                // once; in mid-air it is queued until FixedUpdate sees the player grounded.
                if (allowRunOnWallInput && wallSide == RunOnWallTrigger.WallSide.LeftSide)
                {
                    if (controller.isGrounded)
                    {
                        player.StartRunOnWall(wallStartPos, wallEndPos);
                        DisableRunOnWallInput();
                    }
                    else
                    {
                        runOnWallQueued = true;
                    }
                }
                else if (controller.isGrounded && !GameManager.Instance.RunInAutoMode && allowTrippingInput && tripDirection == TripDirections.none && SegmentsGenerator.Instance.CurrentPlayerCategory.trippingEnabled)
                {
                    // With a TripCount of 1 the HUD dust is hidden and the pause menu is blocked.
                    // The enclosing condition requires tripDirection to be none, so another swipe
                    // during a trip is ignored.
                    if (TripHandlerScript.Instance.TripCount == 1 && SegmentsGenerator.Instance.CurrentPlayerCategory != null && SegmentsGenerator.Instance.CurrentPlayerCategory.trippingEnabled)
                    {
                        MenuManager.Instance.hudRef.DisableDust();
                        DataManager.Instance.canShowPauseMenu = false;
                    }
                    // FixedUpdate now replaces the tilt with -1.2, pushing the target beyond the
                    // ±1 tilt range, and triggers player.Trip when the player gets within 0.15 of
                    // it.
                    tripDirection = TripDirections.left;
                }
                break;

            case FingerGestures.SwipeDirection.Right:
                if (allowTurnInput && !GameManager.Instance.RunInAutoMode)
                {
                    TurningDirection = Segment.TurnDirections.Right;
                    turningVector = transform.right;
                }
                if (allowRunOnWallInput && wallSide == RunOnWallTrigger.WallSide.RightSide)
                {
                    if (controller.isGrounded)
                    {
                        player.StartRunOnWall(wallStartPos,wallEndPos);
                        DisableRunOnWallInput();
                    }
                    else
                    {
                        runOnWallQueued = true;
                    }
                }
                else if (controller.isGrounded && !GameManager.Instance.RunInAutoMode && allowTrippingInput && tripDirection == TripDirections.none && SegmentsGenerator.Instance.CurrentPlayerCategory.trippingEnabled)
                {
                    if (TripHandlerScript.Instance.TripCount == 1 && SegmentsGenerator.Instance.CurrentPlayerCategory != null && SegmentsGenerator.Instance.CurrentPlayerCategory.trippingEnabled)
                    {
                        MenuManager.Instance.hudRef.DisableDust();
                        DataManager.Instance.canShowPauseMenu = false;
                    }
                    tripDirection = TripDirections.right;
                }
                break;

            case FingerGestures.SwipeDirection.Up:
                if (controller.isGrounded)
                {
                    // Closed before jumping so that the check below, which sees the player
                    // airborne after Jump's Move, does not store this same swipe as a queued jump.
                    canQueueInputOnJump = false;
                    if (canJump)
                    {
                        player.Jump(false);
                        // player.Jump and this class's Jump are both called; the latter sets the
                        // jump velocity and moves once.
                        Jump();
                        CancelInvoke("AllowToQueueJump");
                        // CancelInvoke first keeps only one pending timer, so rapid swipes restart
                        // the 0.3 s delay instead of stacking.
                        Invoke("AllowToQueueJump", 0.3f);
                    }
                    else
                    {
                        if(jumpEventHandler != null)
                        {
                            jumpEventHandler.BroadcastMessage("Jump", SendMessageOptions.DontRequireReceiver);
                        }
                    }
                }
                else
                {
                	if(jumpEventHandler != null)
                    {
                        jumpEventHandler.BroadcastMessage("Jump", SendMessageOptions.DontRequireReceiver);
                    }
                }

                // While airborne or in any wall-run state, an up swipe becomes the queued input if
                // the window is open, or if it replaces an already queued slide.
                if (!controller.isGrounded || player.currentState.Name == "RunningOnWall" || player.currentState.Name == "StartingRunOnWall" || player.currentState.Name == "EndingRunOnWall")
                {
                    if (canQueueInputOnJump || player.queuedInput == Player.QueuedInputType.Slide)
                    {
                        player.queuedInput = Player.QueuedInputType.Jump;
                        canQueueInputOnJump = false;
                    }
                }

                break;

            case FingerGestures.SwipeDirection.Down:
                // Mirror of the up case: a down swipe in the air or on a wall queues a slide when
                // the window is open or a jump is already queued.
                if ((!controller.isGrounded || player.currentState.Name == "RunningOnWall" || player.currentState.Name == "StartingRunOnWall" || player.currentState.Name == "EndingRunOnWall")
                    && (canQueueInputOnJump || player.queuedInput == Player.QueuedInputType.Jump))
                {
                    player.queuedInput = Player.QueuedInputType.Slide;
                    canQueueInputOnJump = false;
                }
                else if(controller.isGrounded || !canQueueInputOnJump)
                {
                    player.queuedInput = Player.QueuedInputType.None;
                }
                
                // Reached on every down swipe, whether the slide was queued, cleared or neither.
                player.Slide();
                break;
        }
    }

    internal void AllowToQueueJumpInput()
    {
        // Same timer restart as after a jump, for other components that want to reopen the queue
        // window.
        CancelInvoke("AllowToQueueJump");
        Invoke("AllowToQueueJump", 0.3f);
    }

    /// <summary>
    /// Resets the movedirection back to zero
    /// Is called when during a transition the MoveDirection can mess up runtime calculations
    /// </summary>
    internal void ResetMoveDirection()
    {
        moveDirection = Vector3.zero;
    }
    
    /// <summary>
    /// This function is called on jump input
    /// </summary>
    public void Jump()
    {
        // Sets the launch velocity, then moves once right away. This lifts the controller, so the
        // next FixedUpdate does not see it grounded and overwrite moveDirection with plain forward
        // * speed.
        CalculateJumpSpeed();
        controller.Move(moveDirection * Time.deltaTime);
    }

    /// <summary>
    /// Private; no caller in this class references it.
    /// </summary>
    private void SetJumpEventHandler(GameObject jumpGO)
    {
        jumpEventHandler = jumpGO;
    }

    private float CalculateJumpVerticalSpeed()
    {
        // v = sqrt(2gh) reaches jumpHeight under constant gravity: jumpHeight 1 and gravity 30
        // give sqrt(60) ≈ 7.75. It returns 0 while DisableGravity has gravity at 0.
        return Mathf.Sqrt(2 * jumpHeight * gravity);
    }

    /// <summary>
    /// Called at start
    /// </summary>
    private void Awake()
    {
        //Player ID Check always at Awake
        Debug.Log("Player ID : " + this.gameObject.GetInstanceID());

        // Must precede Init, because Init assigns Speed and the Speed setter writes to player.
        player = GetComponent<Player>();
        MaxSpeedTemp = MaxSpeed;
        // The public acceleration field, not this property, is what FixedUpdate adds to
        // wantedSpeed.
        Acceleration = acceleration;
        controller = GetComponent<CharacterController>();

        Init();
    }
    
    /// <summary>
    /// Method to initialize everything at the beginning
    /// </summary>
    internal void Init()
    {
        //Assigning Player Controller
        GameManager.Instance.PlayerController = this;
        // Aligns the player with the segment generator, so every run starts facing the same way as
        // the first segment.
        transform.forward = SegmentsGenerator.Instance.transform.forward;


        //Setting Variables to default
        moveDirection = Vector3.zero;
        // The Speed setter runs with startSpeed, which also sets the animation rate (20 gives
        // 1.1), and wantedSpeed receives the same value.
        wantedSpeed = Speed = startSpeed;
		canQueueInputOnJump = false;
		runOnWallQueued = false;
        forceTiltFactor = 0.0f;
        LevelDistanceScore = 0.0f;
        nextMilestone = 250;
        allowTrippingInput = true;
        tripOnce = false;
        tripDirection = TripDirections.none;
        willTurn = false;
        
        // Init is also reachable from outside as an internal method, so the Player reset is
        // skipped when no Player component was found.
        if(player != null)
        {
            player.Init();
        }
		
		// A boost zeroes camDist, so a restart during a boost restores it from tempCamDist. Before
		// any boost tempCamDist is 0, and a camDist of 0 then stays 0.
		if(Mathf.Approximately(camDist,0f))
		{
			camDist = tempCamDist;
		}

        // Places the target camDist behind the player and 5 units up, as the starting point the
        // per-step camera logic moves from.
        cameraTarget.position = transform.position - transform.forward * camDist;
        cameraTarget.position += Vector3.up * 5.0f;
    }

    /// <summary>
    /// Stop jump input on the controller.
    /// It is used when to make sure there is no random Jumping going on during transitions.
    /// </summary>
    internal void StopJumpInput()
    {
        canJump = false;
    }

    /// <summary>
    /// Allow jump input on the controller.
    /// It is used when to enable jump input after a transition.
    /// </summary>
    internal void AllowJumpInput()
    {
        canJump = true;
    }

    public void ResetTilt()
    {
        tiltVector = Vector3.zero;
    }

    /// <summary>
    /// Compares the truncated distance with nextMilestone every step, so a message fires on the
    /// step whose integer distance equals the milestone. Outside the tutorial this gives 250, 500,
    /// 750, 1000, then 1500, 2000 and so on.
    /// </summary>
    void UpdateMilestone()
    {
        if (!DataManager.Instance.isTutorialOn)
        {
            if (DistanceTravelled > 1f && DistanceTravelled < 1000)
            {
                // Below 1000 m, each hit adds 250; the hit at 750 moves the next milestone to
                // 1000, which the branch below then handles.
                if ((int)DistanceTravelled == nextMilestone)
                {
                    MenuManager.Instance.hudRef.ShowAchievmentMsg((int)DistanceTravelled + "m");
                    nextMilestone += 250;
                }
            }
            else if (DistanceTravelled >= 1000 )
            {
                if ( (int)DistanceTravelled == nextMilestone)
                {
                    MenuManager.Instance.hudRef.ShowAchievmentMsg((int)DistanceTravelled + "m");
                    // From 1000 m on, each hit adds 500.
                    nextMilestone += 500;
                }
            }
        }
    }

    /// <summary>
    /// Runs every active step. Distance is measured from NumberOfTripStartDistance, and each
    /// threshold must be exceeded, not just reached.
    /// </summary>
    void CheckDistanceAchievments()
    {
        // Star-free achievements apply only while this run has collected no coins.
        if (DataManager.Instance.thisRunCoins == 0)
        {
            if (DistanceTravelled - GameManager.Instance.DataForAchievementsProgress.NumberOfTripStartDistance > 1000.0f)
            {
                AchievementManager.Instance.SetAchievmentCompleted("Run 1,000 meters without collecting any stars");
            }
            if (DistanceTravelled - GameManager.Instance.DataForAchievementsProgress.NumberOfTripStartDistance > 2000.0f)
            {
                AchievementManager.Instance.SetAchievmentCompleted("Run 2,000 meters without collecting any stars");
            }
            if (DistanceTravelled - GameManager.Instance.DataForAchievementsProgress.NumberOfTripStartDistance > 4000.0f)
            {
                AchievementManager.Instance.SetAchievmentCompleted("Run 4,000 meters without collecting any stars");
            }
            if (DistanceTravelled - GameManager.Instance.DataForAchievementsProgress.NumberOfTripStartDistance > 8000.0f)
            {
                AchievementManager.Instance.SetAchievmentCompleted("Run 8,000 meters without collecting any stars");
            }
            if (DistanceTravelled - GameManager.Instance.DataForAchievementsProgress.NumberOfTripStartDistance > 10000.0f)
            {
                AchievementManager.Instance.SetAchievmentCompleted("Run 10,000 meters without collecting any stars");
            }
        }
        // The no-tripping achievements apply only while NumberOfTripsWithoutDying is 0.
        if (GameManager.Instance.DataForAchievementsProgress.NumberOfTripsWithoutDying == 0)
        {
            if (DistanceTravelled - GameManager.Instance.DataForAchievementsProgress.NumberOfTripStartDistance > 1000.0f)
            {
                AchievementManager.Instance.SetAchievmentCompleted("Run 1,000 meters without tripping");
            }
            if (DistanceTravelled - GameManager.Instance.DataForAchievementsProgress.NumberOfTripStartDistance > 4000.0f)
            {
                AchievementManager.Instance.SetAchievmentCompleted("Run 4,000 meters without tripping");
            }
            if (DistanceTravelled - GameManager.Instance.DataForAchievementsProgress.NumberOfTripStartDistance > 16000.0f)
            {
                AchievementManager.Instance.SetAchievmentCompleted("Run 16,000 meters without tripping");
            }
        }
    }

    /// <summary>
    /// Order each step: achievements, landing/airborne handling, lateral steering and trips,
    /// gravity, speed ramp, turn or move, distance and score, then the camera. It returns at once
    /// unless GameManager exists, is not paused here, and is playing the game or tutorial.
    /// </summary>
    private void FixedUpdate()
    {
        //Check If the game is not yet started 
        if (GameManager.Instance == null || GameManager.Instance.currentState == null || GameManager.Instance.currentState.Name == "ShowingMenu" || isPaused
            || !(GameManager.Instance.currentState.Name == "playingGame" || GameManager.Instance.currentState.Name == "playingTutorial")) return;
        

        //Update Milestone reach for Achievements.
        UpdateMilestone();
        CheckDistanceAchievments();

        if (controller.isGrounded)
        {
            // A wall run swiped in mid-air starts here on the first grounded step.
            if(runOnWallQueued)
            {
                player.StartRunOnWall(wallStartPos, wallEndPos);
                DisableRunOnWallInput();
                runOnWallQueued = false;
            }
            // Landing discards the accumulated vertical velocity. The gravity line below then adds
            // a small downward part before the Move, e.g. -0.61 at speed 20, gravity 30 and a 0.02
            // s step.
            moveDirection = transform.forward * speed;
            canQueueInputOnJump = false;
            ResetTilt();
        }
        else
        {
            // Keyboard Space inside the queue window marks a jump as queued on the Player.
            if(Input.GetKey(KeyCode.Space) && canQueueInputOnJump)
            {
                player.jumpQueued = true;
                canQueueInputOnJump = false;
            }

            if (GameManager.Instance != null && GameManager.Instance.currentState != null)
            {
                if(GameManager.Instance.currentState.Name == "playingGame" || GameManager.Instance.currentState.Name == "playingTutorial")
                {
                    // Falling more than 20 below the segment centre ends the run: the character is
                    // hidden, the tutorial ends the game, and normal play shows the after-death
                    // menu. The Idle state is exempt.
                    if( transform.position.y < currentSegmentCenter.y - 20 && player.currentState.Name != "Idle")
                    {
                        player.Characters[GameManager.Instance.SelectedPlayerIndex].gameObject.SetActiveRecursively(false);
                        if (DataManager.Instance.isTutorialOn)
                            GameManager.Instance.EndGame();
                        else
                            MenuManager.Instance.AfterDeathMenuShowLogic();
                    }
                }
            }
        }
        
        if (!isPaused)
        {
            // Keeps only the segment centre's coordinate on the sideways axis. Facing +z, right is
            // (1,0,0), so the result is (centre.x, 0, 0).
            Vector3 segmentPos = new Vector3(currentSegmentCenter.x * Mathf.Abs(transform.right.x), 0, currentSegmentCenter.z * Mathf.Abs(transform.right.z));
            
            if(player.currentState != null && (player.currentState.Name == "StartingRunOnWall" || player.currentState.Name == "EndingRunOnWall"))
            {
                // During the wall-run start and end states the previous y is kept, so the centre
                // point does not follow the player's height on the wall.
                playerCenterPos = new Vector3(transform.position.x * Mathf.Abs(transform.forward.x), playerCenterPos.y, transform.position.z * Mathf.Abs(transform.forward.z));
                playerCenterPos = playerCenterPos + segmentPos;
            }
            else
            {
                playerCenterPos = new Vector3(transform.position.x * Mathf.Abs(transform.forward.x), transform.position.y, transform.position.z * Mathf.Abs(transform.forward.z));
                playerCenterPos = playerCenterPos + segmentPos;
            }
            
            deviceTilt = Vector3.zero;
            deviceTilt = Input.acceleration;
            if(tripDirection == TripDirections.none)
            {
                // Scales x by 5, rounds to steps of 0.1 and clamps to ±1: a raw 0.137 becomes
                // 0.685, then 0.7; a raw 0.25 becomes 1.25, then 1.
                deviceTilt.x = Mathf.Round(deviceTilt.x * 5.0f * 10.0f) / 10.0f;
                deviceTilt.x = Mathf.Clamp(deviceTilt.x, -1.0f, 1.0f);
                // Steering stiffens with speed: 3 + speed / 40 * 3, so 4.5 at speed 20 and 6 at
                // speed 40.
                tiltDamping = 3.0f + (((speed / 40.0f) * 3.0f));
            }
            else if(tripDirection == TripDirections.left)
            {
                // A trip forces the target 1.2 path widths to the side and uses strong damping, so
                // the player is pushed past the normal ±1 tilt range quickly.
                deviceTilt.x = -1.2f;
                tiltDamping = 10.0f;
            }
            else
            {
			    deviceTilt.x = 1.2f;
                tiltDamping = 10.0f;
            }
            
            
            float laneCenterCoord = 0;
            // segmentPos keeps only the segment centre's sideways component. A right vector with
            // no x means the sideways axis is z, so the lane offset is applied along z. With
            // pathWidth 0.825, full tilt moves the target 0.825 from the centre.
            if (Mathf.Abs(transform.right.x) < 0.001f)
            {
                // With pathWidth 0.825 and a tilt of 0.7, facing +x with right (0,0,-1), the lane
                // coordinate is centre.z - 0.5775.
                laneCenterCoord = segmentPos.z + deviceTilt.x * pathWidth * transform.right.z;
            }
            else
            {
                laneCenterCoord = segmentPos.x + deviceTilt.x * pathWidth * transform.right.x;
            }

            // Puts the lane coordinate back on the sideways axis; the multipliers zero the other
            // horizontal axis.
            Vector3 playerPosModifiedByTilt = new Vector3(laneCenterCoord * Mathf.Abs(transform.right.x), 0, laneCenterCoord * Mathf.Abs(transform.right.z));
            // Player's coordinate along the travel axis plus its current y, so steering changes
            // only the sideways position.
            Vector3 playerForwardComponent = new Vector3(transform.position.x * Mathf.Abs(transform.forward.x), transform.position.y, transform.position.z * Mathf.Abs(transform.forward.z));

            debugMsg = "deviceTilt" + deviceTilt.x + ", laneCenterCoord: " + laneCenterCoord + ", Segment Center: " + currentSegmentCenter;

            // Lateral steering and trip handling are skipped in the wall-run, Idle and
            // TrippingToDeath states; there a pending trip request is simply dropped.
            if (player.currentState != null && player.currentState.Name != "StartingRunOnWall" && player.currentState.Name != "RunningOnWall" && player.currentState.Name != "EndingRunOnWall" && player.currentState.Name != "Idle" && player.currentState.Name != "TrippingToDeath")
            {


                Vector3 desiredPos = new Vector3(playerPosModifiedByTilt.x + playerForwardComponent.x, playerPosModifiedByTilt.y + playerForwardComponent.y, playerPosModifiedByTilt.z + playerForwardComponent.z);
                // Lerp covers (tiltDamping + forceTiltFactor) * deltaTime of the remaining gap:
                // 4.5 * 0.02 = 0.09, so 9% per step. Lerp clamps the factor at 1.
                transform.position = Vector3.Lerp(transform.position, desiredPos, (tiltDamping + forceTiltFactor) * Time.deltaTime);

                // The trip fires once, when the player is within 0.15 of the pushed-out target and
                // the player category allows tripping.
                if (SegmentsGenerator.Instance.CurrentPlayerCategory.trippingEnabled && !tripOnce && tripDirection != TripDirections.none && Vector3.Distance(transform.position, desiredPos) < 0.15f)
                {
                    player.Trip();
                    tripOnce = true;
                }
                else if (tripDirection != TripDirections.none && tripOnce && Vector3.Distance(transform.position, desiredPos) < 0.1f)
                {
                    tripDirection = TripDirections.none;
                    tripOnce = false;
                }
                else if (!SegmentsGenerator.Instance.CurrentPlayerCategory.trippingEnabled && tripDirection != TripDirections.none && Vector3.Distance(transform.position, desiredPos) < 0.15f)
                {
                    tripOnce = true;
                }
            
		    }
            else
            {
                if (tripDirection != TripDirections.none)
                {
                    tripDirection = TripDirections.none;
                }
            }

            // Skipped while DisableGravity has gravity at 0, which also keeps speed / gravity from
            // dividing by zero.
            if (gravity != 0f)
            {
                // Gravity grows slightly with speed: speed 20 and gravity 30 give 30.67 per
                // second, or 0.613 per 0.02 s step.
                moveDirection.y -= (gravity + speed / gravity) * Time.deltaTime;
            } 

            //Slowly increase speed.
            if (player.currentState != null && player.currentState.Name != "NoJumpToDeath" && player.currentState.Name != "NoSlideToDeath" && player.currentState.Name != "BadJumpToDeath" && player.currentState.Name != "Idle" && player.currentState.Name != "TrippingToDeath")
            {
                if (wantedSpeed < MaxSpeed)
                {
                    // The check comes before the add, so wantedSpeed can end up to one
                    // acceleration above MaxSpeed: 9.8 + 0.5 = 10.3 against a cap of 10.
                    wantedSpeed += acceleration;
                }

                if (Speed != wantedSpeed)
                {
                    // Exponential approach: from 20 toward 30 with damping 2 and a 0.02 s step,
                    // Speed gains 0.4 on this step. Writing Speed also updates the run animation
                    // rate.
                    Speed = Mathf.Lerp(Speed, wantedSpeed, speedDamping * Time.deltaTime);
                }
            }

            //Turn functionality
            if (willTurn)
            {
                // A right vector with no x means travel along x, so the player's x is compared
                // with the turn centre. Facing +x with turnCenter.x 100, a position of 100.3
                // triggers Turn.
                if (Mathf.Abs(transform.right.x) < 0.001f)
                {
                    if ((transform.forward.x >= 0.0f && transform.position.x > turnCenter.x) || (transform.forward.x < 0.0f && transform.position.x < turnCenter.x))
                    {
                        // Turn teleports the player, so no Move happens on the step where the turn
                        // fires.
                        Turn(deviceTilt.x);
                    }
                    else
                    {
                        controller.Move(moveDirection * Time.deltaTime);
                    }
                }
                else
                {
                    if ((transform.forward.z >= 0.0f && transform.position.z > turnCenter.z) || (transform.forward.z < 0.0f && transform.position.z < turnCenter.z))
                    {
                        Turn(deviceTilt.x);
                    }
                    else
                    {
                        controller.Move(moveDirection * Time.deltaTime);
                    }
                }
            }
            else
            {
                controller.Move(moveDirection * Time.deltaTime);
            }

            // Both totals use the nominal speed, so they also grow on steps where the player is
            // blocked or turning.
            distanceTravelled += (speed * Time.deltaTime);

            LevelDistanceScore += (speed * Time.deltaTime * GameManager.Instance.GetMutiplier());
        }

        if (player.currentState != null && cameraTarget != null)
        {
            if (!GameManager.Instance.IsPaused())
            {
                // The camera target stops following during these death animations.
                if (player.currentState.Name != "NoJumpToDeath" && player.currentState.Name != "NoSlideToDeath" && player.currentState.Name != "BadJumpToDeath")
                {
                    UpdateCameraTargetPosition();
                }
            }
        }
    }

    internal void UpdateCameraTargetPosition()
    {
        // camPosAngle 90 gives an interpolation of 1, pointing the camera direction straight up; 0
        // leaves it behind the player.
        float clampedCamPosAngle = Mathf.Clamp(camPosAngle, 0.0f, 90.0f);
        float camInterpolationVal = clampedCamPosAngle / 90.0f;
        // Takes the target's x and z with the player's y, so the direction below is measured level
        // with the player.
        Vector3 newCamTargetPos = new Vector3(cameraTarget.position.x, transform.position.y, cameraTarget.position.z);
		float multiplier = 10f;
		
        if(PowerUpsManager.Instance.IsBoostActivated)
        {
			
            newCamTargetPos = new Vector3(cameraTarget.position.x, transform.position.y, cameraTarget.position.z);
            
            // The FPS point sits at world height FPSCamHeight above the player's x and z.
            float FPSCamHeightDelta = FPSCamHeight - transform.position.y;
            Vector3 FPSCamTargetPoint = new Vector3(transform.position.x, transform.position.y+FPSCamHeightDelta, transform.position.z);
            camPos = FPSCamTargetPoint;
            
             if(!PowerUpsManager.Instance.boostWarningActivated)
            {
            	// Glides from the offset start point to 4 units ahead of the player at 10 units
            	// per second. Over a distance of 8 the fraction reaches 1 after 0.8 s, and Lerp
            	// holds it there afterwards.
            	float distTemp = Vector3.Distance(camPos - camDistVectorInitial, camPos + transform.forward * 4f);
            	float deltaCovered = (Time.time - boostStartTime) * multiplier;
            	float timeFracPassed = deltaCovered / distTemp;
            	camPos = Vector3.Lerp(camPos - camDistVectorInitial, camPos + transform.forward * 4f, timeFracPassed);
            }
            else
            {
            	// In the boost warning phase the camera returns toward its normal
            	// behind-the-player spot at 3 units per second, timed from OnBoostWarningStarted.
            	multiplier = 3f;
            	dir = -transform.forward;
				dir = Vector3.Lerp(dir, transform.up, camInterpolationVal).normalized;
				Vector3 expDir = new Vector3(PlayerCenterPos.x, 0, PlayerCenterPos.z) + dir * camDist;
				float distTemp = Vector3.Distance(cameraTarget.position, expDir);
            	float deltaCovered = (Time.time - boostStartTime) * multiplier;
            	float timeFracPassed = deltaCovered / distTemp;
            	camPos = Vector3.Lerp(cameraTarget.position, expDir, timeFracPassed);
            }
            
        }
        else
        {
            newCamTargetPos = new Vector3(cameraTarget.position.x, transform.position.y, cameraTarget.position.z);
            dir = newCamTargetPos - PlayerCenterPos;
            dir = dir.normalized;
            
            // Nudges the current direction 10% toward straight behind each step, so the camera
            // swings in behind the player gradually after a turn.
            dir = Vector3.Lerp(dir, -transform.forward, 0.1f);
			dir = Vector3.Lerp(dir, transform.up, camInterpolationVal).normalized;
			// The centre point is put at y 0, so the target height comes only from dir.y *
			// camDist; with the angle at 90 the target is camDist straight up.
			camPos = new Vector3(PlayerCenterPos.x, 0, PlayerCenterPos.z) + dir * camDist;
        }
        // While jumping, the target keeps its height and only follows in x and z.
        if(GameManager.Instance.Player.currentState.Name == "Jumping")
        {
            cameraTarget.position = new Vector3(camPos.x, cameraTarget.position.y, camPos.z);
        }
        else
        {
            cameraTarget.position = camPos;
        }
    }

    public void OnBoostStarted()
    {
        // Saves camDist for later restoration and then zeroes it, because the boost camera works
        // from the FPS point instead.
        tempCamDist = camDist;
        boostStartTime = Time.time;
        Vector3 expPos = new Vector3(PlayerCenterPos.x, 0, PlayerCenterPos.z);
        // Offset from the current target to the player's ground-level centre; the boost glide
        // subtracts it from the FPS point to get its start.
        camDistVectorInitial = expPos - cameraTarget.position;
        camDist = 0f;
    }

    public void OnBoostWarningStarted()
    {
        // Restores the normal distance and restarts the glide clock for the warning-phase return.
        camDist = tempCamDist;
        boostStartTime = Time.time;
    }

    public void OnBoostEnded()
    {
    }

    private void UpdateSegmentInfo(Vector3 segmentCenter)
    {
        // Sets the centre used for lateral steering, fall-death height and Turn placement;
        // RepositionPlayerForRessurection calls it for turn falls.
        currentSegmentCenter = segmentCenter;
    }

    public Vector3 GetSegmentCenter()
    {
        return currentSegmentCenter;
    }

    /// <summary>
    /// Internal method to calculate the jump velocity for the Jump function
    /// </summary>
    private void CalculateJumpSpeed()
    {
        float baseRunningSpeed = Speed;

        // Up plus forward, e.g. 7.75 up and 20 forward at speed 20. This replaces the whole
        // moveDirection, so any vertical velocity from before is lost.
        moveDirection = transform.up * CalculateJumpVerticalSpeed() + (transform.forward * baseRunningSpeed);
    }

    /// <summary>
    /// This function is called during a transition, when the player cannot turn.
    /// It stops all turning input for the player.
    /// </summary>
    private void DisableTurnInput()
    {
        allowTurnInput = false;
    }

    /// <summary>
    /// Enables turn input and increments the SegmentsCross with the number given
    /// </summary>
    /// <param name="turningSegment"></param>
    private void AllowTurnInput(bool turningSegment)
    {
        // The argument sets allowTurnInput directly, so false blocks turning, and every call
        // counts one more crossed segment.
        allowTurnInput = turningSegment;
        ++SegmentsCrossed;
    }

    /// <summary>
    /// Automatic turn function called by TurnTriggerScript on the segments.
    /// </summary>
    /// <param name="direction"></param>
    private void AutoTurn(Segment.TurnDirections direction)
    {
        if (direction == Segment.TurnDirections.Right)
        {
            TurningDirection = Segment.TurnDirections.Right;
            turningVector = transform.right;
        }
        else if (direction == Segment.TurnDirections.LeftOrRight)
        {
            // The integer overload excludes the maximum, so this returns -1 or 0: -1 turns right
            // and 0 turns left, each with equal chance.
            int dir = UnityEngine.Random.Range(-1, +1);
            if(dir < 0)
            {
                TurningDirection = Segment.TurnDirections.Right;
                turningVector = transform.right;
            }
            else
            {
                TurningDirection = Segment.TurnDirections.Left;
                turningVector = -transform.right;
            }
        }
        else if (direction == Segment.TurnDirections.Left)
        {
            TurningDirection = Segment.TurnDirections.Left;
            turningVector = -transform.right;
        }
    }

    /// <summary>
    /// Arms a deferred turn; FixedUpdate calls Turn once the player passes this position.
    /// </summary>
    public void ActivateTurn1(Vector3 position)
    {
        willTurn = true;
        turnCenter = position;
    }

    /// <summary>
    /// To activate turn for the player the Turn function is called with the center point of the turn
    /// </summary>
    /// <param name="position"></param>
    public void ActivateTurn(Vector3 position)
    {
        allowTurnInput = false;
        // Turns in place without repositioning. Without a requested direction, or while Falling or
        // TrippingToDeath, it only clears the turn state.
        if (turningVector != Vector3.zero && (player.currentState.Name != "Falling" && player.currentState.Name != "TrippingToDeath"))
        {
            // The local speed is the controller's actual speed including its vertical part: a
            // velocity of (0,-3,4) gives 5, all of which is redirected forward.
            float speed = controller.velocity.magnitude;
            moveDirection = Vector3.zero;

            // The controller is disabled while the transform is set directly and re-enabled
            // afterwards, so the change is made on the transform instead of through Move.
            controller.enabled = false;
            transform.forward = turningVector;
            controller.enabled = true;
             
            moveDirection = transform.forward * speed;
        }
        // Cleared whether or not the turn happened, so a missed request does not carry over to the
        // next corner.
        turningVector = Vector3.zero;
        turningDirection = Segment.TurnDirections.None;
        willTurn = false;
    }

    /// <summary>
    /// The turn function called by TurnTriggerScript.
    /// </summary>
    public void Turn(float inTilt)
    {
        // Snaps the player to the turn centre, faces turningVector, then rebuilds the position. It
        // keeps the turn centre's coordinate along the new travel axis and places the sideways
        // coordinate at the segment centre plus inTilt * pathWidth.
        allowTurnInput = false;
        if (turningVector != Vector3.zero && (player.currentState.Name != "Falling" ))
        {
            float speed = controller.velocity.magnitude;
            moveDirection = Vector3.zero;

            controller.enabled = false;
            transform.position = new Vector3(turnCenter.x, transform.position.y, turnCenter.z);

            transform.forward = turningVector;
            // Recomputed after the rotation, so the sideways axis is the new one: after turning to
            // face +z, right is +x and the offset goes on x.
            Vector3 segmentPos = new Vector3(currentSegmentCenter.x * Mathf.Abs(transform.right.x), 0, currentSegmentCenter.z * Mathf.Abs(transform.right.z));
            Vector3 segmentPosModdedByTilt = new Vector3(segmentPos.x + inTilt * pathWidth * transform.right.x, 0, segmentPos.z + inTilt * pathWidth * transform.right.z );

            // Zeroes the sideways coordinate before the segment offset is added. Facing +z at (5,
            // y, 7) this gives (0, y, 7), and the tilt-shifted centre then supplies x.
            transform.position = new Vector3(transform.position.x * Mathf.Abs(transform.forward.x), transform.position.y, transform.position.z * Mathf.Abs(transform.forward.z));
            transform.position += segmentPosModdedByTilt;

            controller.enabled = true;
            moveDirection = transform.forward * speed;
        }
        turningVector = Vector3.zero;
        turningDirection = Segment.TurnDirections.None;
        willTurn = false;
    }

    private void Pause()
    {
        isPaused = true;
    }

    private void Unpause()
    {
        isPaused = false;
    }

public void Die(object deathObject, bool showSmoke = true)
{   
	// Does nothing outside the HUD menu state, so a second hit while a death or resurrection menu
	// is showing is ignored.
	if(MenuManager.Instance == null || MenuManager.Instance.currentMenuState != MenuStates.HUD)
        return;

    runOnWallQueued = false;
    //To load the direct After Death Menu
    DataManager.Instance.canShowPauseMenu = false;

    //Just Added for disable dust on Death.
    MenuManager.Instance.hudRef.DisableDust();

    //Deactivat the Trip
    TripHandlerScript.Instance.Reset();

    //Reset shadows for destroyed platforms
    Shadow.Instance.gameObject.SetActiveRecursively(false);

   
    //Disable Player Input
    enablePlayerInput = false;

    //Disable player's power boost effect
    if (MenuManager.Instance.hudRef != null)
    {
        // Boost indicators are hidden only when they exist and are active.
        if (MenuManager.Instance.hudRef.boostSprite != null && MenuManager.Instance.hudRef.boostSprite.active)
        {
            MenuManager.Instance.hudRef.boostSprite.SetActiveRecursively(false);
        }
        if (MenuManager.Instance.hudRef.megaBoostSprite != null && MenuManager.Instance.hudRef.megaBoostSprite.active)
        {
            MenuManager.Instance.hudRef.megaBoostSprite.SetActiveRecursively(false);
        }
    }

    //Flurry death event
    if (DataManager.Instance.isTutorialOn)
    {
        PluginsManager.Flurry_LogEvent("Death_Level:" + "Tutorial");
        Debug.Log("Flurry: Apsalar:GamePlay_LevelStarted:Death_Level:"+"Tutorial");
    }
    else
    {
       PluginsManager.Flurry_LogEvent("Death_Level:" + DifficultyManager.Instance.currentLevel.LevelName);
    }

    if (TripHandlerScript.Instance != null)
    {
        TripHandlerScript.Instance.Reset();
    }
    
    
    // Without resurrection, power-ups are cleared and the death animation below is chosen. With
    // it, the branch below pauses, hides the character and schedules a respawn, then returns.
    if (PowerUpsManager.Instance.IsRessurectionActivated == false)
    {
        PowerUpsManager.Instance.ClearAll();
        this.deathObject = deathObject as GameObject;
    }
    //Ressurection Power-Up Code
    else
    {
        runOnWallQueued = false;
        allowTurnInput = false;
        tripDirection = TripDirections.none;
        this.deathObject = deathObject as GameObject;
        
        // The resurrection is consumed, and a 0.5 s invisibility is granted so the player cannot
        // die again at once.
        PowerUpsManager.Instance.CancelPickedPowerUp(PowerUpTypes.Ressurection);
        //Unpause the game if it is paused due to turn failed death
        GameManager.Instance.UnpauseGame();
        
        //Make player invincible for initial 0.5 Seconds, so the player does not die again.
        PowerUpsManager.Instance.PickedPowerUp(PowerUpTypes.Invisibility,0.5f);
        
        //Hide the player Like original logic: (previous death code)
        player.Characters[GameManager.Instance.SelectedPlayerIndex].gameObject.SetActiveRecursively(false);
        
        //Pause the game before Running the Animation
        GameManager.Instance.PauseGame(); 
        
        //deathSmoke 
        if(deathSmokePrefab != null && showSmoke)
        {
            // The smoke is placed at the screen centre, at a depth equal to the camera-to-player
            // distance.
            Vector3 dustPos =  Camera.mainCamera.ScreenToWorldPoint(new Vector3(Screen.width/2,Screen.height/2,Vector3.Distance(Camera.mainCamera.transform.position,transform.position)));
            Instantiate(deathSmokePrefab, dustPos,Quaternion.identity);
        }

        //Call reposition player
       if(showSmoke)
            Invoke("RepositionPlayerForRessurection", 3f);
       else
        	 Invoke("RepositionPlayerForRessurection", 0.1f);
        return;
    }

    //Decide on the player's death animation based on the Avoidance Action of the Obstacle
    Obstacle obstacle = ((GameObject)deathObject).GetComponent<Obstacle>();
    if (obstacle != null && obstacle.mainActionForDeathAnimation != Obstacle.ObstacleAvoidanceActions.None)
    {
        //Activate the relevant death animation based on the delta it was mentioned in the Obstacle and not the type of obstacle.
        switch (obstacle.mainActionForDeathAnimation) 
        {
            // Jump obstacle: if the player was not in the Jumping state, the not-jump death plays;
            // if the player jumped but still hit it, the bad-jump death plays.
            case Obstacle.ObstacleAvoidanceActions.Jump:
                //Not jump death
                if (player.currentState.Name != "Jumping")
                {
                    player.DieForNotJumping();
                }
                //Bad Jump Death Animation
                else
                {
                    player.DieForBadJump();
                }
                EnemiesHandlerScript.Instance.Reset();
                break;
            
            //Check during jump or run
            case Obstacle.ObstacleAvoidanceActions.JumpOrSlide:


                // Running means the player did not jump and Jumping means a bad jump; any other
                // state, such as sliding, hides the character and goes straight to the end of game
                // or the death menu.
                if (player.currentState.Name == "Running")
                {
                    player.DieForNotJumping();
                }
                else if (player.currentState.Name == "Jumping")
                {
                    player.DieForBadJump();
                }
                else
                {
                    player.Characters[GameManager.Instance.SelectedPlayerIndex].gameObject.SetActiveRecursively(false);
                    //To Load Level is completed menu if obstacle is hit at the end, incase of tutorial
                    if (DataManager.Instance.isTutorialOn)
                        GameManager.Instance.EndGame();
                    else 
                    	MenuManager.Instance.AfterDeathMenuShowLogic();
                }
                    EnemiesHandlerScript.Instance.Reset();
                    break;
            
            
            case Obstacle.ObstacleAvoidanceActions.Slide:
                // Slide obstacle: not sliding plays the slide-miss death; being hit while sliding
                // goes to the menu, or to a respawn if resurrection is active.
                if (player.currentState.Name != "Sliding")
                {
                    player.DieForNotSliding();
                }
                else
                {
                	if(PowerUpsManager.Instance.IsRessurectionActivated)
                    {
                    	RepositionPlayerForRessurection();
                    }
                    else
                    {
                    player.Characters[GameManager.Instance.SelectedPlayerIndex].gameObject.SetActiveRecursively(false);
                    //To Load Level is completed menu if obstacle is hit at the end, incase of tutorial
                    if (DataManager.Instance.isTutorialOn)
                        GameManager.Instance.EndGame();
                    else MenuManager.Instance.AfterDeathMenuShowLogic();
                    }
                }
                EnemiesHandlerScript.Instance.Reset();
                break;

            default:
                if(PowerUpsManager.Instance.IsRessurectionActivated)
                {
                    RepositionPlayerForRessurection();
                }
                else
                {
                    player.Characters[GameManager.Instance.SelectedPlayerIndex].gameObject.SetActiveRecursively(false);
                    //To Load Level is completed menu if obstacle is hit at the end, incase of tutorial
                    if (DataManager.Instance.isTutorialOn)
                        GameManager.Instance.EndGame();
                    else MenuManager.Instance.AfterDeathMenuShowLogic();
                }
                break;
                
        }
        //Flurry death manner event (If died due to Obstacle)
        PluginsManager.Flurry_LogEvent("Death_Manner:" + "Obstacle");
        Debug.Log("Flurry: Apsalar:GamePlay_LevelStarted:Death_Level:"+"Obstacle");
    }
    else if (((GameObject)deathObject).GetComponent<DeathTrigger>() != null)
    {
        // Death triggers play a fall with the trigger's deadDrop setting.
        player.Fall(((GameObject)deathObject).GetComponent<DeathTrigger>().deadDrop);
        //Flurry death manner event (If died due to falling at the level drop)
        PluginsManager.Flurry_LogEvent("Death_Manner:" + "Falling");
        Debug.Log("Flurry: Apsalar:GamePlay_LevelStarted:Death_Manner:"+"Falling");
        EnemiesHandlerScript.Instance.Reset();
    }
    else if (((GameObject)deathObject).GetComponent<TripHandlerScript>() != null)
    {
        // Hits from the trip handler play the trip death together with death dust on the HUD.
        GameManager.Instance.Player.TripToDie();
        MenuManager.Instance.hudRef.ShowDust(DustCategories.OnDeath);
        //Flurry death manner event
        PluginsManager.Flurry_LogEvent("Death_Manner:" + "TripDeath");
        Debug.Log("Flurry: Apsalar:GamePlay_LevelStarted:Death_Level:TripDeath");
    }
    else
    {
        // Any other object respawns with resurrection active, or falls back to the trip death.
        if(PowerUpsManager.Instance.IsRessurectionActivated)
        {
            RepositionPlayerForRessurection();
        }
        else
        {
            GameManager.Instance.Player.TripToDie();
        }
        EnemiesHandlerScript.Instance.Reset();
    }
    
}

    public void RessurectAfterDeath()
    {
        // Grants a 30 s resurrection and reruns Die with the stored object and no smoke. Die must
        // find the HUD state again and takes the resurrection branch, which repositions after 0.1
        // s.
        PowerUpsManager.Instance.PickedPowerUp(PowerUpTypes.Ressurection, 30f);
        Die(deathObject,false);
    }

    internal void RepositionPlayerForRessurection()
    {
        EnemiesHandlerScript.Instance.Reset();

        //Speed Reduce
        Speed -= 7;
        if (Speed < 15)
            Speed = 15;

        Debug.Log("RepositionPlayerForRessurection::PlayerPos: " + transform.position + ", forward: " + transform.forward);
        
        //Check type of Death Trigger
        if (deathObject != null && deathObject.GetComponent<Obstacle>() != null)
        {
            Debug.Log("Death By Obstacles");
            // The obstacle must be a direct child of a Segment; its parent's Segment supplies the
            // pivot and next points.
            Segment deathSegment = deathObject.transform.parent.GetComponent<Segment>();
            Debug.Log("deathObject::Segment: " + deathSegment.gameObject.name + ", " + deathSegment.transform.position);
            
            Vector3 spawnPos = GetNearestPointOnSegment(deathSegment);
            
            if(deathSegment.Pivot != null)
            {
            	Debug.Log("Pivot not null: "+ deathSegment.Pivot.position);
            	
            	// Within 3 units of the pivot the player respawns 2 above it; otherwise 2 above
            	// the segment's first next point. Either way the player faces from the pivot
            	// toward that point.
            	if(Vector3.Distance(deathSegment.Pivot.position, spawnPos) < 3f)
            	{
            		//Respawn at pivot
            		Debug.Log("Respawning at pivot");
            		spawnPos = deathSegment.Pivot.position + Vector3.up * (3f - 1f);
            		transform.forward = (deathSegment.NextSegmentPoints[0].position - deathSegment.Pivot.position).normalized;
            		Debug.Log("Pivot is not null ::spawnPos: "+ spawnPos + ", "+ transform.forward);
            	}
            	else
            	{
            		//Respwan ahead of pivot
            		Debug.Log("Respawning ahead of pivot");
            		transform.forward = (deathSegment.NextSegmentPoints[0].position - deathSegment.Pivot.position).normalized;
            		spawnPos = deathSegment.NextSegmentPoints[0].position + Vector3.up * (3f - 1f);
            	}
            }
            else
            {
            	Debug.Log("deathObject::spawnPos: " + spawnPos);
            	Debug.Log("RepositionPlayerForRessurection::nextpoint: " + deathSegment.NextSegmentPoints[0].position +", segmentPos: "+ deathSegment.transform.position);
            	
            	transform.forward = (deathSegment.NextSegmentPoints[0].position - deathSegment.transform.position).normalized;
            	Debug.Log("RepositionPlayerForRessurection::forward: " + transform.forward);
            	
            	// Without a pivot, the player faces from the segment origin toward its first next
            	// point and respawns 4 units further along that direction.
            	spawnPos = spawnPos+ transform.forward * (3f + 1f);
            }

            Debug.Log("RepositionPlayerForRessurection::spawnPos: " + spawnPos);
            player.Ressurect(spawnPos);
        }
        else if (deathObject != null &&  deathObject.GetComponent<DeathTrigger>() != null)
        {
            Debug.Log("Death By Death Triggers");
            DeathTrigger deathGO = deathObject.GetComponent<DeathTrigger>();
            Player.DeathType deathType = deathGO.deathType;
            Segment deathSegment = deathGO.transform.parent.GetComponent<Segment>();
            
            switch (deathType)
            {
                case Player.DeathType.FallDeath:
                    Debug.Log("Death Type FallDeath");
                    // Respawns 1 above the nearest point, which itself is 2 above the segment,
                    // unless the pivot rule below moves it.
                    Vector3 spawnPos = GetNearestPointOnSegment(deathSegment,false) + Vector3.up * 1f;
                    
                    if(deathSegment.Pivot != null)
                    {
                    	Debug.Log("Pivot not null: "+ deathSegment.Pivot.position);
            	
            			if(Vector3.Distance(deathSegment.Pivot.position, spawnPos) < 3f)
            			{
            				//Respawn at pivot
            				Debug.Log("Respawning at pivot");
            				spawnPos = deathSegment.Pivot.position + Vector3.up * 1f;
            				transform.forward = (deathSegment.NextSegmentPoints[0].position - deathSegment.Pivot.position).normalized;
            				// The camera and its target are moved to the player minus 5 times the
            				// absolute forward components, e.g. 5 toward -x when forward is
            				// (1,0,0).
            				Camera.mainCamera.transform.position = cameraTarget.position = transform.position - new Vector3(Mathf.Abs(transform.forward.x), Mathf.Abs(transform.forward.y), Mathf.Abs(transform.forward.z))*5f;
            			}
            			else
            			{
            				//Respwan ahead of pivot
            				Debug.Log("Respawning ahead of pivot");
            				transform.forward = (deathSegment.NextSegmentPoints[0].position - deathSegment.Pivot.position).normalized;
            				spawnPos = deathSegment.NextSegmentPoints[0].position + Vector3.up * (3f - 1f);
            			}
                    }
                    
                    player.Ressurect(spawnPos);
                    break;

                case Player.DeathType.FallInGap:
                    Debug.Log("Death Type FallInGap");
                    spawnPos = GetNearestPointOnSegment(deathSegment,false) + Vector3.up * 1f;
            	
            			if(deathSegment.Pivot != null && Vector3.Distance(deathSegment.Pivot.position, spawnPos) < 3f)
            			{
            				//Respawn at pivot
            				spawnPos = deathSegment.Pivot.position + Vector3.up * 1f;
            				transform.forward = (deathSegment.NextSegmentPoints[0].position - deathSegment.Pivot.position).normalized;
            				Camera.mainCamera.transform.position = cameraTarget.position = transform.position - new Vector3(Mathf.Abs(transform.forward.x), Mathf.Abs(transform.forward.y), Mathf.Abs(transform.forward.z))*5f;
            			}
                    player.Ressurect(spawnPos);
                    break;
                    
                case Player.DeathType.HitObstacleDeath:
                    Debug.Log("Death Type HitObstacleDeath");
                    // Hit-obstacle deaths pass avoidObstacle so the respawn point is shifted 4
                    // units along the axis of travel.
                    spawnPos = GetNearestPointOnSegment(deathSegment,true) + Vector3.up * 1f;
            	
            			if(deathSegment.Pivot != null && Vector3.Distance(deathSegment.Pivot.position, spawnPos) < 3f)
            			{
            				//Respawn at pivot
            				spawnPos = deathSegment.Pivot.position + Vector3.up * 1f;
            				transform.forward = (deathSegment.NextSegmentPoints[0].position - deathSegment.Pivot.position).normalized;
            				Camera.mainCamera.transform.position = cameraTarget.position = transform.position - new Vector3(Mathf.Abs(transform.forward.x), Mathf.Abs(transform.forward.y), Mathf.Abs(transform.forward.z))*5f;
            			}
                    player.Ressurect(spawnPos);
                    break;
                case Player.DeathType.FallAtTurn:
                    Debug.Log("Death Type FallAtTurn");
                    
                    // Turn falls carry over the speed at death and clear every pending turn.
                    Vector3 vel = controller.velocity;
                    float speedAtDeath = vel.magnitude;
                    moveDirection = Vector3.zero;
                    allowTurnInput = false;
                    turningVector = Vector3.zero;
                    turningDirection = Segment.TurnDirections.None;
                    
                    
                    // This case reads deathSegment.Pivot with no null check, so triggers using
                    // FallAtTurn must sit on a segment that has a pivot.
                    spawnPos = deathSegment.Pivot.position + Vector3.up * 1f;       
                    // The centre becomes the pivot collider's centre so steering after the respawn
                    // is measured from the corner.
                    UpdateSegmentInfo(deathSegment.Pivot.collider.bounds.center);
                    
                    transform.forward = deathSegment.NextSegmentPoints[0].forward;
                    moveDirection = transform.forward * speedAtDeath;
                    
                    Camera.mainCamera.transform.position = cameraTarget.position = transform.position - new Vector3( Mathf.Abs(transform.forward.x), Mathf.Abs(transform.forward.y), Mathf.Abs(transform.forward.z))*5f;
                    
                    // On forked segments, RightTurn selects path 1 and any other segment type
                    // selects path 0.
                    if(deathSegment.NextSegmentPoints.Count > 1)
                    {
                    	if(deathSegment.segmentType == Segment.SegmentTypes.RightTurn)
                    	{
                    		SegmentsGenerator.Instance.ChoosePath(1);
                    	}
                    	else
                    	{
                    		SegmentsGenerator.Instance.ChoosePath(0);
                    	}
                    }
                    
                    player.Ressurect(spawnPos);
                    break;
            }
        }
        else if (deathObject != null && deathObject.GetComponent<TripHandlerScript>() != null)
        {
            Debug.Log("Death by Enemies");
            // Respawns at the current centre-line point, with no change of direction.
            Vector3 spawnPos = PlayerCenterPos;
            player.Ressurect(spawnPos);
        }
        else
        {
            Debug.LogError("Unknown Death Scenario!");
        }
    }

    /// <summary>
    /// Method used to get the nearest point when player death happens on a segment and needs to be revived
    /// </summary>
    /// <param name="segment"></param>
    /// <returns></returns>
    private Vector3 GetNearestPointOnSegment(Segment segment, bool avoidObstacle = false)
    {
        Vector3 spawnPos;
        spawnPos = transform.position;
        Debug.Log("GetNearestPointOnSegment::spawnPos at PlayerPos: " + spawnPos);
        // Keeps the player's coordinate along its main horizontal axis and takes the segment's
        // sideways coordinate, 2 above the segment origin. Facing +x at (50,1,10) with the segment
        // at (40,0,12), this gives (50,2,12).
        if (Mathf.Abs(transform.forward.x) > 0.5f)
        {
            spawnPos = new Vector3(spawnPos.x, segment.transform.position.y+2.0f, segment.transform.position.z);
            if (avoidObstacle)
            {
                // The avoidObstacle shift is always toward the positive axis, whichever way the
                // player faces: the example above becomes (54,2,12).
                spawnPos += new Vector3(4f, 0f, 0f);
            }
        }
        else
        {
            spawnPos = new Vector3(segment.transform.position.x, segment.transform.position.y+2.0f, spawnPos.z);
            if (avoidObstacle)
            {
                spawnPos += new Vector3(0f, 0f, 4f);
            }
        }
        Debug.Log("GetNearestPointOnSegment::spawnPos: " + spawnPos);
        return spawnPos;
    }

    /// <summary>
    /// Function that tells whether the the player is grounded
    /// </summary>
    /// <returns></returns>
    internal bool IsGrounded()
    {
        return controller.isGrounded;
    }
    /// <summary>
    /// Increases the maximum and wanted speed for the player by the boost value
    /// </summary>
    /// <param name="speedBoost"></param>
    internal void ActivateTurboSpeed(int speedBoost)
    {
        // Saves the current target speed so DeactivateTurboSpeed can restore it later.
        speedAtTurbo = wantedSpeed;

        PowerUpEffectManager.instance.ActivatePowerUp(PowerUpTypes.TurboRun);
        player.RunAnimationSpeed = 2.2f;
        wantedSpeed = Speed = speedBoost;
        
        //Play Fire Speed Loop sound on Turbo Run Powerup
        SoundsManager.Instance.StopSound(SoundsManager.LevelSoundsEnum.FireSpeedLoop);
        // The loop is stopped before being played, so repeated activations do not layer copies of
        // it.
        SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.FireSpeedLoop, true);
    }

    /// <summary>
    /// Decreases the maximum and wanted speeds for the player by the boost value
    /// </summary>
    /// <param name="speedBoost"></param>
    internal void DeactivateTurboSpeed(int speedBoost)
    {
        wantedSpeed = speedAtTurbo;
        // Drops Speed to 10 below the saved target but never below startSpeed: saved 35 gives 25
        // and saved 25 gives 20. FixedUpdate then lerps Speed back up to wantedSpeed.
        Speed = (speedAtTurbo-10) < startSpeed ? startSpeed : (speedAtTurbo-10);
        speedAtTurbo = 0;
        
        player.RunAnimationSpeed = 1.0f;
    }

    /// <summary>
    /// Decreases the wanted speed for the player.
    /// Used when the warning time for boosts run out
    /// </summary>
    /// <param name="speedBoost"></param>
    private void TurboSpeedWarningSpeed(int speedBoost)
    {
        // Halves the target speed, e.g. a boost of 40 gives 20, and FixedUpdate eases Speed down
        // toward it.
        wantedSpeed = speedBoost * 0.5f;

        //Invisibility Powerup raises turbo warning indicator, so block it temporarily
        if(!PowerUpsManager.Instance.IsInvisibilityActivated)
        {
            SegmentsGenerator.Instance.BroadcastMessage("TurboRunWarning", SendMessageOptions.DontRequireReceiver);
        }

        player.SetNormalSpeedTurboRun();

        PowerUpEffectManager.instance.TogglePowerUp(PowerUpTypes.TurboRun);
    }


    /// <summary>
    /// Shows the camoflaged image for the player
    /// </summary>
    internal void InvisibilityWarning()
    {
        //Boost powerup raises flash indicator
        if(!PowerUpsManager.Instance.IsBoostActivated)
        {
            // The warning is broadcast through the segment generator unless a boost is active.
            SegmentsGenerator.Instance.BroadcastMessage("TurboRunWarning", SendMessageOptions.DontRequireReceiver);
        }
        PowerUpEffectManager.instance.TogglePowerUp(PowerUpTypes.Invisibility);
    }

    /// <summary>
    /// Sets the jump height depending on the player category and also the jump animation
    /// </summary>
    /// <param name="height"></param>
    public void SetJumpHeight(float height)
    {
        // Takes effect on the next jump, because CalculateJumpVerticalSpeed reads jumpHeight at
        // jump time.
        jumpHeight = height;
        player.AdjustJumpAnimationSpeed(height);
    }

    /// <summary>
    /// Sets a boolean to denote whether to reduce the player's jump speed or not.
    /// </summary>
    /// <param name="b"></param>
    internal void ReduceJumpSpeed(bool b)
    {
        doReduceJumpSpeed = b;
    }

    /// <summary>
    /// To disable player input to trip.
    /// Should be called by SegmentGenerator at the end of each trip
    /// </summary>
    internal void DisableTrippingInput()
    {
        allowTrippingInput = false;
    }

    internal void EnableTrippingInput()
    {
        allowTrippingInput = true;
    }

    /// <summary>
    /// To disable gravity on the player
    /// </summary>
    internal void DisableGravity()
    {
        // Zero gravity makes FixedUpdate skip gravity and makes the jump launch speed 0 until
        // EnableGravity runs.
        gravity = 0;
    }

    /// <summary>
    /// To enable gravity after disabling it
    /// </summary>
    internal void EnableGravity()
    {
        // Restores from GravitySetting, which is at least 10, rather than from the inspector value
        // of gravity.
        gravity = GravitySetting;
    }

    internal void EnableRunOnWallInput(RunOnWallTrigger.WallSide wallSide, Vector3 runStartPos, Vector3 runEndPos)
    {
        // Stores the side and endpoints; the next swipe toward that side starts the wall run.
        this.wallSide = wallSide;
        wallEndPos = runEndPos;
        wallStartPos = runStartPos;
        allowRunOnWallInput = true;
    }

    internal void DisableRunOnWallInput()
    {
        allowRunOnWallInput = false;
    }

    internal void SetCameraAccordingToJump()
    {
    }

    internal void ApplyPlayerSettings(DifficultyLevel.PlayerSettings settings)
    {
        if (settings != null)
        {
            // Only takes effect when the level's cap is at most 40 and the current MaxSpeed is at
            // least 15; with MaxSpeed below 15, such as the default 10, nothing changes.
            if (settings.MaxSpeed <= 40 && MaxSpeed >= 15)
            {
                if (settings.MaxSpeed < MaxSpeed) //Equals is not counted because we already are at a higher speed
                {
                    // Lowering the cap also drops wantedSpeed to it (30 to 25 sets both to 25).
                    // Raising it (to 35) only moves the cap, and the ramp climbs on from there.
                    wantedSpeed = MaxSpeed = settings.MaxSpeed;
                    
                }
                else
                {
                    MaxSpeed = settings.MaxSpeed;
                }
            }
        }
    }
}
