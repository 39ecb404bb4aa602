using UnityEngine;

/// <summary>
/// The popup layouts; the value indexes PopUpMenuScript's parallel arrays.
/// </summary>
public enum PopUpSize
{
	Normal = 0,
	Shrink = 1
}
