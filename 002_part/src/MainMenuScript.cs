/*
 * Runs the main menu: it registers itself with MenuManager, keeps the background theme playing and
 * loads a banner ad while shown, and shows the free-apps button only when an ad is cached for the
 * free_games_main placement. Click handlers switch MenuManager.currentMenuState to other menus and
 * log an analytics event. The play button starts at once or waits for SimpleLoadingScreen,
 * depending on tutorial state and whether the game scene is loaded. HideMenu destroys the ad that
 * ShowMenu loaded.
 */
using UnityEngine;

public class MainMenuScript : Menu 
{
    public UIImageButton MoreCoinsButton;
    public UILabel moreAppLable;
	/// <summary>
	/// Cached once in InitializeMenu; it only decides whether DrawDebugGUI offers the QAMenu
	/// button.
	/// </summary>
	bool isQABuild    = false;
	
    string DebugInfo = " ";
    // Use this for initialization
    protected override void InitializeMenu ()
    {
        ID = "MainMenu";

        if (MenuManager.Instance != null)
            MenuManager.Instance.AddMenu(ID,this);
      

        NGUITools.SetActive(this.gameObject, false);
		
		isQABuild	= PluginsManager.IsQABuild();
        
    }

    public override void ShowMenu()
    {
		// The theme starts only when it is not already playing, so showing the menu again does not
		// restart it.
		if (!DataManager.Instance.IsPlayingBackgroundSound())
			DataManager.Instance.Play_BGThemeSound();
		
		AmazonAdsBinding.LoadAd();
        GameManager.Instance.CheckPopup();
        
		isActive = true;
		
        NGUITools.SetActive(this.gameObject, true);

        Debug.Log("MainMenuScript::ShowMenu:MoreCoinsButton:SetAvtive:" + GameManager.Instance.isAnyAdCached(AdPlacements.free_games_main));
        // The free-apps button is visible only when an ad is cached for the same placement that
        // MoreCoinsClicked later shows.
        MoreCoinsButton.gameObject.SetActiveRecursively(GameManager.Instance.isAnyAdCached(AdPlacements.free_games_main));
        moreAppLable.text = "FREE APPS";
    }

    public override void HideMenu()
    {
        AmazonAdsBinding.DestroyAd();
        isActive = false;
        NGUITools.SetActive(this.gameObject, false);
    }


    public override void DrawDebugGUI()
    {
		if(isActive)
		{
	 	    // Debug buttons draw only while this menu is shown. The y offset centres the 50-high
	 	    // button on a quarter of the screen height, e.g. 175 on an 800-pixel screen. DeleteAll
	 	    // removes every PlayerPrefs key, including the isMultiplierPopupShown flag read by
	 	    // ObjectivesMenuScript.
	 	    if (GUI.Button (new Rect (0, Screen.height / 4 - 25, 100, 50), "DeletePrefs")) 
			{
				PlayerPrefs.DeleteAll();
			}
			
			if (isQABuild)
			{
				if (GUI.Button (new Rect (0, Screen.height*0.9f - 25,  100, 50), "QAMenu")) 
				{
					MenuManager.Instance.currentMenuState = MenuStates.QAMenu; 
				}
			}
		}
    }

    /// <summary>
    /// Nothing happens if MenuManager is missing. With the tutorial on, play starts only once the
    /// game scene is loaded; otherwise the loading screen is shown and PlayButtonExecute is handed
    /// to it as LoadingCompleted. With the tutorial off, the loading screen is shown when needed
    /// but play starts at once. The analytics event is logged on both paths, even when play is
    /// deferred.
    /// </summary>
    void PlayGameClicked()
    {
        if (MenuManager.Instance != null)
        {
            if (DataManager.Instance.isTutorialOn)
            {
                if (LoadGameSceneWithProgressScript.Instance.isGameSceneLoaded)
                {
                    Debug.Log("GameScene is Loaded");
					// Player can be null before the game scene has created it.
					if (GameManager.Instance.Player != null)
					{
     	    			GameManager.Instance.Player.DisableShurikanThrowForSometime();
					}
                    MenuManager.Instance.PlayButtonClicked();
                }
                else
                {
                    SimpleLoadingScreen.Instance.Show();
                    SimpleLoadingScreen.Instance.LoadingCompleted = PlayButtonExecute;
                }
            }
            else
            {
                if (LoadGameSceneWithProgressScript.Instance.isGameSceneLoaded)
                    Debug.Log("GameScene is Loaded");
                else
                    SimpleLoadingScreen.Instance.Show();
				
				if (GameManager.Instance.Player != null)
				{
	                GameManager.Instance.Player.DisableShurikanThrowForSometime();
				}
                MenuManager.Instance.PlayButtonClicked();
            }
            PluginsManager.Flurry_LogEvent("MainMenu_PlayGame");
            Debug.Log("Flurry: Apsalar:MainMenu_PlayGame");
        }
    }

    /// <summary>
    /// Repeats the loaded-scene steps of PlayGameClicked for when SimpleLoadingScreen finishes.
    /// </summary>
    void PlayButtonExecute()
    {
		if (GameManager.Instance.Player != null)
		{
            GameManager.Instance.Player.DisableShurikanThrowForSometime();
		}
        MenuManager.Instance.PlayButtonClicked();
    }

    /// <summary>
    /// The objectives, stats, store and options handlers share one pattern: click sound, switch
    /// currentMenuState, then log the analytics event. Objectives are logged under the
    /// MainMenu_Multipliers name.
    /// </summary>
    void ObjectivesClicked()
    {
        if (MenuManager.Instance != null)
        {
            DebugInfo = "Objectives";
			DataManager.Instance.Play_ButtonClickSound();
            MenuManager.Instance.currentMenuState = MenuStates.ObjectivesMenu;
            PluginsManager.Flurry_LogEvent("MainMenu_Multipliers");
            Debug.Log("Flurry: Apsalar:MainMenu_Multipliers");
        }
    }

    void StatsClicked()
    {
        if (MenuManager.Instance != null)
        {
            DebugInfo = "Stats";
			DataManager.Instance.Play_ButtonClickSound();
            MenuManager.Instance.currentMenuState = MenuStates.StatsMenu;
            PluginsManager.Flurry_LogEvent("MainMenu_Stats");
            Debug.Log("Flurry: Apsalar:MainMenu_Stats");
        }
    }

    void StoreClicked()
    {
        if (MenuManager.Instance != null)
        {
            DebugInfo = "Store";
			DataManager.Instance.Play_ButtonClickSound();
            MenuManager.Instance.currentMenuState = MenuStates.StoreMenu;
            PluginsManager.Flurry_LogEvent("MainMenu_Store");
            Debug.Log("Flurry: Apsalar:MainMenu_Store");
        }
    }

    void OptionsClicked()
    {
        if (MenuManager.Instance != null)
        {
            DebugInfo = "Options";
			DataManager.Instance.Play_ButtonClickSound();
            MenuManager.Instance.currentMenuState = MenuStates.OptionsMenu;
            PluginsManager.Flurry_LogEvent("MainMenu_Options");
            Debug.Log("Flurry: Apsalar:MainMenu_Options");
        }
    }

    void MoreCoinsClicked()
    {
		Debug.Log("MoreCoinsClicked");
        GameManager.Instance.ShowInterstitialsByPlacement(AdPlacements.free_games_main);
    }
}
