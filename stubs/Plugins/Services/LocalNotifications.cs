// Stand-in for the local notifications plugin (no device notification centre here): scheduled
// notifications are kept and logged; this app was started normally, not from a notification, unless a
// test's own call sets LaunchedFromNotificationForTests.
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotifications
{
	public static readonly List<string> Scheduled = new List<string>();

	/// <summary>Only a test sets this; then the app reports a launch from a notification.</summary>
	public static bool LaunchedFromNotificationForTests = false;

	public static void ScheduleRepeating(int id, int dayOrHourOffset, string message)
	{
		Scheduled.Add(id + ":" + dayOrHourOffset + ":" + message);
		Debug.Log("LocalNotification: #" + id + " +" + dayOrHourOffset + " " + message);
	}

	public static bool WasLaunchedFromNotification()
	{
		return LaunchedFromNotificationForTests;
	}
}
