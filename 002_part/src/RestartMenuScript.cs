/*
 * Runs the game-over menu. ShowMenu submits the score, requests a game_over interstitial, fills
 * the run's results and plays the open tween with every button hidden. TweenFinished then reveals
 * the buttons, showing the tweet button only when tweeting is possible and the free-games button
 * only when an ad is cached. HideMenu restores the captured position and rewinds all tweens.
 * Button handlers play a click sound, then change the menu state or open a service, store item or
 * ad.
 */
using UnityEngine;

public class RestartMenuScript : Menu {
	private UITweener RestartMenuTweener;
	private bool isOpen;
	public UITweener[] AllMenuButtons;
	public UITweener TwitterBtn;
	private Vector3 defaultPosition;
	public GameObject FreeGamesBtn;
	string DebugInfo = " ";
	int DeathAdCounter;
	bool recallDeathAd;
	int adToShow;
	public ValueEditScript deathDetail;
	public ValueEditScript thisRunScore;
	public ValueEditScript thisRunDistance;
	public ValueEditScript thisRunCoins;
	public ValueEditScript multiplyer;
	public GameObject ninjacelerateObject;
	public GameObject CanPurchaseObject;
	public UILabel CanPurchaseLable;
	public UILabel GamecenterLable;
	public GameObject kamcordUI;
	
	float PowerVal;
	/// <summary>
	/// Lower and upper bounds of the run's coin bucket, filled in by SetAllValues.
	/// </summary>
	int coinAnalyicsMinValue;
	int coinAnalyicsMaxValue;
	
	protected override void InitializeMenu ()
	{
		ID = "RestartMenu";
		if(MenuManager.Instance != null)
		{
			MenuManager.Instance.AddMenu(ID, this);
		}
		NGUITools.SetActive(gameObject , false);
		RestartMenuTweener = gameObject.GetComponent<UITweener>();
		// Captured while the panel is at rest, so HideMenu can move it back after a tween has
		// moved it.
		defaultPosition = gameObject.transform.position;
	}
	
	public override void ShowMenu ()
	{
		Debug.Log("******RestartMenu::ShowMenu");
		
		PluginsManager.SubmitScore();
		GameCenterEventHandler.Instance.loadLeaderBoards();
		DataManager.Instance.isGameWasResumed = false;
		
		ShowAdvertisements(AdPlacements.game_over);
		
		NGUITools.SetActive(gameObject , true);
		foreach(UITweener button in AllMenuButtons)
		{
			// Buttons start hidden, and TweenFinished activates and plays them once the menu is
			// open.
			button.gameObject.SetActiveRecursively( false );
		}
		
		RestartMenuTweener.Toggle();
		isOpen = true;
		RestartMenuTweener.Play(isOpen);
		
		DataManager.Instance.Play_MenuOpenSound();
		
		DataManager.Instance.canShowPauseMenu = true;
		
		if( PluginsManager.CanTweent() == false && TwitterBtn != null)
		{
			TwitterBtn.gameObject.SetActiveRecursively( false );
		}
		
		// Hidden when the item is already done or the package is not available; both conditions
		// also need the object to be assigned.
		if( ( DataManager.Instance.isNinjacelerateDone && ninjacelerateObject != null ) || ( !PluginsManager.ninjaceleratePackageHasBeenGet && ninjacelerateObject != null ) )
		{
			ninjacelerateObject.SetActiveRecursively(false);
		}
		

		NGUITools.SetActive(kamcordUI , false);// Kamcord - disable ReplayUI

		
		
		SetAllValues();
		
		if(DataManager.Instance.IsPlayingBackgroundSound() == false)
		{
			DataManager.Instance.Play_BGThemeSound();
		}
	}
	
	public override void HideMenu ()
	{
		gameObject.transform.position = defaultPosition;
		RestartMenuTweener.ResetToBeginning();
		foreach(UITweener button in AllMenuButtons)
		{
			button.ResetToBeginning();
		}
		NGUITools.SetActive(gameObject , false);
	}
	
	void SetAllValues()
	{
		// Sorts the run's coins into a bucket: 0 to 100 for 100 or fewer, otherwise a range one
		// power of ten wide, chosen by the leading digit of coins − 1.
		if(DataManager.Instance.GetRecentRunCoins () <=100)
		{
			coinAnalyicsMinValue = 0;
			coinAnalyicsMaxValue = 100;	
		}
		else 
		{
			coinAnalyicsMinValue = DataManager.Instance.GetRecentRunCoins ();
			// PowerVal is 10 raised to one less than the digit count of coins − 1. For 345 coins,
			// 344 has 3 digits, so PowerVal is 100 and 344 / 100 truncates to 3, giving 301 to
			// 400. For 1000 coins, 999 gives 100 and 9, so the bucket is 901 to 1000.
			PowerVal = Mathf.Pow (10, (DataManager.Instance.GetRecentRunCoins () - 1).ToString().Length - 1);
			coinAnalyicsMinValue = (int)((DataManager.Instance.GetRecentRunCoins () - 1) / PowerVal);
			coinAnalyicsMaxValue = coinAnalyicsMinValue + 1;
			coinAnalyicsMinValue *= (int)PowerVal;
			coinAnalyicsMaxValue *= (int)PowerVal;
			coinAnalyicsMinValue++;
		}
		
		if(deathDetail != null)
		{
			deathDetail.SetValue(DataManager.Instance.GetDeathDetail());
		}
		

		// The format adds group separators and always shows at least one digit: 1234567 becomes
		// "1,234,567" and 0 becomes "0".
		thisRunScore.SetValue(string.Format("{0:#,###0}",DataManager.Instance.GetRecentRunScore ()));
		
		thisRunDistance.SetValue(string.Format("{0:#,###0}",DataManager.Instance.GetRecentRunDistance()) + "m");

		thisRunCoins.SetValue(string.Format("{0:#,###0}",DataManager.Instance.GetRecentRunCoins ()));
		
		multiplyer.SetValue(string.Format("{0:#,###0}",DataManager.Instance.GetMultiplier ()) + "x");
		
		if(PluginsManager.isNextPeerToRun)
		{
			PluginsManager.NextPeer_OnDeath(DataManager.Instance.GetRecentRunScore ());
			Debug.Log("NEXT PEER ON DEATH CALLED!!!!!!!!!!!!!!!!!!");
		}
		
		CanPurchaseLable.text = DataManager.Instance.GetNumberOfStoreProductCanBePurchased().ToString ();
		
		// The badge is hidden by checking whether the rendered count is "0".
		if(CanPurchaseLable.text == "0")
		{
			CanPurchaseLable.gameObject.SetActiveRecursively(false);
			CanPurchaseObject.gameObject.SetActiveRecursively(false);
		}
		else
		{
			CanPurchaseLable.gameObject.SetActiveRecursively(true);
			CanPurchaseObject.gameObject.SetActiveRecursively(true);
		}
		
		// On any other platform the label keeps its existing text.
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			GamecenterLable.text = "Game\nCenter";
		}
		
		else if(Application.platform == RuntimePlatform.Android){
			if(PluginsManager.IsAmazonDevice())
			{
				GamecenterLable.text = "Game\nCircle";
			}
			else {
				
				GamecenterLable.text = "Game\nServices";
			}
			
		}
	}
	
	void UseStarPopupYesClicked()
	{
		MenuManager.Instance.currentMenuState = MenuStates.StoreMenu;
	}
	

	
	void TweenFinished()
	{
		
		if(isOpen)
		{
			foreach(UITweener button in AllMenuButtons)
			{
				// Every button except the tweet button is shown. The tweet button appears only
				// when CanTweent is true; otherwise it stays hidden as ShowMenu left it.
				if(button != TwitterBtn)
				{
					button.gameObject.SetActiveRecursively( true );
					button.enabled = true;
					button.Play(true);
				}
				
				else if ( button == TwitterBtn && PluginsManager.CanTweent() == true )
				{
					button.gameObject.SetActiveRecursively( true );
					button.enabled = true;
					button.Play(true);
				}
				
				
			}
			
			// Shown only when an interstitial is cached for the free-games placement.
			FreeGamesBtn.SetActiveRecursively( GameManager.Instance.isAnyAdCached( AdPlacements.free_games_result ) );

			
			if(GameManager.Instance.HighScoreWasAchived)
			{
				Debug.Log("HighScore Acheived");
			}
			
			if(GameManager.Instance.ChartboostDeathPopupHasShowed == false )
			{
				Debug.Log("ChartboostDeathPopupHasShowed not showed");
			}
			
			// The ad counter is reset only when a high score was set and the death popup has not
			// been shown.
			if(GameManager.Instance.ChartboostDeathPopupHasShowed == false && GameManager.Instance.HighScoreWasAchived)
			{
				DeathAdCounter =0;
			}

		}
		
		// This check runs whether or not the menu is open. On Amazon devices where GameCircle is
		// not ready, it hides the whole leaderboard button, which is the label's parent.
		if(Application.platform == RuntimePlatform.Android && PluginsManager.IsAmazonDevice() == true && GameCircleBinding.isServiceReady == false )
		{

			GamecenterLable.gameObject.transform.parent.gameObject.SetActive(false);
		}
	}
	
	void ShowDeathAd()
	{	
		Debug.Log("ShowDeathAd Called");
		
		GameManager.Instance.ShowInterstitialsByPlacement(AdPlacements.game_over);
	}
	
	public override void DrawDebugGUI ()
	{
		
	}
	
	void MainMenuClicked()
	{
		// Each of these click handlers does nothing when MenuManager is missing.
		if(MenuManager.Instance != null)
		{
			DebugInfo = "MainMenuClicked";
			DataManager.Instance.Play_ButtonClickSound();
			DataManager.Instance.OpenMainMenu();
		}
	}
	
	void RunAgainClicked()
	{
		if(MenuManager.Instance != null)
		{
			DebugInfo = "RunAgainClicked";
			DataManager.Instance.Play_ButtonClickSound();
			MenuManager.Instance.currentMenuState = MenuStates.PreGameBoostMenu;
		}
	}
	
	void GameCenterClicked()
	{
		if(MenuManager.Instance != null)
		{
			DebugInfo = "GameCenterClicked";
			DataManager.Instance.Play_ButtonClickSound();
			DataManager.Instance.OpenGameCenter();
			Debug.Log ("RestartMenuScript::GameCenterClicked");
		}
	}
	
	void StoreClicked()
	{
		if(MenuManager.Instance != null)
		{
			DebugInfo = "StoreClicked";
			DataManager.Instance.Play_ButtonClickSound();
			MenuManager.Instance.currentMenuState = MenuStates.StoreMenu;
		}
	}
	
	void TweetClicked()
	{
		if(MenuManager.Instance != null)
		{
			DebugInfo = "TweetClicked";
			DataManager.Instance.Play_ButtonClickSound();
			DataManager.Instance.Tweet(false);
			Debug.Log ("RestartMenuScript::TweetClicked");
		}
	}
	
	void NinjacelerateClicked()
	{
		// Starts the store purchase only while the item is not yet done.
		if( DataManager.Instance.isNinjacelerateDone == false)
		{
			DataManager.Instance.StoreKitPackagePurchase(GameManager.Instance.indexOfNinjacelerator );
		}
	}
	
	void FreeGamesClicked ()
	{
		DataManager.Instance.Play_ButtonClickSound();
		
		
		Debug.Log ("FreeGamesClicked");
		
		// Uses the same interstitial call that ShowMenu makes for game_over.
		ShowAdvertisements(AdPlacements.free_games_result);
	}
	
	void ShowAdvertisements(AdPlacements placement)
	{
		GameManager.Instance.ShowInterstitialsByPlacement(placement);
	}
	
	void ShowReplayClicked ()
	{
		Kamcord.ShowView();
		PluginsManager.chartboostWasShown = true;
	}
	
	void WatchViewClicked ()
	{
		Kamcord.ShowWatchView();
		PluginsManager.chartboostWasShown = true;
	}
}
