using UnityEngine;
using Xunit;

// The example host's path through the game, as the scene joins it: boot to the main menu, Play starts a run (the
// tutorial on a fresh save, else through the pre-game boost menu), the runner turns and collects coins, dies, and
// the results menu shows the run's score, distance and coins. Each test starts from a save file of its own.
[Collection("Engine")]
public class BootAndRunTests : SceneTest
{
	[Fact]
	public void BootsThroughLoadingAndTheCutSceneToTheMainMenu()
	{
		Boot();
		Assert.StartsWith("state=ShowingMenu menu=MainMenu score=0 distance=0 runCoins=0 bank=0", ScriptRunner.StateLine());
		Assert.Null(GameObject.Find("AdditiveLoadingObject"));
		Assert.Equal(CutSceneState.ShowingMenu, CutSceneCameraScript.instance.CurrentState);
		Assert.NotNull(GameObject.Find("MainMenu"));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void PlayStartsTheTutorialOnAFreshSave()
	{
		Boot();
		ScriptRunner.Execute("click MainMenu PlayGameClicked");
		ScriptRunner.Execute("wait 2");
		Assert.StartsWith("state=playingTutorial menu=HUD", ScriptRunner.StateLine());
		Assert.True(Value("distance") > 20);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void PlayStartsARunThroughThePreGameBoostMenu()
	{
		Boot(true);
		ScriptRunner.Execute("click MainMenu PlayGameClicked");
		Assert.Equal(MenuStates.PreGameBoostMenu, MenuManager.Instance.currentMenuState);
		ScriptRunner.Execute("click PreGameBoostMenu PlayGameClicked");
		ScriptRunner.Execute("wait 2");
		Assert.StartsWith("state=playingGame menu=HUD", ScriptRunner.StateLine());
		Assert.True(Value("distance") > 30);
		// The camera has come down from the run-start cut scene and handed the input to the player.
		Assert.Equal(CutSceneState.Disable, CutSceneCameraScript.instance.CurrentState);
		Assert.True(GameManager.Instance.PlayerController.IsPlayerInputEnabled);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void TheRunnerTurnsAtCornersAndCollectsCoins()
	{
		StartRun();
		int turns = Autopilot(25f);
		Assert.StartsWith("state=playingGame menu=HUD", ScriptRunner.StateLine());
		Assert.True(turns >= 2, "turns: " + turns);
		Assert.True(Value("runCoins") > 10);
		Assert.True(Value("distance") > 400);
	}

	[Fact]
	public void WithoutInputTheRunnerDiesAndTheRunIsRecorded()
	{
		StartRun();
		RunUntilDeath();
		Assert.Equal("gameEnd", GameManager.Instance.currentState.Name);
		Assert.Contains(MenuManager.Instance.currentMenuState, new[] { MenuStates.RestartMenu, MenuStates.ObjectivesCompletedMenu });
		Assert.Equal(1, PlayerPrefs.GetInt("DeathCounter"));
		Assert.True(Value("distance") > 0 && Value("score") > 0, ScriptRunner.StateLine());
	}

	[Fact]
	public void TheResultsMenuShowsTheRunsScoreDistanceAndCoins()
	{
		StartRun();
		Autopilot(6f);
		RunUntilDeath();
		if (MenuManager.Instance.currentMenuState == MenuStates.ObjectivesCompletedMenu)
			ScriptRunner.Execute("click ObjectivesCompletedMenu NextBtnClicked");
		ScriptRunner.Execute("wait 1");
		Assert.StartsWith("state=gameEnd menu=RestartMenu", ScriptRunner.StateLine());
		int score = Value("score"), distance = Value("distance"), coins = Value("runCoins");
		Assert.True(score > 0 && distance > 100 && coins > 0, ScriptRunner.StateLine());
		// The coins of the run are banked.
		Assert.Equal(coins, Value("bank"));
		RestartMenuScript results = GameObject.Find("RestartMenu").GetComponent<RestartMenuScript>();
		Assert.Equal(string.Format("{0:#,###0}", score), results.thisRunScore.label.text);
		Assert.Equal(string.Format("{0:#,###0}", distance) + "m", results.thisRunDistance.label.text);
		Assert.Equal(string.Format("{0:#,###0}", coins), results.thisRunCoins.label.text);
	}
}
