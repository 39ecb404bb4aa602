// Stand-in for the native dialog and browser plugin (no device UI here). A dialog is logged and answered
// a moment later with the button the player chooses (ChosenButton, set by the host's input; the first
// button, index 0, unless it says otherwise); opening a link only logs it.
using System;
using UnityEngine;

public static class NativeDialogs
{
	/// <summary>The button the player taps on the next dialogs.</summary>
	public static int ChosenButton = 0;

	public static void ShowDialog(string title, string message, string firstButton, string secondButton, Action<int> buttonPressed)
	{
		Debug.Log("Dialog: " + title + ": " + message + " [" + firstButton + "] [" + secondButton + "]");
		ServiceClock.After(1f, () => buttonPressed(ChosenButton));
	}

	public static void OpenUrl(string url)
	{
		Debug.Log("Open URL: " + url);
	}
}
