// Stand-ins for Amazon GameCircle's AGSClient, AGSLeaderboardsClient and LeaderboardScope (the Amazon
// device service is not available here). Like the service, it is ready from the frame after Init (until
// then the game's GameCircle calls stop at IsServiceReady()); the leaderboard calls only log what they are
// asked.
using UnityEngine;

public enum LeaderboardScope { GlobalAllTime, GlobalWeek, GlobalDay, FriendsAllTime }

public static class AGSClient
{
	public static void Init(bool usesLeaderboards, bool usesAchievements, bool usesWhispersync)
	{
		Debug.Log("AGSClient.Init(leaderboards: " + usesLeaderboards + ", achievements: " + usesAchievements + ", whispersync: " + usesWhispersync + ")");
		ready = false;
		ServiceClock.After(0f, () => ready = true);
	}

	static bool ready;

	public static bool IsServiceReady()
	{
		return ready;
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
