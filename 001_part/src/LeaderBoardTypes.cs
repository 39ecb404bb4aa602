/// <summary>
/// Describes at high-level difference between score, distance etc
/// </summary>
public enum LeaderBoardTypes
{
	/// <summary>
	/// Implicitly 0, so default and unset values read as HighScores.
	/// </summary>
	HighScores,
	Distance
}
