/*
 * Swaps the segment generator between tutorial lessons and the normal categories. Init saves the
 * generator's categories once and installs the lessons. If ResetCurrentLesson asked for a replay,
 * Init keeps the current lesson instead. TutorialCompleted restores the saved categories and
 * switches to the normal game, while TutorialCancelled restores them only when some were saved.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
	 private static TutorialManager instance;

	 public static TutorialManager Instance {
		  get {
				if (instance == null) {
					 GameObject tutorialObj=GameObject.FindGameObjectWithTag("TutorialManager");
					 if (tutorialObj!=null)
					 {
						 instance=tutorialObj.GetComponent<TutorialManager>();
					 }
					 
		  }
				return instance;
		  }
	 }
	 public SegmentCategory[] lessons;
	 public SegmentCategory[] transitionCategory;
	 public SegmentCategory[] tempCategories;
	 int currentLessonIndex;
	 public int CurrentLessonIndex {
		 	get { return currentLessonIndex; }
	 }
	 bool replayCurrentLesson = false;

	 public bool tutorialCancelled=false;
	 
	 

	// Use this for initialization
	void Start ()
	{
	
	}

	bool isInitializedOnce;
	internal void Init ()
	{
		if ( ! replayCurrentLesson)
		{
			currentLessonIndex=0;
			// Saving only on the first Init stops a later Init, made while lessons are installed,
			// from storing the lessons over the normal categories.
			if(!isInitializedOnce)
			{
				tempCategories = SegmentsGenerator.Instance.SegmentCategories;
				isInitializedOnce=true;
			}
			SegmentsGenerator.Instance.SegmentCategories = lessons;
		}
		else
			replayCurrentLesson = false;
		GameManager.Instance.PlayerController.enablePlayerInput = true;
	}

	

	internal void ResetCurrentLesson()
	{
		// This starts from the generator's index and replaces it with the position of the category
		// whose name matches the player's current category. With no match, the generator's index
		// stays.
		currentLessonIndex=SegmentsGenerator.Instance.CurrentCategoryIndex;
		for (int i = 0; i < SegmentsGenerator.Instance.SegmentCategories.Length; i++) {
			Debug.Log("CurrentPlayerCategory" + SegmentsGenerator.Instance.CurrentPlayerCategory.Name + ":SegmentCategories:" + SegmentsGenerator.Instance.SegmentCategories[i].Name);
			if (SegmentsGenerator.Instance.CurrentPlayerCategory.Name == SegmentsGenerator.Instance.SegmentCategories[i].Name) {
				currentLessonIndex = i;
				break;
			}
		}
		// This makes the next Init skip its reset, so play resumes on this lesson.
		replayCurrentLesson = true;
		SegmentsGenerator.Instance.Reset();
		if(SegmentsGenerator.Instance.CurrentCategoryIndex==0)
		{
			SegmentsGenerator.Instance.pagodaStartSegment.gameObject.SetActiveRecursively(true);
		}
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnLessonCompleted ()
	{
		
	}

	internal void TutorialCompleted ()
	{
		GameManager.Instance.tutorialAlreadyRunning=false;
		MenuManager.Instance.hudRef.SkipTutorialBtn.SetActiveRecursively (false);
		// The normal categories are restored and restarted from the first one before the game
		// switches to normal play.
		SegmentsGenerator.Instance.SegmentCategories = tempCategories;
		SegmentsGenerator.Instance.SpawnAlternateStartSegment = false;
		SegmentsGenerator.Instance.CurrentCategoryIndex = 0;
		SegmentsGenerator.Instance.InitCategories ();
		DataManager.Instance.FirstTimeTutorialCompleted ();
		GameManager.Instance.SwitchToNormalGame ();
		MenuManager.Instance.TutorialReactivated=false;
		CutSceneCameraScript.instance.PagodaSegmentExit("Player");//to respawn the player again as the powers were activated in tutorial
	}
	
	internal void TutorialCancelled ()
	{
		
		MenuManager.Instance.hudRef.SkipTutorialBtn.SetActiveRecursively (false);
		MenuManager.Instance.hudRef.DisableObjectsNotNeeded();
		// Only a non-empty saved set is restored, and only then is tutorialCancelled set;
		// otherwise the generator keeps its current categories.
		if (tempCategories != null && tempCategories.Length > 0) {
			SegmentsGenerator.Instance.SegmentCategories = tempCategories;
			tutorialCancelled = true;
			
		}
		GameManager.Instance.tutorialAlreadyRunning=false;
		//Resetting score to zero if player hasn't reached end of tutorial!
		GameManager.Instance.PlayerController.DistanceTravelled = 0;
	}
	
	public void SkipTutorial()
	{
		// Skipping runs the full completion path, so first-time completion is recorded; the event
		// is logged first, while TutorialReactivated still tells a replayed tutorial.
		PluginsManager.Flurry_LogEvent("TutorialSkipped" + (MenuManager.Instance.TutorialReactivated ? "_reactivated" : string.Empty));
		TutorialCompleted();
	}
}
