using UnityEngine;

/// <summary>
/// The power-ups. The values index DataManager's power-up data and its PlayerPrefs keys, so they
/// run from 0 without gaps.
/// </summary>
public enum PowerUpTypes
{
	CoinMagnet,
	Ressurection,
	Invisibility,
	TurboRun,
	MegaCoin,
	CoinsValue
}
