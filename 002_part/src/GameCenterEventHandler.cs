using UnityEngine;

/// <summary>
/// Receives the answers of the game services plugin (Game Center on iOS, the game services on
/// Android): signs the local player in at start and loads the leaderboards on request.
/// </summary>
public class GameCenterEventHandler : MonoBehaviour
{
    public static GameCenterEventHandler Instance;

    public bool isGCPlayerAuthenticated = false;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        GameServices.AuthenticateLocalPlayer(PlayerAuthenticated);
    }

    void PlayerAuthenticated(bool authenticated, string name)
    {
        isGCPlayerAuthenticated = authenticated;
        Debug.Log("GameCenterEventHandler::PlayerAuthenticated:" + authenticated + ":" + name);
    }

    public void loadLeaderBoards()
    {
        // Leaderboards need a signed-in player.
        if (!isGCPlayerAuthenticated)
            return;
        GameServices.LoadScores(LeaderBoardTypes.HighScores.ToString(), ScoresLoaded);
    }

    void ScoresLoaded(GameServices.LeaderboardScore[] scores)
    {
        Debug.Log("GameCenterEventHandler::ScoresLoaded:" + scores.Length);
    }
}
