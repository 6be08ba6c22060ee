// The alternative screens, opened by the example's open command.
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test here begins from a new game through Harness and ends by asserting that the engine
/// recorded no exceptions. Each test also sets mCommands before it calls Open or Click.
/// </summary>
public class AlternativeScreenTests
{
	/// <summary>
	/// This field is set at the start of each test, by Harness.StartGame or by InGame. Open and
	/// Click both use it, so neither may run before it is assigned.
	/// </summary>
	Commands mCommands;

	// Opens the screen by the example's command (once one leaving is gone); it enters and settles.
	T Open<T>() where T : Component
	{
		// Before typing the command, this waits for any live screen of the same type to finish
		// animating, for example one that is still leaving. Settled is true at once when no such
		// screen exists. If the screen is still animating after 20 steps, the test fails here
		// rather than typing into a transition.
		Assert.True(Harness.RunUntil(Settled<T>, 20));
		// The command runner answers with an empty string on success. Any other answer, such as an
		// unknown screen name, fails the assertion and shows that answer as the mismatch.
		Assert.Equal("", mCommands.Run("open " + typeof(T).Name));
		// The second wait lets the newly opened screen finish its entry animation, so callers get
		// a screen that already takes clicks.
		Assert.True(Harness.RunUntil(Settled<T>, 20));
		return Harness.Live<T>();
	}

	// Whether no screen T is live or it has entered.
	static bool Settled<T>() where T : Component
	{
		T tScreen = Harness.Live<T>();
		// A missing screen counts as settled. This is what lets the first wait in Open pass
		// straight through when nothing of type T is open yet.
		return tScreen == null || !SceneKit.Animating(tScreen.transform);
	}

	// Clicks the buttons in turn.
	void Click(params string[] pNames)
	{
		// The buttons are clicked in the order given, and the test stops at the first click whose
		// answer is not empty.
		foreach (string tName in pNames) Assert.Equal("", mCommands.Run("click " + tName));
	}

	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a key that was never set, so an unset preference reads as 0
	/// here.
	/// </summary>
	static int Pref(string pKey) { return PlayerPrefs.GetInt(pKey); }

	#region Main menu: AltScreenManager
	[Fact]
	public void MenuItemsManagerShowsTheCharacterAndItsRunsAndPlays()
	{
		mCommands = Harness.StartGame();
		MenuItemsManager tMenu = Open<MenuItemsManager>();
		// A fresh game starts with 100 coins and no updates available.
		Assert.True(tMenu._CoinText.text == "100" && tMenu._UpdatesAvailableText.text == "0");
		Click("WatchVideoBtn");
		// The video reward adds 20 coins: 100 + 20 = 120. It shows both in the label and in the
		// saved total.
		Assert.True(tMenu._CoinText.text == "120" && Pref(CommonData._TotalCoins) == 120);
		// A swipe and the character buttons choose the character through the carousel (ScrollSnap).
		PlayerPrefs.SetInt("RemainingTries2", 3);
		// A leftward drag from x 640 to x 400 moves the carousel one page, to character 1, which
		// has no runs saved.
		Assert.Equal("", mCommands.Run("swipe 640 200 400 200"));
		Assert.True(Pref("CharacterSelected") == 1 && tMenu._RemainingTriesText.text == "0 RUNS");
		Click("Character2");
		Assert.True(Pref("CharacterSelected") == 2 && tMenu._RemainingTriesText.text == "3 RUNS");
		// A locked character with no runs left offers the bonus play, which grants five runs.
		Click("Character1");
		// Clicking the character that is already selected keeps the carousel on page 1.
		Assert.True(Pref("CharacterSelected") == 1 && tMenu._ScrollSnap.CurrentPage == 1);
		// With no runs left, the video play button takes the place of the normal play button.
		Assert.True(tMenu.VideoPlayButton.gameObject.activeSelf && !tMenu.PlayButton.gameObject.activeSelf);
		Assert.Equal("0 RUNS", tMenu._RemainingTriesText.text);
		Click("BonusPlayBtn");
		// The bonus play writes 5 into RemainingTries1, updates the label and brings the normal
		// play button back.
		Assert.True(Pref("RemainingTries1") == 5 && tMenu._RemainingTriesText.text == "5 RUNS" && tMenu.PlayButton.gameObject.activeSelf);
		// The selection is set straight in the preferences, so PlayBtn starts a run with character
		// 0.
		PlayerPrefs.SetInt("CharacterSelected", 0);
		Click("PlayBtn");
		// The scene load gets a much larger bound (300) than the screen transitions do (20).
		Assert.True(Harness.RunUntil(() => Engine.LoadedSceneName == "GameScene", 300));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void SettingsScreensToggleSoundAndTutorialPrefs()
	{
		mCommands = Harness.StartGame();
		SettingsSCreenUIManager tSettings = Open<SettingsSCreenUIManager>();
		Assert.Equal("100", tSettings._CoinText.text);
		// On a fresh game, music, sound effects and the tutorial all start switched on.
		Assert.True(tSettings._MusicOnImageObj.activeSelf && tSettings._SFXOnImageObj.activeSelf && tSettings._TutorialOnImageObj.activeSelf);
		Click("MusicBtn", "SFXBtn", "TutorialBtn");
		// One click on each button turns it off. The two mute preferences become 1 and the
		// tutorial preference becomes 0.
		Assert.True(Pref(CommonData._BGVolume + "Mute") == 1 && Pref(CommonData._FXVolume + "Mute") == 1 && Pref(CommonData._Tutorial) == 0);
		Assert.True(CSoundManager.Instance.MusicPlayer.Mute && CSoundManager.Instance.SFXPlayer.Mute);
		// Every "on" image is hidden once its setting is off.
		Assert.False(tSettings._MusicOnImageObj.activeSelf || tSettings._SFXOnImageObj.activeSelf || tSettings._TutorialOnImageObj.activeSelf);
		Click("MusicBtn", "BackBtn");
		// A second click on MusicBtn turns music back on: the mute preference returns to 0 and the
		// music player is unmuted.
		Assert.True(Pref(CommonData._BGVolume + "Mute") == 0 && !CSoundManager.Instance.MusicPlayer.Mute);
		// Back hides the settings screen and leaves the main menu live.
		Assert.True(Harness.RunUntil(() => !tSettings.gameObject.activeSelf, 20) && Harness.Live<MenuItemsManager>() != null);
		// Opened again, it shows the saved states.
		tSettings = Open<SettingsSCreenUIManager>();
		// The reopened screen reads the saved preferences, so only music shows as on.
		Assert.True(tSettings._MusicOnImageObj.activeSelf && !tSettings._SFXOnImageObj.activeSelf && !tSettings._TutorialOnImageObj.activeSelf);

		// This second settings screen keeps its own MusicStatus and SoundStatus keys. It is opened
		// while the first one is still live.
		SettingsScreen tPlain = Open<SettingsScreen>();
		Click("MusicBtn", "SoundBtn");
		Assert.True(Pref("MusicStatus") == 1 && Pref("SoundStatus") == 1);
		Click("BackBtn");
		Assert.True(Harness.RunUntil(() => !tPlain.gameObject.activeSelf, 20));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void StoreScreenAddsEachPacksCoins()
	{
		mCommands = Harness.StartGame();
		StoreScreenUIItemsManager tStore = Open<StoreScreenUIItemsManager>();
		Assert.Equal("100", tStore._CoinText.text);
		// tCoins holds the expected total and is raised inside each assertion below: 1100, 3100,
		// 6100, 11100, 21100 and finally 41100.
		int tCoins = 100;
		int[] tPacks = { 1000, 2000, 3000, 5000, 10000, 20000 };
		for (int i = 0; i < 6; i++)
		{
			// The pack buttons are named by their position, 100Button through 600Button. Each one
			// must add the matching amount from tPacks.
			Click((i + 1) + "00Button");
			Assert.Equal(tCoins += tPacks[i], Pref(CommonData._TotalCoins));
		}
		Click("WatchVideoBtn");
		// The video adds 20 on top of all six packs, so the label reads 41120.
		Assert.Equal("" + (tCoins + 20), tStore._CoinText.text);
		// The achievements button leads from the store to the missions screen.
		Click("AchievementsBtn");
		Assert.NotNull(Harness.Live<MissionsItemsManager>());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void UpgradesScreenSellsLevelsHeadStartsAndWings()
	{
		mCommands = Harness.StartGame();
		// The preferences are written before the screen opens, because the screen reads them when
		// it opens. Shoes is saved at level 5.
		PlayerPrefs.SetInt(CommonData._TotalCoins, 500);
		PlayerPrefs.SetInt("Shoes", 5);
		UpgradesItemsManager tUpgrades = Open<UpgradesItemsManager>();
		UpgradeValuesClass t2X = tUpgrades._UpgradeValueClasses[0];
		// At level 0 the 2X upgrade costs 250 of the 500 coins.
		Assert.True(tUpgrades._CoinText.text == "500" && t2X.UpgradableItemButtonText.text == "250");
		Assert.False(tUpgrades._UpgradeValueClasses[3].UpgradableItemButton.gameObject.activeSelf);	// at the top level
		Click("2XButton");
		// Buying it leaves 500 - 250 = 250 coins and raises the shared UpgradeManager entry to
		// level 1.
		Assert.True(Pref(CommonData._TotalCoins) == 250 && UpgradeManager.Instance._Upgrade[0].UpGradeLevel == 1);
		// The next level is priced at 500, and the first level marker turns on.
		Assert.True(t2X.UpgradableItemButtonText.text == "500" && t2X.UpgradeImages[0].gameObject.activeSelf);
		Click("TreasureButton", "WingsButton");
		// The two purchases together cost 200 (250 to 50). Each raises its count by one, from the
		// default of 10 to 11.
		Assert.True(Pref(CommonData._TotalCoins) == 50 && Pref(CommonData._WingsCount) == 11 && Pref(CommonData._HeadStartCount) == 11);
		Assert.True(tUpgrades._HeadStartCountsText.text == "11" && tUpgrades._WingsRemainingText.text == "available magic wings : 11");
		// Too few coins: the store opens; leaving saves the levels.
		Click("ButterflyButton");
		Assert.True(Harness.RunUntil(() => !tUpgrades.gameObject.activeSelf, 20));
		Assert.True(Harness.Live<StoreScreenUIItemsManager>() != null && Pref("2X") == 1);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void FreeSpinScreenSpinsTheWheelForItsPrize()
	{
		mCommands = Harness.StartGame();
		FreeSpinUIItemManager tSpin = Open<FreeSpinUIItemManager>();
		// A fresh game starts with one free spin.
		Assert.Equal("REMAINING SPINS : 1", tSpin._NumberOfSpinsLeft.text);
		Material tWheel = tSpin._SpinBonus.GetComponent<Renderer>().material;
		float tTurned = tWheel.mainTextureOffset.x;
		Engine.RunFrames(50);
		// The harness runs 50 frames a second, so 50 frames are one second of idle turning.
		Assert.InRange(tWheel.mainTextureOffset.x - tTurned, 0.035f, 0.045f);		// the idle turn: 0.04 a second
		Click("SpinNowBtn");
		// Spinning uses up the only spin and locks the button until another is earned.
		Assert.True(Pref("NumberOfSpins") == 0 && !tSpin._SpinNowBtn.interactable);
		Engine.RunFrames(100);
		int tItem = tSpin._SpinBonus.GetSelectedItem();
		// The 100 frames are long enough for the wheel to stop. Items 0 to 2 add 100, 200 or 500
		// coins to the starting 100. Items 3 and 4 leave the coins at 100.
		Assert.Equal(new[] { 200, 300, 600, 100, 100 }[tItem], Pref(CommonData._TotalCoins));
		// Item 3 grants a head start and item 4 grants wings, each one above the default of 10.
		Assert.Equal(tItem == 3 ? 11 : 10, Pref(CommonData._HeadStartCount));
		Assert.Equal(tItem == 4 ? 11 : 10, Pref(CommonData._WingsCount));
		// The strip settles on the page the spin picked.
		PanelScrolling10 tStrip = tSpin._PanelScrolling10;
		// The page the strip is heading for is kept in a private field, so it is read through
		// reflection.
		object tPage = typeof(PanelScrolling10).GetField("miTargetPage", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(tStrip);
		// With 0 decimal places, the strip's x only has to match its page position after rounding.
		Assert.Equal(tStrip._positionArr[(int)tPage], tStrip.ContentRect.transform.localPosition.x, 0);
		Click("EarnSpinBtn");
		// Earning a spin restores the count to 1 and unlocks the button again.
		Assert.True(tSpin._NumberOfSpinsLeft.text == "REMAINING SPINS : 1" && tSpin._SpinNowBtn.interactable);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void MissionsScreenSkipsMissionsForCoins()
	{
		mCommands = Harness.StartGame();
		MissionsItemsManager tMissions = Open<MissionsItemsManager>();
		string tFirst = tMissions._Missions[0].text;
		// The first label shows the description of the first objective held by ObjectiveHandler.
		Assert.Equal(ObjectiveHandler.Instance.GetObjectives()[0]._Description, tFirst);
		// The reward shown is always one step above the current multiplier, here X2 at 1X.
		Assert.True(tMissions.MissionMultiplierText.text == "MULTIPLIER : 1X" && tMissions._RewardText.text == "X2");
		Click("AchievementBtn1");		// 100 coins: too few
		// The store replaces the missions screen, which is why that screen is opened again after
		// the coins are raised.
		Assert.NotNull(Harness.Live<StoreScreenUIItemsManager>());
		PlayerPrefs.SetInt(CommonData._TotalCoins, 1000);
		tMissions = Open<MissionsItemsManager>();
		Click("AchievementBtn1");
		// A skip costs 300, so 1000 coins leave 700. The skipped objective is then marked
		// completed and its tick is shown.
		Assert.True(Pref(CommonData._TotalCoins) == 700 && tMissions._CoinText.text == "700");
		Assert.True(ObjectiveHandler.Instance.GetObjectives()[0]._Completed && tMissions._TickImageObj[0].activeSelf);
		// All three skipped: the multiplier goes up and the next set is shown.
		Click("AchievementBtn2", "AchievementBtn3");
		// Two more skips cost 600, leaving 100 coins. With all three done, MultiplierCount rises
		// to 2.
		Assert.True(Pref(CommonData._TotalCoins) == 100 && Pref("MultiplierCount") == 2);
		Assert.True(tMissions.MissionMultiplierText.text == "MULTIPLIER : 2X" && tMissions._RewardText.text == "X3");
		// A new set of objectives replaces the first, so the first label changes and every skip
		// button shows again.
		Assert.NotEqual(tFirst, tMissions._Missions[0].text);
		Assert.True(tMissions._SkipButtonArr.All(b => b.gameObject.activeSelf));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void LeaderBoardScreenShowsCoinsAndNavigates()
	{
		mCommands = Harness.StartGame();
		LeaderBoardUIItemsManager tBoard = Open<LeaderBoardUIItemsManager>();
		Assert.Equal("100", tBoard._CoinText.text);
		// The sign-in click must answer without leaving the screen. The coin click then leaves for
		// the store.
		Click("SignIntoGoogleBtn", "CoinBtn");
		Assert.True(Harness.RunUntil(() => !tBoard.gameObject.activeSelf, 20) && Harness.Live<StoreScreenUIItemsManager>() != null);
		Open<LeaderBoardUIItemsManager>();
		Click("BackBtn");
		// Back from the leaderboard returns to the main menu.
		Assert.NotNull(Harness.Live<MenuItemsManager>());
		Assert.Empty(Engine.Exceptions);
	}
	#endregion

	#region Game scene
	// A run without the tutorial, just begun.
	void InGame()
	{
		// Harness.Play returns the command runner for a run that has just started.
		mCommands = Harness.Play(0);
	}

	[Fact]
	public void MissionPopUpShowsTheMissionForThreeSeconds()
	{
		InGame();
		// The detail text is set before the popup opens, and the popup shows it as its
		// explanation.
		RuntimeMissionsHandler.Instance._ObjectiveDetails[0] = "Jump 10 times";
		MissionCompletePopUp tPopUp = Open<MissionCompletePopUp>();
		Assert.True(tPopUp.MissionExplanation.text == "Jump 10 times" && RuntimeMissionsHandler.Instance._isEnabled);
		// 150 frames are three seconds at 50 frames a second. By then the popup has hidden itself
		// and switched the handler off.
		Engine.RunFrames(150);
		Assert.False(tPopUp.gameObject.activeSelf || RuntimeMissionsHandler.Instance._isEnabled);
		Engine.RunFrames(26);
		// The detail slot is cleared 26 frames after the popup has gone.
		Assert.Null(RuntimeMissionsHandler.Instance._ObjectiveDetails[0]);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void PauseMenuResumesReplaysOrGoesHome()
	{
		InGame();
		GamePlayItemsManager tHud = GamePlayItemsManager.Instance;
		Open<PauseMenuManager>();
		tHud._SubScreen = SubScreen.ePause;		// as the HUD's pause leaves it
		// Time is stopped by hand here, as a real pause would stop it, so the test can check that
		// leaving the menu starts time again.
		Time.timeScale = 0f;
		mCommands.Run("key Escape");
		// Escape closes the pause menu, resets the HUD's sub-screen to none and puts the time
		// scale back to 1.
		Assert.True(Harness.Live<PauseMenuManager>() == null && tHud._SubScreen == SubScreen.eNone && Time.timeScale == 1f);
		Open<PauseMenuManager>();
		Time.timeScale = 0f;
		Click("ResumeBtn");
		// Resume also moves the game state to Resume.
		Assert.True(Harness.Live<PauseMenuManager>() == null && Time.timeScale == 1f && GameHandler.Instance._State == eGameState.Resume);
		Open<PauseMenuManager>();
		Click("ReplayBtn");
		// Replay reloads GameScene and destroys the old HUD. Unity's overloaded == makes a
		// destroyed object equal null.
		Assert.True(Engine.LoadedSceneName == "GameScene" && tHud == null);
		GamePlayVariables._PlayerCoins = 30;
		Open<PauseMenuManager>();
		Click("MenuBtn");
		// Going to the menu adds the run's 30 coins to the saved 100, giving 130.
		Assert.True(Engine.LoadedSceneName == "MainMenu" && Pref(CommonData._TotalCoins) == 130);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ReviveMenuCountsDownAndRevivesForCoins()
	{
		InGame();
		// With two paid continues left, the revive price shows as 200. It is red because the 150
		// coins saved cannot cover it.
		CommonData._ContinuesReviveCount = 2;
		PlayerPrefs.SetInt(CommonData._TotalCoins, 150);
		PlayerPrefs.SetInt("HighScore0", 1000);
		GamePlayVariables._PlayerScore = 400;
		ReviveMenuManager tRevive = Open<ReviveMenuManager>();
		Assert.True(tRevive._ReviveCoinText.text == "200" && tRevive._ReviveCoinText.color == Color.red);
		// The gap to the best is 1000 - 400 = 600.
		Assert.Equal("just 600 away from beating your best", tRevive._InformationText.text);
		Assert.Equal(SubScreen.eRevive, GamePlayItemsManager.Instance._SubScreen);
		Engine.RunFrames(50);
		// After one second (50 frames) the countdown has gone from 10 to 9.
		Assert.Equal("9", tRevive._CountDownText.text);
		Click("SpendBtn");		// 150 coins: too few, the store opens
		Assert.True(Harness.Live<ReviveMenuManager>() == null && Harness.Live<StoreMenuManager>() != null);
		// The store records the revive screen as the one to return to.
		Assert.Equal("ReviveScreenManager", PlayerPrefs.GetString(CommonData._ScreenToLoad));
		PlayerPrefs.SetInt(CommonData._TotalCoins, 500);
		Open<ReviveMenuManager>();
		Click("SpendBtn");
		// Paying 200 out of 500 leaves 300 and closes the revive screen.
		Assert.True(Harness.Live<ReviveMenuManager>() == null && Pref(CommonData._TotalCoins) == 300);
		Open<ReviveMenuManager>();
		Click("WatchVideoBtn");		// the host page answers "watched": a revive, one fewer paid continue
		Assert.True(Harness.Live<ReviveMenuManager>() == null && CommonData._ContinuesReviveCount == 1);
		Open<ReviveMenuManager>();
		Click("SkipBtn");
		// Skipping gives up the revive and opens the game-over screen.
		Assert.True(Harness.Live<ReviveMenuManager>() == null && Harness.Live<GameOverItemsManager>() != null);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TutorialMenuShowsOneHintAtATime()
	{
		InGame();
		TutorialMenuManager tTutorial = Open<TutorialMenuManager>();
		// Opening the tutorial marks it as the HUD's current sub-screen.
		Assert.Equal(SubScreen.eTutorial, GamePlayItemsManager.Instance._SubScreen);
		tTutorial.SelectTutorial(TutorialImages.eSwipeLeft);
		// Only the selected hint image is active. eSwipeLeft sits at index 3 of the six.
		Assert.Equal(new[] { false, false, false, true, false, false }, tTutorial._TutorialImagesArr.Select(o => o.activeSelf));
		tTutorial.SelectTutorial(TutorialImages.eCollectFlies);
		// Selecting another hint hides the previous one. eCollectFlies sits at index 5.
		Assert.Equal(new[] { false, false, false, false, false, true }, tTutorial._TutorialImagesArr.Select(o => o.activeSelf));
		tTutorial.CloseTutorialScreen();
		Engine.RunFrames(1);
		// Closing takes one frame to remove the screen and clears the HUD's sub-screen.
		Assert.True(Harness.Live<TutorialMenuManager>() == null && GamePlayItemsManager.Instance._SubScreen == SubScreen.eNone);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void GameOverMenuRecordsTheRunAndOffersWhatsNext()
	{
		InGame();
		int[] tTable = { 900, 500, 300, 100 };
		// These four saved best scores are the table the run's score is ranked into.
		for (int i = 0; i < 4; i++) PlayerPrefs.SetInt("HighScore" + i, tTable[i]);
		PlayerPrefs.SetInt(CommonData._TotalCoins, 1200);
		GamePlayVariables._PlayerScore = 500;
		GamePlayVariables._PlayerCoins = 80;
		GameOverMenuManager tOver = Open<GameOverMenuManager>();
		// The score of 500 enters at index 2. The old 300 moves down to index 3, and the old 100
		// drops off the table.
		Assert.Equal(new[] { 900, 500, 500, 300 }, Enumerable.Range(0, 4).Select(i => Pref("HighScore" + i)));
		// The run's 80 coins are added to the saved 1200, giving 1280.
		Assert.True(Pref(CommonData._TotalCoins) == 1280 && tOver._TotalCoinText.text == "1280" && tOver._CurCoinText.text == "80");
		// The best-score label shows the top entry, 900. Opening the screen counts one game.
		Assert.True(tOver._HighScoreText.text == "900" && Pref("GameCount") == 1);
		Assert.True(tOver._OptionsObject[0].activeSelf && !tOver._OptionsObject[1].activeSelf);	// a spin is saved
		Engine.RunFrames(60);
		Assert.True(tOver._CurScoreText.text == "500" && tOver._CurScoreTitleText.text == "Score");
		// The slider is 0.3 plus 0.7 times score over best: 0.3 + 500/900 × 0.7 ≈ 0.689.
		Assert.Equal(0.3f + 500f / 900f * 0.7f, tOver._CurScoreSlider.value, 3);
		// The leaderboard toggles: only the one turned on is recorded.
		Click("GlobalBtn");
		Assert.Equal(1, Pref("IsPublic"));
		Click("FriendsBtn");
		// The first click on FriendsBtn leaves IsPublic at 1. Only the second click clears it to
		// 0.
		Assert.Equal(1, Pref("IsPublic"));
		Click("FriendsBtn");
		Assert.Equal(0, Pref("IsPublic"));
		Click("RightTap");
		Engine.RunFrames(60);
		// One tap to the right moves the content one page, to x -750, within 60 frames.
		Assert.Equal(-750f, tOver._ScrollSnap._Content.anchoredPosition3D.x);
		Click("SpinBtn");
		// The spin button replaces the game-over screen with the free spin menu.
		Assert.True(Harness.Live<GameOverMenuManager>() == null && Harness.Live<FreeSpinMenuManager>() != null);
		Open<GameOverMenuManager>();
		Click("HomeBtn");
		// Home loads MainMenu and saves the main menu as the screen to show there.
		Assert.True(Engine.LoadedSceneName == "MainMenu" && PlayerPrefs.GetString(CommonData._ScreenToLoad) == "MainMenuUIItemsManager");
		Assert.Empty(Engine.Exceptions);
	}

	// A run without the tutorial that has ended, the game-over screen opened.
	void GameOverMenu()
	{
		InGame();
		// No bound is passed here, so the wait lasts until the run ends on its own.
		Assert.True(Harness.RunUntil(() => GameHandler.Instance._State == eGameState.GameOver));
		Open<GameOverMenuManager>();
	}

	[Fact]
	public void BackFromTheGameScenesSpinUpgradesAndStoreReturnsToGameOver()
	{
		GameOverMenu();
		foreach (string tWay in new[] { "SpinBtn", "PowerUpBtn" })
		{
			// Each of these buttons takes the game-over screen off before its own screen opens.
			Click(tWay);
			Assert.Null(Harness.Live<GameOverMenuManager>());
			Click("BackBtn");
			// Back from that screen brings the game-over screen back rather than the main menu.
			Assert.NotNull(Harness.Live<GameOverMenuManager>());
		}
		Open<StoreMenuManager>();
		Click("BackBtn");
		// The store opened directly also returns to game over on Back.
		Assert.True(Harness.Live<StoreMenuManager>() == null && Harness.Live<GameOverMenuManager>() != null);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AScreenAskedForWhileOpenIsNotLoadedAgain()
	{
		GameOverMenu();
		Click("HomeBtn");
		Assert.True(Harness.RunUntil(() => Harness.Live<MainMenuManager>() != null, 20));
		// The show command lists live screens. Exactly one main-menu entry must appear.
		Assert.Single(Regex.Matches(mCommands.Run("show"), "screen MainMenuUIItemsManager"));
		Click("SettingsBtn", "BackBtn");
		// Going to settings and back must not add a second main-menu screen.
		Assert.Single(Regex.Matches(mCommands.Run("show"), "screen MainMenuUIItemsManager"));
		Assert.Empty(Engine.Exceptions);
	}
	#endregion
}
