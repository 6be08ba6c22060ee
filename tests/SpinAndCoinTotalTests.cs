// The free-spin wheel and the coins of a run, through the example's commands.
using UnityEngine;
using Xunit;

public class SpinAndCoinTotalTests
{
	Commands mCommands;

	/// <summary>
	/// Every command the test sends must answer with an empty string; any other reply fails the
	/// test at once.
	/// </summary>
	void Run(string pLine) { Assert.Equal("", mCommands.Run(pLine)); }

	/// <summary>
	/// Adds coins, head starts and wings, so a prize of any of these kinds shows up as a change in
	/// the sum.
	/// </summary>
	static int Prizes() { return PlayerPrefs.GetInt(CommonData._TotalCoins) + PlayerPrefs.GetInt(CommonData._HeadStartCount) + PlayerPrefs.GetInt(CommonData._WingsCount); }

	// In a run (no tutorial) that has collected pCoins, when no coin total has been saved yet.
	void InGameWithNoTotal(int pCoins)
	{
		mCommands = Harness.Play(0);
		GamePlayVariables._PlayerCoins = pCoins;
		PlayerPrefs.DeleteKey(CommonData._TotalCoins);
	}

	#region 11 A tap on spin with no spin left
	[Fact]
	public void SpinWithNoSpinLeftWhileTheRewardShowsGrantsNothing()
	{
		mCommands = Harness.StartGame();
		Run("click FreeCoinsBtn");
		FreeSpinMenuManager tSpin = Harness.Live<FreeSpinMenuManager>();
		Run("click SpinNowBtn");
		Assert.True(Harness.RunUntil(() => tSpin._RewardPanel.activeSelf, 500));
		// Taken after the first spin's reward panel shows, so only the second tap is measured
		// against it.
		int tPrizes = Prizes();
		Run("click SpinNowBtn");
		Run("frames 400");
		Assert.Equal(tPrizes, Prizes());
		// After the extra tap and 400 frames, the saved spin count must still be 0.
		Assert.Equal(0, PlayerPrefs.GetInt("NumberOfSpins"));
		Assert.Empty(Engine.Exceptions);
	}
	#endregion

	#region 18 The run's coins when no total is saved yet
	[Fact]
	public void PauseMenuToTheMenuKeepsTheRunsCoins()
	{
		InGameWithNoTotal(30);
		Run("open PauseMenuManager");
		Run("click MenuBtn");
		Assert.True(Harness.RunUntil(() => Engine.LoadedSceneName == "MainMenu", 20));
		// With no total saved, the run's 30 coins give 130, so the first total starts from 100
		// before the run's coins are added.
		Assert.Equal(130, PlayerPrefs.GetInt(CommonData._TotalCoins));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void GameOverMenuAddsTheRunsCoinsToTheFirstTotal()
	{
		InGameWithNoTotal(80);
		Run("open GameOverMenuManager");
		GameOverMenuManager tOver = Harness.Live<GameOverMenuManager>();
		// The run's 80 coins on that starting 100 give 180; the panel must show both the total and
		// the run's 80.
		Assert.True(PlayerPrefs.GetInt(CommonData._TotalCoins) == 180 && tOver._TotalCoinText.text == "180" && tOver._CurCoinText.text == "80");
		Assert.Empty(Engine.Exceptions);
	}
	#endregion
}
