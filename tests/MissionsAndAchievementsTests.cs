// Missions, achievements and the host page's answers, through the game's own classes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionsAndAchievementsTests
{
	#region Helpers
	/// <summary>
	/// Evaluated again on every use, so after a set completes or `LoadNextObjectiveSet` runs, later
	/// reads see the newly loaded set rather than the one seen before.
	/// </summary>
	static List<Objective> Missions => ObjectiveHandler.Instance.GetObjectives();

	/// <summary>
	/// `Single` throws when no achievement has the id or when several do. A mistyped id therefore
	/// fails the test at this lookup, not at a later assertion.
	/// </summary>
	static CAchievement Achievement(string pId) => CAchievementHandler.Instance.GetAchievements().Single(a => a._AchievementId == pId);

	/// <summary>
	/// Sums the collected counts of every mission of the given type in the current set. It gives 0
	/// when the set has no mission of that type. Two missions of one type would both add in.
	/// </summary>
	static int Count(string pType) => Missions.Where(o => o._ObjectiveType == pType).Sum(o => o._CollectedCount);

	/// <summary>
	/// Reads the first objective's description of a numbered set directly from the ObjectiveData
	/// resource, so the expected text does not depend on the handler. For example,
	/// `SetDescription(2)` reads the field "ObjectiveSet_2".
	/// </summary>
	static string SetDescription(int pSet) => new JSONObject(((TextAsset)Resources.Load("ObjectiveData")).text)
		.GetField("ObjectiveSet_" + pSet).list[0].GetField("Description").str;

	// Requests the game hands to the host page ("type id"), still passed on to the page when one is installed.
	static List<string> RecordRequests()
	{
		// Entries are appended in call order and keep arriving after this method returns, because
		// the handler below captures the list.
		List<string> tSent = new List<string>();
		// The handler installed before this one, possibly null, is kept so every call can still be
		// passed on to it.
		Action<string, object[]> tHost = Application.ExternalCallHandler;
		Application.ExternalCallHandler = (n, a) =>
		{
			// Calls named "ExternalRequest" are recorded from their third and fourth arguments,
			// which gives entries like "Send_Achievement achievement_11". Any other call is
			// recorded as its name and first argument. Such calls must carry at least four or one
			// argument respectively, or the indexing throws.
			tSent.Add(n == "ExternalRequest" ? a[2] + " " + a[3] : n + " " + a[0]);
			if (tHost != null) tHost(n, a);
		};
		// The recorder stays installed until something else replaces
		// `Application.ExternalCallHandler`.
		return tSent;
	}

	// From the main menu into a run without the tutorial.
	static void Play(Commands pCommands)
	{
		// The tutorial flag is cleared before the click, so the Play button leads straight into a
		// run.
		PlayerPrefs.SetInt(CommonData._Tutorial, 0);
		pCommands.Run("click PlayBtn");
		// `RunUntil` gives false if the game scene never loads within its limit, and the assertion
		// then fails here.
		Assert.True(Harness.RunUntil(() => Engine.LoadedSceneName == "GameScene"));
		// A few frames let the new scene start up before the caller sends input or reads counts.
		Engine.RunFrames(5);
	}
	#endregion

	#region Missions
	[Fact]
	public void MissionsCountInARunAndGoOnFromTheSavedSetOnTheNextStart()
	{
		// A new GUID-based file name keeps this test's saved prefs apart from any other run.
		string tFile = Path.Combine(Path.GetTempPath(), "missions-" + Guid.NewGuid().ToString("N") + ".prefs");
		try
		{
			Harness.Fresh();
			// The file path is set after `Fresh` and before `Program.Start`, so the game writes
			// its missions to this file.
			PlayerPrefs.FilePath = tFile;
			Commands tCommands = Program.Start();
			Play(tCommands);
			// A first start loads set 1 with a multiplier count of 1.
			Assert.Equal(SetDescription(1), Missions[0]._Description);
			Assert.Equal(1, PlayerPrefs.GetInt("MultiplierCount"));
			// One jump followed by 20 frames lets the jump land and be counted. The test expects
			// exactly one Jump_Normal.
			tCommands.Run("key UpArrow");
			tCommands.Run("frames 20");
			Assert.Equal(1, Count("Jump_Normal"));
			Assert.True(Count("Score") > 0);
			// Snapshot of every mission's JSON, in list order, taken before quitting. The
			// restarted game must reproduce it exactly.
			string tSaved = string.Join(",", Missions.Select(o => o.GetAsJSONData().Print()));
			tCommands.Run("quit");
			Assert.True(Engine.HasQuit);
			Assert.Empty(Engine.Exceptions);

			// The engine is reset and the path is cleared, then set to the same file. The second
			// start therefore runs on what the first run wrote.
			Engine.Reset();
			PlayerPrefs.FilePath = null;
			PlayerPrefs.FilePath = tFile;
			Program.Start();
			// The missions after the restart match the snapshot exactly, including the jump
			// counted in the first run.
			Assert.Equal(tSaved, string.Join(",", Missions.Select(o => o.GetAsJSONData().Print())));
			Assert.Equal(1, Count("Jump_Normal"));
			Assert.Empty(Engine.Exceptions);
		}
		finally
		{
			// Runs even when an assertion fails. It restores the default prefs path, and
			// `File.Delete` does not throw when the file was never written.
			PlayerPrefs.FilePath = null;
			File.Delete(tFile);
		}
	}

	[Fact]
	public void EveryRunEventCountsTowardTheMissionsOfItsType()
	{
		Commands tCommands = Harness.StartGame();
		Play(tCommands);
		// The loaded set is replaced by one objective for every name in `eObjectiveType`. Each
		// needs 1,000,000, so none can complete and swap the set out while the events are counted.
		Missions.Clear();
		foreach (string tType in Enum.GetNames(typeof(eObjectiveType)))
		{
			Missions.Add(new Objective { _ObjectiveType = tType, _RequiredCount = 1000000 });
		}
		tCommands.Run("key DownArrow");		// a slide in the middle lane
		tCommands.Run("key UpArrow");
		tCommands.Run("key LeftArrow");
		tCommands.Run("frames 20");
		tCommands.Run("key DownArrow");		// a slide in the left lane is not counted
		// Only the first slide counts. The second one comes after LeftArrow has moved the player
		// out of the middle lane.
		Assert.Equal(1, Count("Slide_MiddleLane"));
		Assert.Equal(1, Count("Jump_Normal"));
		Assert.True(Count("Distance_Normal") > 0);
		Assert.Empty(Engine.Exceptions);

		// No more frames: each event below is counted alone.
		int tScore = Count("Score");
		// Invincible is set for one 2-unit distance step, then wings for another. The test expects
		// each step to add 1 to its own mode's mission, and the two together to add 2 to Score.
		// Wings is left on afterwards.
		GamePlayVariables._PlayerInvincible = true;
		GamePlayStats.AddDistance(2f);
		GamePlayVariables._PlayerInvincible = false;
		GamePlayVariables._PlayerWings = true;
		GamePlayStats.AddDistance(2f);
		Assert.Equal(1, Count("Distance_Invincible"));
		Assert.Equal(1, Count("Distance_Wings"));
		Assert.Equal(tScore + 2, Count("Score"));

		// With the multiplier at 3 and the additional multiplier at 2, the test expects one
		// firefly to add 300 to Score and 10 to Collect_Coins.
		GamePlayVariables._Multiplier = 3;
		GamePlayVariables._AdditionalMultiplier = 2;
		GamePlayStats.CollectedFireFly();
		Assert.Equal(1, Count("Collect_FireFly"));
		Assert.Equal(tScore + 2 + 300, Count("Score"));
		Assert.Equal(10, Count("Collect_Coins"));

		// Parallel arrays: `tKinds[i]` is the mission-name suffix for `tPowerUps[i]`. Both must
		// keep the same length and order.
		string[] tKinds = { "Multiplier", "Butterfly", "DoubleJump", "Invincible", "Treasure", "Wings" };
		ePowerUpType[] tPowerUps = { ePowerUpType.PowerUp_2X, ePowerUpType.PowerUp_Butterfly, ePowerUpType.PowerUp_DoubleJump,
			ePowerUpType.PowerUp_Invincibility, ePowerUpType.PowerUp_Treasure, ePowerUpType.PowerUp_Wings };
		for (int i = 0; i < tPowerUps.Length; i++)
		{
			GamePlayStats.CollectedPowerUp(tPowerUps[i]);
			Assert.Equal(1, Count("Collect_PowerUp_" + tKinds[i]));
			// Collect_PowerUp counts every kind, so after the i-th pickup it holds i + 1.
			Assert.Equal(i + 1, Count("Collect_PowerUp"));
		}
		// Each of the six power-ups added 1500, so Score is the baseline plus 2, plus 300, plus
		// 9000.
		Assert.Equal(tScore + 2 + 300 + 6 * 1500, Count("Score"));
	}

	[Fact]
	public void CompletedSetsLoadTheNextUpToTwelveAndSetTheMultiplier()
	{
		Play(Harness.StartGame());
		// No more frames: the run counts nothing else.
		List<Objective> tSet = new List<Objective>(Missions);
		// The first update brings mission 0 to its required count. The extra 1 that follows must
		// not list it a second time: its description appears exactly once in the run's details.
		ObjectiveHandler.Instance.OnObjectiveUpdate(tSet[0]._ObjectiveType, tSet[0]._RequiredCount);
		ObjectiveHandler.Instance.OnObjectiveUpdate(tSet[0]._ObjectiveType, 1);
		Assert.True(tSet[0]._Completed && tSet[0]._Notification);
		Assert.Single(RuntimeMissionsHandler.Instance._ObjectiveDetails, d => d == tSet[0]._Description);
		ObjectiveHandler.Instance.OnObjectiveUpdate(tSet[1]._ObjectiveType, tSet[1]._RequiredCount);
		// Two of the three missions are done, so set 1 is still loaded.
		Assert.Equal(SetDescription(1), Missions[0]._Description);
		ObjectiveHandler.Instance.OnObjectiveUpdate(tSet[2]._ObjectiveType, tSet[2]._RequiredCount);
		// Completing the third lists all three descriptions in set order and loads set 2. The
		// multiplier count and the live multiplier both become 2.
		Assert.Equal(tSet.Select(o => o._Description), RuntimeMissionsHandler.Instance._ObjectiveDetails);
		Assert.Equal(SetDescription(2), Missions[0]._Description);
		Assert.Equal(2, PlayerPrefs.GetInt("MultiplierCount"));
		Assert.Equal(2, GamePlayVariables._Multiplier);

		for (int tSetNumber = 3; tSetNumber <= 13; tSetNumber++)
		{
			// Checked before each load. achievement_12 stays incomplete through tSetNumber 5, and
			// becomes complete once the load at tSetNumber 5 (set 4 to set 5) has run.
			Assert.Equal(tSetNumber > 5, Achievement("achievement_12")._Completed);	// Missionset on leaving set 4
			// Each call moves on one set. The description is capped at set 12 and the multiplier
			// at 9. For example, at tSetNumber 13 the description is still set 12's and the
			// multiplier is 9.
			ObjectiveHandler.Instance.LoadNextObjectiveSet();
			Assert.Equal(SetDescription(Math.Min(tSetNumber, 12)), Missions[0]._Description);
			Assert.Equal(Math.Min(tSetNumber, 9), PlayerPrefs.GetInt("MultiplierCount"));
			Assert.Equal(Math.Min(tSetNumber, 9), GamePlayVariables._Multiplier);
		}
		// Pausing saves the objective data, whose set number is the capped 12.
		Engine.SendApplicationPause(true);
		Assert.Equal(12, new JSONObject(PlayerPrefs.GetString(CommonData._ObjectiveData)).GetField("ObjectiveSetNumber").n);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void SingleRunMissionsStartAgainAtPlayAndAtGameOver()
	{
		Harness.Fresh();
		// The game is never started, so the updates go straight to the handler. Per the next
		// check, mission 2 is single-run and mission 1 is not.
		Objective tJumps = Missions[1], tScore = Missions[2];
		Assert.True(tScore._SingleRun && !tJumps._SingleRun);
		ObjectiveHandler.Instance.OnObjectiveUpdate("Jump_Normal", 3);
		ObjectiveHandler.Instance.OnObjectiveUpdate("Score", 500);
		// GameOver clears the single-run Score but keeps the 3 jumps.
		GameHandler.Instance.SetState(eGameState.GameOver);
		Assert.Equal(0, tScore._CollectedCount);
		Assert.Equal(3, tJumps._CollectedCount);
		// Score gathered between GameOver and Play is cleared again when Play starts.
		ObjectiveHandler.Instance.OnObjectiveUpdate("Score", 400);
		GameHandler.Instance.SetState(eGameState.Play);
		Assert.Equal(0, tScore._CollectedCount);
		tScore._CollectedCount = 1000;	// completed (as a skip leaves it): kept
		tScore._Completed = true;
		// A completed single-run mission keeps its count through GameOver.
		GameHandler.Instance.SetState(eGameState.GameOver);
		Assert.Equal(1000, tScore._CollectedCount);
	}

	[Fact]
	public void UpgradesCountCoinsSpentAndAllUpgradesAtTheTopReportUpgradeMax()
	{
		Commands tCommands = Harness.StartGame();
		for (int i = 0; i < 3; i++) ObjectiveHandler.Instance.LoadNextObjectiveSet();	// set 4: spend 500 coins
		// Enough coins for one purchase, so the cost can be read off the remaining total.
		PlayerPrefs.SetInt(CommonData._TotalCoins, 1000);
		tCommands.Run("click PowerUpBtn");
		tCommands.Run("frames 40");
		// Buying the 2X upgrade costs 250 here. That amount is both added to Spend_Coins and taken
		// from the total.
		tCommands.Run("click 2XButton");
		Assert.Equal(250, Count("Spend_Coins"));
		Assert.Equal(750, PlayerPrefs.GetInt(CommonData._TotalCoins));
		Assert.Empty(Engine.Exceptions);

		tCommands = Harness.StartGame();
		// Three upgrades are set to 5 and Shoes to 4. The test expects the single Shoes purchase
		// below to be what completes achievement_13.
		foreach (string tKey in new[] { "2X", "Butterfly", "Invisible" }) PlayerPrefs.SetInt(tKey, 5);
		PlayerPrefs.SetInt("Shoes", 4);
		PlayerPrefs.SetInt(CommonData._TotalCoins, 4000);
		tCommands.Run("click PowerUpBtn");
		tCommands.Run("frames 40");
		Assert.False(Achievement("achievement_13")._Completed);
		tCommands.Run("click ShoesButton");
		Assert.True(Achievement("achievement_13")._Completed);
		Assert.Empty(Engine.Exceptions);
	}
	#endregion

	#region Achievements
	[Fact]
	public void ACompletedAchievementIsSentToTheHostOnceAtGameOver()
	{
		Commands tCommands = Harness.StartGame();
		// Recording starts before the run, so a request sent when the achievement completes would
		// be seen.
		List<string> tSent = RecordRequests();
		// Characters 1 to 3 are marked as played.
		for (int i = 1; i < 4; i++) PlayerPrefs.SetInt("PlayedWithCharecterNo_" + i, 1);
		Play(tCommands);	// the fourth character: "Character" completes achievement_11
		Assert.True(Achievement("achievement_11")._Completed);
		// Completing the achievement during the run sends nothing yet.
		Assert.DoesNotContain(tSent, s => s.StartsWith("Send_Achievement"));
		Assert.True(Harness.RunUntil(() => GameHandler.Instance._State == eGameState.GameOver));
		// The first GameOver sends exactly one achievement request.
		Assert.Equal(new[] { "Send_Achievement achievement_11" }, tSent.Where(s => s.StartsWith("Send_Achievement")));

		Assert.True(Harness.RunUntil(() => tCommands.Run("show").Contains("RetryBtn")));
		tCommands.Run("click RetryBtn");
		// Retry leaves GameOver, and the second run then ends in GameOver again.
		Assert.True(Harness.RunUntil(() => GameHandler.Instance._State != eGameState.GameOver));
		Assert.True(Harness.RunUntil(() => GameHandler.Instance._State == eGameState.GameOver));
		// Extra frames give any late request time to show up before counting.
		Engine.RunFrames(5);
		// The already-sent achievement is not sent again at the second GameOver.
		Assert.Single(tSent, s => s.StartsWith("Send_Achievement"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AtGameOverSingleRunAndFailedAchievementsStartAgainAndTheListIsSavedOnPause()
	{
		Harness.Fresh();
		List<string> tSent = RecordRequests();
		// The handler's achievements follow the resource's order exactly. The saved list at the
		// end is indexed on that order, with index 2 as achievement_03 and index 11 as
		// achievement_12.
		JSONObject tData = new JSONObject(((TextAsset)Resources.Load(CommonData._AchievementData_Ios)).text).GetField("Achievements");
		Assert.Equal(tData.list.Select(a => a.GetField("AchievementId").str), CAchievementHandler.Instance.GetAchievements().Select(a => a._AchievementId));
		CAchievement tJumps = Achievement("achievement_03"), tScore = Achievement("achievement_05"), tNoFly = Achievement("achievement_06");
		CAchievementHandler.Instance.OnAchievementUpdate("Jump_Normal", 3);
		CAchievementHandler.Instance.OnAchievementUpdate("Score", 500);
		CAchievementHandler.Instance.OnAchievementUpdate("Distance_Normal", 10);
		CAchievementHandler.Instance.OnAchievementUpdate("Collect_FireFly", 1);	// excluded: fails it for the run
		// Once failed, the achievement stops counting: the second 10 is not added and the count
		// stays 10.
		CAchievementHandler.Instance.OnAchievementUpdate("Distance_Normal", 10);
		Assert.True(tNoFly._Failed);
		Assert.Equal(10, tNoFly._CollectedCount);

		// GameOver keeps the 3 jumps and resets the single-run Score to 0. It also clears the
		// failure, so distance counts again from 0, as the 5 shows.
		GameHandler.Instance.SetState(eGameState.GameOver);
		Assert.Equal(3, tJumps._CollectedCount);
		Assert.Equal(0, tScore._CollectedCount);
		Assert.False(tNoFly._Failed);
		CAchievementHandler.Instance.OnAchievementUpdate("Distance_Normal", 5);
		Assert.Equal(5, tNoFly._CollectedCount);
		// Nothing has completed yet, so nothing has been sent.
		Assert.Empty(tSent);

		// Missionset 5 completes achievement_12. It is sent once even though two GameOvers follow.
		CAchievementHandler.Instance.OnAchievementUpdate("Missionset", 5);
		GameHandler.Instance.SetState(eGameState.Play);
		GameHandler.Instance.SetState(eGameState.GameOver);
		GameHandler.Instance.SetState(eGameState.Play);
		GameHandler.Instance.SetState(eGameState.GameOver);
		Assert.Equal(new[] { "Send_Achievement achievement_12" }, tSent);

		// Pausing saves the achievement list with its counts and completion flags.
		Engine.SendApplicationPause(true);
		JSONObject tSaved = new JSONObject(PlayerPrefs.GetString(CommonData._AchievementData_Ios)).GetField("Achievements");
		Assert.Equal(3, tSaved.list[2].GetField("CollectionCount").n);
		Assert.True(tSaved.list[11].GetField("Completed").b);
	}
	#endregion

	#region Host page
	[Fact]
	public void TheHostAnswersReachTheScreensThatAsked()
	{
		// Console output is redirected to a buffer so the "HostPage:" lines can be searched. The
		// finally block restores it.
		TextWriter tOut = Console.Out;
		StringWriter tLog = new StringWriter();
		Console.SetOut(tLog);
		try
		{
			Harness.Fresh();
			Commands tCommands = Program.Start();	// sign-in answers "false": the main menu opens all the same
			Assert.Equal("MainMenu", Engine.LoadedSceneName);
			Assert.Contains("HostPage: SignIn", tLog.ToString());
			Assert.Contains("HostPage: Hide_Banner_Ads", tLog.ToString());
			// The test expects one watched video to bring the total to 120 coins.
			tCommands.Run("click WatchVideoBtn");
			tCommands.Run("frames 2");
			Assert.Equal(120, PlayerPrefs.GetInt(CommonData._TotalCoins));

			tCommands.Run("click SettingsBtn");
			tCommands.Run("frames 30");
			// OptOutOn switches the mic on, and the settings screen then shows OptOutOff.
			tCommands.Run("click OptOutOn");
			tCommands.Run("frames 2");
			Assert.True(ExternalInterfaceHandler.Instance.IsMicOn);
			Assert.Contains("OptOutOff", tCommands.Run("show"));
			tCommands.Run("click CoinBtn");
			tCommands.Run("frames 30");
			// A second video, watched from the coin screen, adds 20 more.
			tCommands.Run("click WatchVideoBtn");
			tCommands.Run("frames 2");
			Assert.Equal(140, PlayerPrefs.GetInt(CommonData._TotalCoins));
			// The 100-coin purchase reaches the host as "InAppConsumable 1", but the total stays
			// at 140.
			tCommands.Run("click 100Button");
			tCommands.Run("frames 2");
			Assert.Contains("HostPage: InAppConsumable 1", tLog.ToString());
			Assert.Equal(140, PlayerPrefs.GetInt(CommonData._TotalCoins));

			tCommands.Run("click AchievementsBtn");
			tCommands.Run("frames 30");
			// The iOS leaderboard button sends the Show_Achievement request.
			tCommands.Run("click LeaderBoardBtnIOS");
			Assert.Contains("HostPage: Show_Achievement", tLog.ToString());
			tCommands.Run("click BackBtn");
			tCommands.Run("frames 30");
			// Escape on the main menu quits the game.
			tCommands.Run("key Escape");
			tCommands.Run("frames 2");
			Assert.True(Engine.HasQuit);
			Assert.Empty(Engine.Exceptions);
		}
		finally
		{
			Console.SetOut(tOut);
		}
	}

	[Fact]
	public void EachAnswerReachesItsOwnRequestAndBackgroundAdsFollowTheMode()
	{
		TextWriter tOut = Console.Out;
		StringWriter tLog = new StringWriter();
		Console.SetOut(tLog);
		try
		{
			Harness.StartGame();
			List<string> tAnswers = new List<string>();
			ExternalInterfaceHandler tHandler = ExternalInterfaceHandler.Instance;
			// Three requests with ids 1, 3 and 0, sent before any frame runs. The a/b/c prefix of
			// each callback shows which answer reached which request.
			tHandler.SendRequest(eEXTERNAL_REQ_TYPE.MicStatus, "1", (t, i, s) => tAnswers.Add("a " + t + " " + i + " " + s));
			tHandler.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, "3", (t, i, s) => tAnswers.Add("b " + t + " " + i + " " + s));
			tHandler.SendRequest(eEXTERNAL_REQ_TYPE.MicStatus, "0", (t, i, s) => tAnswers.Add("c " + t + " " + i + " " + s));
			Engine.RunFrames(2);
			// Each callback receives its own type and id. The mic answer for id 0 is false, and
			// that leaves IsMicOn off.
			Assert.Equal(new[] { "a MicStatus 1 true", "b Show_FullScreen_Ads 3 true", "c MicStatus 0 false" }, tAnswers);
			Assert.False(tHandler.IsMicOn);
			// A repeat answer for id 1, which was already answered, calls no callback.
			tHandler.gameObject.SendMessage("OnExternalResponse", "1|true");	// answered already: nobody is called again
			Assert.Equal(3, tAnswers.Count);

			// The main menu set Activate: coming back from the background shows a full-screen ad.
			Engine.SendApplicationPause(true);
			// Coming back from the background logs exactly one background full-screen ad request.
			Engine.SendApplicationPause(false);
			Assert.Single(tLog.ToString().Split('\n'), l => l.Contains("Show_FullScreen_Ads background"));
			// In Deactivate mode a further pause and resume adds no new ad line, so the count
			// stays at one.
			tHandler.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;
			Engine.SendApplicationPause(true);
			Engine.SendApplicationPause(false);
			Assert.Single(tLog.ToString().Split('\n'), l => l.Contains("Show_FullScreen_Ads background"));
			Assert.Empty(Engine.Exceptions);
		}
		finally
		{
			Console.SetOut(tOut);
		}
	}
	#endregion
}
