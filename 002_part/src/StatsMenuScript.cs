/*
 * Runs the stats screen. ShowMenu marks it active, fills the lifetime and best-run labels from
 * DataManager and StatsManager, and plays the open tween with the buttons hidden until
 * TweenFinished reveals them. HideMenu clears the active flag, restores the captured position and
 * rewinds the tweens. While the screen is active, DrawDebugGUI draws controls that add or remove
 * coins and then refresh the labels.
 */
using UnityEngine;


public class StatsMenuScript : Menu {
	UITweener StatsMenuTweener;
	bool isOpen;
	public UITweener[] AllMenuButtons;
	Vector3 defaultPosition;
	
	public ValueEditScript remainingCoins;
	public ValueEditScript multiplayer;
	public ValueEditScript highestScore;
	public ValueEditScript longestRun;
	public ValueEditScript mostCoins;
	public ValueEditScript totalGames;
	public ValueEditScript totalDistance;
	public ValueEditScript totalCoins;
	public ValueEditScript totalScore;
	
	public UILabel FlurryID;
	
	string DebugInfo = " ";
	public string coinsValue = "0";
	
	protected override void InitializeMenu ()
	{
		ID = "StatsMenu";
		if(MenuManager.Instance != null)
		{
			MenuManager.Instance.AddMenu(ID, this);
		}
		NGUITools.SetActive(gameObject , false);
		StatsMenuTweener = gameObject.GetComponent<UITweener>();
		defaultPosition = gameObject.transform.position;
	}
	
	public override void ShowMenu ()
	{
		// isActive decides whether DrawDebugGUI draws anything.
		isActive = true;
		SetAllValues();
		
		foreach(UITweener button in AllMenuButtons)
		{
			button.gameObject.SetActiveRecursively( false );
		}
		
		StatsMenuTweener.Toggle();
		isOpen = true;
		StatsMenuTweener.Play(isOpen);
		NGUITools.SetActive(gameObject , true);
		
		DataManager.Instance.Play_MenuOpenSound();
	}
	
	public override void HideMenu ()
	{
		isActive = false;
		gameObject.transform.position = defaultPosition;
		StatsMenuTweener.ResetToBeginning();
		foreach(UITweener button in AllMenuButtons)
		{
			button.ResetToBeginning();
		}
		NGUITools.SetActive(gameObject , false);
	}
	
	public void SetAllValues()
	{
		remainingCoins.SetValue(string.Format("{0:#,###0}",DataManager.Instance.GetRemainingCoins()));
		// Unlike the other values this one has no grouping format, giving text such as "Multiplier
		// : 3x".
		multiplayer.SetValue("Multiplier : " + DataManager.Instance.GetMultiplier () + "x");
		highestScore.SetValue(string.Format("{0:#,###0}",DataManager.Instance.GetSingleRunHighestScore()));
		longestRun.SetValue(string.Format("{0:#,###0}",DataManager.Instance.GetSingleRunLongestDistance()) + "m");
		mostCoins.SetValue(string.Format("{0:#,###0}",DataManager.Instance.GetSingleRunMostCoin ()));
		totalGames.SetValue(string.Format("{0:#,###0}",DataManager.Instance.totalGamesPlayed));
		totalDistance.SetValue(string.Format("{0:#,###0}",DataManager.Instance.GetTotalDistance()) + "m");
		totalCoins.SetValue(string.Format("{0:#,###0}",DataManager.Instance.GetTotalCoins ()));
		totalScore.SetValue(string.Format("{0:#,###0}",StatsManager.Instance.TotalScores));
		
		// A long total shrinks the label. For 15 characters, such as "123,456,789,012", the scale
		// becomes 30 − (15 − 13) × 2 = 26. At 13 characters or fewer the scale is left unchanged.
		int divideBy = (string.Format("{0:#,###0}",StatsManager.Instance.TotalScores).Length);
		
		if(divideBy > 13)
		{
			totalScore.gameObject.transform.localScale = new Vector3 (30 - ((divideBy-13) * 2), 30 - ((divideBy-13) * 2) , 1);
		}
		FlurryID.text = " ";
	}
	
	void TweenFinished()
	{
		
		if(isOpen)
		{
			foreach(UITweener button in AllMenuButtons)
			{
				button.gameObject.SetActiveRecursively( true );
				button.enabled = true;
				button.Play(true);
			}
		}
	}
	
	public override void DrawDebugGUI()
	{
		
		if(isActive)
		{
			GUI.Label(new Rect( 0 , Screen.height/2 - 80 , 100 , 20) , "Coin Value:");
			// coinsValue must parse as an int, because int.Parse throws on anything else when
			// either button is pressed.
			coinsValue = GUI.TextField(new Rect( 0 , Screen.height/2 - 60 , 50 , 30 ) , coinsValue );
			if (GUI.Button(new Rect( 0 , Screen.height/2 - 25 , 100 , 50), "Inc Coins"))
			{
				// Coins are added by decreasing by the negated amount. Positive amounts also count
				// toward the achievement's CoinsPurchased total.
				DataManager.Instance.DecreaseCoins ( -int.Parse(coinsValue) );
				if(int.Parse(coinsValue) >0)
				{
					AchievementManager.Instance.CoinsPurchased += int.Parse(coinsValue);
				}
				SetAllValues();
			}
			if (GUI.Button(new Rect(Screen.width - 100 , Screen.height/2 - 25 , 100 , 50), "Dec Coins"))
			{
				DataManager.Instance.DecreaseCoins ( int.Parse(coinsValue) );
				SetAllValues();
			}
		}
	}
	
	void BackBtnClicked()
	{
		// The analytics event below is logged even when MenuManager is missing.
		if(MenuManager.Instance != null)
		{
			DebugInfo = "BackBtnClicked";
			DataManager.Instance.Play_ButtonClickSound();
			MenuManager.Instance.ShowPreviousMenu();
		}
		PluginsManager.Flurry_LogEvent("StatsMenu_Back");

		
		
		Debug.Log ("Flurry: Apsalar:StatsMenu_Back");
	}
}
