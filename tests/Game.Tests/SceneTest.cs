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
		EngineHost.Reset();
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

	readonly HashSet<Obstacle> met = new HashSet<Obstacle>();

	protected static PlayerController Controller { get { return GameManager.Instance.PlayerController; } }
	protected static string Pose { get { return GameManager.Instance.Player.currentState.Name; } }

	protected static void Do(string command)
	{
		ScriptRunner.Execute(command);
	}

	/// <summary>How far ahead of the runner, along its way, the object is.</summary>
	protected static float Ahead(Component thing)
	{
		return Vector3.Dot(thing.transform.position - Controller.transform.position, Controller.transform.forward);
	}

	protected static bool Grounded()
	{
		return Controller.GetComponent<CharacterController>().isGrounded;
	}

	/// <summary>
	/// Plays until done (true) or the seconds are up (false): takes the corners when turn, jumps the fences and
	/// gaps, slides under the beams, runs on the walls and throws at the vases, except the obstacles left to the test.
	/// </summary>
	protected bool Play(Func<bool> done, float seconds, bool turn = true, Predicate<Obstacle> leave = null)
	{
		for (int frame = 0; frame < seconds / EngineHost.Step; frame++)
		{
			if (done())
				return true;
			Segment segment = SegmentsGenerator.Instance.CurrentSegment;
			if (turn && Controller.allowTurnInput && Controller.TurningDirection == Segment.TurnDirections.None && segment.turnDirection != Segment.TurnDirections.None)
				Do(segment.turnDirection == Segment.TurnDirections.Left ? "swipe left" : "swipe right");
			foreach (Obstacle obstacle in UnityEngine.Object.FindObjectsOfType(typeof(Obstacle)))
			{
				float ahead = Ahead(obstacle);
				Obstacle.ObstacleAvoidanceActions action = obstacle.mainActionForDeathAnimation;
				if (met.Contains(obstacle) || ahead < 0f || Mathf.Abs(Vector3.Dot(obstacle.transform.position - Controller.transform.position, Controller.transform.right)) > 6f
					|| (leave != null && leave(obstacle)))
					continue;
				if (obstacle is BreakableObstacle)
				{
					if (ahead < 30f && met.Add(obstacle))
						Do("tap 1");
				}
				else if (Pose == "Running" && Grounded() && ahead < (action == Obstacle.ObstacleAvoidanceActions.RunOnWall ? 12f : 7f) && met.Add(obstacle))
					Do(action == Obstacle.ObstacleAvoidanceActions.Slide ? "swipe down" : action == Obstacle.ObstacleAvoidanceActions.RunOnWall ? "swipe right" : "swipe up");
			}
			EngineHost.Frame();
		}
		return done();
	}

	protected static bool Never() { return false; }

	/// <summary>Whether a source of the sounds manager is playing the clip of this name.</summary>
	protected static bool Playing(string clip)
	{
		return Array.Exists(SoundsManager.Instance.GetComponents<AudioSource>(), s => s.isPlaying && s.clip != null && s.clip.name == clip);
	}

	/// <summary>Waits without input until the run is over (a missed corner or an obstacle ends it).</summary>
	protected static void RunUntilDeath()
	{
		for (int second = 0; second < 60 && GameManager.Instance.currentState.Name != "gameEnd"; second++)
			ScriptRunner.Execute("wait 1");
	}
}
