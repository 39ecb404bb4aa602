using UnityEngine;

/// <summary>
/// A friend's name and best distance, shown by the friends marker when the player passes it.
/// </summary>
public class FriendsMarkerData
{
	public string friendName;
	public int distance;
}
