using UnityEngine;

/// <summary>
/// The ad networks. The values are saved in PlayerPrefs and rotated by (value + 1) % count, so they
/// run from 0 without gaps.
/// </summary>
public enum AdsTypes
{
	Chartboost = 0,
	Revmob = 1,
	PlayHeaven = 2
}
