using UnityEngine;

/// <summary>
/// Marks an obstacle's collider with the lanes it leaves free, so coins meeting it move to a
/// free lane.
/// </summary>
public class AvailablePath : MonoBehaviour {

	public enum AvailablePathEnum {
		Center,
		Right,
		Left,
		LeftOrRight,
		CenterOrLeft,
		CenterOrRight,
		Top
	}

	public AvailablePathEnum AllowedPath = AvailablePathEnum.Center;
}
