// ReSharper disable InconsistentNaming
public enum LeaderBoardCategories
{
    /// <summary>
    /// HighScores is 0, so an unassigned category means HighScores.
    /// </summary>
    HighScores,
    Distance
}
