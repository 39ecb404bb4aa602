using UnityEngine;

/// <summary>
/// The consumable utilities. The values index DataManager.UtitltiesPurchaseAmount and the
/// PlayerPrefs keys, so they run from 0 without gaps.
/// </summary>
public enum UtilitiesTypes
{
	SmokeAndMirrors,
	NinjaDash,
	NinjaSprint
}
