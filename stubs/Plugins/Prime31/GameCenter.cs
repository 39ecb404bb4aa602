// Stand-ins for Prime31's GameCenterManager events and their record types (Game Center and the Prime31
// plugin are not available here). Nothing raises the events: there is no Game Center to answer.
using System;
using System.Collections.Generic;

public class GameCenterLeaderboard
{
}

public class GameCenterAchievementMetadata
{
}

public static class GameCenterManager
{
	public static event Action<List<GameCenterLeaderboard>> categoriesLoaded;
	public static event Action<List<GameCenterAchievementMetadata>> achievementMetadataLoaded;
}
