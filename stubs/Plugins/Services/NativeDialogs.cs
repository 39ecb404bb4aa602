// Stand-in for the native dialog and browser plugin (no device UI here). A dialog is logged and, as
// nobody is there to tap it, it is dismissed a moment later with its first button (index 0), unless a
// test's own call sets ButtonForTests; opening a link only logs it.
using System;
using UnityEngine;

public static class NativeDialogs
{
	/// <summary>Only a test sets this: the button the next dialogs are answered with.</summary>
	public static int ButtonForTests = 0;

	public static void ShowDialog(string title, string message, string firstButton, string secondButton, Action<int> buttonPressed)
	{
		Debug.Log("Dialog: " + title + ": " + message + " [" + firstButton + "] [" + secondButton + "]");
		ServiceClock.After(1f, () => buttonPressed(ButtonForTests));
	}

	public static void OpenUrl(string url)
	{
		Debug.Log("Open URL: " + url);
	}
}
