using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The example host's path through the game, as the scene joins it: boot to the main menu, Play starts a run (the
// tutorial on a fresh save, else through the pre-game boost menu), the runner turns and collects coins, dies, and
// the results menu shows the run's score, distance and coins. Each test starts from a save file of its own.
[Collection("Engine")]
public class BootAndRunTests : IDisposable
{
	readonly string prefs = Path.Combine(Path.GetTempPath(), "boot-and-run-" + Guid.NewGuid() + ".prefs");

	public BootAndRunTests()
	{
		PlayerPrefs.FilePath = prefs;
	}

	public void Dispose()
	{
		File.Delete(prefs);
	}

	static int Value(string key)
	{
		return int.Parse(Regex.Match(ScriptRunner.StateLine(), key + "=(-?\\d+)").Groups[1].Value);
	}

	static void Boot(bool tutorialDone = false)
	{
		if (tutorialDone)
			PlayerPrefs.SetInt("firstRunTutorialIsDone", 1);
		GameScene.Build();
		ScriptRunner.Execute("wait 3");
	}

	/// <summary>A run after the tutorial: Play on the main menu, then Play on the pre-game boost menu.</summary>
	static void StartRun()
	{
		Boot(true);
		ScriptRunner.Execute("click MainMenu PlayGameClicked");
		ScriptRunner.Execute("click PreGameBoostMenu PlayGameClicked");
	}

	/// <summary>
	/// Plays for the given seconds like a player reading the track: swipes toward the corner inside its turn window,
	/// jumps fences and gaps, slides under beams, runs on the wall past blocks and throws at vases. Returns the turns made.
	/// </summary>
	static int Autopilot(float seconds)
	{
		var handled = new HashSet<Obstacle>();
		int turns = 0;
		PlayerController controller = GameManager.Instance.PlayerController;
		Vector3 facing = controller.transform.forward;
		for (int frame = 0; frame < seconds / EngineHost.Step && GameManager.Instance.currentState.Name == "playingGame"; frame++)
		{
			Transform player = controller.transform;
			Segment segment = SegmentsGenerator.Instance.CurrentSegment;
			if (controller.allowTurnInput && controller.TurningDirection == Segment.TurnDirections.None && segment.turnDirection != Segment.TurnDirections.None)
				ScriptRunner.Execute(segment.turnDirection == Segment.TurnDirections.Right ? "swipe right" : "swipe left");
			bool running = GameManager.Instance.Player.currentState.Name == "Running" && player.GetComponent<CharacterController>().isGrounded;
			foreach (Obstacle obstacle in UnityEngine.Object.FindObjectsOfType(typeof(Obstacle)))
			{
				Vector3 offset = obstacle.transform.position - player.position;
				float ahead = Vector3.Dot(offset, player.forward);
				if (handled.Contains(obstacle) || ahead < 0f || Vector3.Cross(player.forward, offset).magnitude > 6f)
					continue;
				if (obstacle is BreakableObstacle)
				{
					if (ahead < 30f && !((BreakableObstacle)obstacle).IsBroken && handled.Add(obstacle))
						ScriptRunner.Execute("tap 1");
				}
				else if (running && ahead < (obstacle.mainActionForDeathAnimation == Obstacle.ObstacleAvoidanceActions.RunOnWall ? 12f : 7f) && handled.Add(obstacle))
				{
					Obstacle.ObstacleAvoidanceActions action = obstacle.mainActionForDeathAnimation;
					ScriptRunner.Execute(action == Obstacle.ObstacleAvoidanceActions.Slide ? "swipe down"
						: action == Obstacle.ObstacleAvoidanceActions.RunOnWall ? "swipe right" : "swipe up");
				}
			}
			EngineHost.Frame();
			if (Vector3.Dot(facing, controller.transform.forward) < 0.5f)
				turns++;
			facing = controller.transform.forward;
		}
		return turns;
	}

	/// <summary>Waits without input until the run is over (a missed corner or an obstacle ends it).</summary>
	static void RunUntilDeath()
	{
		for (int second = 0; second < 60 && GameManager.Instance.currentState.Name != "gameEnd"; second++)
			ScriptRunner.Execute("wait 1");
	}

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
