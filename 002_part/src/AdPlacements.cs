/*
 * Lists ad placements as enum values; Default comes first, so it has value zero.
 */
using UnityEngine;

public enum AdPlacements
{
	Default,
	app_open,
	game_over,
	free_games_main,
	free_games_result
}
