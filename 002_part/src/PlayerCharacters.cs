using UnityEngine;

/// <summary>
/// The playable characters (GameManager.MaxCharacters of them). Character1 is the default; the
/// names form the PlayerPrefs keys "&lt;name&gt;PlayerUnlocked".
/// </summary>
public enum PlayerCharacters
{
	Character1,
	Character2
}
