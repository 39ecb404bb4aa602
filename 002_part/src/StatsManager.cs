/*
 * Keeps the player's lifetime stats in memory and mirrors them to PlayerPrefs. Runs call the
 * Update and Increase methods, which change memory only. GetStatsFromPlayerPrefs loads every stat,
 * and SaveStatsToPlayerPrefs writes every stat back with a disk flush per stat. Missing keys load
 * as zero. Instance finds the object named StatsManager and returns null when there is none.
 */
using UnityEngine;

public class StatsManager : MonoBehaviour {

	 private static StatsManager instance;
	 /// <summary>
	 /// The multiplier starts at 10 and changes only through the two multiplier methods; it is
	 /// never loaded or saved.
	 /// </summary>
	 int multiplier = 10;
	 int totalGamesPlayed = 0;
	 int totalDistanceCovered;
	 int totalGoldCoins = 0;
	 int highestScore = 0;
	 int longestRun = 0;
	 int mostCoinsPicked = 0;
	 long totalScores=0;

	 public static StatsManager Instance {
		  get {
				if (instance == null) {
					 if (GameObject.Find ("StatsManager") != null)
						  instance = GameObject.Find ("StatsManager").GetComponent<StatsManager> ();
				}
				return instance;
		  }
	 }

	 public int Multiplier {
		  get { return multiplier; }
	 }

	 public int TotalDistanceCovered {
		  get { return totalDistanceCovered; }
	 }

	 public int TotalGoldCoins {
		  get { return totalGoldCoins; }
	 }

	 public int TotalGamesPlayed {
		  get { return totalGamesPlayed; }
	 }

	 public int LongestRun {
		  get { return longestRun; }
	 }

	 public int HighestScore {
		  get { return highestScore; }
	 }

	 public int MostCoinsPicked {
		  get { return mostCoinsPicked; }
	 }

	 public long TotalScores {
		  get { return totalScores; }
	 }

	 internal void GetStatsFromPlayerPrefs ()
	 {
		  GetGoldFromPlayerPrefs ();
		  GetTotalDistanceCoveredFromPlayerPrefs ();
		  GetTotalGamesPlayed ();
		  GetMostCoinsPickedFromPlayerPrefs ();
		  GetHighScoreFromPlayerPrefs ();
		  GetLongestRunFromPlayerPrefs ();
		  GetMostTotalScoresdFromPlayerPrefs ();
	 }

	 /// <summary>
	 /// Each Save method flushes with PlayerPrefs.Save, so this writes to disk seven times. Order
	 /// does not matter because the keys are independent.
	 /// </summary>
	 internal void SaveStatsToPlayerPrefs ()
	 {
		  SaveGoldToPlayerPrefs ();
		  SaveTotalDistanceCoveredToPlayerPrefs ();
		  SaveTotalGamesPlayed ();
		  SaveMostCoinsPickedToPlayerPrefs ();
		  SaveHighScoreToPlayerPrefs ();
		  SaveLongestRunToPlayerPrefs ();
		  SaveTotalScoresToPlayerPrefs ();
	 }

	 /// <summary>
	 /// Unlike the Update methods, this saves the gold at once, and a value larger than the balance
	 /// leaves a negative total.
	 /// </summary>
	 public void DecreaseGoldCoins (int val)
	 {
		  totalGoldCoins -= val;
		  SaveGoldToPlayerPrefs ();
	 }



	 internal void UpdateTotalGold (int coinsCollected)
	 {
		  totalGoldCoins += coinsCollected;
	 }

	 internal void UpdateMostCoinsPicked (int coinsCollected)
	 {
		  // The larger of the stored best and this run is kept.
		  if (mostCoinsPicked < coinsCollected)
				mostCoinsPicked = coinsCollected;
	 }

	 internal void GetGoldFromPlayerPrefs ()
	 {
		  // GetInt's default gives the same zero that the other loaders get from their HasKey
		  // check.
		  totalGoldCoins = PlayerPrefs.GetInt ("totalCoins", 0);
	 }

	 internal void SaveGoldToPlayerPrefs ()
	 {
		  PlayerPrefs.SetInt ("totalCoins", totalGoldCoins);
		  PlayerPrefs.Save ();
	 }

	 internal void GetMostCoinsPickedFromPlayerPrefs ()
	 {
		  if (PlayerPrefs.HasKey ("mostCoins")) {
				mostCoinsPicked = PlayerPrefs.GetInt ("mostCoins");			
		  } else
				mostCoinsPicked = 0;
	 }

	 internal void SaveMostCoinsPickedToPlayerPrefs ()
	 {
		  PlayerPrefs.SetInt ("mostCoins", mostCoinsPicked);
		  PlayerPrefs.Save ();
	 }

	 public void IncreaseTotalScore (int scoreToAdd)
	 {
		  totalScores += scoreToAdd;
	 }

	 /// <summary>
	 /// PlayerPrefs has no long type, so the total is stored as decimal text, and long.Parse throws
	 /// if that text is not a number.
	 /// </summary>
	 internal void GetMostTotalScoresdFromPlayerPrefs ()
	 {
		  if (PlayerPrefs.HasKey ("totalScores")) {
				totalScores = long.Parse (PlayerPrefs.GetString ("totalScores"));
		  } else
				totalScores = 0;
	 }

	 internal void SaveTotalScoresToPlayerPrefs ()
	 {
		  PlayerPrefs.SetString ("totalScores", totalScores.ToString ());	
		  PlayerPrefs.Save ();
	 }

	 internal void UpdateHighScore (int score)
	 {
		  // The flag is set only when a nonzero record is beaten. With a record of 500, a score of
		  // 600 sets it true and becomes the record, while 500 or less sets it false. With no
		  // record yet (0), a new score becomes the record and leaves the flag unchanged.
		  if (score > highestScore) {
				if(highestScore!=0)
					 GameManager.Instance.HighScoreWasAchived=true;
				highestScore = score;
		  } else
			GameManager.Instance.HighScoreWasAchived=false;
	 }

	 internal void GetHighScoreFromPlayerPrefs ()
	 {
		  if (PlayerPrefs.HasKey ("highScore")) {
				highestScore = PlayerPrefs.GetInt ("highScore");
		  } else
				highestScore = 0;

	 }

	 internal void SaveHighScoreToPlayerPrefs ()
	 {
		  PlayerPrefs.SetInt ("highScore", highestScore);
		  PlayerPrefs.Save ();
	 }

	 internal void UpdateTotalDistanceCovered (int distanceCovered)
	 {
		  totalDistanceCovered += distanceCovered;
	 }

	 internal void UpdateLongestRun (int distanceCovered)
	 {
		  // The same max rule as most coins applies, and an equal distance changes nothing.
		  if (distanceCovered > longestRun)
				longestRun = distanceCovered;
	 }

	 internal void GetLongestRunFromPlayerPrefs ()
	 {
		  if (PlayerPrefs.HasKey ("longestRun")) {
				longestRun = PlayerPrefs.GetInt ("longestRun");
		  } else
				longestRun = 0;
	 }

	 internal void SaveLongestRunToPlayerPrefs ()
	 {
		  PlayerPrefs.SetInt ("longestRun", longestRun);
		  PlayerPrefs.Save ();
	 }

	 internal void GetTotalDistanceCoveredFromPlayerPrefs ()
	 {
		  if (PlayerPrefs.HasKey ("totalDistance")) {
				totalDistanceCovered = PlayerPrefs.GetInt ("totalDistance");
		  } else
				totalDistanceCovered = 0;
	 }

	 internal void SaveTotalDistanceCoveredToPlayerPrefs ()
	 {
		  PlayerPrefs.SetInt ("totalDistance", totalDistanceCovered);
		  PlayerPrefs.Save ();
	 }

	 internal void UpdateTotalGamesPlayed (int gamesPlayed)
	 {
		  totalGamesPlayed += gamesPlayed;
	 }

	 internal void GetTotalGamesPlayed ()
	 {
		  if (PlayerPrefs.HasKey ("gamesPlayed")) {
				totalGamesPlayed = PlayerPrefs.GetInt ("gamesPlayed");
		  } else
				totalGamesPlayed = 0;
	 }

	 internal void SaveTotalGamesPlayed ()
	 {
		  PlayerPrefs.SetInt ("gamesPlayed", totalGamesPlayed);
		  PlayerPrefs.Save ();
	 }

	 public void IncreaseMutiplyer (int Val)
	 {
		  multiplier += Val;
	 }

	 public void DecreaseMutiplyer (int Val)
	 {
		  multiplier -= Val;
	 }
}
