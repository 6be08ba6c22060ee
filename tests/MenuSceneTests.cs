// The menu scene's jobs from a fresh start, typed as a user types them (taps through the example's
// commands), checked in the screens' texts, buttons and PlayerPrefs.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test begins with Harness.StartGame, which empties the engine and PlayerPrefs, so coins,
/// levels and timers from one test never reach the next; the harness assembly turns off parallel
/// tests because that state is static.
/// </summary>
public class MenuSceneTests
{
	#region Helpers
	/// <summary>
	/// A command returns an empty string when it ran; any other text, such as a refusal, fails the
	/// assertion and shows up as the actual value.
	/// </summary>
	static void Click(Commands pCommands, string pName)
	{
		Assert.Equal("", pCommands.Run("click " + pName));
	}

	// The one open screen with that manager (a GUIItemsManager under ScreenManager_New).
	static T Open<T>() where T : Component
	{
		// Single throws when no active object or more than one carries T, so every call also
		// asserts that exactly one such screen is open.
		return Engine.AllObjects().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Single(c => c != null);
	}

	/// <summary>
	/// Swaps Console.Out for a StringWriter while the action runs, so the HostPage lines it prints
	/// can be searched. The finally puts the old writer back even when the action throws.
	/// </summary>
	static string Log(Action pAction)
	{
		TextWriter tOut = Console.Out;
		StringWriter tLog = new StringWriter();
		Console.SetOut(tLog);
		try { pAction(); }
		finally { Console.SetOut(tOut); }
		return tLog.ToString();
	}
	#endregion

	#region 1 Start
	[Fact]
	public void StartSignsInAndOpensTheMainMenuOrTheSavedScreenOnce()
	{
		Commands tCommands = null;
		// The commands are assigned inside the lambda because Log returns only the captured text.
		string tLog = Log(() => tCommands = Harness.StartGame());
		string[] tAsked = { "InitExternalSDK", "Hide_Banner_Ads", "Initialize", "SignIn" };
		// The trailing space after each name stops it from matching as the start of a longer call
		// name; a missing call gives -1.
		int[] tAt = tAsked.Select(r => tLog.IndexOf("HostPage: " + r + " ")).ToArray();
		// All indexes found and already sorted means the four calls happened in the listed order,
		// for example 12, 40, 80, 95; the log is the failure message.
		Assert.True(tAt.All(i => i >= 0) && tAt.SequenceEqual(tAt.OrderBy(i => i)), tLog);
		Assert.Equal("MainMenu", Engine.LoadedSceneName);
		Transform tScreens = GameObject.Find("ScreenManager_New").transform;
		// Only the main menu screen is a child of the screen manager after a plain start.
		Assert.Equal(new[] { "MainMenuUIItemsManager" }, tScreens.Cast<Transform>().Select(t => t.name).ToArray());
		Assert.IsType<MainMenuManager>(tScreens.GetChild(0).GetComponent<GUIItemsManager>());

		// A saved screen (as the game-over screen saves it) opens instead, once.
		Harness.Fresh();
		// Set after Fresh and before Program.Start, so the first menu load finds it.
		PlayerPrefs.SetString(CommonData._ScreenToLoad, "StoreScreenUIItemsManager");
		Program.Start();
		Assert.Equal("StoreScreenUIItemsManager", Open<GUIItemsManager>().name);
		// The key is deleted once it is used, so the saved screen opens on one load only; the
		// reload below shows the main menu again.
		Assert.False(PlayerPrefs.HasKey(CommonData._ScreenToLoad));
		Application.LoadLevel("MainMenu");
		Engine.RunFrames(3);
		Assert.IsType<MainMenuManager>(Open<GUIItemsManager>());

		// Coming from game over, the main menu is opened under the saved screen.
		PlayerPrefs.SetString(CommonData._ScreenToLoad, "UpgradesScreenUIItemsManager");
		// With the previous page set to the game-over screen, the saved screen opens on top of the
		// main menu instead of replacing it, and the children keep that order.
		PlayerPrefs.SetString("PreviousPageLoaded", "GameOverUIItemsManager");
		Application.LoadLevel("MainMenu");
		Engine.RunFrames(3);
		Assert.Equal(new[] { "MainMenuUIItemsManager", "UpgradesScreenUIItemsManager" },
			GameObject.Find("ScreenManager_New").transform.Cast<Transform>().Select(t => t.name).ToArray());
		// Engine.Exceptions gathers what the frames threw; an empty list means no script failed
		// unseen along the way.
		Assert.Empty(Engine.Exceptions);
	}
	#endregion

	#region 2 Main menu
	[Fact]
	public void MainMenuBuysRunsForALockedCharacterAndPlaysIt()
	{
		Commands tCommands = Harness.StartGame();
		MainMenuManager tMenu = Open<MainMenuManager>();
		// Fresh prefs give 100 coins and one free spin; character 0 is selected and playable.
		Assert.Equal("100", tMenu._CoinText.text);
		Assert.Equal("1", tMenu._FreeSpinAvailableText.text);
		Assert.Equal(0, PlayerPrefs.GetInt("CharacterSelected"));
		Assert.True(tMenu.PlayButton.gameObject.activeSelf);

		// Character 2 has no runs, so Play is hidden and the video-play button is shown in its
		// place.
		Click(tCommands, "Character2");
		Assert.Equal(2, PlayerPrefs.GetInt("CharacterSelected"));
		Assert.Equal("0 RUNS", tMenu._RemainingTriesText1.text);
		Assert.False(tMenu.PlayButton.gameObject.activeSelf);
		Assert.True(tMenu.VideoPlayButton.gameObject.activeSelf);

		Click(tCommands, "BonusPlayBtn");	// 100 coins do not reach the price
		Assert.Equal(100, PlayerPrefs.GetInt(CommonData._TotalCoins));
		Assert.Equal("0 RUNS", tMenu._RemainingTriesText1.text);
		Click(tCommands, "WatchVideoBtn");
		tCommands.Run("frames 3");
		// The video reward is read after a few frames. With the default value the total is 100 +
		// 20 = 120, which the label shows.
		Assert.Equal(100 + InGameConditions.Instance._CoinsForVideoAd, PlayerPrefs.GetInt(CommonData._TotalCoins));
		Assert.Equal("120", tMenu._CoinText.text);

		// Leaving exactly 7 coins over the price shows that the purchase took the price and
		// nothing else, and it grants 5 runs.
		PlayerPrefs.SetInt(CommonData._TotalCoins, InGameConditions.Instance._CoinsForUsingCharacter + 7);
		Click(tCommands, "BonusPlayBtn");
		Assert.Equal(7, PlayerPrefs.GetInt(CommonData._TotalCoins));
		Assert.Equal("5 RUNS", tMenu._RemainingTriesText1.text);
		Assert.True(tMenu.PlayButton.gameObject.activeSelf);

		Click(tCommands, "PlayBtn");
		Assert.Equal("4 RUNS", tMenu._RemainingTriesText1.text);
		// Each play spends one run, 5 to 4, saved under a key that ends in the character index.
		Assert.Equal(4, PlayerPrefs.GetInt("RemainingTries2"));
		// After 150 frames the menu scene is still loaded, the chosen girl's animator runs and
		// character 0 is hidden; the scene change comes later.
		Engine.RunFrames(150);	// the fire fly leads the girl off first
		Assert.Equal("MainMenu", Engine.LoadedSceneName);
		Assert.True(tMenu._CharacterScrolling.Character[2].GetComponentInChildren<GirlMainMenu>().GetComponent<Animator>().GetBool("Run"));
		Assert.False(tMenu._CharacterScrolling.Character[0].activeSelf);
		Assert.True(Harness.RunUntil(() => Engine.LoadedSceneName == "GameScene", 100));
		Engine.RunFrames(2);
		// The player's model is the clone of the selected character's prefab.
		Assert.Equal("Character2(Clone)", GamePlayVariables._Player.GetComponentInChildren<PlayerModel>().name);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void MainMenuKeysAndButtonsOpenTheGameTheScreensOrQuit()
	{
		Commands tCommands = Harness.StartGame();
		// Pairs of the button to click and the screen manager type it must open; BackBtn must then
		// return to the main menu each time.
		string[,] tOpens = { { "SettingsBtn", "SettingsMenuManager" }, { "FreeCoinsBtn", "FreeSpinMenuManager" },
			{ "AchievementsBtn", "MissionsMenuManager" }, { "PowerUpBtn", "UpgradeMenuManager" }, { "InfoBtn", "CreditsMenuManager" } };
		for (int i = 0; i < tOpens.GetLength(0); i++)
		{
			Click(tCommands, tOpens[i, 0]);
			Assert.Equal(tOpens[i, 1], Open<GUIItemsManager>().GetType().Name);
			Click(tCommands, "BackBtn");
			Assert.IsType<MainMenuManager>(Open<GUIItemsManager>());
		}

		// With the tutorial pref at 0, Return starts the game and the pref reads 1 afterwards.
		PlayerPrefs.SetInt(CommonData._Tutorial, 0);
		tCommands.Run("key Return");
		Assert.Equal(1, PlayerPrefs.GetInt(CommonData._Tutorial));
		Assert.True(Harness.RunUntil(() => Engine.LoadedSceneName == "GameScene", 300));

		// A second start is needed because the previous game has left the menu scene.
		tCommands = Harness.StartGame();
		// Escape is pressed and three frames run, so the quit goes through the host page and the
		// engine records it.
		string tLog = Log(() => { tCommands.Run("key Escape"); tCommands.Run("frames 3"); });
		Assert.Contains("HostPage: ApplicationQuit", tLog);
		Assert.True(Engine.HasQuit);
		Assert.Empty(Engine.Exceptions);
	}
	#endregion

	#region 3 Settings
	[Fact]
	public void SettingsMuteTheSoundsFlipTheTutorialAndFollowTheMic()
	{
		Commands tCommands = Harness.StartGame();
		// A fresh start has no tutorial key at all.
		Assert.False(PlayerPrefs.HasKey(CommonData._Tutorial));
		Click(tCommands, "SettingsBtn");
		SettingsMenuManager tSettings = Open<SettingsMenuManager>();
		// It enters: its items slide up from below the screen, and a tap waits until they stand in place.
		GUIAnimator tMusic = GameObject.Find("MusicBtn").GetComponent<GUIAnimator>();
		// The entry state's position is where the button comes to rest.
		Vector3 tPlace = tMusic.GetAnimationStateWithType(eAnimatedStateType.Entry)._Position;
		Assert.True(tSettings.IsAnimating && tMusic.transform.localPosition.y < tPlace.y - 100f);
		// Invoking onClick directly presses the button while it is still more than 100 units below
		// its place; the mute pref stays 0 because the tap is not acted on during the entry.
		tMusic.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		Assert.Equal(0, PlayerPrefs.GetInt("BGVolumeMute"));
		Assert.True(Harness.RunUntil(() => !tSettings.IsAnimating, 20));
		Assert.Equal(tPlace, tMusic.transform.localPosition);
		// Opening settings writes the tutorial pref as 1 and both volumes as 1.
		Assert.Equal(1, PlayerPrefs.GetInt(CommonData._Tutorial));
		Assert.Equal(1f, PlayerPrefs.GetFloat(CommonData._BGVolume));
		Assert.Equal(1f, PlayerPrefs.GetFloat(CommonData._FXVolume));

		CPlayer[] tPlayers = { CSoundManager.Instance.MusicPlayer, CSoundManager.Instance.SFXPlayer };
		string[] tButtons = { "MusicBtn", "SFXBtn" }, tKeys = { "BGVolumeMute", "SFXVolumeMute" };
		GameObject[] tIcons = { tSettings._MusicOnImageObj, tSettings._SFXOnImageObj };
		// Each sound button is pressed twice: first it mutes, so the AudioSource mutes, the pref
		// is 1 and the on-icon hides; then it unmutes and all three go back.
		for (int i = 0; i < 2; i++)
		{
			foreach (bool tMuted in new[] { true, false })
			{
				Click(tCommands, tButtons[i]);
				Assert.Equal(tMuted, tPlayers[i].GetComponent<AudioSource>().mute);
				Assert.Equal(tMuted ? 1 : 0, PlayerPrefs.GetInt(tKeys[i]));
				Assert.Equal(!tMuted, tIcons[i].activeSelf);
			}
		}
		Click(tCommands, "TutorialBtn");
		Assert.Equal(0, PlayerPrefs.GetInt(CommonData._Tutorial));
		Assert.False(tSettings._TutorialOnImageObj.activeSelf);
		Click(tCommands, "TutorialBtn");
		Assert.Equal(1, PlayerPrefs.GetInt(CommonData._Tutorial));

		// OptOutOn turns the microphone on after a couple of frames and swaps which of the two
		// opt-out objects is shown; OptOutOff reverses both.
		Click(tCommands, "OptOutOn");
		tCommands.Run("frames 2");
		Assert.True(ExternalInterfaceHandler.Instance.IsMicOn);
		Assert.True(tSettings._OptOutoff.activeSelf && !tSettings._OptOutOn.activeSelf);
		Click(tCommands, "OptOutOff");
		tCommands.Run("frames 2");
		Assert.False(ExternalInterfaceHandler.Instance.IsMicOn);
		Assert.True(tSettings._OptOutOn.activeSelf && !tSettings._OptOutoff.activeSelf);

		// The privacy button opens exactly one URL.
		Click(tCommands, "PrivacyPolicy");
		Assert.Single(Application.OpenedURLs);
		// The store opens from settings; SettingsBtn there returns to settings, and BackBtn from
		// settings reaches the main menu.
		Click(tCommands, "CoinBtn");
		Assert.IsType<StoreMenuManager>(Open<GUIItemsManager>());
		Click(tCommands, "SettingsBtn");
		Click(tCommands, "BackBtn");
		Assert.IsType<MainMenuManager>(Open<GUIItemsManager>());
		Assert.Empty(Engine.Exceptions);
	}
	#endregion

	#region 4 Store
	[Fact]
	public void StoreShowsThePacksRefusesUnpaidPurchasesAndPaysTheVideo()
	{
		Commands tCommands = Harness.StartGame();
		Click(tCommands, "SettingsBtn");
		Click(tCommands, "CoinBtn");
		StoreMenuManager tStore = Open<StoreMenuManager>();
		// Six packs are shown, labels i taking table entries i + 1, so entry 0 of both tables is
		// not shown.
		for (int i = 0; i < 6; i++)
		{
			Assert.Equal(InGameConditions.Instance.InappValues[i + 1] + " Coins", tStore._TitleText[i].text);
			Assert.Equal(InGameConditions.Instance.InappString[i + 1], tStore._DollerText[i].text);
		}
		Assert.False(tStore._LeaderBoardAndroid.activeSelf);
		// With InAppPaid false, the 400 button asks the host for consumable 4, but the coins stay
		// at 100.
		string tLog = Log(() => { Click(tCommands, "400Button"); tCommands.Run("frames 3"); });
		Assert.Contains("HostPage: InAppConsumable 4", tLog);
		Assert.Equal(100, PlayerPrefs.GetInt(CommonData._TotalCoins));

		// The video adds 20 coins: 100 becomes 120 in both the pref and the label.
		Click(tCommands, "WatchVideoBtn");
		tCommands.Run("frames 3");
		Assert.Equal(120, PlayerPrefs.GetInt(CommonData._TotalCoins));
		Assert.Equal("120", tStore._CoinText.text);

		HostPage.InAppPaid = true;	// a paid purchase adds the pack's coins
		// With the purchase paid, the 100 button adds the first shown pack's value to the 120
		// coins.
		Click(tCommands, "100Button");
		tCommands.Run("frames 3");
		Assert.Equal(120 + InGameConditions.Instance.InappValues[1], PlayerPrefs.GetInt(CommonData._TotalCoins));

		Click(tCommands, "BackBtn");
		Assert.IsType<MainMenuManager>(Open<GUIItemsManager>());
		// Back from the store leads to the screen named in PreviousPageLoaded, here the missions
		// screen, rather than the main menu.
		PlayerPrefs.SetString("PreviousPageLoaded", "MissionsScreenUIItemsManager");
		Click(tCommands, "SettingsBtn");
		Click(tCommands, "CoinBtn");
		Click(tCommands, "BackBtn");
		Assert.IsType<MissionsMenuManager>(Open<GUIItemsManager>());
		Assert.Empty(Engine.Exceptions);
	}
	#endregion

	#region 5 Upgrades
	[Fact]
	public void UpgradesRaiseLevelsForCoinsUpToTheTopAndSellHeadStartsAndWings()
	{
		Commands tCommands = Harness.StartGame();
		Click(tCommands, "PowerUpBtn");
		// tCoins tracks the expected total; each -= inside an assertion updates it and compares in
		// one step.
		int tCoins = 100;
		Click(tCommands, "2XButton");	// 250 coins are more than 100
		Click(tCommands, "TreasureButton");	// 100 buys a head start
		Assert.Equal(0, PlayerPrefs.GetInt("2X"));
		// Head starts begin at 10, so one purchase gives 11; the wings count stays at its starting
		// 10.
		Assert.Equal(11, PlayerPrefs.GetInt(CommonData._HeadStartCount));
		Assert.Equal(tCoins -= InGameConditions.Instance._CoinsForHeadStart, PlayerPrefs.GetInt(CommonData._TotalCoins));
		Click(tCommands, "WingsButton");
		Assert.Equal(10, PlayerPrefs.GetInt(CommonData._WingsCount));

		// A single Spend_Coins objective of 100000 stays incomplete here, so every coin spent
		// below is added to its count.
		PlayerPrefs.SetString(CommonData._ObjectiveData, "{\"ObjectiveSetNumber\":4,\"Objectives\":[{\"Description\":\"Spend\","
			+ "\"ObjectiveType\":\"Spend_Coins\",\"RequiredCount\":100000,\"CollectionCount\":0,\"Completed\":false,\"SingleRun\":false}]}");
		PlayerPrefs.SetInt(CommonData._TotalCoins, tCoins = 40000);
		// Leaving and reopening the screen makes it read the new coins and the Shoes level 4,
		// whose next price shows as 4000.
		Click(tCommands, "BackBtn");
		PlayerPrefs.SetInt("Shoes", 4);
		Click(tCommands, "PowerUpBtn");
		UpgradeMenuManager tUpgrades = Open<UpgradeMenuManager>();
		Assert.Equal("4000", tUpgrades._UpgradeValueClasses[3].UpgradableItemButtonText.text);	// read on open
		GameObject tPopUp = null;
		// The added listener finds the success pop-up while the click is handled, before the
		// screen is reopened.
		tUpgrades._UpgradeValueClasses[0].UpgradableItemButton.onClick.AddListener(() => tPopUp = GameObject.Find("PurchaseSuccessPopUp"));
		Click(tCommands, "2XButton");
		Assert.NotNull(tPopUp);
		// The screen is looked up again after each purchase, as the earlier instance is not read
		// any more.
		tUpgrades = Open<UpgradeMenuManager>();
		Assert.Equal(1, PlayerPrefs.GetInt("2X"));
		Assert.Equal("500", tUpgrades._UpgradeValueClasses[0].UpgradableItemButtonText.text);
		// 40000 - 250 = 39750 remain, and the objective counts the 250 spent.
		Assert.Equal(tCoins -= 250, PlayerPrefs.GetInt(CommonData._TotalCoins));
		Assert.Equal(250, ObjectiveHandler.Instance.GetObjectives()[0]._CollectedCount);

		// Shoes goes from 4 to 5, the top level: the button reads Maxed, a further click is
		// refused with that message, and 39750 - 4000 = 35750 remain.
		Click(tCommands, "ShoesButton");
		tUpgrades = Open<UpgradeMenuManager>();
		Assert.Equal(5, PlayerPrefs.GetInt("Shoes"));
		Assert.Equal("Maxed", tUpgrades._UpgradeValueClasses[3].UpgradableItemButtonText.text);
		Assert.Equal("ShoesButton can't be clicked now", tCommands.Run("click ShoesButton"));
		Assert.Equal(tCoins -= 4000, PlayerPrefs.GetInt(CommonData._TotalCoins));

		CAchievement tMax = CAchievementHandler.Instance.GetAchievements().Single(a => a._AchievementId == "achievement_13");
		foreach (string tButton in new[] { "2XButton", "ButterflyButton", "InvisibleButton" })
		{
			// Each button is clicked until a click is refused, at most six times, which is enough
			// to take a level from 0 to 5.
			for (int n = 0; n < 6 && tCommands.Run("click " + tButton) == ""; n++) { }
		}
		// With all four upgrades at level 5, achievement_13 is complete.
		Assert.True(tMax._Completed);
		Assert.Equal(new[] { 5, 5, 5, 5 }, new[] { "2X", "Butterfly", "Invisible", "Shoes" }.Select(k => PlayerPrefs.GetInt(k)).ToArray());
		Assert.Empty(Engine.Exceptions);
	}
	#endregion

	#region 6 Free spin
	[Fact]
	public void FreeSpinSpendsTheSpinGrantsTheWheelsPrizeAndCountsDownToTheNext()
	{
		Commands tCommands = Harness.StartGame();
		Click(tCommands, "FreeCoinsBtn");
		FreeSpinMenuManager tSpin = Open<FreeSpinMenuManager>();
		Assert.Equal("REMAINING SPINS : 1", tSpin._NumberOfSpinsLeft.text);
		// After 50 frames the timer shows just under an hour, 00:59:5x.
		tCommands.Run("frames 50");
		Assert.StartsWith("FREE SPIN IN : 00:59:5", tSpin._BonusTimer._Text.text);

		Click(tCommands, "SpinNowBtn");
		Assert.Equal(0, PlayerPrefs.GetInt("NumberOfSpins"));
		// The wheel spins for up to 500 frames before the Hurray text appears.
		Assert.True(Harness.RunUntil(() => tSpin._BonusInfo.text.StartsWith("Hurray"), 500));
		int tItem = tSpin._SpinBonus.GetSelectedItem();
		string[] tPrizes = { "100 Coins", "200 Coins", "500 Coins", "1 HeadStart", "1 Wings" };
		Assert.Equal("Hurray\nReceived " + tPrizes[tItem], tSpin._BonusInfo.text);
		// Gains are measured from the starting 100 coins, 10 head starts and 10 wings; for example
		// item 3 gives 0 coins, 1 head start and 0 wings.
		int[] tGot = { PlayerPrefs.GetInt(CommonData._TotalCoins) - 100, PlayerPrefs.GetInt(CommonData._HeadStartCount) - 10,
			PlayerPrefs.GetInt(CommonData._WingsCount) - 10 };
		Assert.Equal(tItem < 3 ? new[] { 100, 200, 500 }[tItem] : 0, tGot[0]);
		Assert.Equal(new[] { tItem == 3 ? 1 : 0, tItem == 4 ? 1 : 0 }, new[] { tGot[1], tGot[2] });
		// The only active prize image is the one the wheel stopped on.
		Assert.Equal(tItem, Array.FindIndex(tSpin._FreeSpinItems, o => o.activeSelf));
		// The reward panel pops up: its scale grows from 0 to 1.
		Assert.True(Harness.RunUntil(() => tSpin._RewardPanel.activeSelf, 30));
		tCommands.Run("frames 2");
		// Two frames after it appears the panel has grown only part of the way; thirty frames
		// later its scale is exactly one.
		Assert.InRange(tSpin._RewardPanel.transform.localScale.x, 0.05f, 0.5f);
		tCommands.Run("frames 30");
		Assert.Equal(Vector3.one, tSpin._RewardPanel.transform.localScale);
		Click(tCommands, "RewardClaimed");
		Assert.False(tSpin._RewardPanel.activeSelf);
		// After claiming, the spin button stays off because no spins remain.
		Assert.False(tSpin._SpinNowBtn.interactable);

		// The timer reaching zero adds a spin and starts again.
		Click(tCommands, "BackBtn");
		// One second left on the saved timer, so within 60 frames it reaches zero: the spin count
		// goes 0 to 1, the button turns on and the wait starts again from an hour.
		PlayerPrefs.SetInt("TimeRemaining_FourHourBonus", 1);
		Click(tCommands, "FreeCoinsBtn");
		tSpin = Open<FreeSpinMenuManager>();
		tCommands.Run("frames 60");
		Assert.Equal(1, PlayerPrefs.GetInt("NumberOfSpins"));
		Assert.Equal("REMAINING SPINS : 1", tSpin._NumberOfSpinsLeft.text);
		Assert.True(tSpin._SpinNowBtn.interactable);
		Assert.StartsWith("FREE SPIN IN : 00:59:5", tSpin._BonusTimer._Text.text);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void FreeSpinTimerGoesOnFromTheSavedTimesOfTheLastRun()
	{
		Commands tCommands = Harness.StartGame();
		long tNow = DateTime.Now.Ticks;
		PlayerPrefs.SetInt("NumberOfSpins", 0);
		PlayerPrefs.SetInt("TimeRemaining_FourHourBonus", 3600);
		// A saved start 30 minutes ago with 3600 seconds to wait leaves about 29 minutes, and with
		// no spins the button is off.
		PlayerPrefs.SetString("TimeBefore_FourHourBonus", "" + (tNow - TimeSpan.FromMinutes(30).Ticks));
		Click(tCommands, "FreeCoinsBtn");
		FreeSpinMenuManager tSpin = Open<FreeSpinMenuManager>();
		Assert.False(tSpin._SpinNowBtn.interactable);
		tCommands.Run("frames 50");
		Assert.StartsWith("FREE SPIN IN : 00:29:", tSpin._BonusTimer._Text.text);

		// Away longer than the wait: one spin on opening. Away three days or more: the wait starts again.
		foreach (long tAway in new[] { TimeSpan.FromHours(2).Ticks, TimeSpan.FromDays(3).Ticks })
		{
			Click(tCommands, "BackBtn");
			PlayerPrefs.SetInt("NumberOfSpins", 0);
			PlayerPrefs.SetString("TimeBefore_FourHourBonus", "" + (DateTime.Now.Ticks - tAway));
			Click(tCommands, "FreeCoinsBtn");
			tSpin = Open<FreeSpinMenuManager>();
			Assert.Equal(tAway < TimeSpan.FromDays(3).Ticks ? 1 : 0, PlayerPrefs.GetInt("NumberOfSpins"));
			// Two hours away exceeds the one-hour wait and gives one spin; three days away gives
			// none. Both restart the wait, and 3598 allows for seconds passing during the frames.
			Assert.InRange(PlayerPrefs.GetInt("TimeRemaining_FourHourBonus"), 3598, 3600);
		}
		Assert.Empty(Engine.Exceptions);
	}
	#endregion

	#region 7 Missions
	[Fact]
	public void MissionsAreSkippedForCoinsAndAFullSetBringsTheNextWithAHigherMultiplier()
	{
		Commands tCommands = Harness.StartGame();
		Click(tCommands, "AchievementsBtn");
		MissionsMenuManager tMissions = Open<MissionsMenuManager>();
		// The screen lists the current objectives' descriptions in their order.
		Assert.Equal(ObjectiveHandler.Instance.GetObjectives().Select(o => o._Description), tMissions._Missions.Select(t => t.text));
		Assert.Equal("MULTIPLIER : X1", tMissions.MissionMultiplierText.text);
		Assert.Equal("X2", tMissions._RewardText.text);
		Assert.Equal("300", tMissions._ValueText[0].text);

		// Skipping costs more than 100 coins, so nothing changes and the skip button stays.
		Click(tCommands, "AchievementBtn1");	// 100 coins: nothing changes
		Assert.Equal(100, PlayerPrefs.GetInt(CommonData._TotalCoins));
		Assert.False(ObjectiveHandler.Instance.GetObjectives()[0]._Completed);
		Assert.True(tMissions._SkipButtonArr[0].gameObject.activeSelf);

		PlayerPrefs.SetInt(CommonData._TotalCoins, 1000);
		// Leaving and reopening makes the screen read the 1000 coins.
		Click(tCommands, "BackBtn");
		Click(tCommands, "AchievementsBtn");
		tMissions = Open<MissionsMenuManager>();
		Click(tCommands, "AchievementBtn2");
		// Skipping closes the screen for a pop-up and opens a new instance, so the old reference
		// is stale.
		Assert.NotSame(tMissions, Open<MissionsMenuManager>());	// closed for the pop-up and opened again
		tMissions = Open<MissionsMenuManager>();
		// The skip cost 300: 1000 becomes 700, the mission shows a tick and its skip button hides.
		Assert.Equal(700, PlayerPrefs.GetInt(CommonData._TotalCoins));
		Assert.True(tMissions._TickImageObj[1].activeSelf);
		Assert.False(tMissions._SkipButtonArr[1].gameObject.activeSelf);
		Click(tCommands, "AchievementBtn1");
		Click(tCommands, "AchievementBtn3");
		tMissions = Open<MissionsMenuManager>();
		// Two more skips cost 600, leaving 100; with the set complete the next set loads, the
		// multiplier rises to X2, the reward to X3, and every skip button shows again.
		Assert.Equal(100, PlayerPrefs.GetInt(CommonData._TotalCoins));
		Assert.Equal("Slide 10 times in the middle lane", tMissions._Missions[0].text);
		Assert.Equal("MULTIPLIER : X2", tMissions.MissionMultiplierText.text);
		Assert.Equal("X3", tMissions._RewardText.text);
		Assert.True(tMissions._SkipButtonArr.All(b => b.gameObject.activeSelf));
		Assert.Empty(Engine.Exceptions);
	}
	#endregion

	#region 8 Credits
	[Fact]
	public void CreditsShowCoinsAndTheUpgradeBadgeAndLeadToTheOtherScreens()
	{
		Commands tCommands = Harness.StartGame();
		Click(tCommands, "InfoBtn");
		CreditsMenuManager tCredits = Open<CreditsMenuManager>();
		Assert.Equal("100", tCredits._CoinText.text);
		Assert.False(tCredits._UpdatesAvailableObj.activeSelf);

		// The badge counts the levelled upgrades below the top that the coins reach.
		PlayerPrefs.SetInt(CommonData._TotalCoins, 300);
		PlayerPrefs.SetInt("2X", 1);
		PlayerPrefs.SetInt("Shoes", 5);
		Click(tCommands, "PowerUpBtn");
		Click(tCommands, "BackBtn");
		Click(tCommands, "InfoBtn");
		tCredits = Open<CreditsMenuManager>();
		Assert.Equal("300", tCredits._CoinText.text);
		// 300 coins with 2X at 1 and Shoes at the top make the badge read 2.
		Assert.Equal("2", tCredits._UpdatesAvailableText.text);

		string[,] tLeads = { { "AchievementsBtn", "MissionsMenuManager" }, { "SettingsBtn", "SettingsMenuManager" },
			{ "PowerUpBtn", "UpgradeMenuManager" }, { "BackBtn", "MainMenuManager" } };
		for (int i = 0; i < tLeads.GetLength(0); i++)
		{
			Click(tCommands, tLeads[i, 0]);
			Assert.Equal(tLeads[i, 1], Open<GUIItemsManager>().GetType().Name);
			// After each of the first three leads the test goes back and reopens credits; the last
			// lead, BackBtn, ends on the main menu.
			if (i < 3)
			{
				Click(tCommands, "BackBtn");
				Click(tCommands, "InfoBtn");
			}
		}
		Assert.Empty(Engine.Exceptions);
	}
	#endregion
}
