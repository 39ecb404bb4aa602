using UnityEngine;

/// <summary>
/// The per-run counters that the achievements are checked against; GameManager resets them at
/// the start of each run.
/// </summary>
public struct AchievementsData
{
	public int NumberOfVaseBreak;
	public int NumberOfTripsWithoutDying;
	public int NumberOfJumps;
	public int NumberOfBoostGet;
	public int NumberOfInvisiblityGet;
	public int NumberOfMagnetsGet;
	public int NumberOfMegaCoinsGet;
	public int NumberOfResurrectionUsed;
	public int NumberOfTurns;
	public int NumberOfCrashInBreakableObstacleWithoutDying;
	public int NumberOfTTurns;
	public float NumberOfTripStartDistance;
	public float DistanceOfSlide;
	public Segment.TurnDirections previouseTeeTurnDirection;
}
