/*
 * Draws a developer test overlay with immediate-mode GUI when isTestScreenEnabled is set, so a
 * tester can swap difficulty settings at runtime. Each OnGUI pass reads the menu and game
 * singletons to pick which controls to show: debug info on the HUD, ad cache and show buttons on
 * the options menu, and settings loaders on the main menu once loading is done. Settings come
 * either from the assigned text assets, passed straight to DifficultyManager.LoadSettings, or from
 * a URL that WaitWhileDownload fetches and applies. Progress is reported through the shared status
 * string.
 */
using UnityEngine;
using System.Collections;

public class LDT : MonoBehaviour {
	
	/// <summary>
	/// Gates both Start and OnGUI; when false the component draws nothing and the url keeps its
	/// placeholder text.
	/// </summary>
	public bool isTestScreenEnabled = false;

	/// <summary>
	/// Settings texts handed as-is to DifficultyManager.LoadSettings by the main-menu buttons;
	/// .text is read directly, so each asset must be assigned before its button is pressed.
	/// </summary>
	public TextAsset obstacleWithPowerUps;
	public TextAsset TeeSettings;
	public TextAsset turnsSettings;
	public TextAsset StrightOnlySettings;
	public TextAsset BreakableObstacleOnlySettings; 
	public TextAsset RooftopOnly;
	
	/// <summary>
	/// The placeholder doubles as a sentinel: Load Settings ignores the url while it is empty or
	/// still equals this text.
	/// </summary>
	private string url = "Add settings url here!";
	private string adsString ;
	/// <summary>
	/// Written by the load button and by WaitWhileDownload, and drawn beside the button on every
	/// OnGUI pass.
	/// </summary>
	private string status = string.Empty;
	
	private WWW wwww;
	private Rect urlTextAreaRect = new Rect(5, 5, Screen.width*0.8f, 30f);
	private Rect loadSettingsBtnRect = new Rect(5, 45, 150, 30);
	private Rect loadStatusLabelRect = new Rect(165, 45, 200, 30);
	private Rect playerSpeedRect = new Rect(5, 90, 250, 30f);
	/// <summary>
	/// Button labels don't follow these names: wallRunSettingsRect holds "All Obstacles" and
	/// allObstaclesRect holds "Wall Tee". woodenBridgeRect holds "StraightOnly" on the main menu
	/// and the segment-info toggle on the HUD.
	/// </summary>
	private Rect wallRunSettingsRect = new Rect(Screen.width - 150, Screen.height * 0.25f , 150, 30);
	private Rect allObstaclesRect = new Rect(Screen.width - 150, Screen.height * 0.35f , 150, 30);
	private Rect turnSettingsRect = new Rect(Screen.width - 150, Screen.height * 0.45f , 150, 30);
	private Rect woodenBridgeRect = new Rect(Screen.width - 150, Screen.height * 0.55f  , 150, 30);
	private Rect straightOnlyRect = new Rect(Screen.width - 150, Screen.height * 0.65f , 150, 30);
	private Rect defaultsRect = new Rect(Screen.width - 150, Screen.height * 0.75f , 150, 30);
	private Rect ninjacelerateRect = new Rect(0, Screen.height - 30 , 150, 30);
	private Rect WoodenWallRunSettingsRect = new Rect(Screen.width - 150, Screen.height * 0.55f, 150, 30);
	private Rect RooftopOnlyRect = new Rect(Screen.width - 150, Screen.height * 0.65f , 150, 30);

	void Start()
	{
		if(isTestScreenEnabled)
		{
			// Starts the text area from the url the loading manager uses rather than from the
			// placeholder.
			url = LoadingManager.instance.xmlURL;
			
			// Rebuilds the screen-relative rects using the screen size at Start. woodenBridgeRect
			// moves to 15% of the height here, for example y = 120 on an 800-pixel-high screen,
			// away from the 55% slot that WoodenWallRunSettingsRect keeps.
			wallRunSettingsRect = new Rect(Screen.width - 150, Screen.height * 0.25f , 150, 30);
			allObstaclesRect = new Rect(Screen.width - 150, Screen.height * 0.35f , 150, 30);
			turnSettingsRect = new Rect(Screen.width - 150, Screen.height * 0.45f , 150, 30);
			woodenBridgeRect = new Rect(Screen.width - 150, Screen.height * 0.15f  , 150, 30);
			straightOnlyRect = new Rect(Screen.width - 150, Screen.height * 0.65f , 150, 30);
			defaultsRect = new Rect(Screen.width - 150, Screen.height * 0.75f , 150, 30);
			ninjacelerateRect = new Rect(0, Screen.height - 30 , 150, 30);
			
			WoodenWallRunSettingsRect = new Rect(Screen.width - 150, Screen.height * 0.55f, 150, 30);
			RooftopOnlyRect = new Rect(Screen.width - 150, Screen.height * 0.65f , 150, 30);
			}
	}
	
	void OnGUI()
	{
		if(isTestScreenEnabled)
		{
			if(MenuManager.Instance != null && MenuManager.Instance.CurrentMenu != null)
				MenuManager.Instance.CurrentMenu.DrawDebugGUI();
			
			if(MenuManager.Instance != null && MenuManager.Instance.currentMenuState == MenuStates.HUD)
			{
				// The difficulty label and segment-info toggle need a current level and the game
				// state named "playingGame"; the checks run left to right, so currentState.Name is
				// read only when the state is set.
				if(DifficultyManager.Instance.currentLevel != null && GameManager.Instance != null && GameManager.Instance.currentState != null && GameManager.Instance.currentState.Name == "playingGame")
				{
					GUI.Label(new Rect(Screen.width*0.7f, 150, 150, 30), "Diff: " + DifficultyManager.Instance.currentLevel.LevelName);
					if(GUI.Button(woodenBridgeRect, "SegmgInfo: " + SegmentsGenerator.Instance.showSegmentDebugInfo))
					{
						SegmentsGenerator.Instance.showSegmentDebugInfo = !SegmentsGenerator.Instance.showSegmentDebugInfo;
					}
				}
				
				if(LoadingManager.instance.IsLoadingDone)
				{
					GUI.Label(new Rect(Screen.width*0.7f, 110, 150, 30), "Diff Src: " + DifficultyManager.Instance.currSource.ToString());
				}
				
				
				
			}
			if(MenuManager.Instance != null && MenuManager.Instance.currentMenuState == MenuStates.OptionsMenu)
			{
				if(GUI.Button(new Rect(0, Screen.height/2, 100, 50), "CBDefault"))
				{
					AdNetworks ad = PluginsManager.GetAdNetwork(AdsTypes.Chartboost);
					// A cached ad is shown; otherwise a cache request is sent unless one is
					// already pending. So the first press caches and a later press shows.
					if(ad.adPlacementState[AdPlacements.Default].Equals(AdsStates.Cached))
					{
						PluginsManager.Chartboost_ShowInterstitial(AdPlacements.Default);
					}
					else if (!ad.adPlacementState[AdPlacements.Default].Equals(AdsStates.SendForCach))
					{
						PluginsManager.Chartboost_CacheInterstitial(AdPlacements.Default);
					}
				}
				if(GUI.Button(new Rect(0, Screen.height*0.75f, 100, 50), "CBDeath"))
				{
					// Same show-or-cache logic for the game_over placement.
					AdNetworks ad = PluginsManager.GetAdNetwork(AdsTypes.Chartboost);
					if(ad.adPlacementState[AdPlacements.game_over].Equals(AdsStates.Cached))
					{
						PluginsManager.Chartboost_ShowInterstitial(AdPlacements.game_over);
					}
					else if (!ad.adPlacementState[AdPlacements.game_over].Equals(AdsStates.SendForCach))
					{
						PluginsManager.Chartboost_CacheInterstitial(AdPlacements.game_over);
					}
				}
				
				if(GUI.Button(new Rect(Screen.width - 100, Screen.height/4, 100, 50), "PHDefault"))
				{
					// The PlayHaven buttons repeat the show-or-cache logic through the PlayHaven
					// calls.
					AdNetworks ad = PluginsManager.GetAdNetwork(AdsTypes.PlayHeaven);
					if(ad.adPlacementState[AdPlacements.Default].Equals(AdsStates.Cached))
					{
						PluginsManager.PlayHaven_ShowAd(AdPlacements.Default);
					}
					else if(!ad.adPlacementState[AdPlacements.Default].Equals(AdsStates.SendForCach))
					{
						PluginsManager.PlayHaven_CacheAd(AdPlacements.Default);
					}
				}
				
				if(GUI.Button(new Rect(Screen.width - 100, Screen.height/2, 100, 50), "PHDeath"))
				{
					AdNetworks ad = PluginsManager.GetAdNetwork(AdsTypes.PlayHeaven);
					if(ad.adPlacementState[AdPlacements.game_over].Equals(AdsStates.Cached))
					{
						PluginsManager.PlayHaven_ShowAd(AdPlacements.game_over);
					}
					else if(!ad.adPlacementState[AdPlacements.game_over].Equals(AdsStates.SendForCach))
					{
						PluginsManager.PlayHaven_CacheAd(AdPlacements.game_over);
					}
				}
				
				if(GUI.Button(new Rect(Screen.width - 100, Screen.height*0.75f, 100, 50), "RM"))
				{
				}
			}
			if(LoadingManager.instance.IsLoadingDone)
			{
				// Settings controls appear only on the main menu, and only after loading finishes.
				if(MenuManager.Instance.currentMenuState == MenuStates.MainMenu)
				{
					// TextArea returns the edited text each frame, so assigning it back is what
					// keeps typed changes.
					url = GUI.TextArea(urlTextAreaRect, url);
					
					if(GUI.Button(loadSettingsBtnRect, "Load Settings"))
					{
						if(url != string.Empty && url != "Add settings url here!")
						{
							wwww = new WWW(url);
							status = "Loading..";
							// The coroutine is started by name, the form that StopCoroutine with a
							// string can stop.
							StartCoroutine("WaitWhileDownload", wwww);
						}
					}
					GUI.Label(loadStatusLabelRect, status);
					
							
					if(GameManager.Instance != null && GameManager.Instance.currentState != null)
					{
						// Speed is shown only while the game state is "playingGame" or
						// "playingTutorial".
						if(GameManager.Instance.currentState.Name == "playingGame" || GameManager.Instance.currentState.Name == "playingTutorial")
							GUI.Label(new Rect(0, 120, Screen.width   , Screen.height*1f/3f-120), "Speed: " + GameManager.Instance.PlayerController.Speed );
					}
					
					if(GUI.Button(wallRunSettingsRect, "All Obstacles"))
					{
						
						DifficultyManager.Instance.LoadSettings(obstacleWithPowerUps.text, DifficultyManager.SettingsSourceType.Default);
					}	
					if(GUI.Button(allObstaclesRect, "Wall Tee"))
					{
						
						DifficultyManager.Instance.LoadSettings(TeeSettings.text, DifficultyManager.SettingsSourceType.Default);
					}
					if(GUI.Button(turnSettingsRect, "Turns"))
					{
						
						DifficultyManager.Instance.LoadSettings(turnsSettings.text, DifficultyManager.SettingsSourceType.Default);
					}
					if(GUI.Button(woodenBridgeRect, "StraightOnly"))
					{
						
						DifficultyManager.Instance.LoadSettings(StrightOnlySettings.text, DifficultyManager.SettingsSourceType.Default);
					}
					
					if(GUI.Button(WoodenWallRunSettingsRect, "Breakable Only"))
					{
						
						DifficultyManager.Instance.LoadSettings(BreakableObstacleOnlySettings.text, DifficultyManager.SettingsSourceType.Default);
					}
					
					if(GUI.Button(RooftopOnlyRect, "RooftopOnly"))
					{
						
						DifficultyManager.Instance.LoadSettings(RooftopOnly.text, DifficultyManager.SettingsSourceType.Default);
					}
					
							if(GUI.Button(defaultsRect, "Default Settings"))
							{
								// Reloads the difficulty manager's own settingsXML, restoring its
								// built-in settings.
								DifficultyManager.Instance.LoadSettings(DifficultyManager.Instance.settingsXML.text, DifficultyManager.SettingsSourceType.Default);
							}
						}
					}
		}
	}
	
	/// <summary>
	/// Waits for the request, then applies the downloaded text as WebServer-sourced settings. On
	/// success the status reads "Settings Applied!" and the url is saved to PlayerPrefs under
	/// "SettingsUrl". An empty body, a request error, or an exception from LoadSettings each leave
	/// a failure status and save nothing.
	/// </summary>
	IEnumerator WaitWhileDownload(WWW www)
	{
		Debug.Log("Downloading...");
		if(www.error != null)
		{
			Debug.Log("Error Downloading: " + www.error);
			status = "Error Downloading: " + www.error;
			StopCoroutine("WaitWhileDownload");
		}
		
		// Yielding the WWW suspends the coroutine until the download finishes.
		yield return www;
		
		Debug.Log("Download Complete!");
		if(www.error == null)
		{
			if(www.text != string.Empty)
			{
				try
				{
					DifficultyManager.Instance.LoadSettings(www.text, DifficultyManager.SettingsSourceType.WebServer);
					status = "Settings Applied!";
					PlayerPrefs.SetString("SettingsUrl", www.url);
				}
				catch(System.Exception e)
				{
					status = "Error: " + e.Message;
				}
			}
			else
				status = "Downloading failed!";
		}
		else
			status = "Downloading failed! " + www.error;
	}
}
