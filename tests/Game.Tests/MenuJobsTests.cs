/*
 * Drives the game's menus by sending text commands to the script runner, then checks menu and game
 * state, labels, manager fields and the saved PlayerPrefs. The shared base turns clicks and waits
 * into runner commands. It reads the current menu and state back from the MenuManager and
 * GameManager singletons on every access, so a check always sees what the latest command left. Any
 * save values a test needs are set before it boots or starts a run, and commands then alternate
 * with assertions. Many tests finish by requiring that the host caught no exceptions.
 */
using UnityEngine;
using Xunit;

// The jobs around the run, as the example's scene joins them: the pre-game boost menu, the tutorial, the continue
// menu, the end of a run with its results menu, and the pause menu. Each class starts with the job's path through
// the scene and goes on with the rules it rests on. A save's earlier deaths or coins are put in its file before boot.
[Collection("Engine")]
public abstract class MenuJobTest : SceneTest
{
	/// <summary>
	/// Builds a command such as "click MainMenu PlayGameClicked": the first word names the scene
	/// object and the second the handler, both passed through as given.
	/// </summary>
	protected static void Click(string target, string handler)
	{
		ScriptRunner.Execute("click " + target + " " + handler);
	}

	protected static MenuStates Menu
	{
		// Read anew on each access, so after a click or a wait it gives the menu that command
		// left.
		get { return MenuManager.Instance.currentMenuState; }
	}

	protected static string State
	{
		// Compared with state names such as playingGame, playingTutorial and gameEnd.
		get { return GameManager.Instance.currentState.Name; }
	}

	/// <summary>Plays on without input until the menu shows (at most 30 s).</summary>
	protected static void WaitFor(MenuStates menu)
	{
		// Checks before each step, so it returns at once when the menu already shows; otherwise it
		// advances 0.5 s at a time, at most 60 steps. Example: a menu that opens 7.2 s in is seen
		// after the 15th step, 7.5 s in, so the game can run up to half a second past the moment
		// the menu opened.
		for (int i = 0; i < 60 && Menu != menu; i++)
			ScriptRunner.Execute("wait 0.5");
		// After 60 steps without the menu, this fails and reports the menu that was showing
		// instead.
		Assert.Equal(menu, Menu);
	}

	protected static UILabel Label(string name)
	{
		// Finds the object by name on each call, so the text read is the label's current one.
		return GameObject.Find(name).GetComponent<UILabel>();
	}
}

/// <summary>
/// Like every class here, joins the Engine collection so it never runs beside another scene test.
/// </summary>
[Collection("Engine")]
public class PreGameBoostMenuTests : MenuJobTest
{
	[Fact]
	public void BoostsBoughtWithCoinsAreSavedAndOfferedOnTheHud()
	{
		// 1600 coins, then the boost and the mega boost leave 100, so the two cost 1500 together.
		// The bank, the saved total and the TotalCoins label must all show that same 100.
		PlayerPrefs.SetInt("totalCoins", 1600);
		Boot(true);
		Click("MainMenu", "PlayGameClicked");
		Click("PreGameBoostMenu", "BoostClicked");
		Click("PreGameBoostMenu", "MegaBoostClicked");
		Assert.Equal(100, Value("bank"));
		Assert.Equal(100, PlayerPrefs.GetInt("totalCoins"));
		// Each purchase is saved as a count under its own key, one key per boost.
		Assert.Equal(1, PlayerPrefs.GetInt("utiltitesData1PurchasedCount"));
		Assert.Equal(1, PlayerPrefs.GetInt("utiltitesData2PurchasedCount"));
		Assert.Equal("1", Label("BoostBoostCount").text);
		Assert.Equal("100", Label("TotalCoins").text);
		// Play from the boost menu; 2 s later the run is on and the HUD is up.
		Click("PreGameBoostMenu", "PlayGameClicked");
		ScriptRunner.Execute("wait 2");
		Assert.StartsWith("state=playingGame menu=HUD", ScriptRunner.StateLine());
		// The run-start cut scene hands over to the HUD, which shows a button for each boost owned.
		Assert.True(MenuManager.Instance.hudRef.boostSprite.activeSelf && MenuManager.Instance.hudRef.megaBoostSprite.activeSelf);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void WithTooFewCoinsTheBuyOffersMoreCoins()
	{
		// 1000 coins are too few for a resurrection: the bank and its purchase count stay as they
		// were and a popup opens, whose yes leads to the more-coins menu.
		PlayerPrefs.SetInt("totalCoins", 1000);
		Boot(true);
		Click("MainMenu", "PlayGameClicked");
		Click("PreGameBoostMenu", "ResurrectionClicked");
		Assert.Equal(1000, Value("bank"));
		Assert.Equal(0, PlayerPrefs.GetInt("utiltitesData0PurchasedCount"));
		Assert.True(MenuManager.Instance.popupRef.isPopupShowing);
		Click("PopUpMenu", "YesBtnClicked");
		Assert.Equal(MenuStates.MoreCoins, Menu);
	}
}

[Collection("Engine")]
public class TutorialTests : MenuJobTest
{
	[Fact]
	public void TheLessonsShowTheirHintsAndADeathReplaysTheLessonWithoutStats()
	{
		// Booted without the flag, Play leads into the tutorial rather than the boost menu.
		Boot();
		Click("MainMenu", "PlayGameClicked");
		HUDMenuScript hud = MenuManager.Instance.hudRef;
		// Each wait carries the runner to a lesson: after 5.74 s the turn hint and the left arrow
		// show, and the two swipes, 1.74 s apart, answer that lesson.
		ScriptRunner.Execute("wait 5.74");
		Assert.Equal("Swipe\nLeft And Right\nTo Turn", hud.tutorialMsg.text);
		Assert.True(hud.tutorialArrowsTweener[(int)TutorialArrowsOptions.LeftArrow].gameObject.activeSelf);
		ScriptRunner.Execute("swipe left");
		ScriptRunner.Execute("wait 1.74");
		ScriptRunner.Execute("swipe right");
		ScriptRunner.Execute("wait 6");
		Assert.Equal("Swipe Up\nto Jump", hud.tutorialMsg.text);
		// No jump: the runner hits the fence, and the jump lesson starts over.
		ScriptRunner.Execute("wait 3");
		Assert.Equal("playingTutorial", State);
		Assert.Equal("Jump", SegmentsGenerator.Instance.CurrentPlayerCategory.Name);
		// Distance under 20 shows the runner was set back to the lesson's start, not carried on
		// from where it fell.
		Assert.True(Value("distance") < 20, ScriptRunner.StateLine());
		// A tutorial death leaves the save and stats alone: no death counter key, no longest run,
		// nothing banked.
		Assert.False(PlayerPrefs.HasKey("DeathCounter"));
		Assert.Equal(0, StatsManager.Instance.LongestRun);
		Assert.Equal(0, Value("bank"));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	/// <summary>The skip button shows after the vase lesson; its handler on the HUD ends the tutorial wherever it is.</summary>
	[Fact]
	public void SkipGoesOnAsANormalRunThatAutoRunsForTwoSeconds()
	{
		Boot();
		Click("MainMenu", "PlayGameClicked");
		ScriptRunner.Execute("wait 2");
		Click("HUDMenu", "SkipTutorialButtonClicked");
		Assert.StartsWith("state=playingGame menu=HUD score=", ScriptRunner.StateLine());
		Assert.Equal(0, Value("distance"));
		Assert.Equal(1, PlayerPrefs.GetInt("firstRunTutorialIsDone"));
		Assert.Equal("Village", SegmentsGenerator.Instance.SegmentCategories[0].Name);
		Assert.Equal("Good Luck\nNow You are\nready To Play", MenuManager.Instance.hudRef.tutorialMsg.text);
		Assert.Contains("TutorialSkipped", GameManager.Instance.AnalyticsConsole);
		// Auto mode is on at the skip and off 2.1 s later, just past its two seconds; by then the
		// runner is over 30 m in.
		Assert.True(GameManager.Instance.RunInAutoMode);
		ScriptRunner.Execute("wait 2.1");
		Assert.False(GameManager.Instance.RunInAutoMode);
		Assert.Equal("playingGame", State);
		Assert.True(Value("distance") > 30);
		// The lesson pieces laid ahead are gone: the track goes on from the village's segments.
		Assert.Empty(Object.FindObjectsOfType(typeof(TutorialSegment)));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void OptionsSwitchTheTutorialBackOn()
	{
		Boot(true);
		Click("MainMenu", "OptionsClicked");
		// Dragging the toggle to 1 turns the tutorial back on. Play then goes straight to the
		// tutorial HUD with no boost menu in between, and the analytics console logs the
		// reactivated start.
		ScriptRunner.Execute("drag TutorialToggle 1");
		Click("OptionsMenu", "BackBtnClicked");
		Click("MainMenu", "PlayGameClicked");
		ScriptRunner.Execute("wait 1");
		Assert.StartsWith("state=playingTutorial menu=HUD", ScriptRunner.StateLine());
		Assert.Contains("TutorialStart_reactivated", GameManager.Instance.AnalyticsConsole);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}
}

[Collection("Engine")]
public class ContinueMenuTests : MenuJobTest
{
	[Fact]
	public void AfterAFreeContinueEachContinueCostsMoreCoins()
	{
		// With three earlier deaths, this run's first death offers the free continue: the yes
		// button is hidden, and skip, labelled OK, takes the continue and resumes the run.
		PlayerPrefs.SetInt("DeathCounter", 3);
		PlayerPrefs.SetInt("totalCoins", 250);
		StartRun();
		WaitFor(MenuStates.ContinueMenu);
		ContinueMenuScript menu = GameObject.Find("ContinueMenu").GetComponent<ContinueMenuScript>();
		Assert.Equal("Free Continue", menu.continueTitle.text);
		Assert.Equal("OK", menu.skipLable.text);
		Assert.False(menu.yesBtn.gameObject.activeSelf);
		Click("ContinueMenu", "SkipClicked");
		// Taking the free continue still counts the death, 3 becoming 4.
		Assert.Equal(4, PlayerPrefs.GetInt("DeathCounter"));
		ScriptRunner.Execute("wait 1");
		// Distance is read 1 s after and again 0.5 s later, to show the runner is moving again.
		int distance = Value("distance");
		ScriptRunner.Execute("wait 0.5");
		Assert.StartsWith("state=playingGame menu=HUD", ScriptRunner.StateLine());
		Assert.True(Value("distance") > distance);

		// A continue costs the coins laid out so far in the run, rounded down to hundreds, plus 100; the second twice that.
		WaitFor(MenuStates.ContinueMenu);
		// Worked example: 137 coins spawned gives 137 - 37 + 100 = 200, leaving 250 - 200 = 50 in
		// the save.
		int spawned = GameManager.Instance.CoinsSpawnedInLevel, price = spawned - spawned % 100 + 100;
		Assert.True(spawned > 20, "spawned " + spawned);
		Assert.Equal("Continue?", menu.continueTitle.text);
		Assert.Equal(price.ToString(), menu.continuePrice.text);
		Click("ContinueMenu", "ContinueClicked");
		Assert.Equal(MenuStates.HUD, Menu);
		Assert.Equal(250 - price, PlayerPrefs.GetInt("totalCoins"));

		WaitFor(MenuStates.ContinueMenu);
		spawned = GameManager.Instance.CoinsSpawnedInLevel;
		Assert.Equal((2 * (spawned - spawned % 100 + 100)).ToString(), menu.continuePrice.text);
		Click("ContinueMenu", "ContinueClicked");
		// The second price is at least 2 × 100 = 200, while at most 250 - 100 = 150 is left, so
		// the click cannot pay. The menu stays, a popup opens, and its no ends the run.
		Assert.Equal(MenuStates.ContinueMenu, Menu);
		Assert.True(MenuManager.Instance.popupRef.isPopupShowing);
		Click("PopUpMenu", "NoBtnClicked");
		Assert.Equal("gameEnd", State);
		Assert.Equal(5, PlayerPrefs.GetInt("DeathCounter"));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void OutOfMoneyTheOfferWaitsForThePopupAndReturnsFromMoreCoins()
	{
		// Four earlier deaths and no coins set: the continue click opens the popup that the wait
		// below leaves in charge.
		PlayerPrefs.SetInt("DeathCounter", 4);
		StartRun();
		WaitFor(MenuStates.ContinueMenu);
		Click("ContinueMenu", "ContinueClicked");
		// The countdown runs out under the popup: the popup decides.
		ScriptRunner.Execute("wait 6");
		Assert.Equal("playingGame", State);
		Click("PopUpMenu", "YesBtnClicked");
		Assert.Equal(MenuStates.MoreCoins, Menu);
		Click("MoreCoinsMenu", "FacebookPackageClicked");
		Click("MoreCoinsMenu", "BackBtnClicked");
		Assert.Equal(MenuStates.ContinueMenu, Menu);
		// Back from the more-coins menu, the countdown shows 5 and the continue now goes through.
		// The Facebook package's coins pay for it, and 400 remain in the bank.
		Assert.Equal("5", Label("ContinueCountDown").text);
		Click("ContinueMenu", "ContinueClicked");
		Assert.Equal(MenuStates.HUD, Menu);
		Assert.Equal(400, Value("bank"));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Theory]
	[InlineData("wait 1.5")]
	[InlineData("click ContinueMenu SkipClicked")]
	public void TheCountdownOrSkipEndsTheRun(string command)
	{
		PlayerPrefs.SetInt("DeathCounter", 4);
		StartRun();
		WaitFor(MenuStates.ContinueMenu);
		// After 4 s on the menu the countdown has not run out, and 1.5 s more does, so the count
		// ends between 4 and 5.5 s; skip ends the run at once. Either way the death is counted, 4
		// becoming 5.
		ScriptRunner.Execute("wait 4");
		Assert.Equal("playingGame", State);
		ScriptRunner.Execute(command);
		Assert.Equal("gameEnd", State);
		Assert.Equal(5, PlayerPrefs.GetInt("DeathCounter"));
	}
}

[Collection("Engine")]
public class GameEndTests : MenuJobTest
{
	[Fact]
	public void TheRunIsAddedToTheSaveAndAnObjectiveEarnedComesBeforeTheResults()
	{
		// The save starts 10 m short of the 5,000 m objective, and the run must cover more than 10
		// m, so the total passes it: a 12 m run gives 5002.
		PlayerPrefs.SetInt("totalCoins", 100);
		PlayerPrefs.SetInt("totalDistance", 4990);
		StartRun();
		Play(Never, 4f);
		RunUntilDeath();
		int score = Value("score"), distance = Value("distance"), coins = Value("runCoins");
		Assert.True(score > 0 && distance > 10 && coins > 0, ScriptRunner.StateLine());
		// On a fresh save the bests equal this run's figures, the totals add the run to the seeded
		// values, and games and deaths each count 1.
		Assert.Equal(new[] { 100 + coins, 4990 + distance, score, distance, coins, coins, 1, 1 }, new[] { PlayerPrefs.GetInt("totalCoins"),
			PlayerPrefs.GetInt("totalDistance"), PlayerPrefs.GetInt("highScore"), PlayerPrefs.GetInt("longestRun"), PlayerPrefs.GetInt("mostCoins"),
			PlayerPrefs.GetInt("CoinsCollectedPlayingGame"), PlayerPrefs.GetInt("TotalGamesPlayedKey"), PlayerPrefs.GetInt("DeathCounter") });
		// The score total is saved as a string; after one run it is that run's score.
		Assert.Equal(score.ToString(), PlayerPrefs.GetString("totalScores"));
		// The total passed 5,000 m: the objective is saved and its menu shows first.
		Assert.Equal(1, PlayerPrefs.GetInt("Run 5,000 meters in total"));
		Assert.Equal(MenuStates.ObjectivesCompletedMenu, Menu);
		Click("ObjectivesCompletedMenu", "NextBtnClicked");
		Assert.Equal(MenuStates.RestartMenu, Menu);
		// 10, and one for the objective earned.
		RestartMenuScript results = GameObject.Find("RestartMenu").GetComponent<RestartMenuScript>();
		Assert.Equal("11x", results.multiplyer.label.text);
		Assert.Equal("Game\nServices", results.GamecenterLable.text);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void AShorterRunKeepsTheBests()
	{
		StartRun();
		// The first run plays 4 s before it is run to death, and the second does not. The
		// assertion below checks the second came out lower on all three figures; without that,
		// keeping the bests would prove nothing.
		Play(Never, 4f);
		RunUntilDeath();
		int score = Value("score"), distance = Value("distance"), coins = Value("runCoins");
		Click("RestartMenu", "RunAgainClicked");
		Click("PreGameBoostMenu", "PlayGameClicked");
		RunUntilDeath();
		Assert.True(Value("score") < score && Value("distance") < distance && Value("runCoins") < coins, ScriptRunner.StateLine());
		// Bests stay the first run's, while the games count reaches 2.
		Assert.Equal(new[] { score, distance, coins, 2 }, new[] { PlayerPrefs.GetInt("highScore"), PlayerPrefs.GetInt("longestRun"),
			PlayerPrefs.GetInt("mostCoins"), PlayerPrefs.GetInt("TotalGamesPlayedKey") });
		// The string total is the sum of the two scores: runs of 300 and 120 would give "420".
		Assert.Equal((score + Value("score")).ToString(), PlayerPrefs.GetString("totalScores"));
	}
}

[Collection("Engine")]
public class ResultsMenuTests : MenuJobTest
{
	[Fact]
	public void TheStoreReturnsToTheResultsAndRunAgainStartsANewRun()
	{
		StartRun();
		RunUntilDeath();
		// Here the death leads straight to the results, with no objectives menu in between as in
		// the 5,000 m case.
		Assert.Equal(MenuStates.RestartMenu, Menu);
		Click("RestartMenu", "StoreClicked");
		Assert.Equal(MenuStates.StoreMenu, Menu);
		Click("StoreMenu", "BackBtnClicked");
		Assert.Equal(MenuStates.RestartMenu, Menu);
		Click("RestartMenu", "RunAgainClicked");
		// Run again goes by the boost menu, and its Play starts a new run that is past 30 m after
		// 2 s.
		Assert.Equal(MenuStates.PreGameBoostMenu, Menu);
		Click("PreGameBoostMenu", "PlayGameClicked");
		ScriptRunner.Execute("wait 2");
		Assert.StartsWith("state=playingGame menu=HUD", ScriptRunner.StateLine());
		Assert.True(Value("distance") > 30);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void MainMenuGoesBackToTheMenuViewAndPlayStartsAgain()
	{
		StartRun();
		RunUntilDeath();
		Click("RestartMenu", "MainMenuClicked");
		ScriptRunner.Execute("wait 1");
		Assert.StartsWith("state=ShowingMenu menu=MainMenu", ScriptRunner.StateLine());
		Assert.Equal(CutSceneState.ShowingMenu, CutSceneCameraScript.instance.CurrentState);
		// Assert.Equal compares through Equals, which matches each float exactly rather than
		// within the tolerance of ==, so the player must be put back at exactly the origin.
		Assert.Equal(Vector3.zero, GameManager.Instance.PlayerGO.transform.position);
		Click("MainMenu", "PlayGameClicked");
		Click("PreGameBoostMenu", "PlayGameClicked");
		ScriptRunner.Execute("wait 2");
		Assert.StartsWith("state=playingGame menu=HUD", ScriptRunner.StateLine());
		Assert.True(Value("distance") > 30);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}
}

[Collection("Engine")]
public class PauseMenuTests : MenuJobTest
{
	[Fact]
	public void ThePauseHoldsTheRunAndResumeCountsDownFirst()
	{
		StartRun();
		ScriptRunner.Execute("wait 1");
		Click("HUDMenu", "PauseButtonClicked");
		// Distance is read right after the pause click; a second later it must not have moved.
		int distance = Value("distance");
		ScriptRunner.Execute("wait 1");
		Assert.StartsWith("state=playingGame menu=PauseMenu", ScriptRunner.StateLine());
		Assert.Equal(distance, Value("distance"));
		PauseMenuScript menu = GameObject.Find("PauseMenu").GetComponent<PauseMenuScript>();
		// The menu shows this run's distance rounded to whole meters with an m after it, so 41.6
		// gives 42m.
		Assert.Equal(Mathf.RoundToInt(GameManager.Instance.PlayerController.DistanceTravelled) + "m", menu.thisRunDistance.label.text);
		Click("PauseMenu", "ResumeClicked");
		Assert.Equal(MenuStates.HUD, Menu);
		// Resume returns to the HUD, but the game stays paused under a countdown from 3: still
		// paused 2.9 s on with the distance unchanged, running again at 3.4 s.
		Assert.Equal("3", Label("CountDown").text);
		ScriptRunner.Execute("wait 2.9");
		Assert.Equal(distance, Value("distance"));
		Assert.True(GameManager.Instance.IsPaused());
		ScriptRunner.Execute("wait 0.5");
		Assert.False(GameManager.Instance.IsPaused());
		Assert.True(Value("distance") > distance);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void RestartAndQuitAreEachBehindTheirPopup()
	{
		StartRun();
		ScriptRunner.Execute("wait 1");
		Click("HUDMenu", "PauseButtonClicked");
		Click("PauseMenu", "NewGameClicked");
		// No on the restart popup returns to the pause menu. Yes goes to the boost menu, and 0.5 s
		// into the new run the distance is under 15, so the run started over rather than going on.
		Click("PopUpMenu", "NoBtnClicked");
		Assert.Equal(MenuStates.PauseMenu, Menu);
		Click("PauseMenu", "NewGameClicked");
		Click("PopUpMenu", "YesBtnClicked");
		Assert.Equal(MenuStates.PreGameBoostMenu, Menu);
		Click("PreGameBoostMenu", "PlayGameClicked");
		ScriptRunner.Execute("wait 0.5");
		Assert.True(Value("distance") < 15, ScriptRunner.StateLine());

		Click("HUDMenu", "PauseButtonClicked");
		Click("PauseMenu", "MainMenuClicked");
		// The main menu button asks first, through a popup titled Exit Game?, and yes takes the
		// game back to the main menu view.
		Assert.Equal("Exit Game?", MenuManager.Instance.popupRef.popupTitle.text);
		Click("PopUpMenu", "YesBtnClicked");
		Assert.StartsWith("state=ShowingMenu menu=MainMenu", ScriptRunner.StateLine());
		// Neither run was recorded.
		Assert.False(PlayerPrefs.HasKey("DeathCounter"));
		Assert.Equal(0, StatsManager.Instance.LongestRun);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void RestartInTheTutorialStartsItsLessonsOver()
	{
		Boot();
		Click("MainMenu", "PlayGameClicked");
		// The same steps as the lesson test, but only 4 s at the end instead of 6; the runner is
		// already in the jump category.
		foreach (string command in new[] { "wait 5.74", "swipe left", "wait 1.74", "swipe right", "wait 4" })
			ScriptRunner.Execute(command);
		Assert.Equal("Jump", SegmentsGenerator.Instance.CurrentPlayerCategory.Name);
		Click("HUDMenu", "PauseButtonClicked");
		Click("PauseMenu", "NewGameClicked");
		Click("PopUpMenu", "YesBtnClicked");
		ScriptRunner.Execute("wait 0.5");
		Assert.StartsWith("state=playingTutorial menu=HUD", ScriptRunner.StateLine());
		// Restarting from the pause menu goes back to the first lesson, the turns, and to the
		// tutorial's start, not to the lesson the runner was in.
		Assert.Equal("Turns", SegmentsGenerator.Instance.CurrentPlayerCategory.Name);
		Assert.True(Value("distance") < 15, ScriptRunner.StateLine());
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void GoingToTheBackgroundPausesARunButNoMenu()
	{
		Boot(true);
		// Sending the app to the background and back on the main menu changes no menu.
		ScriptRunner.Execute("pause");
		ScriptRunner.Execute("resume");
		Assert.Equal(MenuStates.MainMenu, Menu);
		Click("MainMenu", "PlayGameClicked");
		Click("PreGameBoostMenu", "PlayGameClicked");
		ScriptRunner.Execute("wait 1");
		// During a run, going to the background opens the pause menu and pauses the game. Coming
		// back leaves that menu up a second later, so the player must resume from it.
		ScriptRunner.Execute("pause");
		Assert.Equal(MenuStates.PauseMenu, Menu);
		Assert.True(GameManager.Instance.IsPaused());
		ScriptRunner.Execute("resume");
		ScriptRunner.Execute("wait 1");
		Assert.Equal(MenuStates.PauseMenu, Menu);
	}

	[Fact]
	public void AfterADeathThePauseButtonDoesNothing()
	{
		StartRun();
		// Steps single frames until the data manager stops allowing the pause menu, so the click
		// lands on the first frame it is disallowed; the 1500 frame cap keeps the loop finite.
		for (int frame = 0; frame < 1500 && DataManager.Instance.canShowPauseMenu; frame++)
			EngineHost.Frame();
		Click("HUDMenu", "PauseButtonClicked");
		// The click is ignored: the HUD stays, and the run still goes on to the results.
		Assert.Equal(MenuStates.HUD, Menu);
		RunUntilDeath();
		Assert.Equal(MenuStates.RestartMenu, Menu);
	}
}

