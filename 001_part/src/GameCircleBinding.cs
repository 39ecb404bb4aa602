/// <summary>
/// Static wrapper that starts the GameCircle client and forwards leaderboard actions to
/// AGSLeaderboardsClient. InitializeGameCircle passes the three feature flags to AGSClient.Init,
/// and every leaderboard method logs its name and then calls the client only while isServiceReady
/// is true.
/// </summary>
public class GameCircleBinding
{
    public static bool leaderboardsReady = true;

    /// <summary>
    /// These flags are read only inside InitializeGameCircle, so set them before calling it.
    /// </summary>
    public static bool usesLeaderboards = true;
    public static bool usesAchievements = true;
    public static bool usesWhispersync = true;



    public static bool isServiceReady {
        get {
            // Asks the client on every access; nothing is cached.
            return AGSClient.IsServiceReady();
        }
    }

    public static void InitializeGameCircle()
    {
        UnityEngine.Debug.Log("GameCircle:InitializeGameCircle");
        AGSClient.Init(usesLeaderboards, usesAchievements, usesWhispersync);
    }

    public static void OpenLeaderboards()
    {
        UnityEngine.Debug.Log("GameCircle:OpenLeaderboards");
        // When the service is not ready the call is dropped without retry or error.
        if (isServiceReady) {
            AGSLeaderboardsClient.ShowLeaderboardsOverlay();
        }
    }

    public static void RequestForLeaderboards()
    {
        UnityEngine.Debug.Log("GameCircle:RequestForLeaderboards");
        if (isServiceReady) {
            AGSLeaderboardsClient.RequestLeaderboards();
        }
    }

    public static void SubmitScore(LeaderBoardTypes leaderboardID, long score)
    {
        UnityEngine.Debug.Log("GameCircle:SubmitScore");
        if (isServiceReady) {
            // The enum member's name becomes the leaderboard ID, so renaming a member changes
            // which leaderboard receives the score.
            AGSLeaderboardsClient.SubmitScore(leaderboardID.ToString(), score);
        }
    }

    public static void RequestForScore(LeaderBoardTypes leaderboardID, LeaderboardScope scope)
    {
        UnityEngine.Debug.Log("GameCircle:RequestForScore");
        if (isServiceReady) {
            AGSLeaderboardsClient.RequestLocalPlayerScore(leaderboardID.ToString(), scope);
        }
    }
}
