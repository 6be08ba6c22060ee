// The game scene's screens (death and revive, game over, pause, tutorial, mission popup),
// driven through the example's typed commands. With Tutorial 0 the player runs in the middle lane of
// the first segment and dies on its half totem (z 42), one second later the revive screen opens.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Every test starts a new game, drives it only through typed commands and direct calls, and ends
/// with no engine exceptions.
/// </summary>
public class GameScreenTests
{
	#region Helpers
	// A new game from the menu into a run; pTutorial < 0 leaves the preference unset.
	static Commands Play(int pTutorial, System.Action pPrefs = null)
	{
		Commands tCommands = Harness.StartGame();
		// Preferences are written after StartGame but before PlayBtn, so the run reads them as it
		// starts.
		if (pTutorial >= 0) PlayerPrefs.SetInt(CommonData._Tutorial, pTutorial);
		if (pPrefs != null) pPrefs();
		Replay(tCommands, "click PlayBtn");
		return tCommands;
	}

	// Types pLine and waits for a new run of GameScene to have started.
	static void Replay(Commands pCommands, string pLine)
	{
		// The player object is remembered, so a retry into the same GameScene is only accepted
		// once a new player exists.
		Player tOld = GamePlayVariables._Player;
		Assert.Equal("", pCommands.Run(pLine));
		Assert.True(Harness.RunUntil(() => Engine.LoadedSceneName == "GameScene" && GamePlayVariables._Player != tOld));
		// Two more frames let the new run start before the caller checks it.
		Engine.RunFrames(2);
	}

	// Runs until the player has died and the revive screen takes taps.
	static ReviveScreenManager Die()
	{
		Assert.True(Harness.RunUntil(() => GameHandler.Instance._State == eGameState.GameOver));
		// The revive screen only takes taps once it has settled. The 80-frame bound covers the
		// one-second delay and its entry.
		Assert.True(Harness.RunUntil(() => Harness.Live<ReviveScreenManager>() != null && Harness.Live<ReviveScreenManager>().State == eUI_ITEMS_MANAGER_STATE.Settled, 80));
		return Harness.Live<ReviveScreenManager>();
	}

	// From the main menu: a run, death, SkipBtn: the game-over screen.
	static GameOverItemsManager GameOver(Commands pCommands)
	{
		Replay(pCommands, "click PlayBtn");
		Die();
		Assert.Equal("", pCommands.Run("click SkipBtn"));
		// Skip replaces the revive screen with game over, which must settle within 20 frames.
		Assert.True(Harness.RunUntil(() => Harness.Live<GameOverItemsManager>() != null && Harness.Live<GameOverItemsManager>().State == eUI_ITEMS_MANAGER_STATE.Settled, 20));
		return Harness.Live<GameOverItemsManager>();
	}

	static bool Active(string pName)
	{
		// GameObject.Find returns only active objects, so this is false for a hidden or missing
		// object.
		return GameObject.Find(pName) != null;
	}

	// The text of the object of that name below pParent.
	static string Text(Component pParent, string pName)
	{
		foreach (Transform tChild in pParent.transform)
		{
			// The search is depth first, in child order, and returns the first match. The matched
			// object must carry a Text component.
			string tText = tChild.name == pName ? tChild.GetComponent<Text>().text : Text(tChild, pName);
			if (tText != null) return tText;
		}
		// Null means no match under this parent, which lets the caller go on to the next sibling.
		return null;
	}

	static int PlayerState()
	{
		// The player's animator keeps its state as an integer parameter. The tests compare it with
		// ePlayerState values.
		return GamePlayVariables._Player.mPlayerModel.GetComponent<Animator>().GetInteger("PlayerState");
	}

	static void Frames(int pCount)
	{
		Engine.RunFrames(pCount);
	}
	#endregion

	#region 1. Death and revive
	[Fact]
	public void DeathOpensTheReviveScreenAndCoinsRevive()
	{
		Commands tCommands = Play(0, () => PlayerPrefs.SetInt("HighScore0", 100));
		Assert.True(Harness.RunUntil(() => GameHandler.Instance._State == eGameState.GameOver));
		// Reaching GameOver and the Dead animation state happen together.
		Assert.Equal((int)ePlayerState.Dead, PlayerState());
		Assert.True(GamePlayVariables._PlayerDead && GamePlayVariables._CamLookAtPlayer);
		Frames(48);
		Assert.Null(Harness.Live<ReviveScreenManager>());
		// Between 48 and 51 frames the revive screen appears. This brackets the one-second delay
		// at 50 frames a second.
		Frames(3);
		Assert.NotNull(Harness.Live<ReviveScreenManager>());
		ReviveScreenManager tRevive = Die();
		Assert.Equal("10", Text(tRevive, "CountDownText"));
		int tScore = GamePlayVariables._PlayerScore;
		Assert.True(tScore > 0);
		// Only HighScore0 is set (100), so the text gives the gap to 100.
		Assert.Equal("just " + (100 - tScore) + " away from beating your best", Text(tRevive, "InformationText"));
		Frames(60);
		Assert.Equal("9", Text(tRevive, "CountDownText"));

		Assert.Equal(100, PlayerPrefs.GetInt(CommonData._TotalCoins));
		Assert.Equal("", tCommands.Run("click SpendBtn"));
		// Paying removes the screen's own price from the 100 coins.
		Assert.Equal(100 - tRevive._NumberOfCoinstoDeduct, PlayerPrefs.GetInt(CommonData._TotalCoins));
		Assert.Equal(eGameState.Play, GameHandler.Instance._State);
		Assert.Equal((int)ePlayerState.Running, PlayerState());
		Assert.False(GamePlayVariables._PlayerDead || GamePlayVariables._CamLookAtPlayer);
		// The revived player runs again and is invincible at first.
		Assert.True(GamePlayVariables._PlayerInvincible);
		Assert.Null(Harness.Live<ReviveScreenManager>());
		float tZ = GamePlayVariables._Player.transform.position.z;
		Frames(140);
		Assert.True(GamePlayVariables._PlayerInvincible);
		// After 2.8 seconds the player is still invincible and has moved more than 20 units.
		Assert.True(GamePlayVariables._Player.transform.position.z > tZ + 20f);
		Frames(15);
		// Within 15 more frames (3.1 s in all), invincibility has ended.
		Assert.False(GamePlayVariables._PlayerInvincible);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ReviveWithoutCoinsStaysSkipAndTheCountOpenGameOver()
	{
		Commands tCommands = Play(0, () => PlayerPrefs.SetInt(CommonData._TotalCoins, 50));
		ReviveScreenManager tRevive = Die();
		// No best score is saved, so any run counts as beating it.
		Assert.Equal("you have crossed your best!!! reach more as you can", Text(tRevive, "InformationText"));
		Assert.Equal("", tCommands.Run("click SpendBtn"));
		Frames(5);
		Assert.Same(tRevive, Harness.Live<ReviveScreenManager>());
		Assert.Equal(50, PlayerPrefs.GetInt(CommonData._TotalCoins));
		// With 50 coins, Spend changes nothing: the same screen stays, the coins stay, and the
		// game stays over.
		Assert.Equal(eGameState.GameOver, GameHandler.Instance._State);
		Assert.True(GamePlayVariables._PlayerDead);

		Assert.Equal("", tCommands.Run("click SkipBtn"));
		Frames(2);
		Assert.Null(Harness.Live<ReviveScreenManager>());
		Assert.NotNull(Harness.Live<GameOverItemsManager>());

		// Untouched, the count closes the revive screen on its own (its bar runs out in 8.8 s).
		Replay(tCommands, "click RetryBtn");
		Die();
		Frames(400);
		// At 400 frames (8 s) the revive screen is still open.
		Assert.NotNull(Harness.Live<ReviveScreenManager>());
		Assert.Null(Harness.Live<GameOverItemsManager>());
		Frames(50);
		// By 450 frames (9 s) it has closed itself and opened game over.
		Assert.Null(Harness.Live<ReviveScreenManager>());
		Assert.NotNull(Harness.Live<GameOverItemsManager>());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AfterEachReviveTheHudTakesEscapeAndDoubleTapsAgain()
	{
		Commands tCommands = Play(0);
		// Each revive way is followed by its own death, pause check and double-tap check.
		foreach (string tRevive in new[] { "click SpendBtn", "click WatchVideoBtn" })
		{
			Die();
			Assert.Equal("", tCommands.Run(tRevive));
			tCommands.Run("key Escape");
			// The revive method is passed as the message, so a failure names which way was broken.
			Assert.True(Time.timeScale == 0f && GameHandler.Instance._State == eGameState.Pause, tRevive);
			Frames(2);
			Assert.True(Active("PauseScreenManager"));
			tCommands.Run("key Escape");
			Frames(30);		// the taps of the click are forgotten
			int tWings = PlayerPrefs.GetInt(CommonData._WingsCount);
			tCommands.Run("tap 640 300");
			tCommands.Run("tap 640 300");
			// A double tap uses one saved wing.
			Assert.Equal(tWings - 1, PlayerPrefs.GetInt(CommonData._WingsCount));
		}
		Assert.Empty(Engine.Exceptions);
	}
	#endregion

	#region 2. Game over
	[Fact]
	public void GameOverRecordsTheScoreAndCoins()
	{
		Commands tCommands = Harness.StartGame();
		int[] tTable = { 900, 500, 300, 100 };
		for (int i = 0; i < 4; i++) PlayerPrefs.SetInt("HighScore" + i, tTable[i]);
		PlayerPrefs.SetInt(CommonData._Tutorial, 0);
		// Character 2 gets one run, so it can be selected and played.
		PlayerPrefs.SetInt("RemainingTries2", 1);
		Assert.Equal("", tCommands.Run("click Character2"));
		Replay(tCommands, "click PlayBtn");
		Die();
		GamePlayVariables._PlayerScore = 500;
		// The score and coins are overridden after death but before Skip, so game over records
		// these values.
		GamePlayVariables._PlayerCoins = 7;
		Assert.Equal("", tCommands.Run("click SkipBtn"));
		Frames(2);
		GameOverItemsManager tOver = Harness.Live<GameOverItemsManager>();
		Assert.NotNull(tOver);
		for (int i = 0; i < 4; i++)
		{
			// Only the picture of the played character, index 2, is shown.
			Assert.Equal(i == 2, tOver._CharacterArr[i].activeSelf);
		}
		// 500 is ranked into the table as 900, 500, 500, 300.
		Assert.Equal(new[] { 900, 500, 500, 300 }, Enumerable.Range(0, 4).Select(i => PlayerPrefs.GetInt("HighScore" + i)));
		Assert.Equal("your score", Text(tOver, "YourScoreText"));
		// The 7 run coins are added to the default 100, giving 107.
		Assert.Equal(107, PlayerPrefs.GetInt(CommonData._TotalCoins));
		Assert.Equal("107", Text(tOver, "TotalCoinText"));
		Assert.Equal("7", Text(tOver, "RunCoinsText"));

		Replay(tCommands, "click RetryBtn");
		// Retry starts from a score of 0 and a game that is no longer over.
		Assert.Equal(0, GamePlayVariables._PlayerScore);
		Assert.NotEqual(eGameState.GameOver, GameHandler.Instance._State);
		Assert.Null(Harness.Live<GameOverItemsManager>());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void GameOverBoardsAndWaysOut()
	{
		Commands tCommands = Harness.StartGame();
		PlayerPrefs.SetInt(CommonData._Tutorial, 0);
		GameOverItemsManager tOver = GameOver(tCommands);
		int tScore = GamePlayVariables._PlayerScore;
		// With no best saved, the run's own score becomes the best and is labelled as new.
		Assert.Equal(tScore, PlayerPrefs.GetInt("HighScore0"));
		Assert.Equal("new highscore", Text(tOver, "YourScoreText"));
		// Friends is the board selected at first. Each click switches the shown board and
		// IsPublic.
		Assert.True(tOver._FriendsBtnImg.activeSelf && !tOver._GlobalBtnImg.activeSelf);
		tCommands.Run("click GlobalBtn");
		Assert.Equal(1, PlayerPrefs.GetInt("IsPublic"));
		Assert.True(tOver._GlobalBtnImg.activeSelf && !tOver._FriendsBtnImg.activeSelf);
		tCommands.Run("click FriendsBtn");
		Assert.Equal(0, PlayerPrefs.GetInt("IsPublic"));
		Assert.True(tOver._FriendsBtnImg.activeSelf && !tOver._GlobalBtnImg.activeSelf);

		// Each way out loads MainMenu with its screen; the store, upgrades and spin go back to the menu.
		string[][] tWays = {
			new[] { "click CoinNoBtn", "StoreScreenUIItemsManager" },
			new[] { "click PowerUpBtn", "UpgradesScreenUIItemsManager" },
			new[] { "click SpinBtn", "FreeSpinUIItemsMangaer" },
			new[] { "click HomeBtn", "MainMenuUIItemsManager" },
			new[] { "key Escape", "MainMenuUIItemsManager" } };
		for (int i = 0; i < tWays.Length; i++)
		{
			// Every way out has left GameScene, so from the second way onward a new run and death
			// are needed.
			if (i > 0) GameOver(tCommands);
			Assert.Equal("", tCommands.Run(tWays[i][0]));
			Assert.True(Harness.RunUntil(() => Engine.LoadedSceneName == "MainMenu" && Active(tWays[i][1]), 20), tWays[i][0]);
			// MainMenu removes the ScreenToLoad preference once it has shown that screen.
			Assert.False(PlayerPrefs.HasKey(CommonData._ScreenToLoad));
			// Only the first three ways open a screen with a Back button leading to the main menu.
			if (i < 3)
			{
				// The show output is polled until BackBtn is listed. The boolean result is not
				// used.
				Harness.RunUntil(() => tCommands.Run("show").Contains("BackBtn"), 100);
				Assert.Equal("", tCommands.Run("click BackBtn"));
				Assert.True(Harness.RunUntil(() => Active("MainMenuUIItemsManager") && !Active(tWays[i][1]), 100), tWays[i][1]);
			}
			// The next GameOver clicks PlayBtn, so the loop waits until the menu lists it.
			Harness.RunUntil(() => tCommands.Run("show").Contains("PlayBtn"), 100);
		}
		Assert.Empty(Engine.Exceptions);
	}
	#endregion

	#region 3. Pause
	[Fact]
	public void PauseStopsTheRunAndResumeGoesOn()
	{
		Commands tCommands = Play(0);
		Frames(10);
		Assert.Equal("", tCommands.Run("click PauseBtn"));
		Assert.Equal(eGameState.Pause, GameHandler.Instance._State);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Active("PauseScreenManager"));
		float tZ = GamePlayVariables._Player.transform.position.z;
		Frames(20);
		// With the time scale at 0, 20 frames leave the player exactly where it stood.
		Assert.Equal(tZ, GamePlayVariables._Player.transform.position.z);

		Assert.Equal("", tCommands.Run("click ResumeBtn"));
		Assert.Equal(eGameState.Resume, GameHandler.Instance._State);
		Assert.Equal(1f, Time.timeScale);
		Frames(10);
		// After resuming, the player covers more than one unit in 10 frames.
		Assert.True(GamePlayVariables._Player.transform.position.z > tZ + 1f);
		// The pause screen plays its exit (its items slide down), then it is gone.
		Assert.Equal(eUI_ITEMS_MANAGER_STATE.Animating, Harness.Live<PauseItemsManager>().State);
		Frames(6);
		// The exit animation is over within 6 more frames.
		Assert.False(Active("PauseScreenManager"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void EscapePausesAndResumesAndThePauseMenuLeavesWithTimeRunning()
	{
		Commands tCommands = Play(0);
		// Two rounds show that Escape pauses and resumes more than once.
		for (int i = 0; i < 2; i++)
		{
			tCommands.Run("key Escape");
			Assert.Equal(eGameState.Pause, GameHandler.Instance._State);
			Assert.Equal(0f, Time.timeScale);
			Frames(2);
			Assert.True(Active("PauseScreenManager"));
			tCommands.Run("key Escape");
			Assert.Equal(eGameState.Resume, GameHandler.Instance._State);
			Assert.Equal(1f, Time.timeScale);
			Frames(16);
			// The pause screen's exit has ended within 16 frames.
			Assert.False(Active("PauseScreenManager"));
		}

		tCommands.Run("click PauseBtn");
		Replay(tCommands, "click ReplayBtn");
		// Replay from the pause menu starts the new run with time running.
		Assert.Equal(1f, Time.timeScale);
		tCommands.Run("click PauseBtn");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("", tCommands.Run("click MenuBtn"));
		Assert.True(Harness.RunUntil(() => Active("MainMenuUIItemsManager"), 20));
		// Going to the menu from a pause puts the time scale back to 1.
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Engine.Exceptions);
	}
	#endregion

	#region 4. Tutorial
	// Runs until time stops at the next hint, which must be pImage.
	static void Hint(string pImage)
	{
		// Each hint stops time. The image name is the failure message.
		Assert.True(Harness.RunUntil(() => Time.timeScale == 0f, 300), pImage);
		Assert.True(Active(pImage), pImage);
	}

	[Fact]
	public void TheTutorialGuidesTheFirstRun()
	{
		// With the preference unset, the tutorial runs, as it does for 1.
		Commands tCommands = Play(-1);
		Player tPlayer = GamePlayVariables._Player;
		CapsuleCollider tCollider = tPlayer.GetComponent<CapsuleCollider>();
		Assert.Equal(eGameState.Tutorial, GameHandler.Instance._State);
		Assert.True(Active("TutorialUIItemsManager"));
		Assert.False(Active("PauseBtn"));
		tCommands.Run("key LeftArrow");
		tCommands.Run("swipe 640 200 640 400");
		Frames(5);
		// Inputs given before the first hint are ignored: the player stays in the middle lane and
		// keeps running.
		Assert.Equal(0f, tPlayer.transform.position.x);
		Assert.Equal((int)ePlayerState.Running, PlayerState());

		Hint("SwipeUp");
		tCommands.Run("key UpArrow");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal((int)ePlayerState.Jumping, PlayerState());
		Assert.False(Active("SwipeUp"));

		Hint("SwipeDown");
		tCommands.Run("key UpArrow");
		// A wrong input at a hint leaves time stopped.
		Assert.Equal(0f, Time.timeScale);
		tCommands.Run("swipe 640 400 640 200");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal((int)ePlayerState.Roll, PlayerState());
		// A roll shrinks the collider to a height of 0.8.
		Assert.Equal(0.8f, tCollider.height);

		Hint("SwipeLeft");
		tCommands.Run("key LeftArrow");
		Frames(20);
		// The left move ends one lane to the left, at -kLane.
		Assert.Equal(-GameScene.kLane, tPlayer.transform.position.x);

		Hint("SwipeRight");
		tCommands.Run("swipe 300 300 600 300");
		Frames(20);
		Assert.Equal(0f, tPlayer.transform.position.x);

		// The fly hint's text fades while time stands, then the tutorial fly is collected.
		Hint("CollectFlies");
		Assert.True(Harness.RunUntil(() => Time.timeScale == 1f, 100));
		Assert.False(Active("CollectFlies"));
		Assert.True(Harness.RunUntil(() => !Active("TutorialFly"), 100));
		Assert.True(Effect("FireFlyCatchParticle"));

		Hint("DoubleTap");
		tCommands.Run("tap 10 10");
		// The first tap of the double tap keeps time stopped, and only the second tap resumes it.
		Assert.Equal(0f, Time.timeScale);
		tCommands.Run("tap 10 10");
		Assert.Equal(1f, Time.timeScale);
		// The double tap gives the player wings.
		Assert.True(GamePlayVariables._PlayerWings);
		Assert.True(Harness.RunUntil(() => !Active("TutorialPowerUp"), 100));
		Assert.True(Effect("CollectPowerParticle"));

		Assert.True(Harness.RunUntil(() => GameHandler.Instance._State == eGameState.Resume, 200));
		Frames(16);
		Assert.False(Active("TutorialUIItemsManager"));
		Assert.True(Active("PauseBtn"));
		// 1 is passed as the default, so reading 0 shows the tutorial wrote the preference on
		// finishing.
		Assert.Equal(0, PlayerPrefs.GetInt(CommonData._Tutorial, 1));
		Assert.Empty(Engine.Exceptions);
	}

	// True when a pooled effect of that name is playing.
	static bool Effect(string pName)
	{
		// Names are matched by prefix, so any instance whose name begins with pName counts, but
		// only while its pool state is Active.
		return Engine.AllObjects().Any(o => o.name.StartsWith(pName) && o.GetComponent<CPoolObject>() != null
			&& o.GetComponent<CPoolObject>().State == ePoolObjectState.Active);
	}

	[Fact]
	public void TheTutorialPreferenceChoosesHowTheRunStarts()
	{
		Play(1);
		Assert.Equal(eGameState.Tutorial, GameHandler.Instance._State);
		Assert.True(Active("TutorialUIItemsManager"));
		// During the tutorial, neither the pause button nor the head-start panel shows.
		Assert.False(Active("PauseBtn") || Active("HeadStartPanel"));

		Play(0);
		Assert.Equal(eGameState.Resume, GameHandler.Instance._State);
		Assert.False(Active("TutorialUIItemsManager"));
		Assert.True(Active("PauseBtn") && Active("HeadStartPanel"));
		// The result is not used, because time must not stop within 150 frames. The check is that
		// the scale is still 1 afterwards.
		Harness.RunUntil(() => Time.timeScale == 0f, 150);
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Engine.Exceptions);
	}
	#endregion

	#region 5. Mission completed during a run
	[Fact]
	public void CompletingAMissionShowsItsPopUpForThreeSeconds()
	{
		Commands tCommands = Play(0);
		for (int i = 0; i < 10; i++)
		{
			// The popup must not appear before the tenth jump and slide.
			Assert.Null(Harness.Live<MissionCompelteManager>());
			tCommands.Run("key UpArrow");
			tCommands.Run("key DownArrow");
		}
		MissionCompelteManager tPopUp = Harness.Live<MissionCompelteManager>();
		Assert.NotNull(tPopUp);
		// The popup is placed under ScreenManager_New.
		Assert.Equal("ScreenManager_New", tPopUp.transform.parent.name);
		Assert.Equal("Jump 10 times", tPopUp.MissionExplanation.text);
		Frames(145);
		// The popup lasts between 145 and 155 frames, about three seconds.
		Assert.NotNull(Harness.Live<MissionCompelteManager>());
		Frames(10);
		Assert.Null(Harness.Live<MissionCompelteManager>());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void MissionsCompletedAtOnceShowOneAfterAnother()
	{
		// Three objectives needing one action each replace the saved ones before the run starts.
		Commands tCommands = Play(0, () => PlayerPrefs.SetString(CommonData._ObjectiveData, "{\"ObjectiveSetNumber\":1,\"Objectives\":["
			+ Mission("Jump A", "Jump_Normal") + "," + Mission("Jump B", "Jump_Normal") + "," + Mission("Slide C", "Slide_MiddleLane") + "]}"));
		// One jump completes both jump objectives at once.
		tCommands.Run("key UpArrow");
		string[] tShown = { "Jump A", "Jump B" };
		foreach (string tText in tShown)
		{
			Assert.True(Harness.RunUntil(() => Harness.Live<MissionCompelteManager>() != null, 30), tText);
			Assert.Equal(tText, Harness.Live<MissionCompelteManager>().MissionExplanation.text);
			// Only one popup object exists at a time. The second waits for the first to go.
			Assert.Single(Engine.AllObjects(), o => o.GetComponent<MissionCompelteManager>() != null);
			Frames(145);
			Assert.NotNull(Harness.Live<MissionCompelteManager>());
			Frames(10);
			Assert.Null(Harness.Live<MissionCompelteManager>());
		}
		Frames(40);
		// The slide objective is not completed here, so no popup follows in these 40 frames.
		Assert.Null(Harness.Live<MissionCompelteManager>());

		// A later one shows on its own again (the player has died by now: the handler is told directly).
		ObjectiveHandler.Instance.OnObjectiveUpdate("Slide_MiddleLane", 1);
		Assert.True(Harness.RunUntil(() => Harness.Live<MissionCompelteManager>() != null, 5));
		Assert.Equal("Slide C", Harness.Live<MissionCompelteManager>().MissionExplanation.text);
		Assert.Empty(Engine.Exceptions);
	}

	static string Mission(string pText, string pType)
	{
		// The JSON built here marks the objective as needing one action. It is not completed and
		// not limited to a single run.
		return "{\"Description\":\"" + pText + "\",\"ObjectiveType\":\"" + pType
			+ "\",\"RequiredCount\":1,\"CollectionCount\":0,\"Completed\":false,\"SingleRun\":false}";
	}
	#endregion
}
