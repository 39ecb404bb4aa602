/*
 * Drives a loading overlay that survives scene loads. Instance finds it on the object named
 * AdditiveLoadingObject, and Awake sets the version and starting text. Update cycles trailing dots
 * on that text every half second. Show and Close switch the overlay on and off, and Close reports
 * the end of loading through LoadingCompleted.
 */
using UnityEngine;

public class SimpleLoadingScreen : MonoBehaviour
{
	 public Camera MainCamera;
	 public UILabel loadingProgressText;
	 public UILabel versionText;
	 public UISlider progressBar;

	 private string _versionNumber;

	 public delegate void LoadingDelegate ();
	 public LoadingDelegate LoadingCompleted;
	 
	 public string versionNumber {
		 get {
				// The version is cached after the first non-null result, and a null result is
				// asked for again on the next read.
				if (_versionNumber == null) {
					 _versionNumber = PluginsManager.AppVersion ();
				}
				return _versionNumber;
		 }
	 }

	 SimpleLoadingScreen ()
	 {
	 }

	 private static SimpleLoadingScreen instance;

	 public static SimpleLoadingScreen Instance {
		  get {
				if (instance == null) {
					 if (GameObject.Find ("AdditiveLoadingObject") != null) {
						  instance = GameObject.Find ("AdditiveLoadingObject").GetComponent<SimpleLoadingScreen> ();
					 }
				}
				return instance;
		  }
	 }

	 // Use this for initialization
	 void Awake ()
	 {
		  DontDestroyOnLoad (this.gameObject);
		  loadingProgressText.text = "Loading";
		  versionText.text = versionNumber;
        updateLoadingTextTime = 0;
	 }
	
	 float updateLoadingTextTime = 0;
	 int go = 0;
	 string loadingText = "Loading";
	 // Update is called once per frame
	 void Update ()
	 {
		  if (Time.time>updateLoadingTextTime)
		  {
				Debug.Log(" "+loadingProgressText.text+", "+Time.time);
				// The text cycles from one to four dots and then wraps back to one dot.
				updateLoadingTextTime+=0.5f;
				if (loadingProgressText.text=="Loading . . . .")
					loadingProgressText.text="Loading";
				loadingProgressText.text+=" .";
		  }
	 }

	 public void Show ()
	 {
		  gameObject.SetActiveRecursively (true);
		  loadingProgressText.gameObject.SetActiveRecursively (false);
		  progressBar.gameObject.SetActiveRecursively (false);
	 }

	 public void Close ()
	 {
		  // Only an active overlay fires LoadingCompleted, so a second Close does nothing.
		  if (gameObject.active) {
				if (LoadingCompleted != null)
					 LoadingCompleted ();
				progressBar.sliderValue = 1;
				gameObject.SetActiveRecursively (false);
		  }
	 }
}
