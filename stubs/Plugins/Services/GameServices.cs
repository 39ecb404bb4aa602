// Stand-in for the game services plugin (Game Center on iOS, the game services on Android; neither
// service is available here). Like the Android build's silent sign-in, it signs the local player in
// when asked (answering on the next frame). The leaderboards hold only what this session submitted,
// as the local player's entries; showing them only logs.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GameServices
{
	public class LeaderboardScore
	{
		public string playerName;
		public long value;
	}

	public const string LocalPlayerName = "Local Player";
	static readonly Dictionary<string, long> best = new Dictionary<string, long>();

	public static void AuthenticateLocalPlayer(Action<bool, string> answer)
	{
		ServiceClock.After(0f, () => answer(true, LocalPlayerName));
	}

	public static void SubmitScore(string leaderboardId, long score)
	{
		long old;
		if (!best.TryGetValue(leaderboardId, out old) || score > old) best[leaderboardId] = score;
		Debug.Log("GameServices: SubmitScore(" + leaderboardId + ", " + score + ")");
	}

	public static void LoadScores(string leaderboardId, Action<LeaderboardScore[]> answer)
	{
		List<LeaderboardScore> scores = new List<LeaderboardScore>();
		long value;
		if (best.TryGetValue(leaderboardId, out value)) scores.Add(new LeaderboardScore { playerName = LocalPlayerName, value = value });
		ServiceClock.After(0f, () => answer(scores.ToArray()));
	}

	public static void ShowLeaderboards()
	{
		Debug.Log("GameServices: ShowLeaderboards (no leaderboard screen here)");
	}
}
