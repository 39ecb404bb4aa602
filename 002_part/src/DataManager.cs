/*
 * Holds game-wide settings and player progress for a Unity game, mostly persisted in PlayerPrefs,
 * and forwards UI and gameplay requests to the other manager singletons such as GameManager,
 * StatsManager, MenuManager and SoundsManager. Most persisted values are loaded lazily on first
 * read and cached in a backing field, with a -1 sentinel or a "first time" flag marking that
 * nothing is loaded yet. Utility, power-up and character records are reached through private
 * properties that act like a cursor. A caller first sets currentType, currentPowerUpType or
 * selectedCharacter and then reads the property to get that entry; an edited record is written
 * back through the setter, which stores it under the record's own type and saves it. Awake can
 * wipe all saved data before loading the one value it reads eagerly.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

/// <summary>
/// Most members only delegate to other singletons, so they assume those instances exist when
/// called; only some of the MenuManager calls check it for null first.
/// </summary>
public class DataManager : MonoBehaviour
{
	#region Public Variables
	/// <summary>
	/// When true in the inspector, Awake deletes every PlayerPrefs key before anything is loaded,
	/// so the game starts as if freshly installed.
	/// </summary>
	public bool ClearAllSavedData = false;
	/// <summary>
	/// Cleared by ResumeGame; nothing else in this class sets it.
	/// </summary>
	public bool isGameWasResumed = false;
	#endregion

	#region Private Variables
	private bool _isGamePaused = false;
	private bool _isTutorialOn = false;
	private PlayerController _controller;
	private string deathDetail;
	private int recentRunScore;
	private int recentRunDistance;
	private int recentRunCoins;
	private bool _UpgradeOncePurchased = false;
	#endregion

	// For Score
	public bool isHighScoreWasDone = false;	

	// For Power Multipliers
	public int _defaultMultiplier;
	/// <summary>
	/// Set only through thisRunMultiplier, which takes it from the bonus meter, and zeroed by
	/// ResetMultiplier.
	/// </summary>
	private int _thisRunMultiplier;//For current Run(Multiplier)

	// For Utilities
	public int[] UtitltiesPurchaseAmount;
	/// <summary>
	/// Cursor for utiltitesDataArray: its getter returns the entry at this index, so it must be set
	/// before each read.
	/// </summary>
	private UtilitiesTypes currentType;
	/// <summary>
	/// Stays null until the utiltitesDataArray getter first runs, yet several methods index it
	/// directly, so that getter has to be read beforehand.
	/// </summary>
	private UtilitiesData[] _utiltitesDataArray;
	/// <summary>
	/// Scratch record used to edit a utility entry before writing it back through the setter.
	/// </summary>
	private UtilitiesData TempUtility;
	//end

	// For PowerUps
	public int[] PowerUpsAmmounts;
	/// <summary>
	/// Price per power-up level: an entry's price is PowerUpsLevelAmmounts[purchaseCount], so the
	/// array needs an entry for every count that can be stored, which means maxPowerUp + 1 entries
	/// once purchases reach the cap.
	/// </summary>
	public int[] PowerUpsLevelAmmounts;
	/// <summary>
	/// Upper limit on a power-up's purchaseCount; PurchasePowerUp refuses once the count reaches
	/// it.
	/// </summary>
	public int maxPowerUp;
	private PowerUpTypes currentPowerUpType;
	/// <summary>
	/// Null until powerUpsDataArray is first read, like the utility array.
	/// </summary>
	private PowerUpsData[] _powerUpsDataArray;
	private PowerUpsData TempPowerup;
	//end

	//For Characters
	private bool[] _allCharacterStatus;
	/// <summary>
	/// Backing field for currentCharacter, valid only after the first read of that property.
	/// </summary>
	private PlayerCharacters _currentCharacter;
	/// <summary>
	/// Cursor for selectedCharacterStatus, set before each read or write.
	/// </summary>
	private PlayerCharacters selectedCharacter;

	// For Power Ups Pricing
	public string[] defaultPackagesPrices;
	/// <summary>
	/// Built lazily by packagesPricesData; entries hold " " placeholders until real store data is
	/// assigned.
	/// </summary>
	private StorePackagesData[] _packagesPricesData;//store Kit Packages Prices
	public int[] StoreKitPackagesCoins;//store Kit Packages Coins

	public int coinsOnFBShare;
	public int coinsOnTweet;
	public int coinsOnVungleVideo;
	public int coinsOnPocketPanda;

	// For Game Over Continue
	public int continueCount;

	//For No Ads!!!!!!
	private bool _isAdDisabled = false;
	/// <summary>
	/// True until isAdDisabled is first read, which then loads the value from PlayerPrefs.
	/// </summary>
	private bool _isAdDisabledFirstTime = true;
	#region Interface Members	
	#region Instance Management
	/// <summary>
	/// The static instance of the DataManager.
	/// </summary>
	static DataManager _instance = null;
	
	/// <summary>
	/// Gets the Instance (Singleton DataManager).
	/// </summary>
	/// <value>The instance.</value>
	public static DataManager Instance 
	{
		get { 
			// FindObjectOfType runs only while nothing is cached; if the scene has no DataManager
			// the property returns null and the search repeats on the next access.
			if(_instance == null) 
			{
				_instance = FindObjectOfType(typeof(DataManager)) as DataManager;
			}
			return _instance; 
		}
	}
	#endregion
	
	
	#endregion
	
	#region MonoBehaviour Functions
	/// <summary>
	/// The wipe has to come before GetAllSavedData, otherwise the old value would already be loaded
	/// into the field.
	/// </summary>
	void Awake() {
		//for DemoVersion
		if(ClearAllSavedData)
		{
			PlayerPrefs.DeleteAll();
		}
		//Get Saved Values from memory
		GetAllSavedData();
	}
	
	/// <summary>
	/// Only UpgradeOncePurchased is loaded here; every other saved value is read lazily by its own
	/// property. A stored 1 means true; a missing key or any other number means false.
	/// </summary>
	void GetAllSavedData()
	{
		if (PlayerPrefs.HasKey("UpgradeOncePurchased") && PlayerPrefs.GetInt("UpgradeOncePurchased") == 1 )
		{
			_UpgradeOncePurchased = true;
		}
		else
		{
			_UpgradeOncePurchased = false;			
		}
	}

	#endregion

	/// <summary>
	/// Zero doubles as the "not loaded" marker for indexOfMoreApp.
	/// </summary>
	private int _indexOfMoreApp;
	#region Significant Public Methods
	/// <summary>
	/// Gets or sets a value indicating whether the game is paused
	/// </summary>
	/// <value>
	/// <c>true</c> if this instance is paused; otherwise, <c>false</c>.
	/// </value>
	public bool isGamePaused {
		// Assigning also drives GameManager: true pauses and false unpauses, even when the value
		// did not change.
		set {
			_isGamePaused = value;
			if(value)
			{
				GameManager.Instance.PauseGame();
			}
			else
			{
				GameManager.Instance.UnpauseGame();
			}
		} 
		get {
			return _isGamePaused;
		}
	}

    public bool canShowPauseMenu = true;
    /// <summary>
    /// Restart Game
    /// </summary>
    public void ResetGame()
    {
        // Cleared so SetScore can show the new-high-score banner once more in the next run.
        isHighScoreWasDone = false;
        GameManager.Instance.PlayStartRunCutScene();
        GameManager.Instance.RestartLevel();
    }

    /// <summary>
    /// Resumes the game
    /// </summary>
    public void ResumeGame()
    {
        
        // Goes through the isGamePaused setter, which unpauses GameManager.
        isGamePaused = false;
        isGameWasResumed = false;
        Debug.Log("DataManager::ResumeGame Called");
    }

    /// <summary>
    /// Show Pause Menu
    /// </summary>
    public void ShowPauseMenu() {
		if(MenuManager.Instance != null){
			MenuManager.Instance.currentMenuState = MenuStates.PauseMenu;
		}
	}
    /// <summary>
    /// Gets the score of the current run
    /// </summary>	
    public float thisRunScore
    {
        get
        {
            return GameManager.Instance.LevelScore;
        }
    }

    /// <summary>
    /// Gets the number of coins collected the current run
    /// </summary>	
    public float thisRunCoins
    {
        get
        {
            return GameManager.Instance.CoinsCollected;
        }
    }

    /// <summary>
    /// Gets the length of the current run in units
    /// </summary>	
    public float thisRunDistance
    {
        get
        {
            // controller returns null until the player object carries a PlayerController, so this
            // read needs the player to exist.
            return controller.DistanceTravelled;
        }
    }

    /// <summary>
    /// Opens the main menu.
    /// </summary>
    public void OpenMainMenu()
	{
		// Cancels any pending Invoke of disableStartSegmentAfterTime on this component so it
		// cannot fire after returning to the menu. It then resets the segment generator, if one
		// exists, before switching the camera and the game state.
		CancelInvoke("disableStartSegmentAfterTime");
		if(SegmentsGenerator.Instance != null)
		{
			SegmentsGenerator.Instance.Reset();
		}
		CutSceneCameraScript.instance.UpdateToMenu();
		GameManager.Instance.UpdateStateToShowingMenu();       
    }

    private float _sensitivityValue = -1;
    public float SensitivityValue
    {
        set
        {
            // The cache starts at -1, so the first assignment always writes; later assignments of
            // an unchanged value skip the disk write.
            if (_sensitivityValue == value)
            {
                return;
            }
            _sensitivityValue = value;
            PlayerPrefs.SetFloat("sensitivityValue", _sensitivityValue);
            PlayerPrefs.Save();
            Debug.Log("DataManager::sensitivityValue:Set : " + value);
        }

        get
        {
            // Every read goes back to PlayerPrefs; a missing key is created with the default 1.0
            // and saved.
            if (PlayerPrefs.HasKey("sensitivityValue"))
            {
                _sensitivityValue = PlayerPrefs.GetFloat("sensitivityValue");
            }

            else
            {
                _sensitivityValue = 1.0f;
                PlayerPrefs.SetFloat("sensitivityValue", _sensitivityValue);
                PlayerPrefs.Save();
            }
            return _sensitivityValue;
        }
    }
    private float _musicValue = -1;

    public float MusicValue
    {
        set
        {
            if (_musicValue == value)
            {
                return;
            }
            _musicValue = value;
            PlayerPrefs.SetFloat("musicVolumn", _musicValue);
            PlayerPrefs.Save();
            // Pushes the new volume to the audio manager right away.
            SoundsManager.Instance.musicVolume = value;
            Debug.Log("DataManager::MusicValue:Set : " + value);
        }

        get
        {
            // Reads PlayerPrefs on every access, writing the default 0.5 when the key is missing,
            // and applies the result to SoundsManager, so just reading this property restores the
            // saved music volume.
            if (PlayerPrefs.HasKey("musicVolumn"))
            {
                _musicValue = PlayerPrefs.GetFloat("musicVolumn");
            }

            else
            {
                _musicValue = 0.5f;
                PlayerPrefs.SetFloat("musicVolumn", _musicValue);
                PlayerPrefs.Save();
            }
            SoundsManager.Instance.musicVolume = _musicValue;
            return _musicValue;
        }
    }
    private float _soundValue = -1;
    public float SoundValue
    {
        set
        {
            if (_soundValue == value)
            {
                return;
            }
            _soundValue = value;
            PlayerPrefs.SetFloat("soundVolumn", _soundValue);
            PlayerPrefs.Save();
            SoundsManager.Instance.soundEffectsVolume = value;
            Debug.Log("DataManager::SoundValue:Set : " + value);
        }

        get
        {
            // Same pattern as MusicValue with a default of 1.0, applied to soundEffectsVolume.
            if (PlayerPrefs.HasKey("soundVolumn"))
            {
                _soundValue = PlayerPrefs.GetFloat("soundVolumn");
            }
            else
            {
                _soundValue = 1.0f;
                PlayerPrefs.SetFloat("soundVolumn", _soundValue);
                PlayerPrefs.Save();
            }
            SoundsManager.Instance.soundEffectsVolume = _soundValue;
            return _soundValue;
        }
    }

    /// <summary>
    /// Makes only the first read of isTutorialOn consult PlayerPrefs; after that the cached flag is
    /// used.
    /// </summary>
    private bool _isTutorialGetFirstTime = true;
    public bool isTutorialOn
    {
        set
        {
            _isTutorialOn = value;
            // Turning the tutorial off notifies TutorialManager; turning it on only changes the
            // flag.
            if (!_isTutorialOn) TutorialManager.Instance.TutorialCancelled();
            Debug.Log("DataManager::isTutorialOn:Set : " + value);
        }

        get
        {
            if (_isTutorialGetFirstTime)
            {
                // The tutorial is on by default until the "firstRunTutorialIsDone" key exists.
                if (PlayerPrefs.HasKey("firstRunTutorialIsDone"))
                {
                    _isTutorialOn = false;
                }

                else
                {
                    _isTutorialOn = true;
                }
                _isTutorialGetFirstTime = false;
            }
            return _isTutorialOn;
        }
    }

    private bool _isFriendMarkerOn = true;
    public bool isFriendMarkerOn
    {
        set
        {
            _isFriendMarkerOn = value;
            Debug.Log("DataManager::isFriendMarkerOn:Set : " + value);
        }

        get
        {
            return _isFriendMarkerOn;
        }
    }

    /// <summary>
    /// Stores the completion key first and then clears isTutorialOn, which also calls
    /// TutorialManager.TutorialCancelled.
    /// </summary>
    public void FirstTimeTutorialCompleted()
    {
        PlayerPrefs.SetInt("firstRunTutorialIsDone", 1);// showing first time scene is complete
        PlayerPrefs.Save();
        isTutorialOn = false;
    }

    public void CheckIfPlayerCancledTutorial()
    {
        // Catches a tutorial switched off before its key was written: the key is still missing but
        // the flag was set false, so the tutorial is recorded as done. On a first read with no key
        // the flag is true and nothing happens.
        if (!PlayerPrefs.HasKey("firstRunTutorialIsDone") && isTutorialOn == false)
        {
            FirstTimeTutorialCompleted();
        }
    }

    /// <summary>
    /// -1 means not yet loaded.
    /// </summary>
    private int _totalGamesPlayed = -1;
    public int totalGamesPlayed
    {
        set
        {
            if (_totalGamesPlayed == value) return;
            _totalGamesPlayed = value;
            PlayerPrefs.SetInt("TotalGamesPlayedKey", _totalGamesPlayed);
            PlayerPrefs.Save();
        }

        get
        {
            if (_totalGamesPlayed == -1)
            {
                if (PlayerPrefs.HasKey("TotalGamesPlayedKey"))
                {
                    _totalGamesPlayed = PlayerPrefs.GetInt("TotalGamesPlayedKey");
                }
                else
                {
                    // Goes through the setter, which stores 0 in both the cache and PlayerPrefs,
                    // so the key exists from then on.
                    totalGamesPlayed = 0;
                }
            }

            return _totalGamesPlayed;
        }
    }	
 
    public int GetRemainingCoins()
    {
        return StatsManager.Instance.TotalGoldCoins;
    }
	
	public int GetMultiplier()
	{
		return GameManager.Instance.GetMutiplier();
	}

    public int GetSingleRunHighestScore()
    {
        return StatsManager.Instance.HighestScore;
    }

    public int GetSingleRunLongestDistance()
    {
        return StatsManager.Instance.LongestRun;
    }
	
	public int GetSingleRunMostCoin()
    {
        return StatsManager.Instance.MostCoinsPicked;
    }

    public int GetTotalDistance()
    {
        return StatsManager.Instance.TotalDistanceCovered;
	}
	
	public int GetTotalCoins()
    {
        return StatsManager.Instance.TotalGoldCoins;
    }
	
	/// <summary>
	/// The starting true is replaced from PlayerPrefs on the first read.
	/// </summary>
	private bool _isNinjacelerateDone = true;
    public bool isNinjacelerateDone
    {
        set {
			_isNinjacelerateDone = value;
			// Only true is stored. Setting false changes the cached flag and leaves any saved key
			// in place, so a saved true comes back on the next launch. A value set before the
			// first read is replaced by that read.
			if(value){
				PlayerPrefs.SetInt("isNinjacelerateDone", 1);
			}
			Debug.Log("DataManager::isNinjacelerateDone:Set : "+value);
		}

        get {
			if(_isNinjacelerateDoneFirstTime){
				// The key's presence means done, whatever number it holds.
				if(PlayerPrefs.HasKey("isNinjacelerateDone")){
					_isNinjacelerateDone = true;
				}else{
					_isNinjacelerateDone = false;
				}
				_isNinjacelerateDoneFirstTime = false;
			}
			return _isNinjacelerateDone;
        }
    }
	
	private bool _isNinjacelerateDoneFirstTime = true;

    /// <summary>
    /// Gets the PlayerController
    /// </summary>
    /// <returns>
    /// The PlayerController
    /// </returns>
    public PlayerController controller
    {
        get
        {
            // Caches the PlayerController from GameManager's player object once it is found and
            // returns null until then. Because Unity treats a destroyed component as null, a new
            // player object is looked up after the old one is destroyed.
            if (_controller == null && GameManager.Instance.PlayerGO != null && GameManager.Instance.PlayerGO.GetComponent<PlayerController>() != null)
            {
                _controller = GameManager.Instance.PlayerGO.GetComponent<PlayerController>();
            }
            return _controller;
        }
    }

    /// <summary>
    /// Sets the details of the cause of death.
    /// </summary>
    /// <param name='val'>
    /// Value Describing the death (See HUD.cs)
    /// </param>
    public void SetDeathDetail(string val)
    {
        deathDetail = val;
    }

    /// <summary>
    /// Returns the details of the cause of death.
    /// </summary>
    /// <returns>
    /// Value Describing the death (See HUD.cs)
    /// </returns>
    public string GetDeathDetail()
    {
        return deathDetail;
    }

    /// <summary>
    /// Sets the recent run score (for when player views restart window)
    /// </summary>
    /// <param name='val'>
    /// Recent run score
    /// </param>
    public void SetRecentRunScore(int val)
    {
        recentRunScore = val;
        // Also adds the score to the lifetime total in StatsManager, so calling this twice for one
        // run counts that run twice.
        StatsManager.Instance.IncreaseTotalScore(recentRunScore);
    }

    /// <summary>
    /// Gets the recent RunScore
    /// </summary>
    /// <returns>
    /// The recent run score
    /// </returns>
    public int GetRecentRunScore()
    {
        return recentRunScore;
    }

    /// <summary>
    /// Sets the recent run distance(for when player views restart window)
    /// </summary>
    /// <param name='val'>
    /// recent run distance
    /// </param>
    public void SetRecentRunDistance(int val)
    {
        recentRunDistance = val;
    }

    /// <summary>
    /// Gets the recent RunDistance
    /// </summary>
    /// <returns>
    /// The recent run distance
    /// </returns>
    public float GetRecentRunDistance()
    {
        // Stored as an int and returned widened to float.
        return recentRunDistance;
    }

    /// <summary>
    /// Sets the recent run Coins(for when player views restart window)
    /// </summary>
    /// <param name='val'>
    /// recent run Coins
    /// </param>
    public void SetRecentRunCoins(int val)
    {
        recentRunCoins = val;
    }

    /// <summary>
    /// Gets the recent RunCoins
    /// </summary>
    /// <returns>
    /// The recent run Coins
    /// </returns>
    public int GetRecentRunCoins()
    {
        return recentRunCoins;
    }

    /// <summary>
    /// Shows the reset when the player dies
    /// </summary>
    public void ShowResetMenu()
    {
		// Skipped while the restart or objectives screen is already up, so repeated death calls do
		// not replay the sequence.
		if (MenuManager.Instance != null  && MenuManager.Instance.currentMenuState != MenuStates.RestartMenu  && MenuManager.Instance.currentMenuState != MenuStates.ObjectivesCompletedMenu)
		{
			Pause_BGSound();
            // Background music is paused before the game is paused and the menu is switched.
            GameManager.Instance.PauseGame(true);
            MenuManager.Instance.currentMenuState = MenuStates.RestartMenu;
			
			// RestartMenu is set first and then replaced by the objectives screen when an
			// achievement was earned, so that screen takes priority.
			if (AchievementManager.Instance.achievemntWasEarned == true)			
			{			
				MenuManager.Instance.currentMenuState = MenuStates.ObjectivesCompletedMenu;			
			}

			Instance.Play_GameOverSound();
		}        
    }

	public int GetNumberOfStoreProductCanBePurchased()
	{
        // Counts how many utility and power-up entries the player can afford with the current coin
        // total.
        int totalCoins = StatsManager.Instance.TotalGoldCoins;
        int count = 0;

        //UtilitiesData
        currentType = UtilitiesTypes.SmokeAndMirrors;
	    // These reads force the lazy load of both arrays, because the loops below index the
	    // backing arrays directly.
	    TempUtility = utiltitesDataArray;

        for (var i = 0; i < _utiltitesDataArray.Length; i++)
        {
            // Example: with 500 coins and utility prices 300, 600 and 200, two utilities are
            // counted.
            if (totalCoins >= _utiltitesDataArray[i].purchaseAmount)
            {
                count++;
            }
        }

        //PowerUpsData
        currentPowerUpType = PowerUpTypes.Invisibility;
        TempPowerup = powerUpsDataArray;
        // The loop ends at Length - 1, so the last power-up type is never counted. A power-up
        // already at maxPowerUp is skipped even when affordable.
        for (var i = 0; i < _powerUpsDataArray.Length - 1; i++)
        {
            if (totalCoins >= _powerUpsDataArray[i].purchaseAmout && _powerUpsDataArray[i].purchaseCount != maxPowerUp)
            {
                count++;
            }
        }
        return count;
	}

	/// <summary>
	/// Gets or sets a value indicating whether or not upgrade was purchased for FAQ calculations
	/// </summary>
	/// <value>
	/// True if the upgrade was ever purchased
	/// </value>
	public bool UpgradeOncePurchased
	{
		set
		{
			// An equal value returns early, so PlayerPrefs is written only on a change.
			// Convert.ToInt32 stores true as 1 and false as 0, which matches GetAllSavedData.
			// There is no Save call here, so the write depends on a later PlayerPrefs.Save.
			if (_UpgradeOncePurchased == value) return;
			
			_UpgradeOncePurchased = value;
			
			PlayerPrefs.SetInt("UpgradeOncePurchased",System.Convert.ToInt32(_UpgradeOncePurchased));			
		}
		get
		{			
			return _UpgradeOncePurchased;
		}
	}
	#endregion

	public int thisRunMultiplier
	{
		set 
		{ 
			// The assigned value is not stored. The multiplier is always taken from
			// BonusMeter.Instance.MeterFillStreak and then shown on the HUD, so any assignment
			// acts as a refresh.
			_thisRunMultiplier = BonusMeter.Instance.MeterFillStreak;
			MenuManager.Instance.hudRef.SetThisRunMultiplier(_thisRunMultiplier);
		}

		get 
		{ 
			return _thisRunMultiplier; 
		}
	}

	public void ResetMultiplier()
	{
		// Clears only the cached value; the HUD keeps showing its last multiplier until
		// thisRunMultiplier is set again.
		_thisRunMultiplier = 0;
	}

	/// <summary>
	/// Sets the coins tally.
	/// </summary>
	/// <param name='val'>
	/// Total Coins
	/// </param>
	public void SetCoins(int val)
	{
        if (MenuManager.Instance != null)
            MenuManager.Instance.hudRef.SetCoins(val);
	}

	/// <summary>
	/// Sets the Score tally.
	/// </summary>
	/// <param name='val'>
	/// Total Score
	/// </param>
    public void SetScore(int val)
    {
        if (MenuManager.Instance != null)
        {
            // The banner appears at most once per run and only when a previous best exists.
            // Example: with a best of 1200, a score of 1201 shows it; a best of 0 shows nothing.
            if (!isHighScoreWasDone && val > GetSingleRunHighestScore() && GetSingleRunHighestScore()!=0)
            {
                MenuManager.Instance.hudRef.ShowHighScore();
                isHighScoreWasDone = true;
            }
            MenuManager.Instance.hudRef.SetScore(val);
        }
    }

    public void StartCounter()
    {
        if (MenuManager.Instance != null)
            MenuManager.Instance.hudRef.StartCountDown();
    }

    public void BoostUsed()
    {
       
        // One NinjaDash charge is spent and TurboRun starts with 10f; the power-up starts whether
        // or not UseUtility found a charge.
        UseUtility(UtilitiesTypes.NinjaDash);
        PowerUpsManager.Instance.PickedPowerUp(PowerUpTypes.TurboRun, 10f);
    }

    public void MegaBoostUsed()
    {

        // Same as BoostUsed, spending a NinjaSprint charge and using 30f.
        UseUtility(UtilitiesTypes.NinjaSprint);
        PowerUpsManager.Instance.PickedPowerUp(PowerUpTypes.TurboRun, 30f);
    }

	public void ShowWings()
	{
        if (MenuManager.Instance != null)
		    MenuManager.Instance.hudRef.ShowWings();
	}

    public bool CheckWings()
    {
        if (MenuManager.Instance != null)
            return MenuManager.Instance.hudRef.CheckWings();
        else
            return false;
    }

	public void WingsUsed()
	{
        if (MenuManager.Instance != null)
        {
            MenuManager.Instance.hudRef.disableWings();
			UseUtility(UtilitiesTypes.SmokeAndMirrors);

			// Resurrections used in the tutorial state do not count toward achievement progress.
			if (GameManager.Instance.currentState.Name != "playingTutorial") {
				GameManager.Instance.DataForAchievementsProgress.NumberOfResurrectionUsed++;
			}
        }
	}

	/// <summary>
	/// On first read this builds one entry per UtilitiesTypes value, takes prices from
	/// UtitltiesPurchaseAmount by the same index and loads each count from a
	/// "utiltitesData{i}PurchasedCount" key, writing 0 for a missing key. The getter returns the
	/// entry at currentType. The setter stores only purchasedCount, at value.type, and saves it.
	/// </summary>
	private UtilitiesData utiltitesDataArray
	{
		get
		{
			if (_utiltitesDataArray == null)
			{
				_utiltitesDataArray = new UtilitiesData[Enum.GetNames(typeof(UtilitiesTypes)).Length];
				
				for (var i = 0; i < _utiltitesDataArray.Length; i++)
				{
					_utiltitesDataArray[i].type = (UtilitiesTypes)i;
					// UtitltiesPurchaseAmount needs at least as many entries as UtilitiesTypes has
					// values.
					_utiltitesDataArray[i].purchaseAmount = UtitltiesPurchaseAmount[i];
					if (PlayerPrefs.HasKey("utiltitesData"+i+"PurchasedCount"))
					{
						_utiltitesDataArray[i].purchasedCount = PlayerPrefs.GetInt("utiltitesData"+i+"PurchasedCount");
					}
					else
					{
						_utiltitesDataArray[i].purchasedCount = 0;
						PlayerPrefs.SetInt("utiltitesData"+i+"PurchasedCount", _utiltitesDataArray[i].purchasedCount);
						PlayerPrefs.Save();						
					}
				}


			}
			return _utiltitesDataArray[(int)currentType];
		}
		set
		{
			// Indexes the backing array without loading it, so a read must come first.
			_utiltitesDataArray[(int)value.type].purchasedCount = value.purchasedCount;
			PlayerPrefs.SetInt("utiltitesData"+(int)value.type+"PurchasedCount", _utiltitesDataArray[(int)value.type].purchasedCount);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Raises every utility count to at least val and never lowers one. Example: with val 3, a
	/// count of 1 becomes 3 and a count of 5 stays 5.
	/// </summary>
	public void SetDefaultValueOfAllUtilities(int val)
	{
		currentType = UtilitiesTypes.NinjaDash;
	    // This first read loads the array so the loop bound below is valid.
	    TempUtility = utiltitesDataArray;

		for (var i = 0; i < _utiltitesDataArray.Length; i++)
		{
			currentType = (UtilitiesTypes)i;
			TempUtility = utiltitesDataArray;
			if(TempUtility.purchasedCount < val){
			   TempUtility.purchasedCount = val;
			}
			utiltitesDataArray = TempUtility;
		}
	}

	public UtilitiesData GetUtilityData(UtilitiesTypes type)
	{
		currentType = type;
		return utiltitesDataArray;
	}

	public bool PurchaseUtility(UtilitiesTypes type)
	{
		// Indexes the backing array directly, so it must already have been loaded, for example by
		// GetUtilityData.
		if (_utiltitesDataArray[(int)type].purchaseAmount <= GetTotalCoins())
		{
			// Coins are taken before the count is raised; the new count is saved through the
			// setter, and the purchase also sets UpgradeOncePurchased.
			DecreaseCoins(_utiltitesDataArray[(int)type].purchaseAmount);

            UtilitiesData _utiltitesData;
			_utiltitesData = _utiltitesDataArray[(int)type];
			_utiltitesData.purchasedCount++;
			utiltitesDataArray = _utiltitesData;
			UpgradeOncePurchased = true;
			return true;
		}
		else 
		{
            MenuManager.Instance.OutOfMoneyPopup();
			return false;				
		}
	}

	/// <summary>
	/// Increase Utility Purchase may be called by store kit etc
	/// </summary>
	/// <param name='type'>
	/// Type.
	/// </param>
	/// <param name='ammount'>
	/// Ammount to increase
	/// </param>
	public void IncreaseUtility(UtilitiesTypes type, int ammount)
	{
		UtilitiesData _utiltitesData;
		_utiltitesData = GetUtilityData(type);
		// Works through GetUtilityData, so the array is loaded if needed before the new count is
		// saved by the setter.
		_utiltitesData.purchasedCount += ammount;
		utiltitesDataArray = _utiltitesData;
	}

	public bool UseUtility(UtilitiesTypes type)
	{
		currentType = type;
		// A count of 0 returns false and changes nothing; otherwise one charge is taken and saved.
		if (utiltitesDataArray.purchasedCount > 0) 
		{
			UtilitiesData _utiltitesData;
			_utiltitesData = _utiltitesDataArray[(int)type];
			_utiltitesData.purchasedCount--;
			utiltitesDataArray = _utiltitesData;
			return true;
		}
		else 
		{
			return false;				
		}		
	}

	//end
	private PowerUpsData powerUpsDataArray
	{
		// Same cursor pattern as utiltitesDataArray, keyed "powerUps{i}PurchasedCount". Each
		// entry's purchaseAmout is the price of its next level, looked up in PowerUpsLevelAmmounts
		// by the saved count. Example: a count of 2 with level prices 100, 250 and 600 gives a
		// price of 600.
		get
		{
			if (_powerUpsDataArray == null)
			{				
				_powerUpsDataArray = new PowerUpsData[Enum.GetNames(typeof(PowerUpTypes)).Length];
				
				for (var i = 0; i < _powerUpsDataArray.Length; i++)
				{
					_powerUpsDataArray[i].type = (PowerUpTypes)i;
					if (PlayerPrefs.HasKey("powerUps"+i+"PurchasedCount"))
					{
						_powerUpsDataArray[i].purchaseCount = PlayerPrefs.GetInt("powerUps"+i+"PurchasedCount");
					}
					else
					{
						_powerUpsDataArray[i].purchaseCount = 0;
						PlayerPrefs.SetInt("powerUps"+i+"PurchasedCount", _powerUpsDataArray[i].purchaseCount);
						PlayerPrefs.Save();						
					}
					_powerUpsDataArray[i].purchaseAmout = PowerUpsLevelAmmounts[_powerUpsDataArray[i].purchaseCount];
				}

			}
			return _powerUpsDataArray[(int)currentPowerUpType];
		}
		set
		{
			// The price is recomputed from the new count, so a count past the end of
			// PowerUpsLevelAmmounts throws IndexOutOfRangeException.
			_powerUpsDataArray[(int)value.type].purchaseCount = value.purchaseCount;
			_powerUpsDataArray[(int)value.type].purchaseAmout = PowerUpsLevelAmmounts[value.purchaseCount];
			PlayerPrefs.SetInt("powerUps"+(int)value.type+"PurchasedCount", _powerUpsDataArray[(int)value.type].purchaseCount);
			PlayerPrefs.Save();
		}
	}

	public void SetDefaultValueOfAllPowerUps(int val)
	{
		// Raises every power-up to at least level val and never lowers one. val must be a valid
		// index into PowerUpsLevelAmmounts, because the setter looks up the new price.
		currentPowerUpType = PowerUpTypes.MegaCoin;
	    TempPowerup = powerUpsDataArray;
		for (var i = 0; i < _powerUpsDataArray.Length; i++)
		{
			currentPowerUpType = (PowerUpTypes)i;
			TempPowerup = powerUpsDataArray;
			if(TempPowerup.purchaseCount < val){
				   TempPowerup.purchaseCount = val;
			}
			powerUpsDataArray = TempPowerup;
		}
	}

	public PowerUpsData GetPowerUpData(PowerUpTypes type)
	{
		currentPowerUpType = type;
		return powerUpsDataArray;
	}

	public void IncreaseAllPowerUp(int amount)
	{
		// The loop bound reads the backing array, so this first read loads it (a gift can come at
		// launch, before anything else has). Only types with a count of 0 are topped up, and
		// existing levels are left alone.
		TempPowerup = powerUpsDataArray;
		for (var i = 0; i < _powerUpsDataArray.Length; i++)
		{
			PowerUpsData tempPowerData = GetPowerUpData((PowerUpTypes)i);
			if (tempPowerData.purchaseCount < 1)
			{
				tempPowerData.purchaseCount += amount;
				powerUpsDataArray = tempPowerData;
			}
		}

	}

	public bool PurchasePowerUp(PowerUpTypes type)
	{
		// Needs the array loaded already. Both the coin total and the maxPowerUp cap are checked,
		// and the failure branch below tells the player which one blocked the purchase.
		if (_powerUpsDataArray[(int)type].purchaseAmout <= GetTotalCoins() && _powerUpsDataArray[(int)type].purchaseCount < maxPowerUp)
		{
			Debug.Log("DataManager::PurchasePowerUp:Type : " + type.ToString() + " ,Count : " + _powerUpsDataArray[(int)type].purchaseCount);
			DecreaseCoins(_powerUpsDataArray[(int)type].purchaseAmout);
			PowerUpsData _powerUpsData;
			_powerUpsData = _powerUpsDataArray[(int)type];
			_powerUpsData.purchaseCount++;
			powerUpsDataArray = _powerUpsData;
			UpgradeOncePurchased = true;
			return true;
		}
		else 
		{	
			// Below the cap means the player lacked coins; otherwise the type is at its cap and a
			// popup names it.
			if(_powerUpsDataArray[(int)type].purchaseCount < maxPowerUp)
			{
                MenuManager.Instance.OutOfMoneyPopup();				
			}
			else
			{				
				// Types not listed in the switch keep an empty title.
				string title = string.Empty;				
				switch (type)
				{
				case PowerUpTypes.CoinMagnet:
					title = "Magnet";
					break;
				case PowerUpTypes.CoinsValue:
					title = "Coin Collector";
					break;
				case PowerUpTypes.Invisibility:
					title = "Shadow Form";
					break;
				case PowerUpTypes.MegaCoin:
					title = "Golden Corn Head";
					break;
				case PowerUpTypes.TurboRun:
					title = "A-Maize-ing Sneakers";
					break;
				}
                MenuManager.Instance.popupRef.ShowPopup("Upgrades", string.Empty + title + " is already Maximum", null, null, PopUpType.Ok, PopUpSize.Normal);

			}    
			return false;
		}
	} //end

	// for Friends
	public PlayerCharacters currentCharacter
	{
		// The first read loads the saved character; when no key exists it stores Character1 as 0.
		get{
			if(_playerCharacterFirstTimeBool){
				_playerCharacterFirstTimeBool = false;
				if(PlayerPrefs.HasKey("CurrentPlayerCharacter")){
					_currentCharacter = (PlayerCharacters)PlayerPrefs.GetInt("CurrentPlayerCharacter");
				}else{
					_currentCharacter = PlayerCharacters.Character1;
					PlayerPrefs.SetInt("CurrentPlayerCharacter",0);
					PlayerPrefs.Save();
				}
			}
			return _currentCharacter;
		}

		// Saved on every assignment. This does not change the in-game character, which
		// SwitchCharacter does.
		set{
			_currentCharacter = value;
			PlayerPrefs.SetInt("CurrentPlayerCharacter", (int)_currentCharacter);
			PlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// Makes currentCharacter read PlayerPrefs only once.
	/// </summary>
	private bool _playerCharacterFirstTimeBool = true;
	
	private bool selectedCharacterStatus
	{
		// Unlock state per character, keyed by the enum name followed by "PlayerUnlocked". On the
		// first read Character1 is unlocked by default through the setter, and then the loop loads
		// every flag from key presence.
		get{
			if(_allCharacterStatus == null){
				
				_allCharacterStatus = new bool[Enum.GetNames(typeof(PlayerCharacters)).Length];
				
				if(!PlayerPrefs.HasKey(""+PlayerCharacters.Character1+"PlayerUnlocked")){
					selectedCharacter = PlayerCharacters.Character1;
					// The setter writes into _allCharacterStatus, so the allocation above has to
					// come first.
					selectedCharacterStatus = true;
				}
				
				for (var i = 0; i < _allCharacterStatus.Length; i++)
				{
					if(PlayerPrefs.HasKey(""+(PlayerCharacters)i+"PlayerUnlocked")){						
						_allCharacterStatus[i] = true;
					}else{
						_allCharacterStatus[i] = false;
					}
				}
			}
			
			return _allCharacterStatus[(int)selectedCharacter];
		}
		
		set{
			_allCharacterStatus[(int)selectedCharacter] = value;
			// Unlocking writes and saves the key; locking deletes it without a Save call.
			if(value){
				PlayerPrefs.SetInt(""+selectedCharacter+"PlayerUnlocked", 1);
				PlayerPrefs.Save();
			}else{
				PlayerPrefs.DeleteKey(""+selectedCharacter+"PlayerUnlocked");
			}
			
		}
		
	}
	
	public bool GetCharactersStatus(PlayerCharacters character)
	{	
		
		selectedCharacter = character;
		return selectedCharacterStatus;
		
	}
	
	/// <summary>
	/// An owned character is simply selected and switched to. An unowned one is unlocked, paid for
	/// and switched to only if the player has PurchaseAmount coins; otherwise the out-of-money
	/// popup is shown.
	/// </summary>
	public void PurchaseCharactersStatus(PlayerCharacters character, int PurchaseAmount)
	{		
		
		if(GetCharactersStatus(character)){
			currentCharacter = character;
			SwitchCharacter(character);
		}
		else if(PurchaseAmount <= GetTotalCoins()){
			selectedCharacter = character;
			selectedCharacterStatus = true;
			DecreaseCoins(PurchaseAmount);
			currentCharacter = character;
			SwitchCharacter(character);
		}else{
			MenuManager.Instance.OutOfMoneyPopup();
		}
		
	}
	
	public void UnPurchaseCharactersStatus(PlayerCharacters character)
	{		
		selectedCharacter = character;
		selectedCharacterStatus = false;
	}
	
	public void SwitchCharacter(PlayerCharacters character)
	{
		GameManager.Instance.SelectedPlayerIndex = (int)character;
	}
	
	/// <summary>
	/// The array size depends on the platform: StoreKitKeys on iPhone and on non-Amazon Android,
	/// AmazonIAPSKUs on Amazon devices, and 6 elsewhere. The getter fills each slot with " "
	/// placeholders.
	/// </summary>
	public StorePackagesData[] packagesPricesData
	{
		get{
            Debug.Log("@@@@ Packages Price Data Get is packages is null?" + (_packagesPricesData == null));
			if(_packagesPricesData == null)
			{
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    _packagesPricesData = new StorePackagesData[PluginsManager.StoreKitKeys.Length];
                }
                else if(Application.platform == RuntimePlatform.Android)
                {
                    if(PluginsManager.IsAmazonDevice())
                    {
                        _packagesPricesData = new StorePackagesData[PluginsManager.AmazonIAPSKUs.Length];
                    }
                    else
                    {
                        _packagesPricesData = new StorePackagesData[PluginsManager.StoreKitKeys.Length];
                    }
                }
                else
                {
                    _packagesPricesData = new StorePackagesData[6];
                }

				for (var i = 0; i < _packagesPricesData.Length; i++)
				{
					_packagesPricesData[i] = new StorePackagesData();
					_packagesPricesData[i].ID = " ";
					_packagesPricesData[i].Title = " ";
					_packagesPricesData[i].price = " ";
                    Debug.Log("Package Index : " + i);
				}
			}
			return _packagesPricesData;
		}

		set{
            Debug.Log("@@@@ Packages Price Data set is packages is null?" + (_packagesPricesData == null));

            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                _packagesPricesData = new StorePackagesData[PluginsManager.StoreKitKeys.Length];
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                if (PluginsManager.IsAmazonDevice())
                {
                    _packagesPricesData = new StorePackagesData[PluginsManager.AmazonIAPSKUs.Length];
                }
                else
                {
                    _packagesPricesData = new StorePackagesData[PluginsManager.StoreKitKeys.Length];
                }
            }
            else
            {
                _packagesPricesData = new StorePackagesData[6];
            }

            // The setter replaces the whole array, copies the entries from value, then fills the
            // rest up to endIndex with placeholders. Example: with six store keys and four
            // received entries, indices 4 and 5 get " ". value must not be longer than the new
            // array.
            int endIndex = 0;
            // endIndex is chosen by IsAmazonDevice alone, whatever the platform.
            if (PluginsManager.IsAmazonDevice())
            {
                endIndex = PluginsManager.AmazonIAPSKUs.Length;
            }
            else
            {
                endIndex = PluginsManager.StoreKitKeys.Length;
            }
            Debug.Log("PluginsManager.StoreKitKeys.Length:: " + endIndex + " value.Length: " + value.Length);
            for (var i = 0; i <value.Length; i++)
			{
				_packagesPricesData[i] = new StorePackagesData();
				_packagesPricesData[i].ID = value[i].ID;
				_packagesPricesData[i].Title = value[i].Title;
				_packagesPricesData[i].price = value[i].price;
                Debug.Log("Package Index : " + i+",ID :"+_packagesPricesData[i].ID+",Title : "+_packagesPricesData[i].Title+",Price :"+_packagesPricesData[i].price);
            }
            Debug.Log("After First Loop!!");
            for (var i = value.Length; i < endIndex; i++)
            {
                _packagesPricesData[i] = new StorePackagesData();
                _packagesPricesData[i].ID = " ";
                _packagesPricesData[i].Title = " ";
                _packagesPricesData[i].price = " ";
                Debug.Log("Package Index : " + i + ",ID :" + _packagesPricesData[i].ID + ",Title : " + _packagesPricesData[i].Title + ",Price :" + _packagesPricesData[i].price);
            }
            Debug.Log("After Second Loop!!");
        }
	}
	
	public void SetPackagesPrices(string[] packagesPriceArray)
	{
		
	}
	
	public void GetCoinsPackage()
	{
		
	}
	
	public void GetFreeOffers()
	{
		
	}
	
	public bool GetObjectives(ObjectivesTypes type)
	{
        // Achievements are indexed by the ObjectivesTypes value.
        return AchievementManager.Instance.Achievements[(int)type].Earned;
	}
	
	public void SetObjectives(ObjectivesTypes type, bool isCompleted)
	{
		
	}
	
	public Achievement[] GetObjectivesArray()
	{
        return AchievementManager.Instance.Achievements;
	}	
	
	public Achievement GetNextAchievement()
	{
        // Returns the first unearned achievement in array order; when all are earned it returns
        // the last one, so the array must not be empty.
        Achievement[] _allAchievment = AchievementManager.Instance.Achievements;
		foreach (Achievement item in _allAchievment)
		{
            if(!item.Earned)
            {
			    return item;
            }
		}
        return _allAchievment[_allAchievment.Length - 1];
	}
	
	public Achievement[] GetRecentAchievments()
	{
        return AchievementManager.Instance.GetRecentAchievments();
	}// end for other scripts

	public void ShowPopup (string Title,string TextToShow, PopUpMenuScript.PopupDelegate YesBtnDelegate = null, PopUpMenuScript.PopupDelegate NoDeleagate = null, PopUpType type = PopUpType.Ok)
	{
        if (MenuManager.Instance != null)
            MenuManager.Instance.popupRef.ShowPopup(Title, TextToShow, YesBtnDelegate, NoDeleagate, type);
	}

    public bool isFacebookShared
    {
        get
        {
            // Only the key's presence counts; assigning false leaves an existing key, so once
            // shared this stays true.
            if (PlayerPrefs.HasKey("isFacebookShared"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("isFacebookShared", 1);
                PlayerPrefs.Save();
            }
        } 
    }
    public bool isTweetDone
    {
        get
        {
            // Follows the same rule as isFacebookShared.
            if (PlayerPrefs.HasKey("isTweetDone"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("isTweetDone", 1);
                PlayerPrefs.Save();
            }
        }
    }    

	public void OpenGameCenter()
	{
        // Submits recentRunScore, so SetRecentRunScore must already have run for the latest
        // result.
        PluginsManager.OpenGameCenter(recentRunScore);
	}

    public void Tweet(bool postHighScore)
    {
        // Both branches pass the all-time highest score; only the flag differs.
        if (postHighScore)
        {
            PluginsManager.TwiterShare(StatsManager.Instance.HighestScore,true);
        }
        else
        {
            PluginsManager.TwiterShare(StatsManager.Instance.HighestScore,false);
        }
    }
	
	public void OpenFacebookShare()
	{
        PluginsManager.OpenFacebookShare();
    }

    public void OpenFacebookLike()
    {
        PluginsManager.OpenFacebookLike();
    }

	public void StoreKitPackagePurchase(int index)
	{
        PluginsManager.PurchasePackage(index);
	}
	
	public void DecreaseCoins(int decVal)
	{
		StatsManager.Instance.DecreaseGoldCoins(decVal);
	}

	public void IncreaseCoins(int incVal)
	{
        // Coins are added through GameManager, while DecreaseCoins goes straight to StatsManager.
        GameManager.Instance.AddCoin(incVal);
	}   

    public void Play_ButtonClickSound()
    {
        SoundsManager.Instance.PlayMenuSoundEffects(SoundsManager.LevelSoundsEnum.ButtonClickSound);
    }

    public void Play_MenuOpenSound()
    {
        SoundsManager.Instance.PlayMenuSoundEffects(SoundsManager.LevelSoundsEnum.MenuOpeningSound);
    }

    public void Play_ActiveWingsSound()
    {
        // The wings sound stays silent while a cutscene is active.
        if (CutSceneCameraScript.instance.CurrentState == CutSceneState.Disable)
        {
            SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.ActiveWingsSound, false);
        }
    }

    public void Play_StartGame()
    {
        SoundsManager.Instance.PlayMenuSoundEffects(SoundsManager.LevelSoundsEnum.PlayButtonSound);
    }

    public void Play_GameOverSound()
    {
        SoundsManager.Instance.PlayMenuSoundEffects(SoundsManager.LevelSoundsEnum.GameOver);
    }

    public void Play_BGThemeSound()
    {
        SoundsManager.Instance.PlayBackgroundMusic(SoundsManager.BackgroundMusicSoundsEnum.FullThemeMusic);
    }

    public void Pause_BGSound()
    {
        SoundsManager.Instance.PauseCurrentBGSound();
    }

    public void Resume_BGSound()
    {
        SoundsManager.Instance.ResumeCurrentBGSound();
    }

    public bool IsPlayingBackgroundSound()
    {
        return SoundsManager.Instance.IsPlayingBackgroundSound();
    }

    public int DeathCounter
    {
        get
        {
            // -1 marks not loaded, and a missing key reads as 0; the setter writes without calling
            // Save.
            if (_deathCounter == -1)
                _deathCounter = PlayerPrefs.GetInt("DeathCounter", 0);
            return _deathCounter;
        }
        set
        {
            _deathCounter = value;
            PlayerPrefs.SetInt("DeathCounter", _deathCounter);
        }
    }

    private int _deathCounter = -1;

    public void UpdateHighScore(int val)
    {
        // The high score is updated first and then persisted.
        StatsManager.Instance.UpdateHighScore(val);
        StatsManager.Instance.SaveHighScoreToPlayerPrefs();
    }

    /// <summary>
    /// Grants double coins and two SmokeAndMirrors charges, disables ads if they are still on, and
    /// marks the purchase as done.
    /// </summary>
    public void NinjaceleratePurchased()
    {
        DecreaseCoins(-5000);
        GameManager.Instance.DoubleCoins = true;

        // Setting currentType before the read selects the entry and loads the array if needed; the
        // setter then saves the extra charges.
        currentType = UtilitiesTypes.SmokeAndMirrors;
        TempUtility = utiltitesDataArray;
        TempUtility.purchasedCount += 2;
        utiltitesDataArray = TempUtility;

        if(!Instance.isAdDisabled){
			Instance.isAdDisabled = true;
		}

        isNinjacelerateDone = true;
    }


    public bool isAdDisabled
    {
        // Unlike isNinjacelerateDone, false deletes the key, so the saved state follows both
        // values; neither branch calls Save.
        set
        {
            _isAdDisabled = value;
            if (value)
            {
                PlayerPrefs.SetInt("isAdDisabled", 1);
            }
            else
            {
                PlayerPrefs.DeleteKey("isAdDisabled");
            }
            Debug.Log("DataManager::isAdDisabled:Set : " + value);
        }

        get
        {
            if (_isAdDisabledFirstTime)
            {
                if (PlayerPrefs.HasKey("isAdDisabled"))
                {
                    _isAdDisabled = true;
                }
                else
                {
                    _isAdDisabled = false;
                }
                _isAdDisabledFirstTime = false;
            }
            return _isAdDisabled;
        }
    }

    public int indexOfMoreApp
    {
        get
        {
            // Since 0 is the unloaded marker, a stored 0 or a missing key causes a PlayerPrefs
            // read on every access, with the same result.
            if (_indexOfMoreApp == 0)
            {
                _indexOfMoreApp = PlayerPrefs.GetInt("MoreAppIndex");
            }
            return _indexOfMoreApp;
        }
    }
}
