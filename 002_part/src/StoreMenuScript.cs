/*
 * Runs the store screen. ShowMenu hides the buttons, plays the open tween, resets the scroll view
 * and fills every item from DataManager; TweenFinished reveals the buttons and resets the scroll
 * again. Each purchase handler asks DataManager to buy one utility, power-up or character, calls
 * SetAllValue so the labels show the new state, and logs an analytics event. Power-up handlers
 * also mark an achievement once the purchase count reaches maxPowerUp. HideMenu restores the
 * captured position and rewinds the tweens.
 */
using UnityEngine;



public class StoreMenuScript : Menu {
	UITweener MoreCoinsMenuTweener;
	bool isOpen;
	public UITweener[] AllMenuButtons;
	Vector3 defaultPosition;
	public ValueEditScript TotalCoins;
	public UIScrollView scrollMenu;
	Vector3 scrollDefaultPos;
	
	/// <summary>
	/// Utility items get purchasedCount and purchaseAmount; power-up items get a progress value and
	/// purchaseAmout.
	/// </summary>
	public MultipleDataHandlerScript Resurrection;
	public MultipleDataHandlerScript Boost;
	public MultipleDataHandlerScript MegaBoost;
	public MultipleDataHandlerScript MegaCoinObject;
	public MultipleDataHandlerScript Magnet;
	public MultipleDataHandlerScript InvisibilityObject;
	public MultipleDataHandlerScript BoostValue;
	public MultipleDataHandlerScript CoinValue;
	
	/// <summary>
	/// Entry i of both arrays belongs to PlayerCharacters value i, and the amounts array must be at
	/// least as long as AllCharacter.
	/// </summary>
	public MultipleDataHandlerScript[] AllCharacter;
	public int[] AllCharacterPurchaseAmount;
	
	/// <summary>
	/// Bar value for each upgrade level. SetAllValue indexes it by each power-up's purchaseCount,
	/// so it needs an entry for every count from 0 up to the highest one reachable.
	/// </summary>
	public float[] progressBarPoints;
	/// <summary>
	/// Paired by index with coinRequiredMarker, and must have at least as many entries.
	/// </summary>
	public UILabel[] coinRequiredLable;
	public GameObject[] coinRequiredMarker;
	
	
	
	
	string DebugInfo = " ";
	
	protected override void InitializeMenu ()
	{
		ID = "StoreMenu";
		if(MenuManager.Instance != null)
		{
			MenuManager.Instance.AddMenu(ID, this);
		}
		NGUITools.SetActive(gameObject , false);
		MoreCoinsMenuTweener = gameObject.GetComponent<UITweener>();
		defaultPosition = gameObject.transform.position;
		
		// Captured once so ResetPositions can return the list to its starting position.
		scrollDefaultPos = scrollMenu.transform.localPosition;
	}
	
	public override void ShowMenu ()
	{
		foreach(UITweener button in AllMenuButtons)
		{
			button.gameObject.SetActiveRecursively( false );
		}
		
		MoreCoinsMenuTweener.Toggle();
		isOpen = true;
		MoreCoinsMenuTweener.Play(isOpen);
		NGUITools.SetActive(gameObject , true);
		ResetPositions ();

		SetAllValue ();

		DataManager.Instance.Play_MenuOpenSound();
	}
	
	public override void HideMenu ()
	{
		gameObject.transform.position = defaultPosition;
		MoreCoinsMenuTweener.ResetToBeginning();
		foreach(UITweener button in AllMenuButtons)
		{
			button.ResetToBeginning();
		}
		NGUITools.SetActive(gameObject , false);
	}
	
	void ResetPositions (){
		// Restores the list's local position and then lets UIScrollView recompute its own
		// placement. This runs on show and again when the open tween finishes.
		scrollMenu.transform.localPosition = scrollDefaultPos;
		scrollMenu.ResetPosition ();
	}
	
	void SetAllValue()
	{
		TotalCoins.SetValue(string.Format("{0:#,###0}",DataManager.Instance.GetTotalCoins () ));
		
		// For each utility, the first argument is the count owned and the second the purchase
		// amount.
		Resurrection.SetValue( DataManager.Instance.GetUtilityData(UtilitiesTypes.SmokeAndMirrors).purchasedCount , DataManager.Instance.GetUtilityData(UtilitiesTypes.SmokeAndMirrors).purchaseAmount);
		Boost.SetValue(DataManager.Instance.GetUtilityData(UtilitiesTypes.NinjaDash).purchasedCount , DataManager.Instance.GetUtilityData(UtilitiesTypes.NinjaDash).purchaseAmount);
		MegaBoost.SetValue(DataManager.Instance.GetUtilityData(UtilitiesTypes.NinjaSprint).purchasedCount , DataManager.Instance.GetUtilityData(UtilitiesTypes.NinjaSprint).purchaseAmount);
		
		// progressBarPoints[purchaseCount] turns an upgrade level into a bar value; level 2, for
		// example, reads progressBarPoints[2]. SetItemDescription receives the same level.
		MegaCoinObject.SetValue( progressBarPoints[DataManager.Instance.GetPowerUpData(PowerUpTypes.MegaCoin).purchaseCount] , DataManager.Instance.GetPowerUpData(PowerUpTypes.MegaCoin).purchaseAmout);
		MegaCoinObject.SetItemDescription(DataManager.Instance.GetPowerUpData(PowerUpTypes.MegaCoin).purchaseCount);
		
		Magnet.SetValue(progressBarPoints[DataManager.Instance.GetPowerUpData(PowerUpTypes.CoinMagnet).purchaseCount] , DataManager.Instance.GetPowerUpData(PowerUpTypes.CoinMagnet).purchaseAmout);
		Magnet.SetItemDescription(DataManager.Instance.GetPowerUpData(PowerUpTypes.CoinMagnet).purchaseCount);
		
		InvisibilityObject.SetValue(progressBarPoints[DataManager.Instance.GetPowerUpData(PowerUpTypes.Invisibility).purchaseCount] , DataManager.Instance.GetPowerUpData(PowerUpTypes.Invisibility).purchaseAmout);
		InvisibilityObject.SetItemDescription(DataManager.Instance.GetPowerUpData(PowerUpTypes.Invisibility).purchaseCount);
		
		BoostValue.SetValue(progressBarPoints[DataManager.Instance.GetPowerUpData(PowerUpTypes.TurboRun).purchaseCount] , DataManager.Instance.GetPowerUpData(PowerUpTypes.TurboRun).purchaseAmout);
		BoostValue.SetItemDescription(DataManager.Instance.GetPowerUpData(PowerUpTypes.TurboRun).purchaseCount);
		
		CoinValue.SetValue(progressBarPoints[DataManager.Instance.GetPowerUpData(PowerUpTypes.CoinsValue).purchaseCount] , DataManager.Instance.GetPowerUpData(PowerUpTypes.CoinsValue).purchaseAmout);
		CoinValue.SetItemDescription(DataManager.Instance.GetPowerUpData(PowerUpTypes.CoinsValue).purchaseCount);
		
		// Owned characters show no price and "Active"; the others show their price and "Inactive".
		for (int i = 0; i < AllCharacter.Length; i++) {
			if ( DataManager.Instance.GetCharactersStatus ((PlayerCharacters)i)) {
				AllCharacter[i].SetValue(string.Empty , "Active");
			}else{
				AllCharacter[i].SetValue(AllCharacterPurchaseAmount[i].ToString(),"Inactive");
			}
		}
		
		// Runs after the loop so the selected character's entry replaces the "Active" text the
		// loop gave it.
		AllCharacter [(int)DataManager.Instance.currentCharacter].SetValue (string.Empty, "Currently Active");
		
		for(int i = 0 ; i < coinRequiredMarker.Length ; i++)
		{
			// Places each marker to the left of its label, using an estimated text width of 0.55 ×
			// scale x per character. A label at x 100 with scale 20 that reads "1500" puts the
			// marker at 100 − 4 × 20 × 0.55 = 56.
			coinRequiredMarker[i].transform.localPosition = new Vector3(coinRequiredLable[i].gameObject.transform.localPosition.x - coinRequiredLable[i].text.Length * (coinRequiredLable[i].gameObject.transform.localScale.x * 0.55f) , coinRequiredMarker[i].transform.localPosition.y, coinRequiredMarker[i].transform.localPosition.z);

			// These two label texts carry no coin amount, so the marker is hidden for them.
			if(coinRequiredLable[i].text == "0" || coinRequiredLable[i].text == "FULL"){
				coinRequiredMarker[i].SetActiveRecursively(false);
			}
			else
			{
				coinRequiredMarker[i].SetActiveRecursively(true);
			}
		}
		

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
			
			ResetPositions ();
		}
	}

	public override void DrawDebugGUI()
	{
		
	}
	
	void BackBtnClicked()
	{
		if(MenuManager.Instance != null)
		{
			DebugInfo = "BackBtnClicked";
			DataManager.Instance.Play_ButtonClickSound();
			// The analytics event below is logged even when MenuManager is missing.
			MenuManager.Instance.ShowPreviousMenu();
		}
		
		PluginsManager.Flurry_LogEvent("StoreMenu_Back");
		
		
		Debug.Log ("Flurry: Apsalar:StoreMenu_Back");
	}
	
	void GetMoreCoinsClicked()
	{
		if(MenuManager.Instance != null)
		{
			DataManager.Instance.Play_ButtonClickSound();
			MenuManager.Instance.currentMenuState = MenuStates.MoreCoins;

			PluginsManager.Flurry_LogEvent("AppleMoreCoins");

			
			Debug.Log ("Flurry: Apsalar:AppleMoreCoins");
		}
	}
	
	void ResurrectionClicked()
	{
		
		DataManager.Instance.Play_ButtonClickSound();
		
		// Calling SetAllValue after each purchase keeps the shown counts, bars and prices in step
		// with DataManager.
		DataManager.Instance.PurchaseUtility(UtilitiesTypes.SmokeAndMirrors);
		
		SetAllValue ();
		
		PluginsManager.Flurry_LogEvent("StoreMenu_Resurrection");

		Debug.Log ("Flurry: Apsalar:StoreMenu_Resurrection");
	}
	
	void BoostClicked()
	{
		DataManager.Instance.PurchaseUtility(UtilitiesTypes.NinjaDash);
		
		DataManager.Instance.Play_ButtonClickSound();
		
		SetAllValue ();
		
		PluginsManager.Flurry_LogEvent("StoreMenu_Boost");

		
		Debug.Log ("Flurry: Apsalar:StoreMenu_Boost");
	}
	
	void MegaBoostClicked()
	{
		DataManager.Instance.Play_ButtonClickSound();
		
		DataManager.Instance.PurchaseUtility(UtilitiesTypes.NinjaSprint);
		
		SetAllValue ();

		PluginsManager.Flurry_LogEvent("StoreMenu_MegaBoost");

		
		Debug.Log ("Flurry: Apsalar:StoreMenu_MegaBoost");
	}
	
	void MegaCoinClicked (){
		DataManager.Instance.PurchasePowerUp (PowerUpTypes.MegaCoin);
		
		DataManager.Instance.Play_ButtonClickSound();
		
		SetAllValue ();
		
		// This is checked after every click, so the achievement is set again on any click while
		// the level is at or above maxPowerUp.
		if (DataManager.Instance.GetPowerUpData(PowerUpTypes.MegaCoin).purchaseCount>= DataManager.Instance.maxPowerUp) {
			AchievementManager.Instance.SetAchievmentCompleted("Fully Upgrade Golden Helmet Powerup");
		}

		PluginsManager.Flurry_LogEvent("Upgrades_GoldenHelmet");

		
		Debug.Log ("Flurry: Apsalar:Upgrades_GoldenHelmet");
	}
	
	void  MagnetClicked () {
		DataManager.Instance.Play_ButtonClickSound();
		DataManager.Instance.PurchasePowerUp (PowerUpTypes.CoinMagnet);
		SetAllValue ();
		
		if (DataManager.Instance.GetPowerUpData(PowerUpTypes.CoinMagnet).purchaseCount >= DataManager.Instance.maxPowerUp) {
			AchievementManager.Instance.SetAchievmentCompleted("Fully Upgrade Vortex Powerup");
		}


		PluginsManager.Flurry_LogEvent("Upgrades_Vortex");
		
		Debug.Log ("Flurry: Apsalar:Upgrades_Vortex");
	}
	
	void InvisiblityClicked (){

		DataManager.Instance.PurchasePowerUp (PowerUpTypes.Invisibility);
		DataManager.Instance.Play_ButtonClickSound();
		SetAllValue ();
		
		if (DataManager.Instance.GetPowerUpData(PowerUpTypes.Invisibility).purchaseCount >= DataManager.Instance.maxPowerUp) {
			
			AchievementManager.Instance.SetAchievmentCompleted("Fully Upgrade Shadow Form Powerup");
		}

		PluginsManager.Flurry_LogEvent("Upgrades_ShadowForm");
		
		Debug.Log ("Flurry: Apsalar:Upgrades_ShadowForm");

	}
	
	void BoostPowerClicked () {
		
		DataManager.Instance.Play_ButtonClickSound();
		
		DataManager.Instance.PurchasePowerUp ( PowerUpTypes.TurboRun);
		SetAllValue ();
		
		if (DataManager.Instance.GetPowerUpData(PowerUpTypes.TurboRun).purchaseCount >= DataManager.Instance.maxPowerUp) {
			AchievementManager.Instance.SetAchievmentCompleted("Fully Upgrade Ninja Sprint Powerup");
		}
		
		PluginsManager.Flurry_LogEvent("Upgrades_NinjaRunner");
		
		Debug.Log ("Flurry: Apsalar:Upgrades_NinjaRunner");
	}

	void CoinValueClicked (){
		
		DataManager.Instance.Play_ButtonClickSound();
		
		DataManager.Instance.PurchasePowerUp ( PowerUpTypes.CoinsValue);
		SetAllValue ();
		
		if (DataManager.Instance.GetPowerUpData(PowerUpTypes.CoinsValue).purchaseCount >= DataManager.Instance.maxPowerUp) {
			AchievementManager.Instance.SetAchievmentCompleted("Fully Upgrade Ninja Stars Powerup");
		}


		PluginsManager.Flurry_LogEvent("Upgrades_CoinValue");
		Debug.Log ("Flurry: Apsalar:Upgrades_CoinValue");
	}
	
	/// <summary>
	/// index is the character's PlayerCharacters value, and it also picks the price from
	/// AllCharacterPurchaseAmount that is passed to DataManager.
	/// </summary>
	void CharacterClicked (int index) {
		DataManager.Instance.Play_ButtonClickSound();
		DataManager.Instance.PurchaseCharactersStatus((PlayerCharacters)index,AllCharacterPurchaseAmount[index]);
		SetAllValue ();
	}
	
}
