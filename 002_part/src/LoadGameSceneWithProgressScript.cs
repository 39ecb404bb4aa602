/*
 * Survives scene loads and loads the game scene additively in a coroutine. Update polls the async
 * operation. The isGameSceneLoaded property reports ready only when the scene, LoadingManager and
 * Game Center authentication are all done, and each time it returns true it closes the loading
 * screen.
 */
using UnityEngine;
using System.Collections;

public class LoadGameSceneWithProgressScript : MonoBehaviour {
	
	public string gameSceneToLoad = "GameScene";
	AsyncOperation async;
	bool GameSceneIsLoaded = false;
	
	/// <summary>
	/// Found lazily with FindObjectOfType and stays null if no such object exists.
	/// </summary>
	private static LoadGameSceneWithProgressScript _instance = null;
	public static LoadGameSceneWithProgressScript Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(LoadGameSceneWithProgressScript)) as LoadGameSceneWithProgressScript;
			}

			return _instance;
		}
	}
	
	/// <summary>
	/// Reading this property has side effects: it logs every time, and it closes
	/// SimpleLoadingScreen whenever it returns true.
	/// </summary>
	public bool isGameSceneLoaded
	{
		get
		{
			if(GameSceneIsLoaded == false 
				|| LoadingManager.instance.IsLoadingDone == false 
				|| GameCenterEventHandler.Instance == null 
				|| GameCenterEventHandler.Instance.isGCPlayerAuthenticated == false
			)
			{
				// The authentication part checks for null before reading the flag, so the log line
				// cannot throw when the handler is missing.
				Debug.Log(
					"Show :Game: " + !GameSceneIsLoaded 
					+ ":Loading:" + !LoadingManager.instance.IsLoadingDone
					+ ":GameCenterEventHandler Instance:"+ (GameCenterEventHandler.Instance == null )
					+":GCAuthenticated:" + (GameCenterEventHandler.Instance != null && GameCenterEventHandler.Instance.isGCPlayerAuthenticated));
				return false;
			}
			
			Debug.Log("Close :Game: " + GameSceneIsLoaded + "Loading:" + LoadingManager.instance.IsLoadingDone);
			SimpleLoadingScreen.Instance.Close();
			return true;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(async == null) return;
		if(async.isDone == false) return;
		
		// The flag is set only once, so the readiness check runs once after loading ends. If the
		// other conditions are still false then, something else must read isGameSceneLoaded again
		// to close the screen.
		if(GameSceneIsLoaded == false) 
		{
			GameSceneIsLoaded = true;
			if(isGameSceneLoaded == true)
			{ 	
			}
		}
	}
	
	public void LoadGameScene()
	{
		StartCoroutine(Load());
	}
	
	
	
	IEnumerator Load()
	{
		// Additive loading keeps this scene's objects, including this one, alive alongside the
		// game scene.
		async = Application.LoadLevelAdditiveAsync( gameSceneToLoad );
		 yield return async;
	}
}
