// Stand-in for the game services plugin (Game Center on iOS, the game services on Android; neither
// service is available here). Like the Android build's silent sign-in, it signs the local player in
// when asked (answering on the next frame). There is no leaderboard server: a submitted score is
// logged, a load answers no scores and showing the leaderboards only logs.
using System;
using UnityEngine;

public static class GameServices
{
	public class LeaderboardScore
	{
	}

	public static void AuthenticateLocalPlayer(Action<bool, string> answer)
	{
		ServiceClock.After(0f, () => answer(true, "Local Player"));
	}

	public static void SubmitScore(string leaderboardId, long score)
	{
		Debug.Log("GameServices: SubmitScore(" + leaderboardId + ", " + score + ")");
	}

	public static void LoadScores(string leaderboardId, Action<LeaderboardScore[]> answer)
	{
		ServiceClock.After(0f, () => answer(new LeaderboardScore[0]));
	}

	public static void ShowLeaderboards()
	{
		Debug.Log("GameServices: ShowLeaderboards (no leaderboard screen here)");
	}
}
