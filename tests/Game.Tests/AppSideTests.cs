using System.IO;
using UnityEngine;
using Xunit;

// The app side: the menu manager switching and walking back (purchases and ads are tested through the scene, in
// MetaJobsTests).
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
}
