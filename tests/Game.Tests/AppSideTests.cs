using System.IO;
using UnityEngine;
using Xunit;

// The app side: the menu manager switching and walking back, and the ad rotation over the networks' cache
// states (purchases are tested through the scene, in MetaJobsTests).
[Collection("Engine")]
public class AppSideTests
{
	class ProbeMenu : Menu
	{
		public string id;
		protected override void InitializeMenu() { ID = id; MenuManager.Instance.AddMenu(ID, this); gameObject.SetActive(false); }
		public override void ShowMenu() { gameObject.SetActive(true); }
		public override void HideMenu() { gameObject.SetActive(false); }
	}

	static void NewScene()
	{
		EngineHost.Reset();
		PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "app-side-" + System.Guid.NewGuid() + ".prefs");
	}

	static T Named<T>(string name) where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	[Fact]
	public void MenusSwitchAndGoBack()
	{
		NewScene();
		MenuManager mm = Named<MenuManager>("MenuManager");
		foreach (string id in new[] { "MainMenu", "StoreMenu", "MoreCoinsMenu" })
		{
			ProbeMenu menu = Named<ProbeMenu>(id);
			menu.id = id;
			menu.transform.parent = mm.transform;
		}
		EngineHost.RunFrames(1);
		Assert.Null(GameObject.Find("MainMenu"));

		mm.openMainMenu();
		Assert.Equal("MainMenu", mm.CurrentMenu.name);
		mm.currentMenuState = MenuStates.StoreMenu;
		mm.currentMenuState = MenuStates.MoreCoins;
		Assert.Equal("MoreCoinsMenu", mm.CurrentMenu.name);
		Assert.Null(GameObject.Find("StoreMenu"));
		Assert.Equal(MenuStates.StoreMenu, mm.previousMenuState);

		mm.ShowPreviousMenu();
		Assert.Equal(MenuStates.StoreMenu, mm.currentMenuState);
		Assert.NotNull(GameObject.Find("StoreMenu"));
		mm.ShowPreviousMenu();
		Assert.Equal(MenuStates.MainMenu, mm.currentMenuState);
		Assert.Equal(MenuStates.StoreMenu, mm.previousMenuState);

		mm.AfterDeathMenuShowLogic();
		Assert.Equal(MenuStates.MainMenu, mm.currentMenuState);
	}

	[Fact]
	public void AdsRotateOverTheNetworksCacheStates()
	{
		NewScene();
		Named<StatsManager>("StatsManager");
		GameManager gm = Named<GameManager>("GameManager");
		gm.enabled = false;
		AdNetworks chartboost = PluginsManager.GetAdNetwork(AdsTypes.Chartboost);
		AdNetworks playHaven = PluginsManager.GetAdNetwork(AdsTypes.PlayHeaven);
		Assert.Equal(AdsStates.NotCached, chartboost.adPlacementState[AdPlacements.game_over]);

		gm.ShowInterstitialsByPlacement(AdPlacements.game_over);   // the first call only picks a network
		Assert.True(PlayerPrefs.HasKey("ChartboostNRevmob"));
		gm.ShowInterstitialsByPlacement(AdPlacements.game_over);   // nothing cached: every network is asked
		Assert.Equal(AdsStates.SendForCach, chartboost.adPlacementState[AdPlacements.game_over]);
		Assert.Equal(AdsStates.SendForCach, playHaven.adPlacementState[AdPlacements.game_over]);
		EngineHost.RunFrames(2);
		Assert.Equal(AdsStates.Cached, playHaven.adPlacementState[AdPlacements.game_over]);

		PlayerPrefs.SetInt("ChartboostNRevmob", (int)AdsTypes.Chartboost);
		gm.ShowInterstitialsByPlacement(AdPlacements.game_over);   // polled as cached and shown
		Assert.Equal(AdsStates.NotCached, chartboost.adPlacementState[AdPlacements.game_over]);
		Assert.True(PluginsManager.chartboostWasShown);
		Assert.Equal((int)AdsTypes.Revmob, PlayerPrefs.GetInt("ChartboostNRevmob"));

		gm.ShowInterstitialsByPlacement(AdPlacements.game_over);   // Revmob has none: PlayHaven's is shown
		Assert.Equal(AdsStates.NotCached, playHaven.adPlacementState[AdPlacements.game_over]);
		Assert.Equal((int)AdsTypes.Chartboost, PlayerPrefs.GetInt("ChartboostNRevmob"));
	}
}
