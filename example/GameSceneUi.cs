/*
 * The screens of "GameScene" (GameScene.Build calls Build after the player and the camera):
 * - "GamePlayScreens" (myScreenManager 0): the HUD "GamePlayUIItemsManager" (GamePlayItemsManager,
 *   open from the start) and "GameOverUIItemsManager" (GameOverItemsManager);
 * - "PopUpScreens" (myScreenManager 1): TutorialUIItemsManager, PauseScreenManager (PauseItemsManager),
 *   ReviveScreenManager and MissionCompletePopUp;
 * - ScreemManagersHandler listing both; RuntimeMissionsHandler;
 * - "ScreenManager_New" (ScreenManager) with the GUIItemsManager screens: MisssionComplete
 *   (MissionCompelteManager) and the alternative PauseMenuManager, ReviveMenuManager,
 *   TutorialMenuManager and GameOverMenuManager, named as the ItemsManager screens they stand for
 *   (GameOverMenuManager records "GameOverUIItemsManager" as its page; the menu screens go back
 *   to it by that name), plus the menu's store, upgrades and free spin screens, which the game
 *   over and revive screens load.
 * Buttons carry the names the screens' OnSelectedEvent handles.
 */
using UnityEngine;
using UnityEngine.UI;

public static class GameSceneUi
{
	public static void Build(Player pPlayer)
	{
		// Awake order: the handler first (the HUD's OnEnable loads the tutorial screen through it);
		// Update order: the HUD before the pause screen (Escape there resumes, on the HUD it pauses).
		ScreemManagersHandler tHandler = SceneKit.Obj("ScreemManagersHandler").AddComponent<ScreemManagersHandler>();
		myScreenManager tGamePlay = SceneKit.Obj("GamePlayScreens").AddComponent<myScreenManager>();
		GamePlayItemsManager tHud = Hud(tGamePlay.gameObject, pPlayer);
		tHud._ScreenManager = tGamePlay;
		tGamePlay.UIScreens = new GameObject[] { tHud.gameObject, GameOverScreen(tGamePlay.gameObject) };

		myScreenManager tPopUps = SceneKit.Obj("PopUpScreens").AddComponent<myScreenManager>();
		tHud._TutorialManager = TutorialScreen(tPopUps.gameObject, pPlayer);
		tPopUps.UIScreens = new GameObject[] { tHud._TutorialManager.gameObject, PauseScreen(tPopUps.gameObject),
			ReviveScreen(tPopUps.gameObject), MissionPopUp(tPopUps.gameObject) };
		tHandler._ScreenManagers = new myScreenManager[] { tGamePlay, tPopUps };

		RuntimeMissionsHandler tMissions = SceneKit.Obj("RuntimeMissionsHandler").AddComponent<RuntimeMissionsHandler>();
		tMissions._ObjectiveDetails = new string[3];

		ScreenManager tScreens = SceneKit.Obj("ScreenManager_New").AddComponent<ScreenManager>();
		tScreens._Screens = SceneKit.Prefab(() => new GameObject[] {
			MissionComplete(), PauseMenu(), ReviveMenu(), TutorialMenu(), GameOverMenu(),
			MainMenuScene.StoreScreen(), MainMenuScene.UpgradesScreen(UpgradeManager.Instance._MaxUpgradeLvl), MainMenuScene.FreeSpinScreen() });
	}

	static GameObject Inactive(GameObject pObj)
	{
		pObj.SetActive(false);
		return pObj;
	}

	#region myScreenManager screens
	static GamePlayItemsManager Hud(GameObject pParent, Player pPlayer)
	{
		GamePlayItemsManager tM = SceneKit.Screen<GamePlayItemsManager>("GamePlayUIItemsManager", pParent);
		GameObject tRoot = tM.gameObject;
		tM._Player = pPlayer;
		tM._Sensitivity = 10f;
		tM._ScoreText = SceneKit.Text("ScoreText", tRoot, "0");
		tM._CoinBGobj = Inactive(SceneKit.Image("CoinBG", tRoot).gameObject);
		tM._CoinText = SceneKit.Text("CoinText", tM._CoinBGobj, "0");
		tM._PauseButton = SceneKit.ItemButton("PauseBtn", tRoot, tM);

		// The running power-up's slider with its six icons (2X, butterfly, invincible, double jump,
		// treasure, wings: the order SetPowerUpActive uses).
		tM._PowerUpSlider = SceneKit.Add<Slider>("PowerUpSlider", tRoot);
		tM._PowerUpSlider.gameObject.SetActive(false);
		tM._SliderImage = new Image[6];
		string[] tIcons = { "Icon2X", "IconButterfly", "IconInvincible", "IconDoubleJump", "IconTreasure", "IconWings" };
		for (int i = 0; i < 6; i++)
		{
			tM._SliderImage[i] = SceneKit.Image(tIcons[i], tM._PowerUpSlider.gameObject);
		}

		// Head start and wings offered at the start (hidden after 5 s), then the wings count.
		tM._PowerUpPanel = SceneKit.Ui("PowerUpPanel", tRoot);
		tM._HeadStartButtonObj = SceneKit.Ui("HeadStartPanel", tM._PowerUpPanel);
		GameObject tHeadStart = SceneKit.ItemButton("HeadStart", tM._HeadStartButtonObj, tM).gameObject;
		tM._HeadStartValue = SceneKit.Text("HeadStartValue", tHeadStart);
		tM._HeadStartText = SceneKit.Text("HeadStartCount", tHeadStart);
		SceneKit.ItemButton("HeadStartBtn", tM._HeadStartButtonObj, tM);
		tM._WingsButtonObj = SceneKit.Ui("WingsPanel", tM._PowerUpPanel);
		GameObject tWings = SceneKit.ItemButton("Wings", tM._WingsButtonObj, tM).gameObject;
		tM._WingsValue = SceneKit.Text("WingsValue", tWings);
		tM._WingsCountText = SceneKit.Text("WingsCount", tWings);
		tM._WingsCountObj = SceneKit.Ui("WingsCountPanel", tRoot);
		tM._WingsCountObjText = SceneKit.Text("WingsCountText", tM._WingsCountObj);
		SceneKit.ItemButton("WingsBtn", tM._WingsCountObj, tM);
		return tM;
	}

	// The hints, by TutorialImages index: swipe up, down, right, left (a hand that stops time until
	// that move), double tap for wings (stops time until a double tap), collect flies (a text fading).
	static TutorialUIItemsManager TutorialScreen(GameObject pParent, Player pPlayer)
	{
		TutorialUIItemsManager tM = SceneKit.Screen<TutorialUIItemsManager>("TutorialUIItemsManager", pParent);
		GameObject tRoot = Inactive(tM.gameObject);
		tM._TutorialImagesArr = new GameObject[6];
		string[] tNames = { "SwipeUp", "SwipeDown", "SwipeRight", "SwipeLeft" };
		HandDirection[] tDirections = { HandDirection.eUp, HandDirection.eDown, HandDirection.eRight, HandDirection.eLeft };
		for (int i = 0; i < 4; i++)
		{
			GameObject tImage = tM._TutorialImagesArr[i] = Inactive(SceneKit.Image(tNames[i], tRoot).gameObject);
			SceneKit.Text("Text", tImage, tNames[i].Replace("Swipe", "swipe ").ToLower());
			SwipeAnimation tHand = SceneKit.Image("Hand", tImage).gameObject.AddComponent<SwipeAnimation>();
			tHand._handDirection = tDirections[i];
			tHand._myTransform = tHand.GetComponent<RectTransform>();
			tHand._AnimCurveShake = AnimationCurve.Linear(0f, 0f, 1f, 1f);
		}
		GameObject tDoubleTap = tM._TutorialImagesArr[4] = Inactive(SceneKit.Image("DoubleTap", tRoot).gameObject);
		SceneKit.Text("Text", tDoubleTap, "double tap for wings");
		DoubleTapInput tInput = tDoubleTap.AddComponent<DoubleTapInput>();
		tInput._Player = pPlayer;
		tInput._Sensitivity = 10f;
		GameObject tFlies = tM._TutorialImagesArr[5] = Inactive(SceneKit.Image("CollectFlies", tRoot).gameObject);
		SceneKit.Text("Text", tFlies, "collect the fireflies").gameObject.AddComponent<TextFadeAnimation>();
		return tM;
	}

	static GameObject PauseScreen(GameObject pParent)
	{
		PauseItemsManager tM = SceneKit.Screen<PauseItemsManager>("PauseScreenManager", pParent);
		SceneKit.Text("Title", tM.gameObject, "PAUSED");
		SceneKit.ItemButtons(tM.gameObject, tM, "ResumeBtn", "MenuBtn", "ReplayBtn");
		// The HUD stops time as it opens this screen, and GUIAnimator runs on game time: the items
		// enter at once and leave sliding, once Resume has started time again.
		SceneKit.SlideTimes(tM.gameObject, 0f, 0.3f);
		return Inactive(tM.gameObject);
	}

	static GameObject ReviveScreen(GameObject pParent)
	{
		ReviveScreenManager tM = SceneKit.Screen<ReviveScreenManager>("ReviveScreenManager", pParent);
		GameObject tRoot = tM.gameObject;
		tM._NumberOfCoinstoDeduct = InGameConditions.Instance._CoinsForRevive;
		tM._CountDownText = SceneKit.Text("CountDownText", tRoot, "10");
		tM._InformationText = SceneKit.Text("InformationText", tRoot);
		tM._CountDownSlider = SceneKit.Add<Slider>("CountDownSlider", tRoot);
		SceneKit.Text("SpendText", tRoot, "revive for " + tM._NumberOfCoinstoDeduct + " coins");
		SceneKit.ItemButtons(tRoot, tM, "SpendBtn", "WatchVideoBtn", "SkipBtn");
		// Once its count has run out, the screen's Update closes it again each frame until it is
		// gone: the items leave at once.
		SceneKit.SlideTimes(tRoot, 0.3f, 0f);
		return Inactive(tRoot);
	}

	static GameObject MissionPopUp(GameObject pParent)
	{
		MissionCompletePopUp tM = SceneKit.Screen<MissionCompletePopUp>("MissionCompletePopUp", pParent);
		tM._MissionName = SceneKit.Text("MissionName", tM.gameObject, "MISSION COMPLETE");
		tM.MissionExplanation = SceneKit.Text("MissionExplanation", tM.gameObject);
		return Inactive(tM.gameObject);
	}

	static GameObject GameOverScreen(GameObject pParent)
	{
		GameOverItemsManager tM = SceneKit.Screen<GameOverItemsManager>("GameOverUIItemsManager", pParent);
		GameObject tRoot = tM.gameObject;
		tM._CharacterArr = Characters(tRoot);
		tM.mScoreText = SceneKit.Text("RunCoinsText", tRoot);
		tM._CoinText = SceneKit.Text("TotalCoinText", tRoot);

		GameObject tLocal = SceneKit.Ui("LocalBoard", tRoot);
		tM._lCurrentScoreText = SceneKit.Text("CurrentScoreText", tLocal);
		tM._lYourScoreText = SceneKit.Text("YourScoreText", tLocal);
		tM._lTopScoreText = SceneKit.Text("TopScoreText", tLocal);
		tM._LocalScoreSlider = SceneKit.Add<Slider>("LocalScoreSlider", tLocal);
		tM.HighScoreText = new Text[4];
		for (int i = 0; i < 4; i++)
		{
			tM.HighScoreText[i] = SceneKit.Text("HighScoreText" + i, tLocal);
		}
		tM._YourImage = SceneKit.Add<RawImage>("YourImage", tLocal);
		tM._FriendsImage = SceneKit.Add<RawImage>("FriendsImage", tLocal);
		tM._TopScorerImage = SceneKit.Add<RawImage>("TopScorerImage", tLocal);
		tM._DefaultImageTexture = new Texture2D(1, 1);

		// The leaderboard (signed out here: the sign-in offer shows).
		GameObject tBoard = SceneKit.Ui("LeaderBoard", tRoot);
		tM._FriendsContent = SceneKit.Ui("FriendsContent", tBoard);
		tM._GlobalContent = SceneKit.Ui("GlobalContent", tBoard);
		tM._gCurrentScoreText = SceneKit.Text("GlobalCurrentScoreText", tM._GlobalContent);
		tM._gYourScoreText = SceneKit.Text("GlobalYourScoreText", tM._GlobalContent);
		tM._gFriendsHighScore = SceneKit.Text("FriendsHighScore", tM._GlobalContent);
		tM._GlobalHighScoreText = SceneKit.Text("GlobalHighScoreText", tM._GlobalContent);
		tM._GlobalScoreSlider1 = SceneKit.Add<Slider>("GlobalScoreSlider1", tM._GlobalContent);
		tM._GlobalScoreSlider2 = SceneKit.Add<Slider>("GlobalScoreSlider2", tM._GlobalContent);
		tM._GoogleSignInObj = SceneKit.Ui("GoogleSignIn", tBoard);
		tM._PreLoginText = SceneKit.Text("PreLoginText", tM._GoogleSignInObj, "sign in to see your friends' scores");
		SceneKit.ItemButton("GoogleBtn", tM._GoogleSignInObj, tM);
		tM._FriendButton = SceneKit.ItemButton("FriendsBtn", tBoard, tM);
		tM._FriendsBtnImg = SceneKit.Image("FriendsBtnImg", tM._FriendButton.gameObject).gameObject;
		tM._GlobalButton = SceneKit.ItemButton("GlobalBtn", tBoard, tM);
		tM._GlobalBtnImg = SceneKit.Image("GlobalBtnImg", tM._GlobalButton.gameObject).gameObject;

		tM._DailySpinObjs = new GameObject[] { SceneKit.Ui("DailySpin0", tRoot), SceneKit.Ui("DailySpin1", tRoot) };
		SceneKit.ItemButton("SpinBtn", tM._DailySpinObjs[0], tM);
		SceneKit.ItemButton("WatchVideoBtn", tM._DailySpinObjs[1], tM);
		SceneKit.ItemButtons(tRoot, tM, "RetryBtn", "HomeBtn", "CoinNoBtn", "PowerUpBtn", "CoinBtn", "AchievementsBtn");
		return Inactive(tRoot);
	}

	// Images of the four characters (the screens show the chosen one).
	static GameObject[] Characters(GameObject pParent)
	{
		GameObject tRoot = SceneKit.Ui("Characters", pParent);
		GameObject[] tChars = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			tChars[i] = SceneKit.Image("Character" + i, tRoot).gameObject;
		}
		return tChars;
	}
	#endregion

	#region ScreenManager screens (prefabs)
	static GameObject MissionComplete()
	{
		MissionCompelteManager tM = SceneKit.Screen<MissionCompelteManager>("MisssionComplete");
		tM._MissionName = SceneKit.Text("MissionName", tM.gameObject, "MISSION COMPLETE");
		tM.MissionExplanation = SceneKit.Text("MissionExplanation", tM.gameObject);
		return tM.gameObject;
	}

	static GameObject PauseMenu()
	{
		PauseMenuManager tM = SceneKit.Screen<PauseMenuManager>("PauseScreenManager");
		SceneKit.Text("Title", tM.gameObject, "PAUSED");
		SceneKit.GuiButtons(tM.gameObject, "ResumeBtn", "MenuBtn", "ReplayBtn");
		return tM.gameObject;
	}

	static GameObject ReviveMenu()
	{
		ReviveMenuManager tM = SceneKit.Screen<ReviveMenuManager>("ReviveScreenManager");
		GameObject tRoot = tM.gameObject;
		tM._CountDownText = SceneKit.Text("CountDownText", tRoot, "10");
		tM._InformationText = SceneKit.Text("InformationText", tRoot);
		tM._ReviveCoinText = SceneKit.Text("ReviveCoinText", tRoot);
		tM._CountDownSlider = SceneKit.Add<Slider>("CountDownSlider", tRoot);
		GameObject[] tButtons = SceneKit.GuiButtons(tRoot, "SpendBtn", "WatchVideoBtn", "SkipBtn");
		tM._WatchVideo = tButtons[1];
		return tRoot;
	}

	static GameObject TutorialMenu()
	{
		TutorialMenuManager tM = SceneKit.Screen<TutorialMenuManager>("TutorialUIItemsManager");
		string[] tNames = { "SwipeUp", "SwipeDown", "SwipeRight", "SwipeLeft", "PowerUp", "CollectFlies" };
		tM._TutorialImagesArr = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			tM._TutorialImagesArr[i] = Inactive(SceneKit.Image(tNames[i], tM.gameObject).gameObject);
		}
		return tM.gameObject;
	}

	static GameObject GameOverMenu()
	{
		GameOverMenuManager tM = SceneKit.Screen<GameOverMenuManager>("GameOverUIItemsManager");
		GameObject tRoot = tM.gameObject;
		tM._CharacterArr = Characters(tRoot);
		tM._CurScoreTitleText = SceneKit.Text("CurScoreTitleText", tRoot, "Score");
		tM._CurScoreText = SceneKit.Text("CurScoreText", tRoot);
		tM._HighScoreText = SceneKit.Text("HighScoreText", tRoot);
		tM._TotalCoinText = SceneKit.Text("TotalCoinText", tRoot);
		tM._CurCoinText = SceneKit.Text("CurCoinText", tRoot);
		tM._HiScoreSlider = SceneKit.Add<Slider>("HiScoreSlider", tRoot);
		tM._CurScoreSlider = SceneKit.Add<Slider>("CurScoreSlider", tRoot);
		tM._NewHighScoreEffect = SceneKit.Particles("NewHighScoreEffect", tRoot);
		tM._MessageText = SceneKit.Text("MessageText", tRoot);
		tM.HighScoreText = new Text[4];
		for (int i = 0; i < 4; i++)
		{
			tM.HighScoreText[i] = SceneKit.Text("HighScoreText" + i, tRoot);
		}

		// The leaderboard: friends and global toggles, signed out.
		tM.LeaderBoardForIOS = SceneKit.Ui("LeaderBoard", tRoot);
		tM._LeaderBoardForAndroid = SceneKit.Ui("LeaderBoardForAndroid", tRoot);
		tM._FriendsContent = SceneKit.Ui("FriendsContent", tM.LeaderBoardForIOS);
		tM._GlobalContent = SceneKit.Ui("GlobalContent", tM.LeaderBoardForIOS);
		tM._GoogleLogInContent = SceneKit.Ui("GoogleLogInContent", tM.LeaderBoardForIOS);
		tM._PreLoginText = SceneKit.Text("PreLoginText", tM._GoogleLogInContent, "sign in to see your friends' scores");
		SceneKit.GuiButton("GoogleBtn", tM._GoogleLogInContent);
		tM._GoogleLoggedInContent = Inactive(SceneKit.Ui("GoogleLoggedInContent", tM.LeaderBoardForIOS));
		tM._FriendsBtnImg = SceneKit.GuiToggle("FriendsBtn", tM.LeaderBoardForIOS, true).gameObject;
		tM._GlobalBtnImg = SceneKit.GuiToggle("GlobalBtn", tM.LeaderBoardForIOS).gameObject;
		tM._DefaultDPTexture = new Texture2D(1, 1);

		// The offers, paged: a spin, the upgrades available, and videos for coins.
		GameObject tPages = SceneKit.Ui("Options", tRoot);
		tM._OptionsObject = new GameObject[3];
		tM._OptionsObject[0] = SceneKit.Ui("SpinOption", tPages);
		SceneKit.GuiButtons(tM._OptionsObject[0], "SpinBtn", "WatchVideo_EarnSpin");
		tM._OptionsObject[1] = SceneKit.Ui("UpgradeOption", tPages);
		SceneKit.GuiButton("GoBtn", tM._OptionsObject[1]);
		tM._UpdatesAvailableObj = SceneKit.Ui("UpdatesAvailable", tM._OptionsObject[1]);
		tM._UpdatesAvailableText = SceneKit.Text("UpdatesAvailableText", tM._UpdatesAvailableObj);
		tM._OptionsObject[2] = SceneKit.Ui("VideoOption", tPages);
		SceneKit.GuiButtons(tM._OptionsObject[2], "WatchVideo_FreeCoins", "InstallAppBtn", "MoreGames");
		tM._VideoAdDoubleCoins = SceneKit.GuiButton("WatchVideo_DoubleCoins", tRoot).gameObject;
		tM._DoubleCoinsText = SceneKit.Text("DoubleCoinsText", tRoot, "watch a video for 2X coins in the next run");
		tM._ScrollSnap = tPages.AddComponent<ScrollSnap>();
		tM._ScrollSnap._Content = tPages.GetComponent<RectTransform>();

		SceneKit.GuiButtons(tRoot, "RetryBtn", "HomeBtn", "CoinNoBtn", "CoinBtn", "PowerUpBtn", "LeftTap", "RightTap");
		return tRoot;
	}
	#endregion
}
