using UnityEngine;
using System.Collections;

/// <summary>
/// Moves a separate cut-scene camera between a menu view and the gameplay camera.
/// InitializeCutScene runs once: it caches references, places the camera at the menu pose and makes
/// one delegate slot per CutSceneState. The Play methods set a start and a target pose and a
/// duration. FixedUpdate moves the camera and calls UpdateState, which steps to the next enum
/// value, fires that state's handlers and, on CutSceneFinished, gives control back to the main
/// camera. Pose positions are stored as offsets from startSegment.
/// </summary>
public class CutSceneCameraScript : MonoBehaviour {

	CutSceneState currentState = CutSceneState.Disable;
	public delegate void CutSceneDelegate();

	/// <summary>
	/// Indexed by state value. It stays null until InitializeCutScene, so handlers can only be
	/// added after that.
	/// </summary>
	public CutSceneDelegate[] CutSceneOnBeginEvents;
	
	public GameObject cutSceneCamera;
	public GameObject mainCamera;
	
	public OnTriggerSendEventToObjectScript startSegment;
	public GameObject ExtendedSegment;
	public GameObject mainMenu;
	public MySkybox mySkyboxRef;
		
	private FollowCam cameraTarget;
	private PlayerController playerControllerRef;
	
	/// <summary>
	/// Offsets added to startSegment's position to get world positions.
	/// </summary>
	public Vector3 OnStartGamePos;
	public Vector3 OnMenuPos;
	public Vector3 OnMenuWayMiddlePos;
	public Vector3 OnRunAnimationMaxPos;
	
	public Vector3 OnStartGameRotation;
	public Vector3 OnMenuRotation;
	public Vector3 OnRunAnimationMaxRotation;
	
	/// <summary>
	/// Durations in seconds of the timed moves.
	/// </summary>
	public float StartGameToMenuInterval;
	public float MenuToRunMaxPosInterval;
	public float RunMaxPosToPlayerInterval;
	
	float lerpInterval;
	float lerpStartTime;
	Vector3 startPos;
	Vector3 targetPos;
	Vector3 startRotation;
	Vector3 targetRotation;
	
	float lerpCalValue;
	int enumLength;
	
	/// <summary>
	/// Easing values for MovingForMenu: the step speed starts at 2 and shrinks toward 0.4 as the
	/// camera nears its target.
	/// </summary>
	float movingForMenuMaxSpeed = 2f;
	float movingForMenuMinSpeed = 0.4f;
	float movingForMenuRotateMinSpeed = 5f;
	float gradualDecrease = 10f;
	
	/// <summary>
	/// Fractions of the start-to-target offset covered so far on the y and z axes.
	/// </summary>
	float currentZDistanceFromMenu = 0;
	float currentYDistanceFromMenu =0;
	
	float delta;
	
	bool cutSceneInitialized;
	float playerWantedSpeedSave;
	
	public CutSceneState CurrentState{
		get { return currentState; }
	}
	
	//Singleton instance of CutSceneCameraScript
	private static CutSceneCameraScript _instance;
	/// <summary>
	/// The instance is searched for again whenever the cached one is null or destroyed.
	/// </summary>
	public static CutSceneCameraScript instance {
		get {
			if (!_instance) {
				_instance = FindObjectOfType(typeof(CutSceneCameraScript)) as CutSceneCameraScript;	
			}
			return _instance;
		} 	
	}
	
	public void InitializeCutScene(){
		if(!cutSceneInitialized){
			cutSceneInitialized = true;
			playerControllerRef = GameManager.Instance.PlayerController;
			cameraTarget = GameManager.Instance.mainCamera;
			
			if(startSegment!=null){
				startSegment.gameObject.SetActiveRecursively(true);
			}
			
			cutSceneCamera.transform.position = OnMenuPos + startSegment.transform.position;
			cutSceneCamera.transform.localEulerAngles = OnMenuRotation;
			
			enumLength = System.Enum.GetNames(typeof(CutSceneState)).Length;
			CutSceneOnBeginEvents = new CutSceneDelegate[enumLength];
		}
	}
	
	public void PlayStartGameAnimation(){
		if(currentState == CutSceneState.Disable){
			Vector3 temp = startSegment.transform.position;
			
			UpdateToMenu();
			
			CutSceneOnBeginEvents[(int)CutSceneState.MovingForMenu].Invoke();
		}
	}
	
	public void PlayRunStartAnimation(){
		if(currentState == CutSceneState.ShowingMenu || currentState == CutSceneState.Disable){
			startSegment.gameObject.SetActiveRecursively(true);
			cutSceneCamera.active = true;
			
			// Outside the tutorial the player's startSpeed is saved, and in the tutorial 15. The
			// player runs at 65% of it during the cut scene, so 20 gives 13, until UpdateState
			// restores it.
			playerWantedSpeedSave = !DataManager.Instance.isTutorialOn? GameManager.Instance.PlayerController.startSpeed:15;
			GameManager.Instance.PlayerController.wantedSpeed = playerWantedSpeedSave * 0.65f;
			
			Vector3 temp = startSegment.transform.position;
			
			startPos = OnMenuPos + temp;
			targetPos = OnRunAnimationMaxPos + temp;
			
			startRotation = OnMenuRotation;
			targetRotation = OnRunAnimationMaxRotation;
			
			// Real time is used so the move's progress does not follow Time.timeScale.
			lerpStartTime = Time.realtimeSinceStartup;
			
			lerpInterval = MenuToRunMaxPosInterval;
			
			TripHandlerScript.Instance.Reset();
			
			currentState = CutSceneState.RunStartAnimation;
		}
	}
	
	public void PlayRunMaxToCameraPos(){
		if(currentState == CutSceneState.RunStartMaxPosition){
			Vector3 temp = startSegment.transform.position;
			
			startPos = OnRunAnimationMaxPos + temp;
			// The main camera moves with the player, so FixedUpdate refreshes this target on every
			// step in MovingForPlayer.
			targetPos = GameManager.Instance.mainCamera.gameObject.transform.position;
			
			startRotation = OnRunAnimationMaxRotation;
			targetRotation = GameManager.Instance.mainCamera.transform.eulerAngles;
			
			lerpStartTime = Time.realtimeSinceStartup;
			lerpInterval = RunMaxPosToPlayerInterval;
			
			currentState = CutSceneState.MovingForPlayer;
		}
	}
	
	void FixedUpdate(){
		if(currentState == CutSceneState.MovingForMenu){
			
			//handle the vector lerp delta
			if(movingForMenuMaxSpeed >= movingForMenuMinSpeed){
				// The step shrinks with distance: 5 units away, with a 0.02 s step, takes 0.01 off
				// the speed.
				delta = (Vector3.Distance(cutSceneCamera.transform.localPosition, targetPos)/gradualDecrease) * Time.deltaTime;
				if(delta < movingForMenuMaxSpeed){
					movingForMenuMaxSpeed -= delta;
				}
			}
				
			//if the target is the landscape position, also u need to move y axis
			if(targetPos == (OnMenuPos + startSegment.transform.position)){
				currentYDistanceFromMenu += Time.deltaTime * movingForMenuMaxSpeed;
				currentZDistanceFromMenu += Time.deltaTime * movingForMenuMaxSpeed;
				cutSceneCamera.transform.localEulerAngles = 
					new Vector3(cutSceneCamera.transform.localEulerAngles.x + Time.deltaTime * movingForMenuRotateMinSpeed,
						cutSceneCamera.transform.localEulerAngles.y,
						cutSceneCamera.transform.localEulerAngles.z);
			}else{
				currentZDistanceFromMenu += Time.deltaTime * movingForMenuMaxSpeed;
			}
			
			//change the position using the lerp calc
			cutSceneCamera.transform.localPosition = new Vector3 (startPos.x,
				startPos.y + (targetPos.y - startPos.y) * currentYDistanceFromMenu,
				startPos.z + (targetPos.z - startPos.z) * currentZDistanceFromMenu);
				
			//check if it near the targetpos, if it near, we want to update it
			if(Vector3.Distance(cutSceneCamera.transform.localPosition,targetPos) < 0.25f){
				
				if(targetPos == OnMenuPos + startSegment.transform.position){
					Destroy(ExtendedSegment);
					OnMenuPos = cutSceneCamera.transform.localPosition - startSegment.transform.position;
					OnMenuRotation = cutSceneCamera.transform.localEulerAngles;
					
					UpdateState();
				}else{
					startPos = cutSceneCamera.transform.localPosition;
					currentZDistanceFromMenu = 0;
					
					targetPos = OnMenuPos + startSegment.transform.position;
				}
			}
		}
		
		//Moving from an X point to another X point
		if(currentState == CutSceneState.RunStartAnimation || currentState == CutSceneState.MovingForPlayer){			
			// Progress fraction: with a 2 s interval, 1 s after the start this gives 0.5.
			// Vector3.Lerp clamps it to 0 to 1.
			lerpCalValue = (Time.realtimeSinceStartup - lerpStartTime)/lerpInterval;
			
			cutSceneCamera.transform.localPosition = Vector3.Lerp(startPos,targetPos,lerpCalValue);
						
			if(lerpCalValue >= 1){
				UpdateState();
			}
			
			if(currentState == CutSceneState.MovingForPlayer){
				targetPos = GameManager.Instance.mainCamera.transform.position;
			}
			
			
			if(currentState == CutSceneState.MovingForMenu || currentState == CutSceneState.ShowingMenu){
				cutSceneCamera.transform.localEulerAngles = Vector3.Lerp(startRotation,targetRotation,lerpCalValue);
			}else{
				cutSceneCamera.transform.LookAt(GameManager.Instance.mainCamera.GetLookPos());
			}
			
			if(currentState == CutSceneState.MovingForMenu){
				if(Input.touchCount > 0 || Input.GetMouseButtonDown(0)){
					Debug.Log("Moving");
					// Moving the start time back one interval raises the fraction by 1, so a touch
					// or click ends the leg on the next step.
					lerpStartTime -= lerpInterval;
				}
			}
		}
	}

	/// <summary>
	/// Slots are offset by one. AddDelegateOnBeginState stores a handler for state S at index S-1,
	/// and this method fires index S-1 right after entering S, so handlers run when their state
	/// begins.
	/// </summary>
	void UpdateState(){
		currentState = (CutSceneState)((int)currentState + 1);
		
		if(CutSceneOnBeginEvents[(int)currentState - 1] != null){
			CutSceneOnBeginEvents[(int)currentState - 1].Invoke();
		}
		
		// Ends the cut scene: the state goes back to Disable, the cameras swap and the saved
		// player speed is restored.
		if(currentState == CutSceneState.CutSceneFinished){
			currentState = CutSceneState.Disable;
			GameManager.Instance.mainCamera.active = true;
			cutSceneCamera.active = false;
			GameManager.Instance.PlayerController.Speed = playerWantedSpeedSave;
			GameManager.Instance.PlayerController.wantedSpeed = playerWantedSpeedSave;
		}
	}
	
	public void AddDelegateOnBeginState(CutSceneState delegateState, CutSceneDelegate function){
		CutSceneOnBeginEvents[(int)delegateState - 1] += function;
	}
	
	/// <summary>
	/// Acts only while the HUD menu is showing.
	/// </summary>
	public void PagodaSegmentExit(string exitObjtag){
		if(MenuManager.Instance.currentMenuState == MenuStates.HUD){
			StartCoroutine("disableStartSegmentAfterTime");
		}
	}
	
	IEnumerator disableStartSegmentAfterTime(){
		yield return new WaitForSeconds(2);
		
		// After 2 seconds the segment is hidden only if the player is not in the pagoda and the
		// game is not showing the menu.
		if(!startSegment.havePlayerInPagoda && GameManager.Instance.currentState.Name != "ShowingMenu"){
			startSegment.gameObject.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Snaps to the menu pose with no animation, enables the start segment, enters ShowingMenu and
	/// moves the skybox camera and the player to the origin.
	/// </summary>
	public void UpdateToMenu(){
		Vector3 temp = startSegment.transform.position;
		
		startSegment.gameObject.SetActiveRecursively(true);
		cutSceneCamera.active = true;
		
		cutSceneCamera.transform.localPosition = OnMenuPos + temp;
		cutSceneCamera.transform.localEulerAngles = OnMenuRotation;
		currentState = CutSceneState.ShowingMenu;
		
		if(MySkybox.Instance != null){
			if( MySkybox.Instance.mainCam != null)
			{ 
				MySkybox.Instance.mainCam.transform.position = Vector3.zero;
			}
		}

		if(GameManager.Instance.Player != null){
			GameManager.Instance.Player.transform.position = Vector3.zero;
		}
	}
}
