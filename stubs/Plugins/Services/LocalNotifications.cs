// Stand-in for the local notifications plugin (no device notification centre here): scheduled
// notifications are kept and logged; this app was started normally, not from a notification, unless the
// host's input sets LaunchedFromNotification (the player opened the app from one).
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotifications
{
	public static readonly List<string> Scheduled = new List<string>();

	/// <summary>Set while the app is opened, or brought back, from a notification.</summary>
	public static bool LaunchedFromNotification = false;

	public static void ScheduleRepeating(int id, int dayOrHourOffset, string message)
	{
		Scheduled.Add(id + ":" + dayOrHourOffset + ":" + message);
		Debug.Log("LocalNotification: #" + id + " +" + dayOrHourOffset + " " + message);
	}

	public static bool WasLaunchedFromNotification()
	{
		return LaunchedFromNotification;
	}
}
