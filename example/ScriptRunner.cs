// The host's input: runs a script of commands, one a line, against the scene (see CONTRACT.md, "The example host").
//   wait S | swipe left|right|up|down | tap N | tilt X | click <object> <handler> [argument] | drag <object> V | pause | resume
//   key <key> down|up | state | labels <object> | gui [button]    (blank lines and lines starting with '#' are skipped)
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class ScriptRunner
{
	/// <summary>Runs every line of the script, echoing each command as "> command" before it runs.</summary>
	public static void Run(TextReader script)
	{
		string line;
		while ((line = script.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			Console.WriteLine("> " + line);
			Execute(line);
		}
	}

	public static void Execute(string line)
	{
		string[] word = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0 || word[0].StartsWith("#"))
			return;
		switch (word[0])
		{
			case "wait":
				EngineHost.RunSeconds(Number(word[1]));
				break;
			case "swipe":
				FingerGestures.FireSwipe((FingerGestures.SwipeDirection)Enum.Parse(typeof(FingerGestures.SwipeDirection), word[1], true));
				break;
			case "tap":
				FingerGestures.FireTap(new Vector2(Screen.width / 2f, Screen.height / 2f), word.Length > 1 ? int.Parse(word[1]) : 1);
				break;
			case "tilt":
				Input.acceleration = new Vector3(Number(word[1]), Input.acceleration.y, Input.acceleration.z);
				break;
			case "click":
				Click(word);
				break;
			case "drag":
				// A finger drags the thumb of the named bar (an NGUI slider or on/off switch) to V, from 0 to 1.
				GameObject.Find(word[1]).GetComponent<UIProgressBar>().value = Number(word[2]);
				break;
			case "pause":
				// The app goes to the background: Unity sends OnApplicationPause(true) to every script.
				EngineHost.SendApplicationPause(true);
				break;
			case "resume":
				EngineHost.SendApplicationPause(false);
				break;
			case "key":
				Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), word[1], true), word[2] == "down");
				break;
			case "state":
				Console.WriteLine(StateLine());
				break;
			case "gui":
				// The debug overlay's buttons (immediate-mode GUI): one frame is drawn, with the named button pressed
				// if one is named; the buttons drawn are listed.
				GUI.Pressed = word.Length > 1 ? line.Trim().Substring(3).Trim() : null;
				EngineHost.Frame();
				Console.WriteLine("gui: [" + string.Join("] [", GUI.Drawn) + "]" + (GUI.Pressed != null ? " no button " + GUI.Pressed : ""));
				GUI.Pressed = null;
				break;
			case "labels":
				// What the player reads on the named object: each label shown under it, as "name: text".
				GameObject shown = GameObject.Find(word[1]);
				if (shown == null)
					Console.WriteLine("labels: no active object named " + word[1]);
				else
					foreach (UILabel label in shown.GetComponentsInChildren<UILabel>())
						Console.WriteLine(label.name + ": " + (label.text ?? "").Replace("\n", " "));
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
		}
	}

	/// <summary>NGUI sends the button's handler name to its target; the argument goes as an int when it is one.</summary>
	static void Click(string[] word)
	{
		GameObject target = GameObject.Find(word[1]);
		if (target == null)
		{
			Console.WriteLine("click: no active object named " + word[1]);
			return;
		}
		int number;
		if (word.Length < 4)
			target.SendMessage(word[2]);
		else if (int.TryParse(word[3], out number))
			target.SendMessage(word[2], number);
		else
			target.SendMessage(word[2], word[3]);
	}

	/// <summary>
	/// The game's state and menu, and the run's score, distance and coins: those of the run in progress, or once it
	/// is over, those it recorded (what the results menu shows); bank = the coins banked.
	/// </summary>
	public static string StateLine()
	{
		GameManager game = GameManager.Instance;
		string state = game != null && game.currentState != null ? game.currentState.Name : "none";
		string menu = MenuManager.Instance != null ? MenuManager.Instance.currentMenuState.ToString() : "none";
		bool running = state == "gameStart" || state == "playingGame" || state == "playingTutorial";
		DataManager data = DataManager.Instance;
		int score = running ? game.LevelScore : data.GetRecentRunScore();
		int distance = running ? (int)game.PlayerController.DistanceTravelled : (int)data.GetRecentRunDistance();
		int coins = running ? game.CoinsCollected : data.GetRecentRunCoins();
		return "state=" + state + " menu=" + menu + " score=" + score + " distance=" + distance + " runCoins=" + coins
			+ " bank=" + StatsManager.Instance.TotalGoldCoins;
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}
}
