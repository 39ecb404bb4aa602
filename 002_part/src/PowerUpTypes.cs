using UnityEngine;

/// <summary>
/// The power-ups. The values index DataManager's power-up data and its PlayerPrefs keys, so they
/// run from 0 without gaps; Ressurection, which the store does not sell, is last (the store's
/// count of affordable items leaves out the last entry).
/// </summary>
public enum PowerUpTypes
{
	CoinMagnet,
	Invisibility,
	TurboRun,
	MegaCoin,
	CoinsValue,
	Ressurection
}
