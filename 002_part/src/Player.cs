using UnityEngine;

/// <summary>
/// The state and animation side of the player, beside PlayerController on the "Player" object.
/// PlayerController moves the CharacterController; this keeps the state that the game compares
/// by name, plays the character's clips, counts jumps, turns and slides for the objectives, and
/// passes swipes to PlayerController and taps to the shuriken.
/// </summary>
public class Player : StateImplementor
{
	public enum DeathType
	{
		FallDeath,
		HitObstacleDeath,
		FallInGap,
		FallAtTurn
	}

	public enum QueuedInputType
	{
		None,
		Jump,
		Slide
	}

	public PlayerCharacter[] Characters;
	public GameObject shurikenPrefab;
	/// <summary>
	/// How far ahead a tap looks for a vase to throw at.
	/// </summary>
	public float shurikenRange = 40f;
	public float shurikenBlockTime = 0.5f;

	// Clip names on the character's Animation.
	public string idleClip = "idle", runClip = "run", jumpClip = "jump", slideClip = "slide", tripClip = "trip", fallClip = "fall", runOnWallClip = "runOnWall";
	public string noJumpDeathClip = "deathNoJump", badJumpDeathClip = "deathBadJump", noSlideDeathClip = "deathNoSlide", tripDeathClip = "deathTrip";

	public QueuedInputType queuedInput = QueuedInputType.None;
	public bool jumpQueued;
	public float SingleTapTime;
	public float RunAnimationSpeed = 1f;

	private State idle, running, jumping, sliding, falling, startingRunOnWall, runningOnWall, endingRunOnWall;
	private State noJumpToDeath, badJumpToDeath, noSlideToDeath, trippingToDeath;
	private PlayerController controller;
	private CharacterController body;
	private float standingHeight;
	private Vector3 standingCenter;

	private float stateTime, stateLength;
	private bool paused, dead, gravityOff, trickJump;
	private float shurikenBlockedUntil;
	private float jumpAnimationSpeed = 1f;
	private string trickJumpClip;
	private Vector3 obstacleWorldPos, wallPoint, wallEnd, lastForward;
	private Segment pivotSegment;

	public float distanceTravelled
	{
		get { return controller.DistanceTravelled; }
	}

	private PlayerCharacter Character
	{
		get { return Characters[GameManager.Instance.SelectedPlayerIndex]; }
	}

	public Material PlayerMaterial
	{
		get { return Character.PlayerMaterial; }
	}

	public GameObject PlayerBoostFireGO
	{
		get { return Character.boostFireObj; }
	}

	public ParticleAtrractor MagnetParticlesScript
	{
		get { return Character.magnetParticleScript; }
	}

	private Animation Anim
	{
		get { return Characters != null && Characters.Length > 0 ? Character.animation : null; }
	}

	private HUDMenuScript Hud
	{
		get { return MenuManager.Instance != null ? MenuManager.Instance.hudRef : null; }
	}

	/// <summary>
	/// The objective counters are kept outside the tutorial only.
	/// </summary>
	private bool Counting
	{
		get { return GameManager.Instance.currentState != null && GameManager.Instance.currentState.Name != "playingTutorial"; }
	}

	protected override void Awake()
	{
		Setup();
	}

	/// <summary>
	/// Runs once, from Awake or from the first Init (PlayerController's Awake may come first).
	/// </summary>
	private void Setup()
	{
		controller = GetComponent<PlayerController>();
		body = GetComponent<CharacterController>();
		if (idle != null)
			return;

		standingHeight = body.height;
		standingCenter = body.center;
		GameManager.Instance.Player = this;
		GameManager.Instance.PlayerGO = gameObject;

		idle = NewState("Idle", IdleBegin, IdleUpdate);
		running = NewState("Running", RunningBegin, RunningUpdate);
		jumping = NewState("Jumping", JumpingBegin, JumpingUpdate);
		sliding = NewState("Sliding", SlidingBegin, SlidingUpdate);
		falling = NewState("Falling", FallingBegin, FallingUpdate);
		startingRunOnWall = NewState("StartingRunOnWall", StartingRunOnWallBegin, StartingRunOnWallUpdate);
		runningOnWall = NewState("RunningOnWall", null, RunningOnWallUpdate);
		endingRunOnWall = NewState("EndingRunOnWall", null, EndingRunOnWallUpdate);
		noJumpToDeath = NewState("NoJumpToDeath", () => DeathBegin(noJumpDeathClip), DeathUpdate);
		badJumpToDeath = NewState("BadJumpToDeath", () => DeathBegin(badJumpDeathClip), DeathUpdate);
		noSlideToDeath = NewState("NoSlideToDeath", () => DeathBegin(noSlideDeathClip), DeathUpdate);
		trippingToDeath = NewState("TrippingToDeath", () => DeathBegin(tripDeathClip), DeathUpdate);

		// The input joint: swipes steer through PlayerController, taps throw.
		FingerGestures.OnSwipe += FingerGestures_OnSwipe;
		FingerGestures.OnTap += FingerGestures_OnTap;
	}

	private State NewState(string name, StateDelegate begin, StateDelegate update)
	{
		State state = new State(name);
		state.OnStateBegin = begin;
		state.Update = update;
		state.OnStateEnded = StateEnded;
		return state;
	}

	private void OnDestroy()
	{
		FingerGestures.OnSwipe -= FingerGestures_OnSwipe;
		FingerGestures.OnTap -= FingerGestures_OnTap;
	}

	/// <summary>
	/// Called by PlayerController.Init at the start of every run.
	/// </summary>
	public void Init()
	{
		Setup();
		dead = false;
		queuedInput = QueuedInputType.None;
		jumpQueued = false;
		trickJumpClip = null;
		pivotSegment = null;
		lastForward = transform.forward;
		GameManager.Instance.enableDeathTrigger = false;
		SelectCharacter();
		UpdateState(idle);
		stateTime = 0f;
	}

	protected override void Update()
	{
		if (paused)
			return;

		stateTime += Time.deltaTime;
		// PlayerController ends some deaths itself by hiding the character.
		if (!dead && currentState != idle && !Character.gameObject.active)
		{
			Die(idle);
		}
		CountTurn();
		base.Update();
	}

	private bool StateEnded(State next)
	{
		stateTime = 0f;
		// A slide gives back the full height, and a wall run its gravity once off the wall.
		if (currentState == sliding)
		{
			body.height = standingHeight;
			body.center = standingCenter;
			if (Hud != null)
				Hud.DisableDust();
		}
		if (gravityOff && next != runningOnWall)
		{
			controller.EnableGravity();
			gravityOff = false;
		}
		return true;
	}

	#region Run
	private void IdleBegin()
	{
		Play(idleClip, WrapMode.Loop, 0f);
	}

	private void IdleUpdate()
	{
		// A run starts when the game does; after a death the player waits here for Init or Ressurect.
		if (!dead && GameManager.Instance.currentState != null
			&& (GameManager.Instance.currentState.Name == "playingGame" || GameManager.Instance.currentState.Name == "playingTutorial"))
		{
			UpdateState(running);
		}
	}

	private void RunningBegin()
	{
		controller.AllowJumpInput();
		Play(runClip, WrapMode.Loop, 0f);
	}

	private void RunningUpdate()
	{
		SetClipSpeed(runClip, RunAnimationSpeed);
	}

	/// <summary>
	/// Counts a quarter turn of the player (made by PlayerController at a corner), and a T-turn
	/// when the corner was a left-or-right one.
	/// </summary>
	private void CountTurn()
	{
		if (Vector3.Dot(lastForward, transform.forward) < 0.5f && !dead && currentState != idle && Counting)
		{
			GameManager.Instance.DataForAchievementsProgress.NumberOfTurns++;
			if (pivotSegment != null && pivotSegment.turnDirection == Segment.TurnDirections.LeftOrRight)
			{
				Segment.TurnDirections direction = Vector3.Cross(lastForward, transform.forward).y > 0f ? Segment.TurnDirections.Right : Segment.TurnDirections.Left;
				// T-turns count while they keep to one side; a turn to the other side starts over.
				if (direction == GameManager.Instance.DataForAchievementsProgress.previouseTeeTurnDirection)
					GameManager.Instance.DataForAchievementsProgress.NumberOfTTurns++;
				else
					GameManager.Instance.DataForAchievementsProgress.NumberOfTTurns = 1;
				GameManager.Instance.DataForAchievementsProgress.previouseTeeTurnDirection = direction;
				AchievementManager.Instance.CheckTeeTurnObjectives();
			}
		}
		lastForward = transform.forward;
	}

	private void OnTriggerEnter(Collider other)
	{
		PivotTrigger pivot = other.GetComponent<PivotTrigger>();
		if (pivot != null)
		{
			pivotSegment = pivot.ParentSegment;
		}
	}

	public void SetNormalSpeedTurboRun()
	{
		RunAnimationSpeed = 1f;
	}
	#endregion

	#region Jump and slide
	/// <summary>
	/// PlayerController jumps the body and calls this with false; a jump queued in the air comes
	/// with true on landing, and then this jumps the body too.
	/// </summary>
	public void Jump(bool fromQueue)
	{
		if (!(currentState == running || fromQueue && (currentState == jumping || currentState == endingRunOnWall)))
			return;

		if (fromQueue)
		{
			controller.Jump();
			controller.AllowToQueueJumpInput();
		}
		if (Counting)
		{
			GameManager.Instance.DataForAchievementsProgress.NumberOfJumps++;
		}
		SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.PlayerJump);
		// A trick clip set by the obstacle ahead is used while that obstacle is still ahead.
		trickJump = trickJumpClip != null && Vector3.Dot(obstacleWorldPos - transform.position, transform.forward) > 0f;
		if (Hud != null)
			Hud.ShowDust(DustCategories.OnJump);
		UpdateState(jumping);
	}

	public bool IsDoingTrickJump()
	{
		return currentState == jumping && trickJump;
	}

	private void JumpingBegin()
	{
		Play(trickJump ? trickJumpClip : jumpClip, WrapMode.Once, 0f);
		if (!trickJump)
			SetClipSpeed(jumpClip, jumpAnimationSpeed);
	}

	private void JumpingUpdate()
	{
		// The body leaves the ground in the frame of the jump, so the next grounded frame is the landing.
		if (stateTime > 0.1f && controller.IsGrounded())
		{
			Land();
		}
	}

	/// <summary>
	/// Back on the ground: a jump or slide asked for in the air is done now.
	/// </summary>
	private void Land()
	{
		QueuedInputType queued = jumpQueued ? QueuedInputType.Jump : queuedInput;
		queuedInput = QueuedInputType.None;
		jumpQueued = false;
		if (queued == QueuedInputType.Jump)
		{
			Jump(true);
		}
		else
		{
			UpdateState(running);
			if (queued == QueuedInputType.Slide)
				Slide();
		}
	}

	/// <summary>
	/// The jump clip is stretched over the time in the air for a jump of this height.
	/// </summary>
	public void AdjustJumpAnimationSpeed(float height)
	{
		AnimationState clip = Anim != null ? Anim[jumpClip] : null;
		float airTime = 2f * Mathf.Sqrt(2f * height / controller.GravitySetting);
		if (clip != null && airTime > 0f)
		{
			jumpAnimationSpeed = clip.length / airTime;
		}
	}

	private void SetJumpAnimation(AnimationClip clip)
	{
		if (Anim != null && Anim[clip.name] == null)
		{
			Anim.AddClip(clip, clip.name);
		}
		trickJumpClip = clip.name;
	}

	private void SetObstacleWorldPos(Vector3 position)
	{
		obstacleWorldPos = position;
	}

	private void ResetJumpAnimToDefault()
	{
		trickJumpClip = null;
	}

	/// <summary>
	/// Only a grounded run slides; in the air PlayerController queues the slide for the landing.
	/// </summary>
	public void Slide()
	{
		if (currentState == running && controller.IsGrounded())
		{
			UpdateState(sliding);
		}
	}

	private void SlidingBegin()
	{
		// No jump out of a slide. The body is half as tall, feet in place, so what must be slid
		// under passes overhead.
		controller.StopJumpInput();
		body.height = standingHeight * 0.5f;
		body.center = standingCenter - Vector3.up * standingHeight * 0.25f;
		stateLength = Play(slideClip, WrapMode.Once, 1f);
		if (Hud != null)
			Hud.ShowDust(DustCategories.OnSlide);
	}

	private void SlidingUpdate()
	{
		if (Counting)
		{
			GameManager.Instance.DataForAchievementsProgress.DistanceOfSlide += controller.Speed * Time.deltaTime;
		}
		if (stateTime >= stateLength)
		{
			UpdateState(running);
		}
	}

	/// <summary>
	/// A stumble (a sideways trip or a trip obstacle). TripHandlerScript counts it, and one trip
	/// too many ends in TripToDie.
	/// </summary>
	public void Trip()
	{
		if (currentState == sliding)
			UpdateState(running);
		if (currentState != running)
			return;

		AnimationsHelper.CrossFadeClip(Anim, tripClip, false, WrapMode.Once);
		AnimationsHelper.CrossFadeClip(Anim, runClip, true, WrapMode.Loop);
		if (Hud != null)
			Hud.ShowDust(DustCategories.OnTrip);
		TripHandlerScript.Instance.tripTriggered = true;
	}
	#endregion

	#region Wall run
	public void StartRunOnWall(Vector3 start, Vector3 end)
	{
		if (currentState != running)
			return;
		wallPoint = start;
		wallEnd = end;
		UpdateState(startingRunOnWall);
	}

	private void StartingRunOnWallBegin()
	{
		// On the wall the body keeps its height; a swipe up is queued for the landing.
		controller.StopJumpInput();
		controller.DisableGravity();
		gravityOff = true;
		controller.AllowToQueueJumpInput();
		Play(runOnWallClip, WrapMode.Loop, 0f);
	}

	private void StartingRunOnWallUpdate()
	{
		FollowLine(wallPoint, wallEnd, false);
		if (stateTime >= 0.25f)
		{
			UpdateState(runningOnWall);
		}
	}

	private void RunningOnWallUpdate()
	{
		FollowLine(wallPoint, wallEnd, false);
		// Past the end of the wall without its trigger, the run ends there.
		if (Vector3.Dot(wallEnd - transform.position, wallEnd - wallPoint) <= 0f)
		{
			EndRunOnWall(wallEnd);
		}
	}

	public void EndRunOnWall(Vector3 landingPoint)
	{
		if (currentState != runningOnWall && currentState != startingRunOnWall)
			return;
		wallPoint = landingPoint;
		UpdateState(endingRunOnWall);
	}

	private void EndingRunOnWallUpdate()
	{
		// Gravity is back; the body drifts sideways to the landing point's line while it drops.
		FollowLine(wallPoint, wallPoint + transform.forward, true);
		if (stateTime > 0.1f && controller.IsGrounded())
		{
			SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.WallRunningLanding);
			Land();
		}
	}

	/// <summary>
	/// Pulls the body towards the line through from and to; the run along it stays with PlayerController.
	/// </summary>
	private void FollowLine(Vector3 from, Vector3 to, bool keepHeight)
	{
		Vector3 along = (to - from).normalized;
		Vector3 target = from + along * Vector3.Dot(transform.position - from, along);
		if (keepHeight)
			target.y = transform.position.y;
		transform.position = Vector3.Lerp(transform.position, target, 10f * Time.deltaTime);
	}
	#endregion

	#region Death and resurrection
	public void DieForNotJumping()
	{
		Die(noJumpToDeath);
	}

	public void DieForBadJump()
	{
		Die(badJumpToDeath);
	}

	public void DieForNotSliding()
	{
		Die(noSlideToDeath);
	}

	public void TripToDie()
	{
		SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.TripDeath);
		Die(trippingToDeath);
	}

	private void Die(State deathState)
	{
		dead = true;
		queuedInput = QueuedInputType.None;
		jumpQueued = false;
		// The body stops where it died.
		controller.Speed = 0f;
		UpdateState(deathState);
	}

	private void DeathBegin(string clip)
	{
		stateLength = Play(clip, WrapMode.Once, 1.5f);
	}

	private void DeathUpdate()
	{
		if (stateTime >= stateLength)
		{
			FinishDeath();
		}
	}

	/// <summary>
	/// The death animation is over: the character goes and the game goes on to the after-death
	/// menu, as PlayerController does for the deaths it ends itself.
	/// </summary>
	private void FinishDeath()
	{
		UpdateState(idle);
		Character.gameObject.SetActiveRecursively(false);
		if (DataManager.Instance.isTutorialOn)
			GameManager.Instance.EndGame();
		else
			MenuManager.Instance.AfterDeathMenuShowLogic();
	}

	/// <summary>
	/// A fall from a death trigger. A dead drop goes straight down; otherwise the body keeps its
	/// run. PlayerController ends the run once the body is 20 units down.
	/// </summary>
	public void Fall(bool deadDrop)
	{
		dead = true;
		queuedInput = QueuedInputType.None;
		jumpQueued = false;
		if (deadDrop)
			controller.ResetMoveDirection();
		SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.PlayerFalling);
		UpdateState(falling);
	}

	private void FallingBegin()
	{
		Play(fallClip, WrapMode.Once, 0f);
	}

	private void FallingUpdate()
	{
		if (!Character.gameObject.active)
			UpdateState(idle);
		else if (stateTime > 3f)
			FinishDeath();
	}

	/// <summary>
	/// Called by PlayerController after it has placed and turned the body for the resurrection.
	/// </summary>
	public void Ressurect(Vector3 position)
	{
		body.enabled = false;
		transform.position = position;
		body.enabled = true;
		controller.ResetMoveDirection();
		lastForward = transform.forward;
		Character.gameObject.SetActiveRecursively(true);
		dead = false;
		queuedInput = QueuedInputType.None;
		jumpQueued = false;
		// Undoes what the death turned off, and the pause it made while the character was away.
		GameManager.Instance.enableDeathTrigger = false;
		DataManager.Instance.canShowPauseMenu = true;
		Shadow.Instance.gameObject.SetActiveRecursively(true);
		controller.IsPlayerInputEnabled = true;
		GameManager.Instance.UnpauseGame();
		UpdateState(running);
	}
	#endregion

	#region Messages
	private void Pause()
	{
		paused = true;
		if (Anim != null)
			Anim.enabled = false;
	}

	public void Unpause()
	{
		paused = false;
		if (Anim != null)
			Anim.enabled = true;
	}

	/// <summary>
	/// Shows only the selected character (GameManager.SelectedPlayerIndex).
	/// </summary>
	private void SelectCharacter()
	{
		for (int i = 0; i < Characters.Length; i++)
		{
			Characters[i].gameObject.SetActiveRecursively(i == GameManager.Instance.SelectedPlayerIndex);
		}
	}

	/// <summary>
	/// The invisibility is running out: the gaps it fills blink.
	/// </summary>
	public void WarningPowerUp()
	{
		PowerUpsManager.Instance.BlinkFillGaps = true;
	}

	public void StopBlinking()
	{
		PowerUpsManager.Instance.BlinkFillGaps = false;
	}

	private void DeactivateInvisibility()
	{
		StopBlinking();
	}
	#endregion

	#region Input
	private void FingerGestures_OnSwipe(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
	{
		controller.HandleInput(direction);
	}

	private void FingerGestures_OnTap(Vector2 fingerPos, int tapCount)
	{
		if (tapCount != 1)
			return;
		SingleTapTime = Time.time;
		// The same conditions as a swipe, unless a HUD button has just taken the tap.
		if (Time.time >= shurikenBlockedUntil && !dead && controller.enablePlayerInput && !GameManager.Instance.IsPaused()
			&& MenuManager.Instance.currentMenuState == MenuStates.HUD)
		{
			ThrowShuriken();
		}
	}

	public void DisableShurikanThrowForSometime()
	{
		shurikenBlockedUntil = Time.time + shurikenBlockTime;
	}

	/// <summary>
	/// Throws at the nearest unbroken vase ahead, or straight on when there is none.
	/// </summary>
	private void ThrowShuriken()
	{
		BreakableObstacle target = null;
		float nearest = shurikenRange;
		foreach (BreakableObstacle vase in FindObjectsOfType(typeof(BreakableObstacle)))
		{
			float ahead = Vector3.Dot(vase.transform.position - transform.position, transform.forward);
			if (!vase.IsBroken && ahead > 0f && ahead < nearest)
			{
				nearest = ahead;
				target = vase;
			}
		}
		Vector3 aim = target != null ? target.transform.position : transform.position + transform.forward * shurikenRange;
		GameObject shuriken = Instantiate(shurikenPrefab, transform.position + Vector3.up, transform.rotation) as GameObject;
		shuriken.layer = 13;
		shuriken.GetComponent<Shuriken>().Throw(aim);
		SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.ThrowShuriken);
		if (target != null)
		{
			target.SendMessage("Tapped", SendMessageOptions.DontRequireReceiver);
		}
	}
	#endregion

	#region Animation
	/// <summary>
	/// Plays a clip of the character and returns how long it runs, or the fallback when the
	/// character has no such clip.
	/// </summary>
	private float Play(string clip, WrapMode mode, float fallback)
	{
		AnimationState state = Anim != null ? Anim[clip] : null;
		AnimationsHelper.CrossFadeClip(Anim, clip, false, mode);
		return state != null && state.speed > 0f ? state.length / state.speed : fallback;
	}

	private void SetClipSpeed(string clip, float speed)
	{
		AnimationState state = Anim != null ? Anim[clip] : null;
		if (state != null)
			state.speed = speed;
	}
	#endregion
}
