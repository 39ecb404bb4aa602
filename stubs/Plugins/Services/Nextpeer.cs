// Stand-in for the Nextpeer tournament SDK (the service is not available here): every call only logs.
using UnityEngine;

public static class Nextpeer
{
	public static void LaunchDashboard() { Debug.Log("Nextpeer: launch dashboard"); }
	public static void ReportScore(int score) { Debug.Log("Nextpeer: score " + score); }
	public static void ReportDeath(int score) { Debug.Log("Nextpeer: death at " + score); }
	public static void ReportForfeit() { Debug.Log("Nextpeer: player left the tournament"); }
}
