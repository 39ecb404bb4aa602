/*
 * Keeps the game's achievements on one scene object. It restores their earned state from
 * PlayerPrefs on Start and marks entries earned when game counters cross fixed thresholds.
 * UpdateAchievements and CheckTeeTurnObjectives read counters from GameManager, DataManager,
 * StatsManager and the coin totals here. Each hit goes through AddProgressToAchievement, which
 * looks the entry up by name and calls AchievementEarned when Achievement.AddProgress returns
 * true. AchievementEarned records the entry in a recent list and asks GameManager to update the
 * multiplier, so callers can later read and clear that list. Earned flags, the unlocked count and
 * coin totals live in PlayerPrefs, with each achievement's Name used directly as its key.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Linq;

public class AchievementManager : MonoBehaviour
{
    /// <summary>
    /// Static, so it outlives the instance. Once OnApplicationQuit sets it, Instance stops creating
    /// a new object and may return null. Nothing in this class sets it back to false.
    /// </summary>
    private static bool isShuttingDown = false;
#region Properties
    private AchievementManager() { }
    private static AchievementManager instance = null;
    
    /// <summary>
    /// Filled in the inspector. Names must be unique, because lookups return only the first entry
    /// with a matching name, and each name doubles as its PlayerPrefs key. Renaming an entry
    /// therefore detaches it from its saved earned state.
    /// </summary>
    public Achievement[] Achievements;
    public AudioClip EarnedSound;
    /// <summary>
    /// Holds achievements earned since the last ClearRecentAchievments, in earning order. It is
    /// created in Start, so an achievement earned, or the recent list read, before Start has run
    /// finds it null.
    /// </summary>
    private ArrayList achievedInRecentRun;
    /// <summary>
    /// Set by AchievementEarned and cleared only by ClearRecentAchievments.
    /// </summary>
    public bool achievemntWasEarned = false;
    [HideInInspector]
    public int numberOfAchievementsUnlocked = 0;
    /// <summary>
    /// Within this class it is only reset to 0, at the end of UpdateAchievements.
    /// </summary>
    public float negitiveDistance = 0f;
    private int _coinsCollectedPlayingGame = 0;
    
    private int _CoinsPurchased = 0;

    
    #endregion Properties

    #region Coins Properties
    /// <summary>
    /// Each assignment writes straight through to PlayerPrefs, so a value set here is persisted
    /// without calling SaveAchievementsToPlayerPrefs. The totals-based coin and ninja star checks
    /// in UpdateAchievements read this value.
    /// </summary>
    public int coinsCollectedPlayingGame
    {
        get { return _coinsCollectedPlayingGame; }
        set
        {
            _coinsCollectedPlayingGame = value;
            PlayerPrefs.SetInt("CoinsCollectedPlayingGame", _coinsCollectedPlayingGame);
        }
    }

    /// <summary>
    /// Write-through like coinsCollectedPlayingGame, under its own "CoinsPurchased" key.
    /// </summary>
    public int CoinsPurchased
    {
      get { return _CoinsPurchased; }
      set
      {
            _CoinsPurchased = value;
            PlayerPrefs.SetInt("CoinsPurchased", _CoinsPurchased);
        }
    }
    #endregion CoinProperties

	#region INITIALIZE
/// <summary>
/// Resolves the manager lazily. It first looks for a scene object named exactly
/// "AchievementManager", then, if none is found and the app is not quitting, creates a new object
/// with that name and adds this component.
/// </summary>
public static AchievementManager Instance
{
	get
	{ 

		// The scene search only runs while the cached reference is null, so later calls skip it.
		if(instance == null)
		{
			GameObject go = GameObject.Find("AchievementManager");
			if(go != null )
			{
				instance = go.GetComponent<AchievementManager>();
			}
		}

		// The isShuttingDown check keeps teardown code that touches Instance from spawning a new
		// object during quit.
		if(instance == null && isShuttingDown == false ){
			GameObject go = new GameObject("AchievementManager");		
			instance = go.AddComponent(typeof(AchievementManager)) as AchievementManager;
		}
		return instance;
	}
}
#endregion
  /// <summary>
  /// Order matters: the recent list is created first, then names are validated, then earned flags
  /// are restored. The coin totals are read into the backing fields directly, so loading does not
  /// write them back to PlayerPrefs, and a missing key yields 0.
  /// </summary>
  void Start()
  {
      achievedInRecentRun = new ArrayList();
      
      ValidateAchievements();
      LoadAchievementsFromPlayerPrefs();
      _CoinsPurchased = PlayerPrefs.GetInt("CoinsPurchased", 0);
      _coinsCollectedPlayingGame = PlayerPrefs.GetInt("CoinsCollectedPlayingGame", 0);
  }

    #region Achievements Callers
    /// <summary>
    /// This function will update achivements
    /// </summary>
    internal void UpdateAchievements()
    {

        // Each block follows one pattern: skip entries already earned, otherwise add 100 progress
        // once a counter reaches the threshold in the name. Every name here must exist in
        // Achievements, because Earned is read from the lookup result without a null test.
        if (!GetAchievementByName("Break 10 vases in a single run").Earned)
        {
            if (GameManager.Instance.DataForAchievementsProgress.NumberOfVaseBreak >= 10)
            {   //Break 10 vases in a single run
                AddProgressToAchievement("Break 10 vases in a single run", 100);
            }

        }

        if (!GetAchievementByName("Trip 10 times without dying in a single run").Earned)
        {
            if (GameManager.Instance.DataForAchievementsProgress.NumberOfTripsWithoutDying >= 10)
            {
                AddProgressToAchievement("Trip 10 times without dying in a single run", 100);
            }

        }

        // Per-run results such as distance, coins and score come from DataManager. Per-run action
        // counts come from GameManager.Instance.DataForAchievementsProgress.
        if (!GetAchievementByName("Run 1,000 meters in a single run").Earned)
        {
            if (DataManager.Instance.GetRecentRunDistance() >= 1000)
            {
                AddProgressToAchievement("Run 1,000 meters in a single run", 100);
            }
        }

        if (!GetAchievementByName("Collect 250 coins in a single run").Earned)
        {
            if (DataManager.Instance.GetRecentRunCoins() >= 250)
            {
                AddProgressToAchievement("Collect 250 coins in a single run", 100);
            }
        }

        if (!GetAchievementByName("Jump 100 times in a single run").Earned)
        {
            if (GameManager.Instance.DataForAchievementsProgress.NumberOfJumps >= 100)
            {
                AddProgressToAchievement("Jump 100 times in a single run", 100);
            }

        }

        if (!GetAchievementByName("Pick up 3 Boosts in single run").Earned)
        {
            if (GameManager.Instance.DataForAchievementsProgress.NumberOfBoostGet >= 3)
            {
                AddProgressToAchievement("Pick up 3 Boosts in single run", 100);
            }
        }

        if (!GetAchievementByName("Pick up 3 Invisibility in single run").Earned)
        {
            if (GameManager.Instance.DataForAchievementsProgress.NumberOfInvisiblityGet >= 3)
            {
                AddProgressToAchievement("Pick up 3 Invisibility in single run", 100);
            }
        }

        if (!GetAchievementByName("Pick up 3 Magnets in single run").Earned)
        {
            if (GameManager.Instance.DataForAchievementsProgress.NumberOfMagnetsGet >= 3)
            {
                AddProgressToAchievement("Pick up 3 Magnets in single run", 100);
            }
        }

        if (!GetAchievementByName("Pick up 3 Mega Coins in single run").Earned)
        {
            if (GameManager.Instance.DataForAchievementsProgress.NumberOfMegaCoinsGet >= 3)
            {
                AddProgressToAchievement("Pick up 3 Mega Coins in single run", 100);
            }
        }

        if (!GetAchievementByName("Use resurrection powerup 5 times").Earned)
        {
            // Unlike the other blocks, this one passes the resurrection count itself as the
            // progress amount instead of 100 behind a threshold. It runs on every call while the
            // entry is unearned, and Achievement.AddProgress decides whether that earns it.
            AddProgressToAchievement("Use resurrection powerup 5 times", GameManager.Instance.DataForAchievementsProgress.NumberOfResurrectionUsed);
        }

        if (!GetAchievementByName("Make 100 turns in a single run").Earned)
        {
            if (GameManager.Instance.DataForAchievementsProgress.NumberOfTurns >= 100)
            {
                AddProgressToAchievement("Make 100 turns in a single run", 100);
            }
        }

        // Total distance tiers appear out of order: 100,000 here, then 5,000, 20,000, 50,000 and
        // 1,000,000 below. Each block is independent, so the order does not change which entries
        // are earned.
        if (!GetAchievementByName("Run 100,000 meters in total").Earned)
        {
            if (DataManager.Instance.GetTotalDistance() >= 100000)
            {
                AddProgressToAchievement("Run 100,000 meters in total", 100);
            }
        }


        if (!GetAchievementByName("Collect 10,000 coins in total").Earned)
        {
            if (coinsCollectedPlayingGame >= 10000)
            {
                AddProgressToAchievement("Collect 10,000 coins in total", 100);
            }
        }


        // Blocks are independent, so one call can earn several tiers. A recent run of 5,500 meters
        // earns the 1,000, 2,000 and 5,000 meter entries together, but not 10,000.
        if (!GetAchievementByName("Run 2,000 meters in a single run").Earned)
        {
            if (DataManager.Instance.GetRecentRunDistance() >= 2000)
            {
                AddProgressToAchievement("Run 2,000 meters in a single run", 100);
            }
        }

        if (!GetAchievementByName("Run 5,000 meters in a single run").Earned)
        {
            if (DataManager.Instance.GetRecentRunDistance() >= 5000)
            {
                AddProgressToAchievement("Run 5,000 meters in a single run", 100);
            }
        }

        if (!GetAchievementByName("Run 10,000 meters in a single run").Earned)
        {
            if (DataManager.Instance.GetRecentRunDistance() >= 10000)
            {
                AddProgressToAchievement("Run 10,000 meters in a single run", 100);
            }
        }

        if (!GetAchievementByName("Run 20,000 meters in a single run").Earned)
        {
            if (DataManager.Instance.GetRecentRunDistance() >= 20000)
            {
                AddProgressToAchievement("Run 20,000 meters in a single run", 100);
            }
        }


        if (!GetAchievementByName("Run 5,000 meters in total").Earned)
        {
            if (DataManager.Instance.GetTotalDistance() >= 5000)
            {
                AddProgressToAchievement("Run 5,000 meters in total", 100);
            }
        }

        if (!GetAchievementByName("Run 20,000 meters in total").Earned)
        {
            if (DataManager.Instance.GetTotalDistance() >= 20000)
            {
                AddProgressToAchievement("Run 20,000 meters in total", 100);
            }
        }

        if (!GetAchievementByName("Run 50,000 meters in total").Earned)
        {
            if (DataManager.Instance.GetTotalDistance() >= 50000)
            {
                AddProgressToAchievement("Run 50,000 meters in total", 100);
            }
        }

        if (!GetAchievementByName("Run 1,000,000 meters in total").Earned)
        {
            if (DataManager.Instance.GetTotalDistance() >= 1000000)
            {
                AddProgressToAchievement("Run 1,000,000 meters in total", 100);
            }
        }

        // With a recent score of 30,000, the 5,000 and 25,000 entries are earned in the same call,
        // while 100,000 stays unearned.
        if (!GetAchievementByName("Score 5,000 points in a single run").Earned)
        {
            if (DataManager.Instance.GetRecentRunScore() >= 5000)
            {
                AddProgressToAchievement("Score 5,000 points in a single run", 100);
            }
        }

        if (!GetAchievementByName("Score 25,000 points in a single run").Earned)
        {
            if (DataManager.Instance.GetRecentRunScore() >= 25000)
            {
                AddProgressToAchievement("Score 25,000 points in a single run", 100);
            }
        }

        if (!GetAchievementByName("Score 100,000 points in a single run").Earned)
        {
            if (DataManager.Instance.GetRecentRunScore() >= 100000)
            {
                AddProgressToAchievement("Score 100,000 points in a single run", 100);
            }
        }

        if (!GetAchievementByName("Score 250,000 points in a single run").Earned)
        {
            if (DataManager.Instance.GetRecentRunScore() >= 250000)
            {
                AddProgressToAchievement("Score 250,000 points in a single run", 100);
            }
        }

        if (!GetAchievementByName("Score 1,000,000 points in a single run").Earned)
        {
            if (DataManager.Instance.GetRecentRunScore() >= 1000000)
            {
                AddProgressToAchievement("Score 1,000,000 points in a single run", 100);
            }
        }


        // These tiers read DataManager.totalGamesPlayed, a running count. Reaching 250 games with
        // none of them earned yet earns the 10, 100 and 250 entries at once.
        if (!GetAchievementByName("Play 10 games").Earned)
        {
            if (DataManager.Instance.totalGamesPlayed >= 10)
            {
                AddProgressToAchievement("Play 10 games", 100);
            }
        }

        if (!GetAchievementByName("Play 100 games").Earned)
        {
            if (DataManager.Instance.totalGamesPlayed >= 100)
            {
                AddProgressToAchievement("Play 100 games", 100);
            }
        }

        if (!GetAchievementByName("Play 250 games").Earned)
        {
            if (DataManager.Instance.totalGamesPlayed >= 250)
            {
                AddProgressToAchievement("Play 250 games", 100);
            }
        }

        if (!GetAchievementByName("Play 500 games").Earned)
        {
            if (DataManager.Instance.totalGamesPlayed >= 500)
            {
                AddProgressToAchievement("Play 500 games", 100);
            }
        }

        if (!GetAchievementByName("Play 1,000 games").Earned)
        {
            if (DataManager.Instance.totalGamesPlayed >= 1000)
            {
                AddProgressToAchievement("Play 1,000 games", 100);
            }
        }

        // The ninja star entries read the same recent-run coin count as the 250 coin entry. So 600
        // coins in one run earns both "Collect 250 coins" and the 500 star entry.
        if (!GetAchievementByName("Collect 500 ninja stars in a single run").Earned)
        {
            if (DataManager.Instance.GetRecentRunCoins() >= 500)
            {
                AddProgressToAchievement("Collect 500 ninja stars in a single run", 100);
            }
        }

        if (!GetAchievementByName("Collect 1,000 ninja stars in a single run").Earned)
        {
            if (DataManager.Instance.GetRecentRunCoins() >= 1000)
            {
                AddProgressToAchievement("Collect 1,000 ninja stars in a single run", 100);
            }
        }

        if (!GetAchievementByName("Collect 2,000 ninja stars in a single run").Earned)
        {
            if (DataManager.Instance.GetRecentRunCoins() >= 2000)
            {
                AddProgressToAchievement("Collect 2,000 ninja stars in a single run", 100);
            }
        }

        if (!GetAchievementByName("Collect 5,000 ninja stars in a single run").Earned)
        {
            if (DataManager.Instance.GetRecentRunCoins() >= 5000)
            {
                AddProgressToAchievement("Collect 5,000 ninja stars in a single run", 100);
            }
        }

        // Total star entries use coinsCollectedPlayingGame, the same total as the 10,000 coin
        // entry above.
        if (!GetAchievementByName("Collect 1,000 ninja stars in total").Earned)
        {
            if (coinsCollectedPlayingGame >= 1000)
            {
                AddProgressToAchievement("Collect 1,000 ninja stars in total", 100);
            }
        }

        if (!GetAchievementByName("Collect 50,000 ninja stars in total").Earned)
        {
            if (coinsCollectedPlayingGame >= 50000)
            {
                AddProgressToAchievement("Collect 50,000 ninja stars in total", 100);
            }
        }

        if (!GetAchievementByName("Collect 100,000 ninja stars in total").Earned)
        {
            if (coinsCollectedPlayingGame >= 100000)
            {
                AddProgressToAchievement("Collect 100,000 ninja stars in total", 100);
            }
        }

        if (!GetAchievementByName("Collect 500,000 ninja stars in total").Earned)
        {
            if (coinsCollectedPlayingGame >= 500000)
            {
                AddProgressToAchievement("Collect 500,000 ninja stars in total", 100);
            }
        }

        // Uses the same counter as the 10-trip entry, with a threshold of 20.
        if (!GetAchievementByName("Trip 20 times in a single run without dying").Earned)
        {
            if (GameManager.Instance.DataForAchievementsProgress.NumberOfTripsWithoutDying >= 20)
            {
                AddProgressToAchievement("Trip 20 times in a single run without dying", 100);
            }

        }

        // Total score tiers read StatsManager.Instance.TotalScores rather than DataManager.
        if (!GetAchievementByName("Score 10,000 points in total").Earned)
        {
            if (StatsManager.Instance.TotalScores >= 10000)
            {
                AddProgressToAchievement("Score 10,000 points in total", 100);
            }

        }

        if (!GetAchievementByName("Score 50,000 points in total").Earned)
        {
            if (StatsManager.Instance.TotalScores >= 50000)
            {
                AddProgressToAchievement("Score 50,000 points in total", 100);
            }

        }

        if (!GetAchievementByName("Score 250,000 points in total").Earned)
        {
            if (StatsManager.Instance.TotalScores >= 250000)
            {
                AddProgressToAchievement("Score 250,000 points in total", 100);
            }

        }

        if (!GetAchievementByName("Score 1,000,000 points in total").Earned)
        {
            if (StatsManager.Instance.TotalScores >= 1000000)
            {
                AddProgressToAchievement("Score 1,000,000 points in total", 100);
            }

        }

        if (!GetAchievementByName("Score 10,000,000 points in total").Earned)
        {
            if (StatsManager.Instance.TotalScores >= 10000000)
            {
                AddProgressToAchievement("Score 10,000,000 points in total", 100);
            }

        }

        // These three tiers share one counter, with thresholds of 2, 5 and 10. Like every entry
        // here, each one earned also triggers GameManager.UpdateMultiplier through
        // AchievementEarned.
        if (!GetAchievementByName("SECRET MULTIPLIER1!").Earned)
        {
            if (GameManager.Instance.DataForAchievementsProgress.NumberOfCrashInBreakableObstacleWithoutDying >= 2)
            {   //BREAK VASE ONE LIFE ACH
                AddProgressToAchievement("SECRET MULTIPLIER1!", 100);
            }
        }

        if (!GetAchievementByName("SECRET MULTIPLIER2!").Earned)
        {
            if (GameManager.Instance.DataForAchievementsProgress.NumberOfCrashInBreakableObstacleWithoutDying >= 5)
            {   //BREAK VASE ONE LIFE ACH
                AddProgressToAchievement("SECRET MULTIPLIER2!", 100);
            }
        }

        if (!GetAchievementByName("SECRET MULTIPLIER3!").Earned)
        {
            if (GameManager.Instance.DataForAchievementsProgress.NumberOfCrashInBreakableObstacleWithoutDying >= 10)
            {   //BREAK VASE ONE LIFE ACH
                AddProgressToAchievement("SECRET MULTIPLIER3!", 100);
            }
        }

        // These slide tiers earn at 100, 250 and 500 of DistanceOfSlide.
        if (!GetAchievementByName("SECRET MULTIPLIER7!").Earned)
        {
            if (GameManager.Instance.DataForAchievementsProgress.DistanceOfSlide >= 100)
            {
                AddProgressToAchievement("SECRET MULTIPLIER7!", 100);
            }
        }

        if (!GetAchievementByName("SECRET MULTIPLIER8!").Earned)
        {
            if (GameManager.Instance.DataForAchievementsProgress.DistanceOfSlide >= 250)
            {
                AddProgressToAchievement("SECRET MULTIPLIER8!", 100);
            }
        }

        if (!GetAchievementByName("SECRET MULTIPLIER9!").Earned)
        {
            if (GameManager.Instance.DataForAchievementsProgress.DistanceOfSlide >= 500)
            {
                AddProgressToAchievement("SECRET MULTIPLIER9!", 100);
            }
        }
        // Runs after every check, even when nothing was earned.
        negitiveDistance = 0;
      }
      
      /// <summary>
      /// Marks a named entry earned by adding 100 progress and skips entries already earned. An
      /// unknown name throws on the Earned check before AddProgressToAchievement can log its
      /// warning.
      /// </summary>
      public void SetAchievmentCompleted(string achievmentByName)
      {
            if (!GetAchievementByName(achievmentByName).Earned)
            {
                AddProgressToAchievement(achievmentByName, 100);
            }
       }
      
      #endregion Achievements Callers

      /// <summary>
      /// Holds the T-turn tiers (10, 25 and 50 of NumberOfTTurns) apart from UpdateAchievements.
      /// These entries are checked only when this method is called.
      /// </summary>
      public void CheckTeeTurnObjectives()
    {
        if (!GetAchievementByName("SECRET MULTIPLIER4!").Earned)
        {
            if (GameManager.Instance.DataForAchievementsProgress.NumberOfTTurns >= 10)
            {   
                AddProgressToAchievement("SECRET MULTIPLIER4!", 100);
            }
        }

        if (!GetAchievementByName("SECRET MULTIPLIER5!").Earned)
        {
            if (GameManager.Instance.DataForAchievementsProgress.NumberOfTTurns >= 25)
            {   
                AddProgressToAchievement("SECRET MULTIPLIER5!", 100);
            }
        }

        if (!GetAchievementByName("SECRET MULTIPLIER6!").Earned)
        {
            if (GameManager.Instance.DataForAchievementsProgress.NumberOfTTurns >= 50)
            {   
                AddProgressToAchievement("SECRET MULTIPLIER6!", 100);
            }
        }
    }

    void Update() 
    {
    }

    #region Support Functions

        /// <summary>
        /// should be called on start, it will make sure you named your achievements correctly
        /// </summary>
    void ValidateAchievements()
    {
        // ArrayList.Contains compares strings by value, so identical names are caught even when
        // they are separate string objects. A duplicate is only logged: the array is left as it
        // is, and later lookups find only the first entry with that name.
        ArrayList list = new ArrayList();
        foreach (Achievement achievement in Achievements)
        {
            if ( list.Contains(achievement.Name))
            {
                Debug.LogError("AchievementManager::ValidateAchievements() - Duplicate achievement names! " + achievement.Name + " found more than once!");
            }
            list.Add(achievement.Name);
        }
    }

    /// <summary>
    /// Gets an achievement from by passing in the name of it.
    /// </summary>
    Achievement GetAchievementByName(string achievementName)
    {
        // FirstOrDefault returns null when no name matches. AddProgressToAchievement and
        // SetProgressToAchievement test for that null, but the threshold checks do not. Matching
        // is exact and case-sensitive.
        return Achievements.FirstOrDefault<Achievement>(achievement => achievement.Name == achievementName);
    }

    #endregion

    #region PlayerPrefs


    /// <summary>
    /// Only earned entries are written, as 1. An unearned entry leaves whatever is already stored
    /// under its name. The count is saved as held in numberOfAchievementsUnlocked and is not
    /// recounted from the Earned flags.
    /// </summary>
    internal void SaveAchievementsToPlayerPrefs()
    {
        foreach (Achievement achivement in Achievements)
        {
            if (achivement.Earned == true)
            {
                PlayerPrefs.SetInt(achivement.Name, 1);
            }
        }
        Debug.Log("AchievementManager:SaveAchievementsToPlayerPrefs:numberOfAchievementsUnlocked:"+numberOfAchievementsUnlocked);
        PlayerPrefs.SetInt("NumberOfAchievements", numberOfAchievementsUnlocked);
    }

    internal void LoadAchievementsFromPlayerPrefs()
    {
        foreach (Achievement achivement in Achievements)
        {
            // GetInt returns 0 for a missing key, so only a stored 1 marks an entry earned.
            // Nothing here clears an Earned flag that is already set.
            if (PlayerPrefs.GetInt(achivement.Name) == 1)
            {
                achivement.Earned = true;
            }
            // Every entry, earned or not, has currentProgress set to -1 on load.
            achivement.currentProgress = -1;
        }

        numberOfAchievementsUnlocked = PlayerPrefs.GetInt("NumberOfAchievements", 0);
    }

#endregion

    /// <summary>
    /// Records the entry for GetRecentAchievments and raises achievemntWasEarned before asking
    /// GameManager to update the multiplier and the entry to refresh its GUI. It does not write
    /// PlayerPrefs or change numberOfAchievementsUnlocked.
    /// </summary>
    private void AchievementEarned(Achievement achievement)
    {
        achievedInRecentRun.Add(achievement);
        achievemntWasEarned = true;
        GameManager.Instance.UpdateMultiplier();
        achievement.UpdateGUI();

    }


    /// <summary>
    /// Adds achievement progress to an achievement based on the achievement name
    /// </summary>
    public void AddProgressToAchievement(string achievementName, float progressAmount)
    {
        Achievement achievement = GetAchievementByName(achievementName);

        // An unknown name logs a warning and returns without touching any state.
        if (achievement == null)
        {
            Debug.LogWarning("AchievementManager::AddProgressToAchievement() - Trying to add progress to an achievemnet that doesn't exist: " + achievementName);
            return;
        }

        // Only a true result from Achievement.AddProgress counts as earning, and only then do the
        // recent list and the multiplier update run.
        if (achievement.AddProgress(progressAmount))
        {
            AchievementEarned(achievement);
        }
    }

    public void SetProgressToAchievement(string achievementName, float newProgress)
    {
        Achievement achievement = GetAchievementByName(achievementName);

        if (achievement == null)
        {
            Debug.LogWarning("AchievementManager::SetProgressToAchievement() - Trying to add progress to an achievemnet that doesn't exist: " + achievementName);
            return;
        }

        // Follows the same flow as AddProgressToAchievement, but the result comes from
        // Achievement.SetProgress with an absolute value.
        if (achievement.SetProgress(newProgress))
        {
            AchievementEarned(achievement);
        }
    }

    void OnDestroy()
    {
    }
    void OnApplicationQuit()
    {
        // Once set, Instance no longer creates a replacement object for the rest of the process.
        isShuttingDown = true;
    }
    

    /// <summary>
    /// Writes 0 under every name and resets the stored count. It leaves the recent list,
    /// achievemntWasEarned and each entry's progress as they are.
    /// </summary>
    public void ResetAllAchievementsToUnEarned()
    {
        foreach (Achievement achivement in Achievements)
        {
            achivement.Earned = false;
            PlayerPrefs.SetInt(achivement.Name, 0);
        }
        numberOfAchievementsUnlocked = 0;
        PlayerPrefs.SetInt("NumberOfAchievements", numberOfAchievementsUnlocked);
    }

    public void SetAchievement(int index, bool status)
    {
        // Only the upper bound is checked: an index at or past Length is ignored, while a negative
        // index throws. For example, with entry 3 earned and the count at 7, SetAchievement(3,
        // false) writes 0 under its name and stores 6.
        if (index < Achievements.Length)
        {
            bool wasEarned = Achievements[index].Earned;
            Achievements[index].Earned = status;
            if (status)
            {
                PlayerPrefs.SetInt(Achievements[index].Name, 1);
                // The count moves by one only when the entry's state changes.
                if (!wasEarned)
                    numberOfAchievementsUnlocked++;
            }
            else
            {
                PlayerPrefs.SetInt(Achievements[index].Name, 0);
                if (wasEarned)
                    numberOfAchievementsUnlocked--;
            }
            // The count is saved on every valid call, even when the state did not change.
            PlayerPrefs.SetInt("NumberOfAchievements", numberOfAchievementsUnlocked);
        }
    }

    public void ClearRecentAchievments()
    {
        // Resets both recent-run markers together so that achievemntWasEarned and
        // GetRecentAchievments stay in step.
        achievemntWasEarned = false;
    	achievedInRecentRun.Clear();
    }

    public Achievement[] GetRecentAchievments()
    {
        // Copies the recent entries into a new typed array in earning order. An empty list gives a
        // zero-length array, and changing the returned array does not alter the list.
        Achievement[] achievementsArray = new Achievement[achievedInRecentRun.Count];
        for (int i = 0; i < achievementsArray.Length; i++)
        {
            achievementsArray[i] = (Achievement)achievedInRecentRun[i];
        }
        return achievementsArray;
    }
}
