/*
 * Turns a track segment into one tutorial step: when the player enters its trigger, it shows the
 * HUD cue, message or analytics event that lessonType selects. OnTriggerEnter filters out distant
 * colliders, forwards the rest to the base Segment, then fires PlayAnimation once. Segments with
 * usesAnimationTriggers skip that step and rely on PlayAnimation being called from elsewhere. The
 * enteredOnce flag, exposed as EnterOnce, stops a segment from repeating its step until it is
 * reset.
 */
using UnityEngine;

public class TutorialSegment:Segment
{
	public enum LessonTypes
	{
		TurnLeft,
		TurnRight,
		Slide,
		Jump,
		Tilt,
		BonusMeter,
		StartTurnLesson,
		EndTurnLesson,
		StartSlideLesson,
		EndSlideLesson,
		StartJumpLesson,
		EndJumpLesson,
		StartTiltLesson,
		EndTiltLesson,
		StartBonusMeterLesson,
		EndBonusMeterLesson,
		StartWallRunLesson,
		LeftWallRun,
		RightWallRun,
		EndWallRunLesson,
		StartBreakableObstacleLesson,
		FatVaseObstacle,
		SlimVaseObstacle,
		EndBreakableObstacleLesson,
		FinalWords,
		TutorialEnd
	}
	/// <summary>
	/// Selects the branch PlayAnimation runs; FatVaseObstacle and SlimVaseObstacle have no case
	/// there, so they show nothing.
	/// </summary>
	public LessonTypes lessonType = LessonTypes.TurnLeft;
	bool enteredOnce = false;
	public bool EnterOnce
	{
		get { return enteredOnce; }
		set { enteredOnce = value; }
	}
	/// <summary>
	/// When true, entering the trigger neither plays the lesson nor sets enteredOnce, so
	/// PlayAnimation must be called directly.
	/// </summary>
	public bool usesAnimationTriggers = false;

	protected override void Start ()
	{
		base.Start ();
	}
	protected override void Update ()
	{
		base.Update ();
	}
	
	protected override void InPivotTrigger()
	{
		base.InPivotTrigger();
	}
	
	protected override void OnTriggerEnter (Collider other)
	{
		// Colliders more than 5 units from the segment's origin are rejected before anything else,
		// including the base handler. For example, an object at distance 6 returns here.
		if(Vector3.Distance(other.transform.position, transform.position) > 5)
		{
			Debug.Log ("Illegal Trigger Enter avoided!");
			return;
		}
		// Once the lesson has fired, later entries skip the base handler as well.
		if (enteredOnce)
			return;
		
		base.OnTriggerEnter (other);
		
		// Only the Player tag marks the segment as entered; other colliders still reach the base
		// handler on every entry.
		if (!usesAnimationTriggers && other.gameObject.tag == "Player") 
		{
			PlayAnimation();
			enteredOnce = true;
		}
	}
	
	public void PlayAnimation()
	{
		// Turn arrows and the turn-lesson message check DataManager.Instance.isTutorialOn, while
		// the other cues show regardless of it.
		switch(lessonType)
		{
		case LessonTypes.TurnLeft:
			if(DataManager.Instance.isTutorialOn)
				MenuManager.Instance.hudRef.ShowArrow(TutorialArrowsOptions.LeftArrow);
			break;
		case LessonTypes.TurnRight:
			if(DataManager.Instance.isTutorialOn)
				MenuManager.Instance.hudRef.ShowArrow(TutorialArrowsOptions.RightArrow);
			break;
		case LessonTypes.Slide:
			MenuManager.Instance.hudRef.ShowArrow(TutorialArrowsOptions.BackArrow);
			break;
		case LessonTypes.Jump:
			MenuManager.Instance.hudRef.ShowArrow(TutorialArrowsOptions.FrontArrow);
			break;
		case LessonTypes.StartTiltLesson:
			MenuManager.Instance.hudRef.ShowTutoiralMsg("Tilt phone to move\nside to side", 2f);
			MenuManager.Instance.hudRef.ShowTiledPhone();
			break;
		case LessonTypes.Tilt:
		// Tilt and EndTiltLesson share the same praise message.
		case LessonTypes.EndTiltLesson:
			MenuManager.Instance.hudRef.ShowTutorialFlyingMsg("Nice Job");
			break;
		// The bonus meter steps do nothing here.
		case LessonTypes.BonusMeter:
			break;
		case LessonTypes.StartTurnLesson:
			if(DataManager.Instance.isTutorialOn)
				MenuManager.Instance.hudRef.ShowTutoiralMsg("Swipe\nLeft And Right\nTo Turn", 2f);
			break;
		case LessonTypes.EndTurnLesson:
			MenuManager.Instance.hudRef.ShowTutorialFlyingMsg("Nice Job");
			// Event names gain a "_reactivated" suffix when the tutorial was reactivated, for
			// example "TutorialTurnsComplete_reactivated". The Debug.Log line echoes the same
			// name.
			PluginsManager.Flurry_LogEvent("TutorialTurnsComplete" + (MenuManager.Instance.TutorialReactivated ? "_reactivated" : string.Empty));
			Debug.Log("Flurry: Apsalar:GamePlay_LevelStarted:Death_Level:TutorialTurnsComplete" + (MenuManager.Instance.TutorialReactivated ? "_reactivated" : string.Empty));
			break;
		case LessonTypes.StartJumpLesson:
			MenuManager.Instance.hudRef.ShowTutoiralMsg("Swipe Up\nto Jump", 2f);
			break;
		case LessonTypes.EndJumpLesson:
			MenuManager.Instance.hudRef.ShowTutorialFlyingMsg("Nice Job");
			PluginsManager.Flurry_LogEvent("TutorialJumpComplete" + (MenuManager.Instance.TutorialReactivated ? "_reactivated" : string.Empty));
			Debug.Log("Flurry: Apsalar:GamePlay_LevelStarted:Death_Level:TutorialJumpComplete" + (MenuManager.Instance.TutorialReactivated ? "_reactivated" : string.Empty));
			break;
		case LessonTypes.StartSlideLesson:
			MenuManager.Instance.hudRef.ShowTutoiralMsg("Swipe Down\nto Slide", 2f);
			break;
		case LessonTypes.EndSlideLesson:
			MenuManager.Instance.hudRef.ShowTutorialFlyingMsg("Nice Job");
			PluginsManager.Flurry_LogEvent("TutorialSlideComplete" + (MenuManager.Instance.TutorialReactivated ? "_reactivated" : string.Empty));
			Debug.Log("Flurry: Apsalar:GamePlay_LevelStarted:Death_Level:TutorialSlideComplete" + (MenuManager.Instance.TutorialReactivated ? "_reactivated" : string.Empty));
			break;
		case LessonTypes.StartBonusMeterLesson:
			MenuManager.Instance.hudRef.ShowTutoiralMsg("Fill the bonus\nMeter to\nincrease your\nMultiplier", 2f);
			MenuManager.Instance.hudRef.ShowArrow(TutorialArrowsOptions.BonusMeterArrow);
			break;
		case LessonTypes.EndBonusMeterLesson:
			break;
		case LessonTypes.FinalWords:
			
			MenuManager.Instance.hudRef.ShowTutoiralMsg("Good Luck\nNow You are\nready To Play", 2f);
			PluginsManager.Flurry_LogEvent("TutorialComplete" + (MenuManager.Instance.TutorialReactivated ? "_reactivated" : string.Empty));
			Debug.Log("Flurry: Apsalar:GamePlay_LevelStarted:Death_Level:TutorialComplete" + (MenuManager.Instance.TutorialReactivated ? "_reactivated" : string.Empty));
			break;
		case LessonTypes.TutorialEnd:
			// Hands control to the tutorial manager to finish the tutorial.
			TutorialManager.Instance.TutorialCompleted ();
			break;
		case LessonTypes.StartWallRunLesson:
			MenuManager.Instance.hudRef.ShowTutoiralMsg("Swipe Right \n to Climb Wall", 2f);
			break;
		case LessonTypes.RightWallRun:
			MenuManager.Instance.hudRef.ShowArrow(TutorialArrowsOptions.RightArrow);
			break;
		case LessonTypes.LeftWallRun:
			MenuManager.Instance.hudRef.ShowArrow(TutorialArrowsOptions.LeftArrow);
			break;
		case LessonTypes.EndWallRunLesson:
			MenuManager.Instance.hudRef.ShowTutorialFlyingMsg("Nice Job");
			PluginsManager.Flurry_LogEvent("TutorialWallRunComplete" + (MenuManager.Instance.TutorialReactivated ? "_reactivated" : string.Empty));
			Debug.Log("Flurry: Apsalar:GamePlay_LevelStarted:Death_Level:TutorialWallRunComplete" + (MenuManager.Instance.TutorialReactivated ? "_reactivated" : string.Empty));
			break;
		case LessonTypes.StartBreakableObstacleLesson:
			MenuManager.Instance.hudRef.ShowTutoiralMsg("Tap Anywhere\nto Throw\n Boomerang", 2f);
			break;
		case LessonTypes.EndBreakableObstacleLesson:
			// Reactivates the skip-tutorial button and all its children once the boomerang lesson
			// is done.
			MenuManager.Instance.hudRef.SkipTutorialBtn.SetActiveRecursively(true);
			MenuManager.Instance.hudRef.ShowTutorialFlyingMsg("Nice Job");
			PluginsManager.Flurry_LogEvent("TutorialBreakableObstacleComplete" + (MenuManager.Instance.TutorialReactivated ? "_reactivated" : string.Empty));
			Debug.Log("Flurry: Apsalar:GamePlay_LevelStarted:Death_Level:TutorialBreakableObstacleComplete" + (MenuManager.Instance.TutorialReactivated ? "_reactivated" : string.Empty));
			break;
		}
		
	}
}
