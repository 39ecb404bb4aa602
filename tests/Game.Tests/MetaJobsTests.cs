using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using Billing = com.plugins.inappbilling.InAppBillingBinding;

// The meta jobs as the example's scene runs them: options, store, more coins, the offer on the results menu,
// objectives, stats, leaderboards, sharing, ads, the rating prompt, notifications, saving and the debug tools.
// A test's save from earlier is written to PlayerPrefs before the scene is built, as the device would have it.
public abstract class MetaJobsTest : SceneTest
{
	protected MetaJobsTest()
	{
		NewProgram();
	}

	/// <summary>The billing plugin's session lives as long as the program; each scene is a new program.</summary>
	static void NewProgram()
	{
		// These statics outlive a scene, so without this reset the previous test's billing session
		// would count as already set up.
		InAppBillingBinding.initialized = InAppBillingBinding.productRecived = false;
	}

	/// <summary>Runs the commands and returns what the program printed meanwhile.</summary>
	protected static string Run(params string[] commands)
	{
		// Commands run in the given order, and output is captured only while they run.
		return Output(() => Array.ForEach(commands, ScriptRunner.Execute));
	}

	protected static string Output(Action action)
	{
		// The old writer is put back even when the action throws, so a failing test doesn't
		// swallow later output. Nested captures also work because each one restores the writer it
		// replaced.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { action(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	/// <summary>The program started again on the same save: what was saved is all that is left.</summary>
	protected static void Relaunch()
	{
		// Assigning the path to itself is done for the setter's effect: the prefs are taken again
		// from that file, so only what was written there survives.
		PlayerPrefs.FilePath = PlayerPrefs.FilePath;
		NewProgram();
		Boot(true);
	}

	protected static string DaysAgo(double days)
	{
		// This is the local-clock binary form the game keeps in its time keys. DaysAgo(2) is now
		// minus 48 hours.
		return DateTime.Now.AddDays(-days).ToBinary().ToString();
	}

	/// <summary>A run after the tutorial, played without input until it is over (the results menu or the objectives
	/// first); returns what the program printed from the start of the run.</summary>
	protected static string PlayARun()
	{
		return Output(() => { StartRun(); RunUntilDeath(); });
	}

	protected static bool Shown(string name)
	{
		// GameObject.Find returns only active objects, so this means visible rather than merely
		// present in the scene.
		return GameObject.Find(name) != null;
	}
}

/// <summary>
/// Tests in one xUnit collection never run in parallel, and the engine's singletons and statics are
/// shared by all of them.
/// </summary>
[Collection("Engine")]
public class OptionsJobTests : MetaJobsTest
{
	[Fact]
	public void VolumesAreSavedAppliedAndLoadedOnTheNextLaunch()
	{
		Boot(true);
		string log = Run("click MainMenu OptionsClicked", "wait 0.5", "drag MusicVolumeBar 0.2", "drag SoundVolumeBar 0.6", "wait 1");
		Assert.Contains("DataManager::MusicValue:Set : 0.2", log);
		Assert.Equal(0.2f, PlayerPrefs.GetFloat("musicVolumn"));
		// The sound bar sets the sound-effect volume and the menu volume, checked after the
		// relaunch. Only the music bar's value is checked on a playing source.
		Assert.Equal(0.6f, SoundsManager.Instance.soundEffectsVolume);
		Assert.Contains(SoundsManager.Instance.GetComponents<AudioSource>(), s => s.isPlaying && s.volume == 0.2f);

		Relaunch();
		Assert.Equal(0.2f, SoundsManager.Instance.musicVolume);
		Assert.Equal(0.6f, SoundsManager.Instance.menuSoundVolume);
		Run("click MainMenu OptionsClicked", "wait 0.5");
		Assert.Equal(0.2f, GameObject.Find("MusicVolumeBar").GetComponent<UIProgressBar>().value);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void TurningTheTutorialOffBeforeItIsDoneSkipsItForGood()
	{
		// Boot() rather than Boot(true): the toggle only matters while the tutorial is still
		// pending.
		Boot();
		Run("click MainMenu OptionsClicked", "wait 0.5", "drag TutorialToggle 0.2", "click OptionsMenu BackBtnClicked");
		Assert.Equal(1, PlayerPrefs.GetInt("firstRunTutorialIsDone"));
		Run("click MainMenu PlayGameClicked");
		// With the tutorial skipped, Play leads to the boost menu instead of a tutorial run.
		Assert.Equal(MenuStates.PreGameBoostMenu, MenuManager.Instance.currentMenuState);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}
}

[Collection("Engine")]
public class StoreJobTests : MetaJobsTest
{
	[Fact]
	public void TheStoreSellsConsumablesUpgradesToTheMaximumAndCharactersWhileTheCoinsLast()
	{
		// 15900 covers Resurrection (1500), five Magnet levels (9250) and the second character
		// (5000), leaving 150. Invisibility costs more than that.
		PlayerPrefs.SetInt("totalCoins", 15900);
		Boot(true);
		Run("click MainMenu StoreClicked", "wait 1", "click StoreMenu ResurrectionClicked");
		Assert.Equal(1, DataManager.Instance.GetUtilityData(UtilitiesTypes.SmokeAndMirrors).purchasedCount);
		Assert.Equal("1", GameObject.Find("ResurrectionCount").GetComponent<UILabel>().text);

		for (int level = 1; level <= 5; level++)
			Run("click StoreMenu MagnetClicked");
		Assert.Equal(5, DataManager.Instance.GetPowerUpData(PowerUpTypes.CoinMagnet).purchaseCount);
		Assert.Equal("FULL", GameObject.Find("MagnetPrice").GetComponent<UILabel>().text);
		Assert.Null(GameObject.Find("MagnetCoinIcon"));
		Assert.Equal(1, PlayerPrefs.GetInt("Fully Upgrade Vortex Powerup"));
		// A click past the maximum only shows the popup and charges nothing.
		Run("click StoreMenu MagnetClicked");
		Assert.Contains("PopupMsg: Magnet is already Maximum", Run("labels PopUpMenu"));
		Run("click PopUpMenu OkBtnClicked", "click StoreMenu CharacterClicked 1");
		Assert.Equal("Currently Active", GameObject.Find("Character2Status").GetComponent<UILabel>().text);
		Assert.Equal(PlayerCharacters.Character2, DataManager.Instance.currentCharacter);
		PlayerCharacter[] characters = GameManager.Instance.Player.Characters;
		Assert.True(characters[1].gameObject.activeSelf && !characters[0].gameObject.activeSelf);
		// Switching back to the owned first character is free: no charge for it appears in the sum
		// below.
		Run("click StoreMenu CharacterClicked 0");
		Assert.True(characters[0].gameObject.activeSelf && DataManager.Instance.currentCharacter == PlayerCharacters.Character1);
		// The first character has no voice of its own: its jump is the default sound, not the second one's.
		SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.PlayerJump);
		Assert.True(Playing("PlayerJump"));

		// 15900 - 1500 - 9250 - 5000 = 150 is left, and the failed buy must not change it.
		Run("click StoreMenu InvisiblityClicked");
		Assert.Equal(15900 - 1500 - 9250 - 5000, StatsManager.Instance.TotalGoldCoins);
		Assert.Contains("You don't have enough coins, get more?", Run("labels PopUpMenu"));
		Assert.Equal(0, DataManager.Instance.GetPowerUpData(PowerUpTypes.Invisibility).purchaseCount);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void TheResultsMenuCountsTheStoreItemsNowAffordable()
	{
		// CoinsValue is at its maximum of 5, so it is left out of the affordable count.
		PlayerPrefs.SetInt("powerUps" + (int)PowerUpTypes.CoinsValue + "PurchasedCount", 5);
		PlayARun();
		// With only the run's coins, nothing is affordable yet and the label is absent.
		Assert.DoesNotContain("CanPurchaseLabel", Run("labels RestartMenu"));
		// The 500 coins of the Facebook like, from the store's more-coins menu, and back to the results.
		Run("click RestartMenu StoreClicked", "click StoreMenu GetMoreCoinsClicked", "wait 2", "click MoreCoinsMenu FacebookPackageClicked",
			"click MoreCoinsMenu FacebookPackageClicked", "click MoreCoinsMenu BackBtnClicked", "click StoreMenu BackBtnClicked");
		Assert.Equal(MenuStates.RestartMenu, MenuManager.Instance.currentMenuState);
		// The four power-ups below the maximum at 250 each and the 500-coin boost; Ressurection is not sold.
		Assert.Contains("CanPurchaseLabel: 5", Run("labels RestartMenu"));
	}
}

[Collection("Engine")]
public class MoreCoinsJobTests : MetaJobsTest
{
	static void OpenMoreCoins()
	{
		Boot(true);
		Run("click MainMenu StoreClicked", "click StoreMenu GetMoreCoinsClicked", "wait 2");
	}

	[Fact]
	public void CoinPacksPayOnlyWhenTheStoreAnswersPaid()
	{
		OpenMoreCoins();
		Assert.Contains("PriceLabel: $1.99", Run("labels CoinsPackage2"));
		Run("click MoreCoinsMenu CoinsPackage2Clicked", "wait 0.1");
		Assert.Equal(0, StatsManager.Instance.TotalGoldCoins);
		try
		{
			// This flag is static, so it is cleared in finally. Otherwise every later purchase in
			// the collection would be answered as paid.
			Billing.AnswerPaidForTests = true;
			Run("click MoreCoinsMenu CoinsPackage2Clicked", "wait 0.1");
		}
		finally { Billing.AnswerPaidForTests = false; }
		// The first click with an unpaid answer gave nothing. Only the paid answer grants the
		// pack's 12000.
		Assert.Equal(12000, StatsManager.Instance.TotalGoldCoins);
		Assert.Equal(12000, AchievementManager.Instance.CoinsPurchased);
		Assert.Equal("12,000", GameObject.Find("CoinsCounter").GetComponent<UILabel>().text);
		Assert.Contains("nothing to restore", Run("click MoreCoinsMenu RestorePurchaseClicked"));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void AServiceCallbackIsNoButtonToPress()
	{
		OpenMoreCoins();
		// The store and ad callbacks are not UI buttons, so a script click cannot reach them or
		// grant coins.
		string log = Run("click InAppBillingManager PurchaseProductSuccessfull coins", "click MoreCoinsMenu VideoCompleted_Vungle",
			"click MoreCoinsMenu SurveyCompleted_PocketPanda", "wait 1");
		// Three "no button" replies split the log into four pieces.
		Assert.Equal(3, log.Split("click: no button").Length - 1);
		Assert.Equal(0, StatsManager.Instance.TotalGoldCoins);
	}

	[Fact]
	public void TheFacebookAndTwitterRewardsArePaidOnceAndNeedTheInternet()
	{
		OpenMoreCoins();
		Run("network off", "click MoreCoinsMenu FacebookPackageClicked");
		Assert.Contains("Not Connected To Internet", Run("labels PopUpMenu"));
		// The first click with the network on only opens the page. The reward comes from a second
		// click, shown below.
		Assert.Contains("Facebook: open page to like", Run("network on", "click PopUpMenu OkBtnClicked", "click MoreCoinsMenu FacebookPackageClicked"));
		Assert.Contains("Twitter: compose", Run("click MoreCoinsMenu TweetPackageClicked"));
		// These second clicks pay 500 each, then both offers are hidden and flagged as done.
		Run("click MoreCoinsMenu FacebookPackageClicked", "click MoreCoinsMenu TweetPackageClicked");
		Assert.Equal(500 + 500, StatsManager.Instance.TotalGoldCoins);
		Assert.False(Shown("FacebookPackage") || Shown("TwitterPackage"));
		Assert.True(DataManager.Instance.isFacebookShared && DataManager.Instance.isTweetDone);
	}

	[Fact]
	public void TheVideoAndTheSurveyPayWhenTheyReportCompletion()
	{
		OpenMoreCoins();
		Assert.True(Shown("SurveyOption"));
		Run("click MoreCoinsMenu VungleVideoClicked", "click MoreCoinsMenu PocketPandaSurveyClicked", "wait 2");
		Assert.Equal(0, StatsManager.Instance.TotalGoldCoins);
		// Since the clicks, 15.1 s have passed, and only the video (250) has reported. The
		// survey's 1000 arrives by 20.1 s.
		Run("wait 13.1");
		Assert.Equal(250, StatsManager.Instance.TotalGoldCoins);
		Run("wait 5");
		Assert.Equal(250 + 1000, StatsManager.Instance.TotalGoldCoins);
		Assert.Equal("1,250", GameObject.Find("CoinsCounter").GetComponent<UILabel>().text);
	}
}

[Collection("Engine")]
public class NinjacelerateTests : MetaJobsTest
{
	[Fact]
	public void GooglePlayHasNoProductForTheOfferSoTheResultsMenuHidesIt()
	{
		PlayARun();
		Assert.Equal(MenuStates.RestartMenu, MenuManager.Instance.currentMenuState);
		Assert.False(Shown("NinjacelerateBtn"));
		int bank = StatsManager.Instance.TotalGoldCoins;
		// The script presses the hidden button anyway. Without a product the purchase never starts
		// and the bank is unchanged.
		string log = Run("click RestartMenu NinjacelerateClicked", "wait 0.1");
		Assert.Contains("no product for package " + GameManager.Instance.indexOfNinjacelerator, log);
		Assert.DoesNotContain("BuyProduct", log);
		Assert.Equal(bank, StatsManager.Instance.TotalGoldCoins);
	}

	[Fact]
	public void ItsPurchaseGrantsCoinsDoubleCoinsTwoWingsAndNoAds()
	{
		Boot(true);
		// This is called directly, as a paid purchase would call it. It adds 5000 coins, double
		// coins and two Resurrection wings.
		DataManager.Instance.NinjaceleratePurchased();
		Assert.Equal(5000, StatsManager.Instance.TotalGoldCoins);
		Assert.True(GameManager.Instance.DoubleCoins);
		Assert.Equal(2, DataManager.Instance.GetUtilityData(UtilitiesTypes.SmokeAndMirrors).purchasedCount);
		// The ad and offer flags are checked after a relaunch to prove they were saved.
		Relaunch();
		Assert.True(DataManager.Instance.isAdDisabled && DataManager.Instance.isNinjacelerateDone);
	}
}

[Collection("Engine")]
public class ObjectivesJobTests : MetaJobsTest
{
	static ConditionBasedObjectEnablerScript Row(string name)
	{
		return GameObject.Find(name).GetComponent<ConditionBasedObjectEnablerScript>();
	}

	[Fact]
	public void ARunEarnsAnObjectiveThatRaisesTheMultiplierAndIsListedAfterTheRun()
	{
		// Nine games saved, so this run is the tenth and completes "Play 10 games".
		PlayerPrefs.SetInt("TotalGamesPlayedKey", 9);
		PlayARun();
		Assert.Equal(MenuStates.ObjectivesCompletedMenu, MenuManager.Instance.currentMenuState);
		string completed = Run("labels ObjectivesCompletedMenu");
		Assert.Contains("Detail: Play 10 games", completed);
		// The multiplier is 10 plus the objectives earned: 10 + 1 = 11.
		Assert.Contains("Multipler: 11", completed);
		Assert.False(Shown("Objective01"));

		Run("click ObjectivesCompletedMenu NextBtnClicked", "wait 1");
		Assert.Contains("Multiplyer: 11x", Run("labels RestartMenu"));
		Run("click RestartMenu MainMenuClicked", "wait 0.5", "click MainMenu ObjectivesClicked", "wait 0.5");
		Assert.True(Row("Objective00").trueEnablerObject.activeSelf);
		Assert.True(Row("Objective21").falseEnablerObject.activeSelf);
		Assert.Contains("Complete these objectives", Run("labels PopUpMenu"));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void ProgressAddsUpAcrossLaunchesUntilTheTarget()
	{
		const string wings = "Use resurrection powerup 5 times";
		Boot(true);
		// After 3 of 5 uses, the relaunch keeps the progress but the objective is unearned, so the
		// multiplier stays at 10.
		AchievementManager.Instance.AddProgressToAchievement(wings, 3);
		Relaunch();
		Assert.Equal(10, GameManager.Instance.GetMutiplier());
		// 3 saved + 2 = 5 reaches the target, sets the key to 1 and raises the multiplier to 11.
		AchievementManager.Instance.AddProgressToAchievement(wings, 2);
		Assert.Equal(1, PlayerPrefs.GetInt(wings));
		Assert.Equal(11, GameManager.Instance.GetMutiplier());
		Assert.True(AchievementManager.Instance.achievemntWasEarned);
	}

	[Fact]
	public void TheCompletedMenuListsAllThatEachRunEarned()
	{
		Boot(true);
		AchievementManager objectives = AchievementManager.Instance;
		objectives.AddProgressToAchievement("Play 10 games", 100);
		// Setting the menu state directly opens the completed menu without playing a run.
		MenuManager.Instance.currentMenuState = MenuStates.ObjectivesCompletedMenu;
		Run("click ObjectivesCompletedMenu NextBtnClicked");
		// Clearing between the two runs keeps the first run's objective off the second list, while
		// the multiplier still counts all three: 10 + 3 = 13.
		objectives.ClearRecentAchievments();
		objectives.AddProgressToAchievement("Play 100 games", 100);
		objectives.AddProgressToAchievement("Play 250 games", 100);
		MenuManager.Instance.currentMenuState = MenuStates.ObjectivesCompletedMenu;
		string rows = Run("labels ObjectivesCompletedMenu");
		Assert.Contains("Detail: Play 100 games", rows);
		Assert.Contains("Detail: Play 250 games", rows);
		Assert.Contains("Multipler: 13", rows);
	}

	[Fact]
	public void SecretObjectivesAreListedOnlyOnceEarned()
	{
		// Only the first secret is earned in the save, so its row is listed and the second's is
		// not.
		PlayerPrefs.SetInt("SECRET MULTIPLIER1!", 1);
		Boot(true);
		Run("click MainMenu ObjectivesClicked", "wait 0.5");
		Assert.True(Shown("Objective59"));
		Assert.False(Shown("Objective60"));
		Run("click ObjectivesMenu BackBtnClicked");
		AchievementManager.Instance.SetAchievmentCompleted("SECRET MULTIPLIER2!");
		Run("click MainMenu ObjectivesClicked");
		Assert.True(Row("Objective60").trueEnablerObject.activeSelf);
	}
}

[Collection("Engine")]
public class StatsJobTests : MetaJobsTest
{
	[Fact]
	public void TheStatsMenuShowsTheSavedRecords()
	{
		PlayerPrefs.SetInt("totalCoins", 5000);
		PlayerPrefs.SetInt("highScore", 123456);
		PlayerPrefs.SetInt("longestRun", 1234);
		PlayerPrefs.SetInt("mostCoins", 321);
		PlayerPrefs.SetInt("totalDistance", 45678);
		// The total score is kept as a string, not an int like the other records.
		PlayerPrefs.SetString("totalScores", "9876543");
		PlayerPrefs.SetInt("TotalGamesPlayedKey", 42);
		PlayerPrefs.SetInt("NumberOfAchievements", 2);
		Boot(true);
		string labels = Run("click MainMenu StatsClicked", "wait 0.5", "labels StatsMenu");
		// Two objectives earned give 10 + 2 = 12x. "\r" is stripped so the check holds whatever
		// the platform's line ending is.
		Assert.Contains("RemainingCoins: 5,000\nMultiplayer: Multiplier : 12x\nHighestScore: 123,456\nLongestRun: 1,234m\nMostCoins: 321\n"
			+ "TotalGames: 42\nTotalDistance: 45,678m\nTotalCoins: 5,000\nTotalScore: 9,876,543\n", labels.Replace("\r", ""));
		Run("click StatsMenu BackBtnClicked");
		Assert.Equal(MenuStates.MainMenu, MenuManager.Instance.currentMenuState);
	}
}

[Collection("Engine")]
public class LeaderboardJobTests : MetaJobsTest
{
	[Fact]
	public void TheResultsMenuSubmitsTheRunAndOpensTheBoard()
	{
		string log = PlayARun();
		int score = DataManager.Instance.GetRecentRunScore();
		Assert.Contains("GameServices: SubmitScore(HighScores, " + score + ")", log);
		Assert.Contains("GameServices: SubmitScore(Distance, " + (int)DataManager.Instance.GetRecentRunDistance() + ")", log);
		Assert.Contains("GameCenterLabel: Game Services", Run("labels RestartMenu"));
		Assert.Contains("GameServices: ShowLeaderboards", Run("click RestartMenu GameCenterClicked"));
	}

	[Fact]
	public void OnAnAmazonDeviceGameCircleTakesTheScores()
	{
		// The manufacturer is static, so it is restored in finally for the tests that follow.
		DeviceInfo.ManufacturerName = "Amazon";
		try
		{
			string log = PlayARun();
			Assert.Contains("AGSLeaderboardsClient.SubmitScore(HighScores, " + DataManager.Instance.GetRecentRunScore() + ")", log);
			Assert.Contains("GameCenterLabel: Game Circle", Run("labels RestartMenu"));
			Assert.Contains("AGSLeaderboardsClient.ShowLeaderboardsOverlay()", Run("click RestartMenu GameCenterClicked"));
		}
		finally { DeviceInfo.ManufacturerName = "Generic"; }
	}
}

[Collection("Engine")]
public class SharingJobTests : MetaJobsTest
{
	[Fact]
	public void TheResultsMenuTweetsTheHighScore()
	{
		PlayerPrefs.SetInt("highScore", 9000);
		PlayARun();
		Assert.True(Shown("TweetBtn"));
		Assert.Contains("Twitter: compose \"I just scored 9000! Can you beat it?\"", Run("click RestartMenu TweetClicked"));
	}
}

[Collection("Engine")]
public class AdsJobTests : MetaJobsTest
{
	[Fact]
	public void TheMainMenuHasTheBannerAndInterstitialsRotateOverTheCachingNetworks()
	{
		// The key holds the network for the next interstitial, and each interstitial shown
		// advances it.
		PlayerPrefs.SetInt("ChartboostNRevmob", (int)AdsTypes.Chartboost);
		Boot(true);
		Assert.True(com.plugins.amazonads.AmazonAdsBinding.BannerShown);
		Assert.False(Shown("FreeAppsBtn"));
		Run("click MainMenu PlayGameClicked", "click PreGameBoostMenu PlayGameClicked");
		// The banner belongs to the menus and is hidden once a run starts.
		Assert.False(com.plugins.amazonads.AmazonAdsBinding.BannerShown);
		string log = Output(RunUntilDeath);
		Assert.Contains("All ads failed to cache", log);
		Assert.Contains("Chartboost: cacheInterstitial(free_games_result)", log);
		Assert.True(Shown("FreeGamesBtn"));

		Assert.Contains("Chartboost: showInterstitial(free_games_result)", Run("click RestartMenu FreeGamesClicked"));
		// Chartboost's showing moved the key to Revmob. The main menu's PlayHaven showing moves it
		// back.
		Assert.Equal((int)AdsTypes.Revmob, PlayerPrefs.GetInt("ChartboostNRevmob"));
		Run("click RestartMenu MainMenuClicked", "wait 0.5");
		Assert.True(com.plugins.amazonads.AmazonAdsBinding.BannerShown && Shown("FreeAppsBtn"));
		Assert.Contains("PlayHaven: ShowContent(free_games_main)", Run("click MainMenu MoreCoinsClicked"));
		Assert.Equal((int)AdsTypes.Chartboost, PlayerPrefs.GetInt("ChartboostNRevmob"));
	}

	[Fact]
	public void NoInterstitialShowsOnceTheAdsAreRemoved()
	{
		PlayerPrefs.SetInt("isAdDisabled", 1);
		PlayerPrefs.SetInt("ChartboostNRevmob", (int)AdsTypes.Chartboost);
		PlayARun();
		// With ads removed, the rotation still picks a network and logs it, but nothing is shown.
		string log = Run("click RestartMenu FreeGamesClicked");
		Assert.Contains("GoingToShowAd:Chartboost", log);
		Assert.DoesNotContain("showInterstitial", log);
	}

	[Fact]
	public void TheAppOpenAdComesFromTheSecondLaunchOn()
	{
		// The first launch shows no app-open ad. The relaunch on the same save shows one.
		Assert.DoesNotContain("ShowInterstitialsByPlacement", Output(() => Boot(true)));
		Assert.Contains("ShowInterstitialsByPlacement", Output(Relaunch));
	}
}

// The prompt counts days by the device's clock (DateTime.Now), not the simulated one: a save from earlier holds the
// time of the first check.
[Collection("Engine")]
public class RatingPromptJobTests : MetaJobsTest
{
	[Fact]
	public void AfterEnoughDeathsAndADayTheMainMenuAsksForARating()
	{
		PlayerPrefs.SetString("FirstTimeRunTime", DaysAgo(2));
		// One more death reaches 25, and with two days since the first check the prompt becomes
		// due.
		PlayerPrefs.SetInt("DeathCounter", 24);
		Boot(true);
		// Before the run the counter is still 24, so the main menu asks nothing.
		Assert.DoesNotContain("Dialog", Run("click MainMenu OptionsClicked", "click OptionsMenu BackBtnClicked"));
		Run("click MainMenu PlayGameClicked", "click PreGameBoostMenu PlayGameClicked");
		RunUntilDeath();
		Assert.Equal(25, PlayerPrefs.GetInt("DeathCounter"));
		Assert.Contains("Dialog: Show Some Love!", Run("click RestartMenu MainMenuClicked"));
		// With the default dialog answer of 0 the prompt is dismissed, and that is recorded so the
		// first prompt is not repeated.
		Run("wait 1.1");
		Assert.True(PlayerPrefs.HasKey("FirstReviewWasCanceled"));
		Assert.DoesNotContain("Dialog", Run("click MainMenu OptionsClicked", "click OptionsMenu BackBtnClicked"));
	}

	[Fact]
	public void RatingAtTheSecondPromptPaysTheCoinsItPromises()
	{
		// Five days after the first check, with the first prompt refused, the second prompt offers
		// coins.
		PlayerPrefs.SetString("FirstTimeRunTime", DaysAgo(5));
		PlayerPrefs.SetInt("FirstReviewWasCanceled", 1);
		Boot(true);
		Assert.Contains("Dialog: Free Coins", Run("click MainMenu OptionsClicked", "click OptionsMenu BackBtnClicked"));
		// The scripted answer outlives the test, so it goes back to 0 in finally.
		try { Run("dialog 1", "wait 1.1"); }
		finally { Run("dialog 0"); }
		Assert.Equal(500, StatsManager.Instance.TotalGoldCoins);
		// Once rated, no prompt follows, even after a relaunch.
		Relaunch();
		Assert.DoesNotContain("Dialog", Run("click MainMenu OptionsClicked", "click OptionsMenu BackBtnClicked"));
	}
}

[Collection("Engine")]
public class NotificationJobTests : MetaJobsTest
{
	static void LaunchFromANotification()
	{
		// The flag is static and is reset even if the relaunch throws.
		LocalNotifications.LaunchedFromNotification = true;
		try { Relaunch(); }
		finally { LocalNotifications.LaunchedFromNotification = false; }
	}

	[Fact]
	public void GoingToTheBackgroundSchedulesThemAndALaunchFromOneThreeDaysLaterGives300Coins()
	{
		PlayerPrefs.SetInt("highScore", 4321);
		Boot(true);
		// The list is cleared so that only the schedule made on going to the background is
		// counted.
		LocalNotifications.Scheduled.Clear();
		Run("pause", "resume");
		Assert.Equal(9, LocalNotifications.Scheduled.Count);
		Assert.Equal("1:0:Your highscore is 4321, beat it now!", LocalNotifications.Scheduled[0]);
		Relaunch();
		// A plain launch pays nothing; only a launch from a notification does.
		Assert.Equal(0, StatsManager.Instance.TotalGoldCoins);

		// A background time 3.1 days back is what the 300-coin gift needs.
		PlayerPrefs.SetString("sysTimeString", DaysAgo(3.1));
		LaunchFromANotification();
		Assert.Equal(300, StatsManager.Instance.TotalGoldCoins);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void TheSeventhDaysEarlyGiftRaisesEveryPowerUpToLevelOneAtLaunch()
	{
		PlayerPrefs.SetInt("powerUps0PurchasedCount", 3);
		// Seven days and more gives the gift that raises each power-up to at least level one. The
		// saved 3 stays as it is.
		PlayerPrefs.SetString("sysTimeString", DaysAgo(7.1));
		LaunchFromANotification();
		Assert.Null(EngineHost.LastException);
		Assert.Equal(3, DataManager.Instance.GetPowerUpData(PowerUpTypes.CoinMagnet).purchaseCount);
		Assert.Equal(1, DataManager.Instance.GetPowerUpData(PowerUpTypes.CoinsValue).purchaseCount);
		Assert.Equal(MenuStates.MainMenu, MenuManager.Instance.currentMenuState);
	}
}

[Collection("Engine")]
public class SaveAndLoadJobTests : MetaJobsTest
{
	[Fact]
	public void ProgressIsSavedAndLoadedAcrossTwoRunsOfTheProgram()
	{
		PlayerPrefs.SetInt("totalCoins", 7000);
		Boot(true);
		Run("click MainMenu StoreClicked", "wait 0.5", "click StoreMenu ResurrectionClicked", "click StoreMenu InvisiblityClicked",
			"click StoreMenu CharacterClicked 1", "click StoreMenu BackBtnClicked", "click MainMenu PlayGameClicked", "click PreGameBoostMenu PlayGameClicked");
		RunUntilDeath();
		StatsManager stats = StatsManager.Instance;
		int[] before = { stats.TotalGoldCoins, stats.HighestScore, stats.LongestRun, stats.TotalDistanceCovered };
		Assert.True(before[0] > 7000 - 1500 - 250 - 5000 && before[1] > 0);

		Relaunch();
		stats = StatsManager.Instance;
		Assert.Equal(before, new[] { stats.TotalGoldCoins, stats.HighestScore, stats.LongestRun, stats.TotalDistanceCovered });
		Assert.Equal(1, DataManager.Instance.totalGamesPlayed);
		Assert.Equal(1, DataManager.Instance.GetUtilityData(UtilitiesTypes.SmokeAndMirrors).purchasedCount);
		Assert.Equal(1, DataManager.Instance.GetPowerUpData(PowerUpTypes.Invisibility).purchaseCount);
		Assert.True(GameManager.Instance.Player.Characters[1].gameObject.activeSelf);
		Assert.False(DataManager.Instance.isTutorialOn);
	}
}

// The release build: IsQABuild() is false and the debug overlay (LDT) is switched off in the scene unless a test
// switches it on: its buttons, presets, settings address and typed coins.
[Collection("Engine")]
public class DebugToolsTests : MetaJobsTest
{
	[Fact]
	public void APlayerReachesNoDebugButtonsAndNoQaMenu()
	{
		Boot(true);
		// "\r" is stripped so the check holds whatever the platform's line ending is.
		Assert.Equal("gui: []\n", Run("gui").Replace("\r", ""));
		Assert.Contains("no button QAMenu", Run("gui QAMenu"));
		Assert.False(Shown("QAMenu"));
		Assert.False(GameObject.Find("DebugTools").GetComponent<HUDFPS>().enabled);
	}

	static void BootWithTheOverlay()
	{
		Boot(true);
		// Switched on after boot, as a tester would do it, because the scene has the overlay off.
		GameObject.Find("DebugTools").GetComponent<LDT>().isTestScreenEnabled = true;
	}

	[Fact]
	public void WithTheOverlayOnTheMenusDebugButtonsWorkButTheQaMenuStaysOut()
	{
		BootWithTheOverlay();
		string buttons = Run("gui");
		Assert.Contains("[DeletePrefs]", buttons);
		Assert.DoesNotContain("QAMenu", buttons);
		Run("gui DeletePrefs");
		Assert.False(PlayerPrefs.HasKey("firstRunTutorialIsDone"));
		// The popup that opens the objectives menu is dismissed before the debug button can be
		// reached.
		Run("click MainMenu ObjectivesClicked", "click PopUpMenu OkBtnClicked", "gui Obj Complete");
		Assert.Equal(1, PlayerPrefs.GetInt("NumberOfAchievements"));
		Assert.Equal(MenuStates.ObjectivesMenu, MenuManager.Instance.currentMenuState);
	}

	[Fact]
	public void ARunAfterThePresetBreakableOnlyMeetsOnlyVases()
	{
		BootWithTheOverlay();
		Run("gui Breakable Only", "click MainMenu PlayGameClicked", "click PreGameBoostMenu PlayGameClicked");
		HashSet<Obstacle> met = new HashSet<Obstacle>();
		// The predicate never ends the play, so all 20 s are played and every obstacle met is
		// recorded.
		Play(() => { foreach (Obstacle obstacle in UnityEngine.Object.FindObjectsOfType(typeof(Obstacle))) met.Add(obstacle); return false; }, 20f);
		Assert.Equal("playingGame", GameManager.Instance.currentState.Name);
		Assert.Contains(met, obstacle => obstacle is BreakableObstacle);
		Assert.All(met, obstacle => Assert.IsType<BreakableObstacle>(obstacle));
	}

	[Fact]
	public void SettingsLoadedFromATypedAddressAreAppliedSavedAndLoadedAtTheNextLaunch()
	{
		// A unique name keeps parallel or repeated runs from sharing the file.
		string file = Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid() + ".xml");
		File.WriteAllText(file, "<DifficultySettings><DifficultyLevel><LevelName>FromFile</LevelName>"
			+ "<PlayerSettings><MaxSpeed>22</MaxSpeed></PlayerSettings></DifficultyLevel></DifficultySettings>");
		BootWithTheOverlay();
		Assert.Contains("[Downloading failed! Could not find file", Run("type file://" + file + ".missing", "gui Load Settings", "wait 0.1", "gui"));
		// A failed load must not save its address, or the next launch would try it again.
		Assert.False(PlayerPrefs.HasKey("SettingsUrl"));

		Assert.Contains("[Settings Applied!]", Run("type file://" + file, "gui Load Settings", "wait 0.1", "gui"));
		Assert.Equal("file://" + file, PlayerPrefs.GetString("SettingsUrl"));
		Relaunch();
		// The file is deleted only after the relaunch, which has already loaded it again from the
		// saved address.
		File.Delete(file);
		Assert.Equal("FromFile", DifficultyManager.Instance.currentLevel.LevelName);
		// A file address is still recorded as the web-server source.
		Assert.Equal(DifficultyManager.SettingsSourceType.WebServer, DifficultyManager.Instance.currSource);
	}

	[Fact]
	public void CoinsTypedOnTheStatsMenuAreAddedAndTakenBack()
	{
		BootWithTheOverlay();
		Run("click MainMenu StatsClicked", "wait 1", "type 500", "gui Inc Coins");
		Assert.Equal(500, Value("bank"));
		Run("gui Dec Coins");
		Assert.Equal(0, Value("bank"));
	}

	[Fact]
	public void ATestersDeviceShowsTheFrameRate()
	{
		// The saved Testing flag is what turns the frame rate on for a release build.
		PlayerPrefs.SetInt("Testing", 1);
		Boot(true);
		Assert.Contains("FpsLabel: 50.00 FPS", Run("labels DebugTools"));
	}
}
