// The host's part: the NGUI UI of the scene Unity would load, as its inspector would hold it. A "UI Root" holds
// the MenuManager object, whose children are one GameObject per menu (named by the menu's ID, so that a script's
// `click <menu> <handler>` reaches it) and the popup "PopUpMenu"; beside it stands "AdditiveLoadingObject", the
// loading screen. Art is left out: sprites, buttons and particles are blank objects. A button only names its
// handler here: NGUI would send that name to the menu, which is what `click` does.
// Everything is built under inactive roots and switched on at the end, so that each Awake sees its fields set.
using System;
using System.Reflection;
using UnityEngine;

public static class MenuScene
{
	/// <summary>Seconds of the menus' slide-in and the popup's, and of one countdown step.</summary>
	public const float MenuTweenDuration = 0.3f;
	public const float CountDownStep = 1f;

	public static void Build()
	{
		GameObject root = new GameObject("UI Root");
		root.SetActive(false);
		root.AddComponent<UIPanel>();
		GameObject manager = Child(root, "MenuManager");
		manager.AddComponent<MenuManager>();

		BuildMainMenu(manager);
		BuildHud(manager);
		BuildPauseMenu(manager);
		BuildContinueMenu(manager);
		BuildRestartMenu(manager);
		BuildOptionsMenu(manager);
		BuildStatsMenu(manager);
		BuildStoreMenu(manager);
		BuildMoreCoinsMenu(manager);
		BuildPreGameBoostMenu(manager);
		BuildObjectivesMenu(manager);
		BuildObjectivesCompletedMenu(manager);
		NewMenu<QAMenuScript>(manager, "QAMenu");
		BuildPopup(manager);
		root.SetActive(true);

		BuildLoadingScreen();
	}

	// ---- menus ----

	static void BuildMainMenu(GameObject manager)
	{
		MainMenuScript menu = NewMenu<MainMenuScript>(manager, "MainMenu");
		foreach (string button in new[] { "PlayBtn", "ObjectivesBtn", "StatsBtn", "StoreBtn", "OptionsBtn" })
			Add<UIImageButton>(menu.gameObject, button);
		menu.MoreCoinsButton = Add<UIImageButton>(menu.gameObject, "FreeAppsBtn");
		menu.moreAppLable = Label(menu.MoreCoinsButton.gameObject, "FreeAppsLabel");
		Fill(menu);
	}

	static void BuildHud(GameObject manager)
	{
		HUDMenuScript hud = NewMenu<HUDMenuScript>(manager, "HUDMenu");
		GameObject go = hud.gameObject;
		hud.AllMenuButtons = Buttons(go, "PauseBtn");
		hud.bonusMeter1 = Bar(go, "BonusMeter1");
		hud.bonusMeter2 = Bar(go, "BonusMeter2");

		// The popping texts hide themselves a moment after their tween.
		hud.bonusScore = SelfHidingTween(Value(go, "BonusScore").gameObject);
		GameObject achievement = Child(go, "AchievementMsg");
		hud.achivementTweener = SelfHidingTween(achievement);
		hud.achivementsMsgLable = Label(achievement, "AchievementMsgLabel");
		hud.tutorialFlyingMsg = Label(go, "TutorialFlyingMsg");
		hud.tutorialFlyingMsgTween = SelfHidingTween(hud.tutorialFlyingMsg.gameObject);
		hud.HighScoreObject = SelfHidingTween(Label(go, "HighScoreTitle").gameObject);

		hud.CountDown = CountDown(go, "CountDown", 3, 0);
		// Indexed by TutorialArrowsOptions.
		string[] arrows = Enum.GetNames(typeof(TutorialArrowsOptions));
		hud.tutorialArrowsTweener = new UITweener[arrows.Length];
		for (int i = 0; i < arrows.Length; i++)
			hud.tutorialArrowsTweener[i] = Tween<TweenScale>(Add<UISprite>(go, arrows[i]).gameObject, null, 0.5f);

		hud.dustParticles = EngineHost.NewPrefab("DustParticles");
		FlyingCoinGeneratorScript coins = Add<FlyingCoinGeneratorScript>(go, "FlyingCoins");
		coins.flyingCoinPrefab = EngineHost.NewPrefab("FlyingCoin");
		coins.flyingCoinPrefab.AddComponent<UISprite>();
		coins.levelHeight = 30f;
		coins.lifeTime = 1f;
		hud.flyingCoinsObj = coins;

		hud.dustPosDefault = new Vector3(0f, 0.25f, -0.25f);
		hud.dustPosOnTrip = new Vector3(0f, 0.25f, 0.25f);
		hud.dustPosOnDeath = new Vector3(0f, 0.5f, 0f);
		hud.milestonesLimit = new[] { 500, 1000, 2500, 5000 };
		// Boost, mega boost (HUD BoostClicked / MegaBoostClicked), skip tutorial, labels and sprites.
		Fill(hud);
		hud.boostSprite.AddComponent<UIImageButton>();
		hud.megaBoostSprite.AddComponent<UIImageButton>();
		hud.SkipTutorialBtn.AddComponent<UIImageButton>();
		hud.wingsSprite.AddComponent<UISprite>();
		hud.tiledPhoneSprite.AddComponent<UISprite>();
	}

	static void BuildPauseMenu(GameObject manager)
	{
		PauseMenuScript menu = NewMenu<PauseMenuScript>(manager, "PauseMenu");
		menu.AllMenuButtons = Buttons(menu.gameObject, "ResumeBtn", "NewGameBtn", "MainMenuBtn");
		Fill(menu);
	}

	static void BuildContinueMenu(GameObject manager)
	{
		ContinueMenuScript menu = NewMenu<ContinueMenuScript>(manager, "ContinueMenu");
		GameObject go = menu.gameObject;
		menu.contiueCountdown = CountDown(go, "ContinueCountDown", 5, 0);
		menu.yesBtn = Add<UIImageButton>(go, "ContinueBtn");
		menu.skipBtn = Add<UIImageButton>(go, "SkipBtn");
		menu.skipLable = Label(menu.skipBtn.gameObject, "SkipLabel", "SKIP");
		menu.continuePrice = Label(menu.yesBtn.gameObject, "ContinuePrice");
		Fill(menu);
	}

	static void BuildRestartMenu(GameObject manager)
	{
		RestartMenuScript menu = NewMenu<RestartMenuScript>(manager, "RestartMenu");
		GameObject go = menu.gameObject;
		menu.AllMenuButtons = Buttons(go, "RunAgainBtn", "MainMenuBtn", "StoreBtn", "GameCenterBtn", "TweetBtn");
		menu.TwitterBtn = menu.AllMenuButtons[4];
		// On Amazon devices the label's parent (the whole button) is hidden while GameCircle is not ready.
		menu.GamecenterLable = Label(menu.AllMenuButtons[3].gameObject, "GameCenterLabel");
		menu.FreeGamesBtn = Add<UIImageButton>(go, "FreeGamesBtn").gameObject;
		menu.ninjacelerateObject = Add<UIImageButton>(go, "NinjacelerateBtn").gameObject;
		menu.CanPurchaseObject = Add<UISprite>(go, "CanPurchaseBadge").gameObject;
		menu.CanPurchaseLable = Label(menu.CanPurchaseObject, "CanPurchaseLabel");
		// The replay buttons (RestartMenu ShowReplayClicked / WatchViewClicked).
		menu.kamcordUI = Child(go, "KamcordUI");
		Add<UIImageButton>(menu.kamcordUI, "ShowReplayBtn");
		Add<UIImageButton>(menu.kamcordUI, "WatchViewBtn");
		Fill(menu);
	}

	static void BuildOptionsMenu(GameObject manager)
	{
		OptionsMenuScript menu = NewMenu<OptionsMenuScript>(manager, "OptionsMenu");
		GameObject go = menu.gameObject;
		menu.AllMenuButtons = Buttons(go, "OptionsBackBtn");
		// NGUI raises the bar's change while UIProgressBar.current is the bar.
		menu.musicVolumnBar = Bar(go, "MusicVolumeBar", menu, "OnMusicVolumnChange");
		menu.soundVolumnBar = Bar(go, "SoundVolumeBar", menu, "OnSoundVolumnChange");
		menu.tutorialScroll = Toggle(go, "TutorialToggle");
		menu.friendsMarkerScroll = Toggle(go, "FriendsMarkerToggle");
		Fill(menu);
	}

	static void BuildStatsMenu(GameObject manager)
	{
		StatsMenuScript menu = NewMenu<StatsMenuScript>(manager, "StatsMenu");
		menu.AllMenuButtons = Buttons(menu.gameObject, "StatsBackBtn");
		Fill(menu);
	}

	static void BuildStoreMenu(GameObject manager)
	{
		StoreMenuScript menu = NewMenu<StoreMenuScript>(manager, "StoreMenu");
		GameObject go = menu.gameObject;
		menu.AllMenuButtons = Buttons(go, "StoreBackBtn", "GetMoreCoinsBtn");
		menu.scrollMenu = Add<UIScrollView>(go, "StoreScroll");
		GameObject list = Child(menu.scrollMenu.gameObject, "StoreGrid");
		list.AddComponent<UIGrid>();

		// Utilities show their count and price; power-ups their level bar, price and the level's text.
		menu.Resurrection = Row(list, "Resurrection", "count", "price");
		menu.Boost = Row(list, "Boost", "count", "price");
		menu.MegaBoost = Row(list, "MegaBoost", "count", "price");
		int maxPowerUp = MaxPowerUp();
		menu.MegaCoinObject = PowerUpRow(list, "MegaCoin", "Golden helmet", maxPowerUp);
		menu.Magnet = PowerUpRow(list, "Magnet", "Vortex", maxPowerUp);
		menu.InvisibilityObject = PowerUpRow(list, "Invisibility", "Shadow form", maxPowerUp);
		menu.BoostValue = PowerUpRow(list, "BoostValue", "Ninja sprint", maxPowerUp);
		menu.CoinValue = PowerUpRow(list, "CoinValue", "Ninja stars", maxPowerUp);
		// The level reached indexes the bar's points: one per level 0..maxPowerUp.
		menu.progressBarPoints = new float[maxPowerUp + 1];
		for (int i = 0; i <= maxPowerUp; i++)
			menu.progressBarPoints[i] = (float)i / maxPowerUp;

		// Indexed by PlayerCharacters (StoreMenu CharacterClicked <index>).
		string[] characters = Enum.GetNames(typeof(PlayerCharacters));
		menu.AllCharacter = new MultipleDataHandlerScript[characters.Length];
		menu.AllCharacterPurchaseAmount = new int[characters.Length];
		for (int i = 0; i < characters.Length; i++)
		{
			menu.AllCharacter[i] = Row(list, characters[i], "price", "status");
			menu.AllCharacterPurchaseAmount[i] = i == 0 ? 0 : 5000 * i;
		}

		MultipleDataHandlerScript[] priced = { menu.Resurrection, menu.Boost, menu.MegaBoost, menu.MegaCoinObject,
			menu.Magnet, menu.InvisibilityObject, menu.BoostValue, menu.CoinValue };
		CoinMarkers(priced, out menu.coinRequiredLable, out menu.coinRequiredMarker);
		Fill(menu);
	}

	static void BuildMoreCoinsMenu(GameObject manager)
	{
		MoreCoinMenuScript menu = NewMenu<MoreCoinMenuScript>(manager, "MoreCoinsMenu");
		GameObject go = menu.gameObject;
		menu.AllMenuButtons = Buttons(go, "MoreCoinsBackBtn", "RestorePurchaseBtn");
		menu.moreMenuScroll = Add<UIScrollView>(go, "MoreCoinsScroll");
		menu.moreScrollUIGrid = Add<UIGrid>(menu.moreMenuScroll.gameObject, "PackagesGrid");
		// One pack a label (MoreCoinsMenu CoinsPackage1Clicked..CoinsPackage4Clicked); the pack is the label's parent.
		menu.PackagesPriceLable = new UILabel[4];
		for (int i = 0; i < menu.PackagesPriceLable.Length; i++)
			menu.PackagesPriceLable[i] = Label(Add<UIImageButton>(menu.moreScrollUIGrid.gameObject, "CoinsPackage" + (i + 1)).gameObject, "PriceLabel");
		// The free offers: FacebookPackageClicked, TweetPackageClicked, VungleVideoClicked, PocketPandaSurveyClicked.
		menu.freeUIGrid = Add<UIGrid>(menu.moreScrollUIGrid.gameObject, "FreeOffersGrid");
		menu.FreeOfferTitle = Label(menu.freeUIGrid.gameObject, "FreeOfferTitle", "FREE").gameObject;
		menu.FacebookPackage = Add<UIImageButton>(menu.freeUIGrid.gameObject, "FacebookPackage").gameObject;
		menu.TwitterPackage = Add<UIImageButton>(menu.freeUIGrid.gameObject, "TwitterPackage").gameObject;
		Add<UIImageButton>(menu.freeUIGrid.gameObject, "VungleVideo");
		menu.SurveyOption = Add<UIImageButton>(menu.freeUIGrid.gameObject, "SurveyOption").gameObject;
		Fill(menu);
	}

	static void BuildPreGameBoostMenu(GameObject manager)
	{
		PreGameBoostMenuScript menu = NewMenu<PreGameBoostMenuScript>(manager, "PreGameBoostMenu");
		GameObject go = menu.gameObject;
		menu.AllMenuButtons = Buttons(go, "BoostPlayBtn");
		menu.scrollMenu = Add<UIScrollView>(go, "BoostScroll");
		GameObject list = Child(menu.scrollMenu.gameObject, "BoostGrid");
		// PreGameBoostMenu ResurrectionClicked / BoostClicked / MegaBoostClicked.
		menu.Resurrection = Row(list, "BoostResurrection", "count", "price");
		menu.Boost = Row(list, "BoostBoost", "count", "price");
		menu.MegaBoost = Row(list, "BoostMegaBoost", "count", "price");
		CoinMarkers(new[] { menu.Resurrection, menu.Boost, menu.MegaBoost }, out menu.coinRequiredLable, out menu.coinRequiredMarker);
		Fill(menu);
	}

	static void BuildObjectivesMenu(GameObject manager)
	{
		ObjectivesMenuScript menu = NewMenu<ObjectivesMenuScript>(manager, "ObjectivesMenu");
		menu.AllMenuButtons = Buttons(menu.gameObject, "ObjectivesBackBtn");
		menu.scrollMenu = Add<UIScrollView>(menu.gameObject, "ObjectivesScroll");
		menu.objectiveGrid = Add<UIGrid>(menu.scrollMenu.gameObject, "ObjectivesGrid");
		menu.objectivePrefab = ObjectivePrefab(menu.scrollMenu);
	}

	static void BuildObjectivesCompletedMenu(GameObject manager)
	{
		ObjectivesCompletedMenuScript menu = NewMenu<ObjectivesCompletedMenuScript>(manager, "ObjectivesCompletedMenu");
		menu.AllMenuButtons = Buttons(menu.gameObject, "ObjectivesNextBtn");
		menu.scrollMenu = Add<UIScrollView>(menu.gameObject, "CompletedScroll");
		menu.objectivesGrid = Add<UIGrid>(menu.scrollMenu.gameObject, "CompletedGrid");
		menu.objScrollGrid = menu.objectivesGrid;
		menu.objectivePrefab = ObjectivePrefab(menu.scrollMenu);
		// AllObjectives is built by the menu from the prefab; the rest are labels.
		Fill(menu);
	}

	/// <summary>The popup's parallel arrays are indexed by PopUpSize: one layout each, with its message and buttons.</summary>
	static void BuildPopup(GameObject manager)
	{
		PopUpMenuScript popup = NewMenu<PopUpMenuScript>(manager, "PopUpMenu");
		GameObject go = popup.gameObject;
		popup.DefaultPosition = Vector2.zero;
		popup.popupTitle = Label(go, "PopupTitle");
		popup.lightsOffSprite = Add<UISprite>(go, "LightsOff");
		string[] sizes = Enum.GetNames(typeof(PopUpSize));
		int n = sizes.Length;
		popup.PopupsParents = new GameObject[n];
		popup.popupMsg = new UILabel[n];
		popup.yesBtn = new GameObject[n];
		popup.noBtn = new GameObject[n];
		popup.okBtn = new GameObject[n];
		popup.yesBtnLable = new UILabel[n];
		popup.noBtnLable = new UILabel[n];
		popup.okBtnLable = new UILabel[n];
		// PopUpMenu YesBtnClicked / NoBtnClicked / OkBtnClicked.
		for (int i = 0; i < n; i++)
		{
			GameObject layout = popup.PopupsParents[i] = Child(go, sizes[i] + "Popup");
			popup.popupMsg[i] = Label(layout, sizes[i] + "PopupMsg");
			popup.yesBtn[i] = Add<UIImageButton>(layout, sizes[i] + "YesBtn").gameObject;
			popup.noBtn[i] = Add<UIImageButton>(layout, sizes[i] + "NoBtn").gameObject;
			popup.okBtn[i] = Add<UIImageButton>(layout, sizes[i] + "OkBtn").gameObject;
			popup.yesBtnLable[i] = Label(popup.yesBtn[i], "Label", "Yes");
			popup.noBtnLable[i] = Label(popup.noBtn[i], "Label", "No");
			popup.okBtnLable[i] = Label(popup.okBtn[i], "Label", "Ok");
		}
	}

	/// <summary>"AdditiveLoadingObject": the loading overlay shown at launch, and the loader of the game scene.</summary>
	static void BuildLoadingScreen()
	{
		GameObject go = new GameObject("AdditiveLoadingObject");
		go.SetActive(false);
		SimpleLoadingScreen screen = go.AddComponent<SimpleLoadingScreen>();
		screen.loadingProgressText = Label(go, "LoadingProgressText", "Loading");
		screen.versionText = Label(go, "VersionText");
		screen.progressBar = Add<UISlider>(go, "LoadingProgressBar");
		screen.progressBar.sliderValue = 0f;
		go.AddComponent<LoadGameSceneWithProgressScript>().gameSceneToLoad = "GameScene";
		go.SetActive(true);
	}

	// ---- parts ----

	static T NewMenu<T>(GameObject manager, string id) where T : Menu
	{
		GameObject go = Child(manager, id);
		T menu = go.AddComponent<T>();
		TweenScale slide = Tween<TweenScale>(go, go, MenuTweenDuration);
		slide.from = new Vector3(0.9f, 0.9f, 1f);
		return menu;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.layer = parent.layer;
		return go;
	}

	static T Add<T>(GameObject parent, string name) where T : Component
	{
		return Child(parent, name).AddComponent<T>();
	}

	static UILabel Label(GameObject parent, string name, string text = "")
	{
		UILabel label = Add<UILabel>(parent, name);
		label.text = text;
		return label;
	}

	/// <summary>A label whose ValueEditScript shows what the menu sets.</summary>
	static ValueEditScript Value(GameObject parent, string name)
	{
		GameObject go = Child(parent, name);
		ValueEditScript value = go.AddComponent<ValueEditScript>();
		value.label = go.AddComponent<UILabel>();
		return value;
	}

	/// <summary>A bar shown through a ValueEditScript; its changes go to `method` of the receiver, if any.</summary>
	static ValueEditScript Bar(GameObject parent, string name, MonoBehaviour receiver = null, string method = null)
	{
		ValueEditScript value = Value(parent, name);
		value.bar = value.gameObject.AddComponent<UISlider>();
		if (receiver != null)
			value.bar.onChange.Add(new EventDelegate(receiver, method));
		return value;
	}

	static LimitScrollBar Toggle(GameObject parent, string name)
	{
		GameObject go = Child(parent, name);
		LimitScrollBar toggle = go.AddComponent<LimitScrollBar>();
		toggle.scrollBar = go.AddComponent<UIProgressBar>();
		Label(go, name + "Label");
		return toggle;
	}

	static T Tween<T>(GameObject go, GameObject receiver, float duration) where T : UITweener
	{
		T tween = go.AddComponent<T>();
		tween.duration = duration;
		if (receiver != null)
		{
			tween.eventReceiver = receiver;
			tween.callWhenFinished = "TweenFinished";
		}
		// The code plays each tween when it is wanted.
		tween.enabled = false;
		return tween;
	}

	static UITweener SelfHidingTween(GameObject go)
	{
		go.AddComponent<DisableAfterTween>().disableAfterTime = 1f;
		return Tween<TweenScale>(go, go, 0.5f);
	}

	/// <summary>The buttons a menu reveals when its slide-in ends, each popping in by its own tween.</summary>
	static UITweener[] Buttons(GameObject menu, params string[] names)
	{
		UITweener[] tweens = new UITweener[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			TweenScale pop = Tween<TweenScale>(Add<UIImageButton>(menu, names[i]).gameObject, null, MenuTweenDuration);
			pop.from = new Vector3(0.5f, 0.5f, 1f);
			tweens[i] = pop;
		}
		return tweens;
	}

	/// <summary>A number on a label that counts down from `from` to `to`, one step a tween.</summary>
	static CountDownScript CountDown(GameObject parent, string name, int from, int to)
	{
		UILabel label = Label(parent, name);
		CountDownScript countDown = label.gameObject.AddComponent<CountDownScript>();
		countDown.startCounterValue = from;
		countDown.stopCounterValue = to;
		TweenScale step = Tween<TweenScale>(label.gameObject, label.gameObject, CountDownStep);
		step.from = new Vector3(2f, 2f, 1f);
		return countDown;
	}

	/// <summary>A store row (a button of the menu) with the named parts: count, price, progress, status, description.</summary>
	static MultipleDataHandlerScript Row(GameObject parent, string name, params string[] parts)
	{
		GameObject go = Child(parent, name);
		go.AddComponent<UIImageButton>();
		MultipleDataHandlerScript row = go.AddComponent<MultipleDataHandlerScript>();
		foreach (string part in parts)
		{
			string partName = name + char.ToUpper(part[0]) + part.Substring(1);
			ValueEditScript value = part == "progress" ? Bar(go, partName) : Value(go, partName);
			typeof(MultipleDataHandlerScript).GetField(part).SetValue(row, value);
		}
		if (row.count != null)
			Add<UISprite>(go, name + "CountBg");
		return row;
	}

	static MultipleDataHandlerScript PowerUpRow(GameObject parent, string name, string title, int maxPowerUp)
	{
		MultipleDataHandlerScript row = Row(parent, name, "progress", "price", "description");
		row.itemDescriptions = new string[maxPowerUp + 1];
		for (int level = 0; level <= maxPowerUp; level++)
			row.itemDescriptions[level] = title + " level " + level + " of " + maxPowerUp;
		return row;
	}

	/// <summary>A coin icon beside each row's price label.</summary>
	static void CoinMarkers(MultipleDataHandlerScript[] rows, out UILabel[] labels, out GameObject[] markers)
	{
		labels = new UILabel[rows.Length];
		markers = new GameObject[rows.Length];
		for (int i = 0; i < rows.Length; i++)
		{
			labels[i] = rows[i].price.label;
			markers[i] = Add<UISprite>(rows[i].gameObject, rows[i].name + "CoinIcon").gameObject;
		}
	}

	/// <summary>An objective row: a tick when earned, a blank box when not, its title and text; dragging it scrolls the list.</summary>
	static GameObject ObjectivePrefab(UIScrollView scroll)
	{
		GameObject prefab = EngineHost.NewPrefab("ObjectiveRow");
		ConditionBasedObjectEnablerScript row = prefab.AddComponent<ConditionBasedObjectEnablerScript>();
		row.trueEnablerObject = Add<UISprite>(prefab, "Earned").gameObject;
		row.falseEnablerObject = Add<UISprite>(prefab, "NotEarned").gameObject;
		row.titleObject = Value(prefab, "Title");
		row.detailObject = Value(prefab, "Detail");
		prefab.AddComponent<UIDragScrollView>().scrollView = scroll;
		return prefab;
	}

	static int MaxPowerUp()
	{
		DataManager data = DataManager.Instance;
		return data != null && data.maxPowerUp > 0 ? data.maxPowerUp : 5;
	}

	/// <summary>
	/// What the inspector leaves to each menu's plainer fields: every still-empty public field of a UI type gets a
	/// fresh child object named after the field (labels and ValueEditScripts get a label, tweens a disabled
	/// TweenScale); an array left unset is empty, as Unity serializes it.
	/// </summary>
	static void Fill(Menu menu)
	{
		foreach (FieldInfo field in menu.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type type = field.FieldType;
			object current = field.GetValue(menu);
			if (current != null && !(current is UnityEngine.Object o && o == null))
				continue;
			string name = char.ToUpper(field.Name[0]) + field.Name.Substring(1);
			object made = null;
			if (type.IsArray)
				made = Array.CreateInstance(type.GetElementType(), 0);
			else if (type == typeof(GameObject))
				made = Child(menu.gameObject, name);
			else if (type == typeof(UILabel))
				made = Label(menu.gameObject, name);
			else if (type == typeof(ValueEditScript))
				made = Value(menu.gameObject, name);
			else if (type == typeof(UITweener))
				made = Tween<TweenScale>(Child(menu.gameObject, name), null, MenuTweenDuration);
			else if (type == typeof(UISprite) || type == typeof(UIImageButton) || type == typeof(UISpriteAnimation))
				made = Child(menu.gameObject, name).AddComponent(type);
			if (made != null)
				field.SetValue(menu, made);
		}
	}
}
