// Stand-ins for Amazon GameCircle's AGSClient, AGSLeaderboardsClient and LeaderboardScope (the Amazon
// device service is not available here). Init is recorded, but the service never answers, so
// IsServiceReady() stays false and the game's GameCircle calls stop at that check; the leaderboard calls
// only log what they are asked.
using UnityEngine;

public enum LeaderboardScope { GlobalAllTime, GlobalWeek, GlobalDay, FriendsAllTime }

public static class AGSClient
{
	public static void Init(bool usesLeaderboards, bool usesAchievements, bool usesWhispersync)
	{
		Debug.Log("AGSClient.Init(leaderboards: " + usesLeaderboards + ", achievements: " + usesAchievements + ", whispersync: " + usesWhispersync + "): no GameCircle service on this device");
	}

	public static bool IsServiceReady()
	{
		return false;
	}
}

public static class AGSLeaderboardsClient
{
	public static void ShowLeaderboardsOverlay()
	{
		Debug.Log("AGSLeaderboardsClient.ShowLeaderboardsOverlay()");
	}

	public static void RequestLeaderboards()
	{
		Debug.Log("AGSLeaderboardsClient.RequestLeaderboards()");
	}

	public static void SubmitScore(string leaderboardId, long score)
	{
		Debug.Log("AGSLeaderboardsClient.SubmitScore(" + leaderboardId + ", " + score + ")");
	}

	public static void RequestLocalPlayerScore(string leaderboardId, LeaderboardScope scope)
	{
		Debug.Log("AGSLeaderboardsClient.RequestLocalPlayerScore(" + leaderboardId + ", " + scope + ")");
	}
}
