// The host's input: runs a script of commands, one a line, against the scene (the README lists them).
//   wait S | swipe left|right|up|down | tap N | tilt X | click <object> <handler> [argument] | drag <object> V | pause | resume
//   notification | dialog N | network on|off | key <key> down|up | state | labels <object> | gui [button] | type TEXT
//   (blank lines and lines starting with '#' are skipped)
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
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
				// The app goes to the background: Unity sends OnApplicationPause(true) to every script. It comes back
				// from a notification only if the player taps one again (notification).
				LocalNotifications.LaunchedFromNotification = false;
				EngineHost.SendApplicationPause(true);
				break;
			case "resume":
				EngineHost.SendApplicationPause(false);
				break;
			case "notification":
				// The player opens the app from a local notification: given before the first wait, the launch; before
				// resume, the return to the app.
				LocalNotifications.LaunchedFromNotification = true;
				break;
			case "dialog":
				// The button (0 the first, 1 the second) the player taps on the native dialogs from now on.
				NativeDialogs.ChosenButton = int.Parse(word[1]);
				break;
			case "network":
				Application.internetReachability = word[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaCarrierDataNetwork;
				break;
			case "key":
				Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), word[1], true), word[2] == "down");
				break;
			case "state":
				Console.WriteLine(StateLine());
				break;
			case "gui":
				// The debug overlay's buttons (immediate-mode GUI): one frame is drawn, with the named button pressed
				// if one is named; the buttons drawn are listed, then the texts of the labels drawn.
				GUI.Pressed = word.Length > 1 ? line.Trim().Substring(3).Trim() : null;
				EngineHost.Frame();
				Console.WriteLine("gui: [" + string.Join("] [", GUI.Drawn) + "]" + (GUI.Pressed != null ? " no button " + GUI.Pressed : ""));
				if (GUI.Labels.Count > 0)
					Console.WriteLine("gui labels: [" + string.Join("] [", GUI.Labels).Replace("\n", " ") + "]");
				GUI.Pressed = null;
				break;
			case "type":
				// The player types TEXT into the overlay's text field on screen: the next text field drawn holds it.
				GUI.Typed = line.Trim().Substring(4).Trim();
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

	/// <summary>
	/// NGUI sends the button's handler name to its target; the argument goes as an int when it is one. A player presses
	/// only the buttons of the menu shown or of the popup showing (a switch on them included): their handlers are the
	/// menus' private methods named ...Clicked, or a switch's OnClick. The services' callbacks are not buttons.
	/// </summary>
	static void Click(string[] word)
	{
		GameObject target = GameObject.Find(word[1]);
		if (target == null)
		{
			Console.WriteLine("click: no active object named " + word[1]);
			return;
		}
		if (!Shown(target.transform) || !Button(target, word[2]))
		{
			Console.WriteLine("click: no button " + word[2] + " on a menu shown (" + word[1] + ")");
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

	static bool Shown(Transform target)
	{
		MenuManager menus = MenuManager.Instance;
		for (; target != null; target = target.parent)
			if ((menus.CurrentMenu != null && target == menus.CurrentMenu.transform) || (menus.popupRef.isPopupShowing && target == menus.popupRef.transform))
				return true;
		return false;
	}

	static bool Button(GameObject target, string handler)
	{
		if (!handler.EndsWith("Clicked") && handler != "OnClick")
			return false;
		foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
			for (Type type = script.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (method != null && method.IsPrivate)
					return true;
			}
		return false;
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
