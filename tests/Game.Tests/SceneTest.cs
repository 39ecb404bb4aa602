using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The scene as the example host builds it, with a save file of its own for each test, and the steps a player takes.
[Collection("Engine")]
public abstract class SceneTest : IDisposable
{
	readonly string prefs = Path.Combine(Path.GetTempPath(), "scene-test-" + Guid.NewGuid() + ".prefs");

	protected SceneTest()
	{
		PlayerPrefs.FilePath = prefs;
	}

	public void Dispose()
	{
		File.Delete(prefs);
	}

	protected static int Value(string key)
	{
		return int.Parse(Regex.Match(ScriptRunner.StateLine(), key + "=(-?\\d+)").Groups[1].Value);
	}

	protected static void Boot(bool tutorialDone = false)
	{
		if (tutorialDone)
			PlayerPrefs.SetInt("firstRunTutorialIsDone", 1);
		GameScene.Build();
		ScriptRunner.Execute("wait 3");
	}

	/// <summary>A run after the tutorial: Play on the main menu, then Play on the pre-game boost menu.</summary>
	protected static void StartRun()
	{
		Boot(true);
		ScriptRunner.Execute("click MainMenu PlayGameClicked");
		ScriptRunner.Execute("click PreGameBoostMenu PlayGameClicked");
	}

	/// <summary>
	/// Plays for the given seconds like a player reading the track: swipes toward the corner inside its turn window,
	/// jumps fences and gaps, slides under beams, runs on the wall past blocks and throws at vases. Returns the turns made.
	/// </summary>
	protected static int Autopilot(float seconds)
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
	protected static void RunUntilDeath()
	{
		for (int second = 0; second < 60 && GameManager.Instance.currentState.Name != "gameEnd"; second++)
			ScriptRunner.Execute("wait 1");
	}
}
