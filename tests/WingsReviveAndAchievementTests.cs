// Wings taps, the video revive and saved achievements, played through the example's commands.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WingsReviveAndAchievementTests
{
	#region 4 Taps after a double tap
	[Fact]
	public void ThreeQuickTapsPutOnWingsOnce()
	{
		Commands tCommands = Harness.Play(0);
		Engine.RunFrames(20);
		int tWings = PlayerPrefs.GetInt(CommonData._WingsCount);
		// Three quick taps: the first two form a double tap and put on wings, and the third must
		// not start a second double tap or spend another wings.
		for (int i = 0; i < 3; i++) tCommands.Run("tap 640 360");
		Assert.True(GamePlayVariables._PlayerWings);
		Assert.Equal(tWings - 1, PlayerPrefs.GetInt(CommonData._WingsCount));
	}
	#endregion

	#region 6 Video revive
	[Fact]
	public void TheVideoReviveWaitsForTheWatchedVideo()
	{
		Commands tCommands = Harness.Play(0);
		// Waits, with the default frame limit, for the run to end and the revive screen to reach
		// Settled.
		Assert.True(Harness.RunUntil(() => Harness.Live<ReviveScreenManager>() != null && Harness.Live<ReviveScreenManager>().State == eUI_ITEMS_MANAGER_STATE.Settled));
		// A page that shows no video: the request goes unanswered, and the player stays dead.
		System.Action<string, object[]> tPage = Application.ExternalCallHandler;
		List<string> tAsked = new List<string>();
		// Records the third argument of each external call, which is the request's name, and sends
		// no answer back.
		Application.ExternalCallHandler = (n, a) => tAsked.Add(a[2] as string);
		tCommands.Run("click WatchVideoBtn");
		Engine.RunFrames(5);
		// The click must send exactly one request, Show_Video_Ads.
		Assert.Equal(new[] { "Show_Video_Ads" }, tAsked);
		Assert.Equal(eGameState.GameOver, GameHandler.Instance._State);
		Assert.NotNull(Harness.Live<ReviveScreenManager>());
		// The host page shows it and answers "watched": the revive follows.
		Application.ExternalCallHandler = tPage;
		tCommands.Run("click WatchVideoBtn");
		Engine.RunFrames(2);
		// With the first handler back, the watched answer arrives within two frames: the game
		// returns to Play and the revive screen closes.
		Assert.Equal(eGameState.Play, GameHandler.Instance._State);
		Assert.Null(Harness.Live<ReviveScreenManager>());
		Assert.Empty(Engine.Exceptions);
	}
	#endregion

	#region 10 Saved achievements
	[Fact]
	public void AchievementProgressSavedAtQuitIsLoadedOnTheNextStart()
	{
		Commands tCommands = Harness.Play(0);
		tCommands.Run("key UpArrow");
		tCommands.Run("frames 20");
		// Reads the Jump_Normal count again on each call, so after the restart it reads the data
		// that was reloaded.
		System.Func<int> tJumps = () => CAchievementHandler.Instance.GetAchievements().Single(a => a._CollectionType == "Jump_Normal")._CollectedCount;
		Assert.Equal(1, tJumps());
		tCommands.Run("quit");
		// After quit, the engine is reset and the program is started again; a count of 1 can then
		// only come from what was saved.
		Engine.Reset();
		Program.Start();
		Assert.Equal(1, tJumps());
	}
	#endregion
}
