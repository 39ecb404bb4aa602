using UnityEngine;

/// <summary>
/// The menu shown by MenuManager; one value per menu.
/// </summary>
public enum MenuStates
{
	MainMenu,
	HUD,
	PauseMenu,
	ContinueMenu,
	RestartMenu,
	OptionsMenu,
	StatsMenu,
	StoreMenu,
	MoreCoins,
	PreGameBoostMenu,
	ObjectivesMenu,
	ObjectivesCompletedMenu,
	QAMenu
}
