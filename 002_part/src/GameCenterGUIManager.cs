/*
 * Start subscribes to two GameCenterManager events and stores the leaderboard and
 * achievement-metadata lists they deliver; each later event replaces the stored list.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameCenterGUIManager : MonoBehaviour
{		
	List<GameCenterLeaderboard> leaderboards;
	List<GameCenterAchievementMetadata> achievementMetadata;
	
	void Start()
	{
		GameCenterManager.categoriesLoaded += ( List<GameCenterLeaderboard> leaderboards
		) =>
		{
				this.leaderboards = leaderboards;
		};

		GameCenterManager.achievementMetadataLoaded += ( List<GameCenterAchievementMetadata> achievementMetadata
		) =>
		{
				this.achievementMetadata = achievementMetadata;
		};
	}

}
