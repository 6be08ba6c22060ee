/*
 * Starting the game must land in the MainMenu scene, list MainMenuUIItemsManager under show, and
 * throw nothing.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void TheGameStartsAtTheMainMenu()
	{
		Commands tCommands = Harness.StartGame();
		Assert.Equal("MainMenu", Engine.LoadedSceneName);
		Assert.Contains("MainMenuUIItemsManager", tCommands.Run("show"));
		Assert.Empty(Engine.Exceptions);
	}
}
