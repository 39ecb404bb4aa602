using UnityEngine;

/// <summary>
/// The cache state of an ad placement: nothing requested yet, a request sent, or an ad cached.
/// </summary>
public enum AdsStates
{
	NotCached,
	SendForCach,
	Cached
}
