/*
 * The "MainMenu" scene: the sound playlist, the FireFly the girl flies after, OneDayAchievementHandler,
 * CheckBGMusic's numbered music buttons, "ScreenManager_New" (ScreenManager) with a prefab for each
 * GUIItemsManager screen under the name the scripts load it by and, as its first screen, a
 * DummyMenuManager that routes to the main menu, and the alternative ItemsManager
 * screens in a myScreenManager ("AltScreenManager"), each named as their LoadScreen calls name it.
 * Every screen carries the objects, components and references its script reads; its buttons carry
 * the names its OnSelectedEvent switch handles. The screen prefabs are public so that other scenes
 * may list them too. The menu's background camera changes colour (ColorRandomizer), a hint on the
 * main menu fades after a while (GradualFadeCanvasGroup), the credits are pages a swipe turns
 * (PanelScrolling), and the alternative menu's carousel is the game's ScrollSnap, told the page the
 * outside HorizontalScrollSnap goes to.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// Builds the main menu scene and holds the screen builders. GameSceneUi.Build calls StoreScreen,
/// UpgradesScreen and FreeSpinScreen from here for its own ScreenManager, so a change to those
/// three builders shows in both scenes.
/// </summary>
public static class MainMenuScene
{
	/// <summary>
	/// Scene-level objects come first, then ScreenManager_New with its prefab list, then the first
	/// screen placed under that manager, and last the alternative ItemsManager screens.
	/// </summary>
	public static void Build()
	{
		SceneKit.PlayList();
		// The FireFly is only an empty object placed at (3, 1, 0). No component is added to it
		// here.
		SceneKit.Obj("FireFly").transform.position = new Vector3(3f, 1f, 0f);
		SceneKit.Obj("OneDayAchievementHandler").AddComponent<OneDayAchievementHandler>();
		GameObject tMusic = SceneKit.Obj("CheckBGMusic");
		tMusic.AddComponent<AudioSource>();
		// The one object carries both the AudioSource and CheckBGMusic. CheckBGMusic's clip array
		// is whatever SceneKit.Clips returns for SceneKit.MusicNames.
		tMusic.AddComponent<CheckBGMusic>()._AudioClips = SceneKit.Clips(SceneKit.MusicNames);
		Camera tBackground = SceneKit.Obj("BGCamera").AddComponent<Camera>();
		// ColorRandomizer sits on the camera's own object and is pointed at that same camera.
		tBackground.gameObject.AddComponent<ColorRandomizer>()._BGCam = tBackground;

		// The maximum upgrade level is read once. It is captured by the lambda below and passed to
		// BuildAltScreens, so both upgrade screens give their first four rows the same number of
		// level images.
		int tMaxLevel = UpgradeManager.Instance._MaxUpgradeLvl;
		ScreenManager tScreens = SceneKit.Obj("ScreenManager_New").AddComponent<ScreenManager>();
		// The lambda builds eight screens in the order they end up in _Screens. The eighth is a
		// DummyScreen named PurchaseSuccessPopUp rather than a screen with its own manager type.
		tScreens._Screens = SceneKit.Prefab(() => new GameObject[] {
			MainMenuScreen(), SettingsScreen(), StoreScreen(), UpgradesScreen(tMaxLevel), FreeSpinScreen(),
			MissionsScreen(), CreditsScreen(), DummyScreen("PurchaseSuccessPopUp") });
		// The first screen is in the scene already: it routes to the main menu (or the saved screen).
		GameObject tFirst = DummyScreen("DummyMenuManager");
		// Passing false as worldPositionStays keeps the screen's local position, rotation and
		// scale as built, instead of recomputing them to hold its world placement under the new
		// parent.
		tFirst.transform.SetParent(tScreens.transform, false);
		// This dummy is built under the name "DummyMenuManager", so its title text is left empty.
		// Only this instance gets a ScreenManager reference; the PurchaseSuccessPopUp dummy in the
		// prefab list does not.
		tFirst.GetComponent<DummyMenuManager>()._ScreenManager = tScreens;

		// Gets the same maximum level as the prefab upgrades screen.
		BuildAltScreens(tMaxLevel);
	}

	#region GUIItemsManager screens (prefabs)
	// A screen that only routes (DummyMenuManager): the first screen, and PurchaseSuccessPopUp.
	public static GameObject DummyScreen(string pName)
	{
		// The name serves both as the object name and as the switch for the title text.
		DummyMenuManager tScreen = SceneKit.Screen<DummyMenuManager>(pName);
		// Only the exact name "PurchaseSuccessPopUp" gets the "PURCHASE SUCCESSFUL" title. Any
		// other name, such as "DummyMenuManager", gets a Title object with no words.
		SceneKit.Text("Title", tScreen.gameObject, pName == "PurchaseSuccessPopUp" ? "PURCHASE SUCCESSFUL" : "");
		return tScreen.gameObject;
	}

	public static GameObject MainMenuScreen()
	{
		MainMenuManager tM = SceneKit.Screen<MainMenuManager>("MainMenuUIItemsManager");
		GameObject tRoot = tM.gameObject;
		GameObject tScroll = SceneKit.Ui("ScrollCanvas", tRoot);
		tM._ScrollCanvas = tScroll.AddComponent<CanvasGroup>();
		// Passing null for the items manager makes the four character buttons GuiButtons rather
		// than ItemsManager buttons.
		tM._CharacterScrolling = Characters(tScroll, null);
		tM._ScrollSnap = tScroll.AddComponent<ScrollSnap>();
		// Characters puts every character button under the "Content" object it creates inside
		// ScrollCanvas, so the parent of Character[0] is that strip. The ScrollSnap therefore
		// moves the strip, not the canvas.
		tM._ScrollSnap._Content = tM._CharacterScrolling.Character[0].transform.parent.GetComponent<RectTransform>();
		tM._ScrollSnap._SaveCharacterSelected = true;
		// GuiButton returns an object from which the Button component is read here. The
		// alternative menu takes ItemButton's result directly instead.
		tM.PlayButton = SceneKit.GuiButton("PlayBtn", tRoot).GetComponent<Button>();
		tM.VideoPlayButton = SceneKit.GuiButton("BonusPlayBtn", tRoot).GetComponent<Button>();
		tM._NumberOfTriesBoard = SceneKit.Ui("NumberOfTriesBoard", tRoot);
		tM._RemainingTriesText1 = SceneKit.Text("RemainingTriesText1", tM._NumberOfTriesBoard);
		tM._RemainingTriesText2 = SceneKit.Text("RemainingTriesText2", tM._NumberOfTriesBoard);
		tM._RemainingTriesText3 = SceneKit.Text("RemainingTriesText3", tM._NumberOfTriesBoard);
		tM._CoinText = SceneKit.Text("CoinText", tRoot);
		// Badge returns the image object and fills the text field through its out parameter. One
		// call therefore sets two manager fields.
		tM._UpdatesAvailableObj = Badge("UpdatesAvailable", tRoot, out tM._UpdatesAvailableText);
		tM._FreeSpinAvailableObj = Badge("FreeSpinAvailable", tRoot, out tM._FreeSpinAvailableText);
		tM._LoadingImage = SceneKit.Image("LoadingImage", tRoot).gameObject;
		tM._LoadingSlider = SceneKit.Add<Slider>("LoadingSlider", tM._LoadingImage);
		// The slider is a child of the loading image, so hiding the image after building both
		// hides the slider too.
		tM._LoadingImage.SetActive(false);
		tM._FlowerFall = SceneKit.Particles("FlowerFall", tRoot);
		tM._FlowerFallHeavy1 = SceneKit.Particles("FlowerFallHeavy1", tRoot);
		tM._FlowerFallHeavy2 = SceneKit.Particles("FlowerFallHeavy2", tRoot);
		tM._CoinEffect = SceneKit.Particles("CoinEffect", tRoot);
		// Only the coin effect starts hidden; the three flower-fall systems stay active.
		tM._CoinEffect.gameObject.SetActive(false);
		// The title image gets the same Pulse(0.25f, 0.5f) scale curve that the store and upgrades
		// video buttons use. Here it is attached through CurvesUI with eProperty_UI rather than
		// Curves with eProperty.
		tM._TitleAnim = SceneKit.CurvesUI(SceneKit.Image("Title", tRoot).gameObject, eProperty_UI.Scale, SceneKit.Pulse(0.25f, 0.5f));
		// The hint is a child of ScrollCanvas, not of the screen root, so it sits inside the
		// carousel's CanvasGroup. It also gets a CanvasGroup of its own before the fade component
		// is added.
		GameObject tHint = SceneKit.Ui("SwipeHint", tScroll);
		tHint.AddComponent<CanvasGroup>();
		SceneKit.Text("SwipeHintText", tHint, "swipe to choose your girl");
		GradualFadeCanvasGroup tFade = tHint.AddComponent<GradualFadeCanvasGroup>();
		tFade._Delay = 3f;
		tFade._DeactiateAfterFade = true;
		// The indexes used below count positions in this list: 9 is LeaderBoardBtn and 10 is
		// LeaderBoardBtnIOS. Inserting a name before them would shift both assignments.
		GameObject[] tButtons = SceneKit.GuiButtons(tRoot, "WatchVideoBtn", "FreeCoinsBtn", "CoinNoBtn", "CoinBtn",
			"SettingsBtn", "AchievementsBtn", "PowerUpBtn", "InfoBtn", "TitleAnimBtn", "LeaderBoardBtn", "LeaderBoardBtnIOS");
		tM._LeaderBoardAndroid = tButtons[9];
		tM._LeaderBoardIOS = tButtons[10];
		return tRoot;
	}

	public static GameObject SettingsScreen()
	{
		SettingsMenuManager tM = SceneKit.Screen<SettingsMenuManager>("SettingsScreenUiItemsManager");
		GameObject tRoot = tM.gameObject;
		// Indexes into this list: 0–2 are music, SFX and tutorial, 3 and 4 the two opt-out
		// buttons, 12 GoogleBtn, 13 and 14 the leaderboard buttons. Reordering the names breaks
		// the assignments below.
		GameObject[] tButtons = SceneKit.GuiButtons(tRoot, "MusicBtn", "SFXBtn", "TutorialBtn", "OptOutOn", "OptOutOff",
			"PrivacyPolicy", "BackBtn", "AchievementsBtn", "InfoBtn", "PowerUpBtn", "CoinBtn", "CoinNoBtn", "GoogleBtn",
			"LeaderBoardBtn", "LeaderBoardBtnIOS");
		// The on-state images are children of their toggle buttons, so each moves and hides with
		// its button.
		tM._MusicOnImageObj = SceneKit.Image("MusicOn", tButtons[0]).gameObject;
		tM._SFXOnImageObj = SceneKit.Image("SFXOn", tButtons[1]).gameObject;
		tM._TutorialOnImageObj = SceneKit.Image("TutorialOn", tButtons[2]).gameObject;
		tM._OptOutOn = tButtons[3];
		tM._OptOutoff = tButtons[4];
		tM._GoogleSignInBtn = tButtons[12];
		// The sign-out image is placed inside the same GoogleBtn object that becomes
		// _GoogleSignInBtn.
		tM._googleSignOutImgObj = SceneKit.Image("GoogleSignOut", tButtons[12]).gameObject;
		tM._LeaderBoardAndroid = tButtons[13];
		tM._LeaderBoardIOS = tButtons[14];
		tM._CoinText = SceneKit.Text("CoinText", tRoot);
		tM._UpdatesAvailableObj = Badge("UpdatesAvailable", tRoot, out tM._UpdatesAvailableText);
		return tRoot;
	}

	/// <summary>
	/// A screen with six coin packs plus a pulsing video button with a click-to-message hook. Its
	/// navigation buttons sit in a bottom panel, and the upgrades badge is placed there too.
	/// </summary>
	public static GameObject StoreScreen()
	{
		StoreMenuManager tM = SceneKit.Screen<StoreMenuManager>("StoreScreenUIItemsManager");
		GameObject tRoot = tM.gameObject;
		tM._CoinText = SceneKit.Text("CoinText", tRoot);
		tM._TitleText = new Text[6];
		tM._DollerText = new Text[6];
		for (int i = 0; i < 6; i++)
		{
			// Pack buttons are named from their index: i = 0 gives "100Button" and i = 5 gives
			// "600Button". The title and price texts follow, for example "100ButtonTitle" and
			// "100ButtonPrice".
			GameObject tPack = SceneKit.GuiButton((i + 1) + "00Button", tRoot).gameObject;
			tM._TitleText[i] = SceneKit.Text(tPack.name + "Title", tPack);
			tM._DollerText[i] = SceneKit.Text(tPack.name + "Price", tPack);
		}
		GameObject[] tButtons = SceneKit.GuiButtons(tRoot, "BackBtn", "FreeCoinsBtn", "WatchVideoBtn", "CoinNoBtn");
		// Index 2 of the list above is WatchVideoBtn.
		tM._WatchVideo = tButtons[2];
		SceneKit.Curves(tM._WatchVideo, eProperty.Scale, SceneKit.Pulse(0.25f, 0.5f));
		// Besides its GuiButton, the video button gets a ClickToMessage aimed at the screen root
		// with the method name "FreeVideoBtn".
		ClickToMessage tVideo = tM._WatchVideo.AddComponent<ClickToMessage>();
		tVideo._Target = tRoot;
		tVideo._Method = "FreeVideoBtn";
		tM._CoinEffect = SceneKit.Particles("CoinEffect", tRoot);
		tM._DownPanel = SceneKit.Ui("DownPanel", tRoot);
		// tButtons is reused for the bottom panel, so indexes 4 and 5 now refer to this second
		// list.
		tButtons = SceneKit.GuiButtons(tM._DownPanel, "InfoBtn", "SettingsBtn", "AchievementsBtn", "PowerUpBtn",
			"LeaderBoardBtn", "LeaderBoardBtnIOS");
		tM._LeaderBoardAndroid = tButtons[4];
		tM._LeaderBoardIOS = tButtons[5];
		// Unlike the other screens, the store's upgrades badge is a child of DownPanel, not of the
		// root.
		tM._UpdatesAvailableObj = Badge("UpdatesAvailable", tM._DownPanel, out tM._UpdatesAvailableText);
		return tRoot;
	}

	public static GameObject UpgradesScreen(int pMaxLevel)
	{
		// Builds six upgrade rows, the head start and wings counters, a pulsing video button and a
		// bottom panel. Only the first four rows get level images.
		UpgradeMenuManager tM = SceneKit.Screen<UpgradeMenuManager>("UpgradesScreenUIItemsManager");
		GameObject tRoot = tM.gameObject;
		string[] tNames = { "2XButton", "ButterflyButton", "InvisibleButton", "ShoesButton", "TreasureButton", "WingsButton" };
		tM._UpgradeValueClasses = new UpgradeValuesClass[tNames.Length];
		for (int i = 0; i < tNames.Length; i++)
		{
			// Rows 0–3 (2X, Butterfly, Invisible, Shoes) get pMaxLevel level images; Treasure and
			// Wings get none. With a maximum of 5, that makes 20 level images. Passing true builds
			// the row's button through GuiButton.
			tM._UpgradeValueClasses[i] = Upgrade(tRoot, tNames[i], i < 4 ? pMaxLevel : 0, true);
		}
		tM._CoinText = SceneKit.Text("CoinText", tRoot);
		tM._HeadStartCountsText = SceneKit.Text("HeadStartCountsText", tRoot);
		tM._HeadStartRemainigText = SceneKit.Text("HeadStartRemainingText", tRoot);
		tM._WingsCountText = SceneKit.Text("WingsCountText", tRoot);
		tM._WingsRemainingText = SceneKit.Text("WingsRemainingText", tRoot);
		GameObject[] tButtons = SceneKit.GuiButtons(tRoot, "BackBtn", "CoinBtn", "CoinNoBtn", "WatchVideoBtn");
		tM._WatchVideo = tButtons[3];
		SceneKit.Curves(tM._WatchVideo, eProperty.Scale, SceneKit.Pulse(0.25f, 0.5f));
		tM._CoinEffect = SceneKit.Particles("CoinEffect", tRoot);
		GameObject tDown = SceneKit.Ui("DownPanel", tRoot);
		// This panel reaches the manager as a member name passed as a string. A rename of that
		// member would not update this string.
		SceneKit.Set(tM, "_DownPanel", tDown);
		// Indexes 3 and 4 of this second list are the two leaderboard buttons.
		tButtons = SceneKit.GuiButtons(tDown, "SettingsBtn", "AchievementsBtn", "InfoBtn", "LeaderBoardBtn", "LeaderBoardBtnIOS");
		tM._LeaderBoardAndroid = tButtons[3];
		tM._LeaderBoardIOS = tButtons[4];
		tM._UpdatesAvailableObj = Badge("UpdatesAvailable", tRoot, out tM._UpdatesAvailableText);
		return tRoot;
	}

	public static GameObject FreeSpinScreen()
	{
		// Wheel, strip and timer come from FreeSpinParts, followed by the texts, buttons, five
		// prize images and the reward panel.
		FreeSpinMenuManager tM = SceneKit.Screen<FreeSpinMenuManager>("FreeSpinUIItemsMangaer");
		GameObject tRoot = tM.gameObject;
		FreeSpinParts(tRoot, out tM._PanelScrolling10, out tM._SpinBonus, out tM._BonusTimer);
		tM._NumberOfSpinsLeft = SceneKit.Text("NumberOfSpinsLeft", tRoot);
		tM._CoinText = SceneKit.Text("CoinText", tRoot);
		tM._BonusInfo = SceneKit.Text("BonusInfo", tRoot);
		GameObject[] tButtons = SceneKit.GuiButtons(tRoot, "SpinNowBtn", "BackBtn", "CoinBtn", "EarnSpinBtn");
		// Index 0 of the list is SpinNowBtn.
		tM._SpinNowBtn = tButtons[0].GetComponent<Button>();
		// Five item images, the same count FreeSpinParts gives the wheel's _NumberOfItems.
		// Changing one without the other leaves them out of step.
		tM._FreeSpinItems = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			tM._FreeSpinItems[i] = SceneKit.Image("FreeSpinItem" + i, tRoot).gameObject;
		}
		tM._RewardPanel = SceneKit.Image("RewardPanel", tRoot).gameObject;
		// The reward pops up: its scale grows from 0 to 1.
		SceneKit.Curves(tM._RewardPanel, eProperty.Scale, AnimationCurve.Linear(0f, 0f, 0.3f, 1f))._ConsiderInialValues = false;
		// The claim button is a child of the reward panel, so it appears and scales with it.
		SceneKit.GuiButton("RewardClaimed", tM._RewardPanel);
		return tRoot;
	}

	public static GameObject MissionsScreen()
	{
		MissionsMenuManager tM = SceneKit.Screen<MissionsMenuManager>("MissionsScreenUIItemsManager");
		GameObject tRoot = tM.gameObject;
		// All five arrays have three slots, filled by the loop below.
		tM._AchievementStatus = new AchievementStatus[3];
		tM._Missions = new Text[3];
		tM._SkipButtonArr = new Button[3];
		tM._ValueText = new Text[3];
		tM._TickImageObj = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Names are 1-based: i = 0 gives "Mission1", "AchievementBtn1", "AchievementBtn1Price"
			// and "Tick1".
			tM._Missions[i] = SceneKit.Text("Mission" + (i + 1), tRoot);
			tM._SkipButtonArr[i] = SceneKit.GuiButton("AchievementBtn" + (i + 1), tRoot).GetComponent<Button>();
			// The price text is a child of its skip button, not of the screen root.
			tM._ValueText[i] = SceneKit.Text("AchievementBtn" + (i + 1) + "Price", tM._SkipButtonArr[i].gameObject);
			tM._TickImageObj[i] = SceneKit.Image("Tick" + (i + 1), tRoot).gameObject;
		}
		tM.MissionMultiplierText = SceneKit.Text("MissionMultiplierText", tRoot);
		tM._CoinText = SceneKit.Text("CoinText", tRoot);
		tM._RewardTextObj = SceneKit.Ui("RewardTextObj", tRoot);
		tM._RewardText = SceneKit.Text("RewardText", tM._RewardTextObj);
		tM._RewardImage = SceneKit.Image("RewardImage", tRoot).gameObject;
		tM._UpdatesAvailableObj = Badge("UpdatesAvailable", tRoot, out tM._UpdatesAvailableText);
		// Indexes 7 and 8 are LeaderBoardBtn and LeaderBoardBtnIOS.
		GameObject[] tButtons = SceneKit.GuiButtons(tRoot, "BackBtn", "CoinNoBtn", "CoinBtn", "SettingsBtn", "InfoBtn",
			"AchievementsBtn", "PowerUpBtn", "LeaderBoardBtn", "LeaderBoardBtnIOS");
		tM._LeaderBoardAndroid = tButtons[7];
		tM._LeaderBoardIOS = tButtons[8];
		return tRoot;
	}

	public static GameObject CreditsScreen()
	{
		CreditsMenuManager tM = SceneKit.Screen<CreditsMenuManager>("CreditsScreenUIItemsManager");
		GameObject tRoot = tM.gameObject;
		tM._CoinText = SceneKit.Text("CoinText", tRoot);
		tM._UpdatesAvailableObj = Badge("UpdatesAvailable", tRoot, out tM._UpdatesAvailableText);
		// The credits: four pages side by side, a swipe moves one page.
		PanelScrolling tPages = SceneKit.Ui("CreditsPages", tRoot).AddComponent<PanelScrolling>();
		tPages.ContentRect = SceneKit.Ui("Content", tPages.gameObject).GetComponent<RectTransform>();
		// The page count comes from PanelScrolling's own _NumberOfPages, not from a constant here.
		for (int i = 0; i < tPages._NumberOfPages; i++)
		{
			// Pages are spaced 1000 apart starting at −1400. For four pages that gives x positions
			// −1400, −400, 600 and 1600, with labels "credits 1" to "credits 4".
			SceneKit.Text("Page" + i, tPages.ContentRect.gameObject, "credits " + (i + 1)).transform.localPosition = new Vector3(1000f * i - 1400f, 0f, 0f);
		}
		// Indexes 4 and 5 are the two leaderboard buttons.
		GameObject[] tButtons = SceneKit.GuiButtons(tRoot, "BackBtn", "AchievementsBtn", "SettingsBtn", "PowerUpBtn",
			"LeaderBoardBtn", "LeaderBoardBtnIOS");
		tM._LeaderBoardAndroid = tButtons[4];
		tM._LeaderBoardIOS = tButtons[5];
		return tRoot;
	}
	#endregion

	#region ItemsManager screens (in the scene, inactive until LoadScreen)
	/// <summary>
	/// Builds eight ItemsManager screens under one myScreenManager object. They are collected in a
	/// list, left active while being built, and hidden together at the end.
	/// </summary>
	static void BuildAltScreens(int pMaxLevel)
	{
		myScreenManager tManager = SceneKit.Obj("AltScreenManager").AddComponent<myScreenManager>();
		GameObject tRoot = tManager.gameObject;
		List<GameObject> tScreens = new List<GameObject>();

		MenuItemsManager tMenu = SceneKit.Screen<MenuItemsManager>("MainMenuUIItemsManager", tRoot);
		GameObject tObj = tMenu.gameObject;
		GameObject tScroll = SceneKit.Ui("ScrollCanvas", tObj);
		tMenu._ScrollCanvas = tScroll.AddComponent<CanvasGroup>();
		// Passing the menu makes the character buttons ItemButtons of this manager.
		tMenu._CharacterScrolling = Characters(tScroll, tMenu);
		tMenu._ScrollSnap = tScroll.AddComponent<HorizontalScrollSnap>();
		// The page count is the number of characters, four.
		tMenu._ScrollSnap._PageCount = tMenu._CharacterScrolling.Character.Length;
		ScrollSnap tSnap = tScroll.AddComponent<ScrollSnap>();
		tSnap._Content = tMenu._CharacterScrolling.Character[0].transform.parent.GetComponent<RectTransform>();
		tSnap._SaveCharacterSelected = true;
		// Two snap components share ScrollCanvas. Each page change of the HorizontalScrollSnap is
		// forwarded to the ScrollSnap that moves the Content strip.
		tMenu._ScrollSnap.OnSelectionPageChangedEvent.AddListener(tSnap.GoTotargetPage);
		tMenu.PlayButton = SceneKit.ItemButton("PlayBtn", tObj, tMenu);
		tMenu.VideoPlayButton = SceneKit.ItemButton("BonusPlayBtn", tObj, tMenu);
		tMenu._NumberOfTriesBoard = SceneKit.Ui("NumberOfTriesBoard", tObj);
		// This menu has a single remaining-tries text, where MainMenuScreen has three.
		tMenu._RemainingTriesText = SceneKit.Text("RemainingTriesText", tMenu._NumberOfTriesBoard);
		tMenu._CoinText = SceneKit.Text("CoinText", tObj);
		tMenu._UpdatesAvailableObj = Badge("UpdatesAvailable", tObj, out tMenu._UpdatesAvailableText);
		tMenu._FreeSpinAvailableObj = Badge("FreeSpinAvailable", tObj, out tMenu._FreeSpinAvailableText);
		tMenu._LoadingImage = SceneKit.Image("LoadingImage", tObj).gameObject;
		tMenu._LoadingSlider = SceneKit.Add<Slider>("LoadingSlider", tMenu._LoadingImage);
		// Hiding the image also hides its child slider.
		tMenu._LoadingImage.SetActive(false);
		SceneKit.ItemButtons(tObj, tMenu, "WatchVideoBtn", "FreeCoinsBtn", "CoinNoBtn", "SettingsBtn", "AchievementsBtn",
			"LeaderBoardBtn", "PowerUpBtn", "CoinBtn");
		tScreens.Add(tObj);

		SettingsSCreenUIManager tSettings = SceneKit.Screen<SettingsSCreenUIManager>("SettingsScreenUiItemsManager", tRoot);
		tObj = tSettings.gameObject;
		// Indexes 0–3 are music, SFX, tutorial and Google. The images below go into those buttons,
		// so those four names must stay first and in this order.
		GameObject[] tButtons = SceneKit.ItemButtons(tObj, tSettings, "MusicBtn", "SFXBtn", "TutorialBtn", "GoogleBtn",
			"BackBtn", "AchievementsBtn", "LeaderBoardBtn", "PowerUpBtn", "CoinBtn", "CoinNoBtn");
		tSettings._MusicOnImageObj = SceneKit.Image("MusicOn", tButtons[0]).gameObject;
		tSettings._SFXOnImageObj = SceneKit.Image("SFXOn", tButtons[1]).gameObject;
		tSettings._TutorialOnImageObj = SceneKit.Image("TutorialOn", tButtons[2]).gameObject;
		tSettings._googleSignOutImgObj = SceneKit.Image("GoogleSignOut", tButtons[3]).gameObject;
		tSettings._CoinText = SceneKit.Text("CoinText", tObj);
		tScreens.Add(tObj);

		// SettingsScreen here is the component type named as a generic argument, not the static
		// SettingsScreen() method of this class.
		SettingsScreen tPlain = SceneKit.Screen<SettingsScreen>("SettingsScreen", tRoot);
		SceneKit.ItemButtons(tPlain.gameObject, tPlain, "MusicBtn", "SoundBtn", "BackBtn");
		tScreens.Add(tPlain.gameObject);

		StoreScreenUIItemsManager tStore = SceneKit.Screen<StoreScreenUIItemsManager>("StoreScreenUIItemsManager", tRoot);
		tStore._CoinText = SceneKit.Text("CoinText", tStore.gameObject);
		// Here the six packs are plain ItemButtons, with no title or price texts.
		SceneKit.ItemButtons(tStore.gameObject, tStore, "100Button", "200Button", "300Button", "400Button", "500Button",
			"600Button", "BackBtn", "FreeCoinsBtn", "WatchVideoBtn", "CoinNoBtn", "SettingsBtn", "AchievementsBtn",
			"LeaderBoardBtn", "PowerUpBtn");
		tScreens.Add(tStore.gameObject);

		UpgradesItemsManager tUpgrades = SceneKit.Screen<UpgradesItemsManager>("UpgradesScreenUIItemsManager", tRoot);
		tObj = tUpgrades.gameObject;
		string[] tNames = { "2XButton", "ButterflyButton", "InvisibleButton", "ShoesButton", "TreasureButton", "WingsButton" };
		tUpgrades._UpgradeValueClasses = new UpgradeValuesClass[tNames.Length];
		for (int i = 0; i < tNames.Length; i++)
		{
			// Passing false builds each row's button with SceneKit.Button rather than as an
			// ItemButton.
			tUpgrades._UpgradeValueClasses[i] = Upgrade(tObj, tNames[i], i < 4 ? pMaxLevel : 0, false);
			// Because these buttons are not ItemButtons, each one gets a ClickToItemsManager
			// pointing back at this screen.
			tUpgrades._UpgradeValueClasses[i].UpgradableItemButton.gameObject.AddComponent<ClickToItemsManager>()._Manager = tUpgrades;
		}
		tUpgrades._CoinText = SceneKit.Text("CoinText", tObj);
		tUpgrades._HeadStartCountsText = SceneKit.Text("HeadStartCountsText", tObj);
		tUpgrades._HeadStartRemainigText = SceneKit.Text("HeadStartRemainingText", tObj);
		tUpgrades._WingsCountText = SceneKit.Text("WingsCountText", tObj);
		tUpgrades._WingsRemainingText = SceneKit.Text("WingsRemainingText", tObj);
		SceneKit.ItemButtons(tObj, tUpgrades, "BackBtn", "SettingsBtn", "AchievementsBtn", "LeaderBoardBtn", "CoinBtn",
			"CoinNoBtn", "WatchVideoBtn");
		tScreens.Add(tObj);

		FreeSpinUIItemManager tSpin = SceneKit.Screen<FreeSpinUIItemManager>("FreeSpinUIItemsMangaer", tRoot);
		tObj = tSpin.gameObject;
		FreeSpinParts(tObj, out tSpin._PanelScrolling10, out tSpin._SpinBonus, out tSpin._BonusTimer);
		tSpin._NumberOfSpinsLeft = SceneKit.Text("NumberOfSpinsLeft", tObj);
		tSpin._CoinText = SceneKit.Text("CoinText", tObj);
		// Element 0 of the returned list is SpinNowBtn.
		tSpin._SpinNowBtn = SceneKit.ItemButtons(tObj, tSpin, "SpinNowBtn", "BackBtn", "CoinBtn", "EarnSpinBtn")[0].GetComponent<Button>();
		tScreens.Add(tObj);

		MissionsItemsManager tMissions = SceneKit.Screen<MissionsItemsManager>("MissionsScreenUIItemsManager", tRoot);
		tObj = tMissions.gameObject;
		tMissions._AchievementStatus = new AchievementStatus[3];
		tMissions._Missions = new Text[3];
		tMissions._SkipButtonArr = new Button[3];
		tMissions._TickImageObj = new GameObject[3];
		// This version keeps no price texts, unlike MissionsScreen's _ValueText.
		for (int i = 0; i < 3; i++)
		{
			tMissions._Missions[i] = SceneKit.Text("Mission" + (i + 1), tObj);
			tMissions._SkipButtonArr[i] = SceneKit.ItemButton("AchievementBtn" + (i + 1), tObj, tMissions);
			tMissions._TickImageObj[i] = SceneKit.Image("Tick" + (i + 1), tObj).gameObject;
		}
		tMissions.MissionMultiplierText = SceneKit.Text("MissionMultiplierText", tObj);
		tMissions._CoinText = SceneKit.Text("CoinText", tObj);
		tMissions._RewardText = SceneKit.Text("RewardText", tObj);
		SceneKit.ItemButtons(tObj, tMissions, "BackBtn", "CoinNoBtn", "SettingsBtn", "AchievementsBtn", "LeaderBoardBtn",
			"PowerUpBtn", "CoinBtn");
		tScreens.Add(tObj);

		LeaderBoardUIItemsManager tBoard = SceneKit.Screen<LeaderBoardUIItemsManager>("LeaderBoardUIItemsManager", tRoot);
		tObj = tBoard.gameObject;
		tBoard._CoinText = SceneKit.Text("CoinText", tObj);
		tBoard._FriendsContent = SceneKit.Ui("FriendsContent", tObj);
		tBoard._GlobalContent = SceneKit.Ui("GlobalContent", tObj);
		tBoard._SignIntoGoogleObj = SceneKit.Ui("SignIntoGoogle", tObj);
		// The sign-in button lives inside its panel, so it hides along with _SignIntoGoogleObj.
		SceneKit.ItemButton("SignIntoGoogleBtn", tBoard._SignIntoGoogleObj, tBoard);
		GameObject[] tTabs = SceneKit.ItemButtons(tObj, tBoard, "FriendsBtn", "GlobalBtn", "BackBtn", "FreeCoinsBtn",
			"CoinNoBtn", "SettingsBtn", "AchievementsBtn", "LeaderBoardBtn", "PowerUpBtn", "CoinBtn");
		// tTabs[0] is FriendsBtn and tTabs[1] is GlobalBtn; the tab images go inside them.
		tBoard._FriendsImage = SceneKit.Image("FriendsImage", tTabs[0]).gameObject;
		tBoard._GlobalImage = SceneKit.Image("GlobalImage", tTabs[1]).gameObject;
		tScreens.Add(tObj);

		foreach (GameObject tScreen in tScreens)
		{
			// Every screen is deactivated only after all of them are built.
			tScreen.SetActive(false);
		}
		// UIScreens keeps the order in which the screens were added, starting with the main menu
		// and ending with the leaderboard.
		tManager.UIScreens = tScreens.ToArray();
	}
	#endregion

	#region Parts
	// A badge (an image with a count text), such as the upgrades-available sign.
	static GameObject Badge(string pName, GameObject pParent, out Text pText)
	{
		GameObject tBadge = SceneKit.Image(pName, pParent).gameObject;
		// The text is a child of the badge image and named from it, so "UpdatesAvailable" gives
		// "UpdatesAvailableText".
		pText = SceneKit.Text(pName + "Text", tBadge);
		return tBadge;
	}

	// The four characters of the carousel (CharacterScrolling on pParent), buttons "Character0" ..
	// "Character3" side by side in its "Content" page strip, each holding its girl (GirlMainMenu with
	// an Animator); only the first is unlocked. GUIItem buttons when pItems is null, else buttons of
	// that ItemsManager.
	static CharacterScrolling Characters(GameObject pParent, ItemsManager pItems)
	{
		// CharacterScrolling goes on the parent itself, while the buttons go into a new "Content"
		// child. That child is the object the callers' ScrollSnap moves.
		CharacterScrolling tScrolling = pParent.AddComponent<CharacterScrolling>();
		GameObject tContent = SceneKit.Ui("Content", pParent);
		tScrolling.Character = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// A null pItems gives GuiButtons; otherwise the buttons belong to that ItemsManager.
			GameObject tButton = pItems == null ? SceneKit.GuiButton("Character" + i, tContent).gameObject
				: SceneKit.ItemButton("Character" + i, tContent, pItems).gameObject;
			tButton.AddComponent<Animator>();
			// Buttons are 400 apart: x = 0, 400, 800 and 1200.
			tButton.transform.localPosition = new Vector3(i * 400f, 0f, 0f);
			GameObject tGirl = SceneKit.Obj("Girl" + i, tButton);
			tGirl.AddComponent<Animator>();
			GirlMainMenu tGirlMenu = tGirl.AddComponent<GirlMainMenu>();
			// Each girl's _Player is its own object, which also holds the Animator added just
			// above.
			tGirlMenu._Player = tGirl;
			// Only index 0 is unlocked; the other three start locked.
			tGirlMenu._CharacterStatus = i == 0 ? CharacterLockStatus.eUnLocked : CharacterLockStatus.eLocked;
			tScrolling.Character[i] = tButton;
		}
		return tScrolling;
	}

	// One upgrade row: its button (pName, holding "Image" and the price text) and pLevels level images.
	static UpgradeValuesClass Upgrade(GameObject pParent, string pName, int pLevels, bool pGuiItem)
	{
		// UpgradeValuesClass is created with new and filled field by field, not added as a
		// component.
		UpgradeValuesClass tRow = new UpgradeValuesClass();
		tRow.UpgradableItemButton = pGuiItem ? SceneKit.GuiButton(pName, pParent).GetComponent<Button>()
			: SceneKit.Button(pName, pParent);
		GameObject tButton = tRow.UpgradableItemButton.gameObject;
		SceneKit.Image("Image", tButton);
		tRow.UpgradableItemButtonText = SceneKit.Text(pName + "Price", tButton);
		// With pLevels 0 the array is empty rather than null.
		tRow.UpgradeImages = new Image[pLevels];
		for (int i = 0; i < pLevels; i++)
		{
			// Level images are parented to pParent, beside the button rather than inside it, and
			// named like "2XButtonLevel0".
			tRow.UpgradeImages[i] = SceneKit.Image(pName + "Level" + i, pParent);
		}
		return tRow;
	}

	// The wheel (UVSpin on a renderer, five prizes), its scrolling strip and the free-spin timer.
	static void FreeSpinParts(GameObject pRoot, out PanelScrolling10 pScrolling, out UVSpin pSpin, out BonusTimer pTimer)
	{
		GameObject tWheel = SceneKit.Obj("SpinWheel", pRoot);
		tWheel.AddComponent<MeshRenderer>();
		pSpin = tWheel.AddComponent<UVSpin>();
		// Five prizes, matching the five FreeSpinItem images on both spin screens.
		pSpin._NumberOfItems = 5;
		// The ease curve is linear from (0, 0) to (1, 1).
		pSpin._EaseCurve = AnimationCurve.Linear(0, 0, 1, 1);
		pScrolling = SceneKit.Ui("SpinStrip", pRoot).AddComponent<PanelScrolling10>();
		pScrolling.ContentRect = SceneKit.Ui("Content", pScrolling.gameObject).GetComponent<RectTransform>();
		// Eleven strip positions, 150 apart downward: 0, −150, … down to −1500.
		pScrolling._positionArr = new float[11];
		for (int i = 0; i < pScrolling._positionArr.Length; i++)
		{
			pScrolling._positionArr[i] = -150f * i;
		}
		pTimer = SceneKit.Add<BonusTimer>("BonusTimer", pRoot);
		// The timer text is a child of the BonusTimer's own object.
		pTimer._Text = SceneKit.Text("BonusTimerText", pTimer.gameObject);
	}
	#endregion
}
